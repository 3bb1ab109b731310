using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
namespace Lanrovo.Mobile.Forms.Services {
    /// <summary>
    /// There are two MeasureEvent overloads. A single string binds to the eventId overload, because
    /// the obsolete one needs both category and action. Two strings bind to the obsolete one. A
    /// string followed by a bare null matches both overloads equally and fails to compile, so name
    /// or cast the second argument.
    /// </summary>
    public interface IMobileAnalytics {
        /// <summary>
        /// Initializes the engine so the system analytics are collected and associated with current user (when login occurs).
        /// </summary>
        void InitializeAnalytics();

        /// <summary>
        /// Shows a page/screen/context in the app and assign the corresponding analytics.
        /// </summary>
        /// <param name="screenName">The page/screen/context to show.</param>
        void MeasureScreen(string screenName);

        /// <summary>
        /// Measures a user interaction inside the app.
        /// </summary>
        /// <param name="category">The screen or section where the action happened.</param>
        /// <param name="action">The action executed by the user.</param>
        /// <param name="label">An identifier for the action.</param>
        /// <param name="value">The value assigned for adding extra detail to the action.</param>
        /// <param name="eventParams">A dictionary of containing provider-specific addition event parameters in key/value pairs.</param>
        [Obsolete("Method deprecated, please use MeasureEvent with eventId instead.")]
        void MeasureEvent(string category, string action, string label = null, long value = 0, Dictionary<string, string>? eventParams = null);

        /// <summary>
        /// Measures a user interaction inside the app.
        /// </summary>
        /// <param name="eventId">The identifier for the event that occurred.</param>
        /// <param name="eventParams">A dictionary of containing provider-specific addition event parameters in key/value pairs.</param>
        /// <param name="keepValueSpaces">option to not trim the whitespace from the event parameter values</param>
        void MeasureEvent(string eventId, Dictionary<string, string>? eventParams = null, bool keepValueSpaces = false);

        /// <summary>
        /// Measures an online purchase when completed.
        /// </summary>
        /// <param name="transaction">The transaction (purchase) to be measured.</param>
        void MeasureECommerce(ECommerceTransaction transaction);

        /// <summary>
        /// Logs handled exceptions in an exception service.
        /// </summary>
        /// <param name="exeption">The exception captured in the app logic.</param>
        /// <param name="additionalInfo">Additional information for debugging purposes. (key/value)</param>
        void ReportException(Exception exeption, Dictionary<string, string>? additionalInfo = null);

        /// <summary>
        /// Assign the current user identifier to the bits of information captured by the analytics service.
        /// </summary>
        /// <param name="userId">The id of the user currently logged in.</param>
        void SetUserId(string userId);
    }
}
