/*
 * Offers the user two-factor enrollment and handles the answer. Enroll asks Account to enroll the
 * current customer. On success it either runs a callback handed in through Prepare or opens the
 * verify screen in enrollment mode, and then closes itself. Remind Me Later only closes. The image
 * path switches with the app's selected theme.
 */
using System;
using System.Windows.Input;
using Xamarin.Forms;
using CommunityToolkit.Mvvm.Messaging;
using Autofac;
using Lanrovo.Mobile.Forms.Enums;
using Lanrovo.Web.Umbraco.Mobile.ApiClients;
using System.Threading.Tasks;
using Lanrovo.Mobile.Forms.Views;

namespace Lanrovo.Mobile.Forms.ViewModels
{
	public class MFAEnrollmentViewModel : TalvabexViewModel<MFAEnrollmentViewModel.Parameters>
	{
		#region Fields / Initialization

		/// <summary>
		/// Set in Prepare. When null, a successful enrollment moves on to verification itself.
		/// </summary>
		private Func<Task> _agreeToMFACompletionHandler;

		public string TopMessage
		{
			get
			{
				return "Enable two-factor authentication for added account security";
			}
		}

		public string DetailsMessage
		{
			get
			{
				return "Lanrovo cares about the security of your account. Please consider enabling Two-Factor Authentication, or 2FA, which adds an extra layer of security, allowing you to verify new devices signing in to your account.";
			}
		}

		public string RecommendationMessage
		{
			get
			{
				return "For your security, we highly recommend all users enable 2FA.";
			}
		}

		public string Button_Text
		{
			get
			{
				return "Yes, Enable 2FA";
			}
		}

		public string NoThanksCTA_Text
		{
			get
			{
				return "Remind Me Later";
			}
		}

		public string SVGImageSource
		{
			get
			{
				// A null App.Current compares unequal to Light, so it gets the second image.
				if (App.Current?.SelectedTheme == AppTheme.Light)
				{
					return "resource://Lanrovo.Mobile.Forms.Images.2fa-1.svg?assembly=Lanrovo.Mobile.Forms";
				}
				else
				{
					return "resource://Lanrovo.Mobile.Forms.Images.2fa-2.svg?assembly=Lanrovo.Mobile.Forms";
				}
			}
		}

		public MFAEnrollmentViewModel(ILifetimeScope scope) : base(scope)
		{
			Title = "Two-Factor Authentication";
			MFAEnrollCommand = SetupAsyncCommand(MFAEnrollHandler);
			MFADeclineCommand = SetupAsyncCommand(MFADeclineHandler);
		}
		#endregion

		#region Data Binding

		public ICommand MFAEnrollCommand { get; protected set; }
		private async Task MFAEnrollHandler()
		{
			try
			{
				// Clears any error from an earlier attempt before trying again.
				SetViewModelException(null, string.Empty, string.Empty);

				// A false result, as opposed to an exception, leads to the generic alert below.
				if (await Account.Instance.EnrollMFA(Account.Instance.Customer.Id))
				{
					if (_agreeToMFACompletionHandler != null)
					{
						await _agreeToMFACompletionHandler();
					}
					else
					{
						var navigationParameter = new MFAVerifyViewModel.Parameters { verifyMode = MFAVerifyMode.DuringEnrollment };

						// Inside a modal stack the verify screen is pushed onto that stack;
						// otherwise it opens as a new modal.
						if (InModalNavigation)
							await Navigate<MFAVerifyViewModel, MFAVerifyViewModel.Parameters>(navigationParameter, true);
						else
							await NavigateModal<MFAVerifyViewModel, MFAVerifyViewModel.Parameters>(navigationParameter, true);
					}

					// Runs after either branch, so this screen closes only once the callback or
					// the verify navigation has finished.
					await Close();
				}
				else
				{
					var exceptionTitle = "Error Enrolling";
					// With the Title set in the constructor, this reads "Error enrolling in
					// Two-Factor Authentication. Please try again."
					var exceptionDetail = $"Error enrolling in " + Title + ". Please try again.";
					var exceptionButtonText = "OK";

					ShowAlert(exceptionTitle, exceptionDetail, exceptionButtonText);
				}
			}
			catch (RestAuthException ex)
			{
				string invalidNameOrPasswordTitle = "Error Enrolling";
				string invalidOneTimePasscodeDetail = "Invalid user account. Please Sign in.";
				string buttonText = "OK";

				SetViewModelException(ex, invalidNameOrPasswordTitle, invalidOneTimePasscodeDetail);
				ShowAlert(invalidNameOrPasswordTitle, invalidOneTimePasscodeDetail, buttonText);
				// The alert is shown before the logout, and this screen is not closed on this
				// path.
				Account.Instance.Logout(true);
			}
			catch (Exception ex)
			{
				// Any other failure is only logged, and the user sees no alert.
				MobileApp.Instance.LogException(ex);
			}
		}

		public ICommand MFADeclineCommand { get; protected set; }
		private async Task MFADeclineHandler()
		{
			await Close();
		}

		#endregion
		public override void Prepare(Parameters parameter)
		{
			// A null parameter leaves the handler null.
			_agreeToMFACompletionHandler = parameter?.AgreeToMFACompletionHandler;
		}

		public class Parameters
		{
			public Func<Task> AgreeToMFACompletionHandler { get; set; }
		}
	}
}
