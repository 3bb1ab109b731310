/*
 * Carries the failed validations of an event, exposing the first one on its own.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CommunityToolkit.Mvvm.ComponentModel;

namespace Lanrovo.Mobile.Forms.Validation
{
    public class FailedValidationEventArgs : EventArgs
    {
        public IReadOnlyList<ValidatableObject<string>> FailedValidations { get; protected set; }
        public ValidatableObject<string> FirstFailedValidation { get; protected set; }

        public FailedValidationEventArgs(IReadOnlyList<ValidatableObject<string>> failedValidations)
        {
            FailedValidations = failedValidations;
            // A null list leaves this null, but an empty list makes First() throw
            // InvalidOperationException.
            FirstFailedValidation = failedValidations?.First();
        }
    }
}
