/*
 * Verification-code page that builds its XAML layout, then, once a view model is attached, watches
 * ShowVerifyMethodSelection and moves keyboard focus to the code entry whenever the code stack is
 * visible.
 */
using System;
using System.ComponentModel;
using Lanrovo.Mobile.Forms.ViewModels;
using Lanrovo.Mobile.Forms.Views;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Lanrovo.Mobile.Forms.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MFAVerifyPage : TalvabexEntryPage<MFAVerifyViewModel>
    {
        public MFAVerifyPage()
        {
            try
            {
                InitializeComponent();
                // The id goes on the inner Entry, not on the wrapper control.
                verificationCodeEntry.Entry.AutomationId = "verificationCodeEntry";
            }
            catch (Exception e)
            {
                // Construction errors are logged and swallowed, so the page still gets created.
                MobileApp.Instance.LogException(e);
            }
        }

        protected override void OnViewModelSet()
        {
            base.OnViewModelSet();

            // Subscribing here rather than in the constructor ensures ViewModel is set.
            ViewModel.PropertyChanged += ViewModel_PropertyChanged;
        }

        private void ViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(ViewModel.ShowVerifyMethodSelection))
            {
                // Focus is given only when the code stack is showing.
                if (VerifyCodeStack.IsVisible)
                {
                    verificationCodeEntry.Entry.Focus();
                }
            }
        }
    }
}
