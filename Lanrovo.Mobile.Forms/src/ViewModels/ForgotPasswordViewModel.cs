/*
 * Collects an email address, asks Account to send a password reset for it, and then shows a
 * confirmation popup. ResetPassword validates, trims and submits the address. The popup gets its
 * own new instance of this view model that carries only the trimmed address in
 * ForgotPasswordEmail. Every instance registers for ClosePageMessage in its constructor, so both
 * the page's instance and the popup's instance close when that message is sent.
 */
using System;
using Autofac;
using Xamarin.Forms;
using Lanrovo.Mobile.Forms.Validation;
using CommunityToolkit.Mvvm.Messaging;
using System.Threading.Tasks;
using Lanrovo.Mobile.Forms.Views.SignIn;
using Rg.Plugins.Popup.Services;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Lanrovo.Mobile.Forms.Messages;
using Lanrovo.Web.Umbraco.Mobile.ApiClients;
using Lanrovo.Mobile.Forms.Services;

namespace Lanrovo.Mobile.Forms.ViewModels
{
	public partial class ForgotPasswordViewModel : TalvabexViewModel<ForgotPasswordViewModel.Parameters>
	{
		public ValidatableObject<string> EmailAddress => _emailAddress;
        private ValidatableObject<string> _emailAddress = new ValidatableObject<string>();
        
        /// <summary>
        /// The toolkit's source generator turns this field into a ForgotPasswordEmail property with
        /// change notification, which is why the class is partial.
        /// </summary>
        [ObservableProperty]
        private string _forgotPasswordEmail;


		public ForgotPasswordViewModel(ILifetimeScope scope) : base(scope)
		{
			Title = "Forgot Password";
			WeakReferenceMessenger.Default.Register<ClosePageMessage>(this, OnClosePageMessage);
			AutoTrackTealiumPageView = true;
            
		}

		public override void Prepare(Parameters parameter)
		{
			EmailAddress.Value = parameter.EmailAddress;
		}

		public override async Task Initialize()
		{
			await base.Initialize();
            Analytics.MeasureScreen(AnalyticsScreenNames.ForgotPassword);
		}

        /// <summary>
        /// The toolkit generates a ResetPasswordCommand from this method for the view to bind to.
        /// </summary>
        [RelayCommand]
		private async Task ResetPassword()
		{
			try
			{
				// Clearing first keeps an earlier error from lingering after the user corrects the
				// address.
				EmailAddress.ClearErrors();

				if (string.IsNullOrEmpty(EmailAddress.Value))
				{
					EmailAddress.AddError("Must enter Email Address.");
				}
				else
				{
					// A value typed with leading or trailing spaces is sent without them, and the
					// same trimmed text is shown in the popup.
					var trimmedEmail = EmailAddress.Value.Trim();

					await Account.Instance.ResetPasswordAsync(trimmedEmail);
					
					if (PopupNavigation.Instance.PopupStack.Count == 0) // If we are already in a popup we can't show another one, but the email is still sent.
					{
						ForgotPasswordViewModel vm = new ForgotPasswordViewModel(Scope);
						vm.ForgotPasswordEmail = trimmedEmail;
						var forgotPasswordPopupPage = new ForgotPasswordPopupPage()
						{
							BindingContext = vm,
						};
						await PopupNavigation.Instance.PushAsync(forgotPasswordPopupPage);
					}
				}
			}
			catch (RestResourceConflict ex)
			{
				// A conflict from the reset call is the only failure handled here: it is recorded
				// on the view model and shown as an alert, while any other exception leaves the
				// method.
				string invalidNameOrPasswordTitle = "Error Sending Request";
				string invalidOneTimePasscodeDetail = "The e-mail address was not valid.";

				SetViewModelException(ex, invalidNameOrPasswordTitle, invalidOneTimePasscodeDetail);
				ShowAlert(invalidNameOrPasswordTitle, invalidOneTimePasscodeDetail, "OK");
			}
		}

		/// <summary>
		/// This is async void because it is a messenger callback, so the catch is what keeps a
		/// failing Close from going unobserved.
		/// </summary>
		private async void OnClosePageMessage(object r, ClosePageMessage message)
		{
			try
			{
				await Close();
			}
			catch (Exception e)
			{
				MobileApp.Instance.LogException(e);
			}
		}

		public class Parameters
		{
			public string EmailAddress { get; set; }
		}
	}
}
