/*
 * Holds a bindable value together with a list of validation error messages, raising
 * PropertyChanged so that bound views refresh. Setting Value raises a change for Value only.
 * AddError and ClearErrors raise an event with an empty property name, which tells bindings that
 * every property changed, so ErrorMessage and IsValid refresh too. Setting Value never clears
 * errors, so callers clear and re-add errors themselves.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Lanrovo.Mobile.Forms.Validation
{
    public class ValidatableObject<T> : INotifyPropertyChanged
    {
        List<string> _errors = new List<string>();

        public IReadOnlyList<string> Errors => _errors;

        /// <summary>
        /// Only the first error is shown, and an empty string is returned when there are no errors.
        /// </summary>
        public string ErrorMessage
        {
            get
            {
                if (_errors.Count == 0)
                {
                    return string.Empty;
                }
                return _errors[0];
            }

        }

        T _value;
        public T Value
        {
            get => _value;
            set {
                _value = value;
                RaisePropertyChanged(nameof(Value));
            }
        }


        public void AddError(string error)
        {
            _errors.Add(error);
            RaiseAllPropertiesChanged();
        }

        public void ClearErrors()
        {
            _errors.Clear();
            RaiseAllPropertiesChanged();
        }

        public bool IsValid => _errors.Count == 0;

        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void RaisePropertyChanged([CallerMemberName] string propertyName = "")
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        public virtual void RaiseAllPropertiesChanged()
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(string.Empty));
        }

        public ValidatableObject()
        {
        }
    }
}
