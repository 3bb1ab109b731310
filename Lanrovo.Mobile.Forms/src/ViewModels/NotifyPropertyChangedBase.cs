/*
 * Base implementation of INotifyPropertyChanged for view models, including a helper that stores a
 * value and raises the change event only when the value differs.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Xamarin.Essentials;
using Lanrovo.Web.Umbraco.Mobile.ApiClients;
using Lanrovo.Web.Umbraco.Mobile.ApiModels;
using Newtonsoft.Json;
using Autofac;
using Lanrovo.Mobile.Forms.Services;
using Lanrovo.Mobile.Forms.Extensions;

namespace Lanrovo.Mobile.Forms.ViewModels
{
    public class NotifyPropertyChangedBase : INotifyPropertyChanged
    {
        #region INotifyPropertyChanged Implementation

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Uses the type's default equality comparer; the event is raised only when the value
        /// changes, and the return value reports whether it did.
        /// </summary>
        public bool SetProperty<T>(ref T backingField, T value,
            [CallerMemberName] string propertyName = null)
        {
            var valueChanged = !EqualityComparer<T>.Default.Equals(value, backingField);
            if (valueChanged)
            {
                backingField = value;
                RaisePropertyChanged(propertyName);
            }
            return valueChanged;
        }

        public virtual void RaisePropertyChanged([CallerMemberName] string propertyName = "") =>
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));

        /// <summary>
        /// Passes an empty property name, which under the INotifyPropertyChanged convention tells
        /// listeners that every property may have changed.
        /// </summary>
        public virtual void RaiseAllPropertiesChanged() =>
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(String.Empty));

        #endregion
    }
}
