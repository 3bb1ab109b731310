/*
 * Lets a signed-out user sign in or register, using biometric sign-in when Account says it should
 * be used. ShowSignInView follows Account.Instance.IsLoggedIn. It is refreshed through
 * LoginStateChanged, which is subscribed in Initialize and removed in Stop. Both commands show an
 * offline alert instead of navigating when the app is offline.
 */
using System;
using System.Windows.Input;
using System.Threading.Tasks;
using Autofac;
using Lanrovo.Web.Umbraco.Mobile.ApiClients;
using Plugin.Fingerprint.Abstractions;
    
namespace Lanrovo.Mobile.Forms.ViewModels
{
	public class SignedOutUserViewModel : TalvabexViewModel
	{
		public SignedOutUserViewModel(ILifetimeScope scope) : base(scope)
		{
			// Login shows and dismisses its own progress around the biometric prompt, so only the
			// register command asks for waitProgress.
			ShowLoginCommand = SetupAsyncCommand(ShowLoginHandlerAsync);
			ShowRegisterUserCommand = SetupAsyncCommand(ShowRegisterUserAsyncHandler, waitProgress: true);
		}

		public ICommand ShowLoginCommand { get; protected set; }

		public bool ShowSignInView => !Account.Instance.IsLoggedIn;

		public override async Task Initialize()
		{
			await base.Initialize();
			Account.Instance.LoginStateChanged += Instance_LoginStateChanged;
		}

		/// <summary>
		/// Virtual, so subclasses can replace or extend the reaction to login changes.
		/// </summary>
		protected virtual void Instance_LoginStateChanged(object sender, LoginStateChangedArgs e)
		{
			RaisePropertyChanged(nameof(ShowSignInView));
		}

		public override void Stop()
		{
			base.Stop();
			Account.Instance.LoginStateChanged -= Instance_LoginStateChanged;
		}

		protected async Task ShowLoginHandlerAsync()
		{
			if (MobileApp.Instance.Mode == MobileAppMode.Offline)
			{
				ShowAlert("Offline", "You must be online to sign in.", "OK");
			}
			else
			{
				if (Account.Instance.ShouldUseBiometrics)
				{
					try
					{
						ShowProgress();

						var result = await Account.Instance.BiometricVerifyAsync("Verify with " + Account.Instance.AuthType, "Sign in using your " + Account.Instance.AuthTypeScanCaption);

						// Any outcome other than Succeeded, such as a cancelled or failed scan,
						// falls back to the regular sign-in screen.
						if (result.Status != FingerprintAuthenticationResultStatus.Succeeded)
						{
							await Navigate<SignInViewModel>(true);
						}
						else
						{
							await CheckForMFAAfterSignIn(false);
						}

					}
					finally
					{
						// Runs even if verification or navigation throws, so the progress
						// indicator is always dismissed.
						DismissProgress();
					}
				}
				else
				{
					await Navigate<SignInViewModel>(true);
				}
			}
		}
		public ICommand ShowRegisterUserCommand { get; protected set; }
		protected async Task ShowRegisterUserAsyncHandler()
		{
			if (MobileApp.Instance.Mode == MobileAppMode.Offline)
			{
				ShowAlert("Offline", "You must be online to register.", "OK");
			}
			else
			{
				// Forwards this view model's own RequestedBy to registration.
				await Navigate<RegisterViewModel, RegisterViewModel.Parameters>(new RegisterViewModel.Parameters { RequestedBy = RequestedBy }, true);
			}
		}
	}
}
