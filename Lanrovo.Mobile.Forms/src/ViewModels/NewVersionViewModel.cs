/*
 * Backs the forced-update screen. The constructor fills the fixed title, heading and button texts
 * and wires GoToAppStore. NewAppMessage names the store for the running platform, and the command
 * sends the user on through an IAppStoreDirector resolved from the lifetime scope.
 */
using Xamarin.Forms;
using Autofac;

namespace Lanrovo.Mobile.Forms.ViewModels
{
    public class NewVersionViewModel : TalvabexViewModel
    {

        private string _headingText;
        public string HeadingText
        {
            get 
            {
                return _headingText; 
            }
            protected set
            {
                // An equal value returns early so that no change notification is raised;
                // UpdateButtonTitle uses the same guard.
                if (_headingText == value)
                {
                    return;
                }

                _headingText = value;

                RaisePropertyChanged(nameof(HeadingText));
            }
        }

        public string NewAppMessage
        {
            get
            {
                string storeName;
                // Only Android gets "Google Play"; iOS, Test and any other platform all get "the
                // App Store".
                switch (MobileApp.Instance.Platform)
                {
                    case Framework.Enums.Mobile.Platform.Android:
                        storeName = "Google Play";
                        break;
                    case Framework.Enums.Mobile.Platform.iOS:
                        storeName = "the App Store";
                        break;
                    case Framework.Enums.Mobile.Platform.Test:
                        storeName = "the App Store";
                        break;
                    default:
                        storeName = "the App Store";
                        break;
                }
                return $"Your version of the Lanrovo Theatres App is out of date. Please update to the latest version from {storeName}.";
            }
        }

        private string _updateButtonTitle;
        public string UpdateButtonTitle
        {
            get 
            {
                return _updateButtonTitle; 
            }
            protected set
            {
                if(_updateButtonTitle == value)
                {
                    return;
                }

                _updateButtonTitle = value;

                RaisePropertyChanged(nameof(UpdateButtonTitle));
            }
        }

        public NewVersionViewModel(Autofac.ILifetimeScope scope) : base(scope)
        {
            Title = "Lanrovo";
            UpdateButtonTitle = "Update Now";
            HeadingText = "Update Required";
            // This Command overload wraps a parameterless action, so any command parameter sent by
            // the view is ignored.
            GoToAppStore = new Command(GoToAppStoreHandler);
        }

        public System.Windows.Input.ICommand GoToAppStore { get; protected set; }

        private void GoToAppStoreHandler()
        {
            // Because TryResolve is used, a scope without an IAppStoreDirector registration makes
            // the command do nothing instead of throwing.
            if (Scope.TryResolve<Mobile.Forms.Services.IAppStoreDirector>(out var director))
            {
                director.GoToAppStore();
            }
        }
    }
}
