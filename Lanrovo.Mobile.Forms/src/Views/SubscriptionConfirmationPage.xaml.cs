/*
 * Once the page's view model is set, two child view models are built from its Scope and
 * initialized one after another, each then handed to its panel; Stop stops whichever exist, then
 * the page. Setup exceptions are logged, not rethrown.
 */
using System;
using Lanrovo.Mobile.Forms.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Lanrovo.Mobile.Forms.Views
{
	[XamlFilePath("Views/Subscription/SubscriptionConfirmationPage.xaml")]
	public partial class SubscriptionConfirmationPage : TalvabexContentPage<SubscriptionConfirmationViewModel>
	{
		SignedOutUserSubscriptionViewModel _signedOutSubscriptionViewModel;
		MFAEnableCardViewModel _mfaEnableCardViewModel;


		public SubscriptionConfirmationPage ()
		{
			InitializeComponent ();
		}

        protected override async void OnViewModelSet()
        {
            base.OnViewModelSet();

            try
            {
                // ViewModel.Scope is read here, so this depends on the page view model already
                // being assigned.
                _signedOutSubscriptionViewModel = new SignedOutUserSubscriptionViewModel(ViewModel.Scope)
                {
                    ShouldPopNavigationToRoot = true
                };
                // Initialization is awaited before assignment, so the template only ever receives
                // an initialized view model.
                await _signedOutSubscriptionViewModel.Initialize();
                SignedOutUserTemplate.ViewModel = _signedOutSubscriptionViewModel;

                _mfaEnableCardViewModel = new MFAEnableCardViewModel(ViewModel.Scope);
                await _mfaEnableCardViewModel.Initialize();
                MFAEnablePanel.ViewModel = _mfaEnableCardViewModel;
            }
            catch(Exception e)
            {
                // If the first child fails, the second is never created and its field stays null.
                MobileApp.Instance.LogException(e);
            }
        }

        public override void Stop()
        {
            // These null checks cover Stop running before setup finished or after it failed
            // partway.
            if (_signedOutSubscriptionViewModel != null)
            {
                _signedOutSubscriptionViewModel.Stop();
            }

            if (_mfaEnableCardViewModel != null)
            {
                _mfaEnableCardViewModel.Stop();
            }

            base.Stop();
        }

    }
}
