/*
 * Drives the screen that asks a signed-in user to accept an updated privacy policy, updated terms,
 * or both. The caption, explanation and both link flags are read live from Account.Instance's two
 * agreement checks, so they follow whatever those checks return at binding time. Prepare supplies
 * the optional callback that decides where Agree and SignOut lead once the modal is dismissed, so
 * it has to run before either command is used.
 */
using Autofac;
using CommunityToolkit.Mvvm.DependencyInjection;
using Lanrovo.Web.Umbraco.Mobile.ApiClients;
using Lanrovo.Web.Umbraco.Mobile.ApiModels;
using System;
using System.Threading.Tasks;
using System.Windows.Input;

namespace Lanrovo.Mobile.Forms.ViewModels
{
	public class AgreementViewModel : TalvabexViewModel<AgreementViewModel.Parameter>
	{
		private Func<Task> _completionHandler;

		public string Caption
		{
			get
			{
				// Both required gives the combined wording, only privacy gives the privacy
				// wording, and every other case, including neither being required, falls through
				// to the terms wording.
				if (Account.Instance.IsPrivacyPolicyAgreementRequired() && Account.Instance.IsTermsAndConditionsAgreementRequired())
				{
					return "Updated Terms & Policies";
				}
				else if (Account.Instance.IsPrivacyPolicyAgreementRequired())
				{
					return "Updated Privacy Policy";
				}
				else
				{
					return "Updated Terms & Conditions";
				}
			}
		}

		public string Explanation
		{
			get
			{
				// Uses the same three-way split as Caption, so the caption and the explanation
				// always name the same documents.
				if (Account.Instance.IsPrivacyPolicyAgreementRequired() && Account.Instance.IsTermsAndConditionsAgreementRequired())
				{
					return "We’ve updated our Terms & Conditions and Privacy Policy. Please review and agree before continuing to use the Lanrovo app.";
				}
				else if (Account.Instance.IsPrivacyPolicyAgreementRequired())
				{
					return "We’ve updated our Privacy Policy. Please review and agree before continuing to use the Lanrovo app.";
				}
				else
				{
					return "We’ve updated our Terms & Conditions. Please review and agree before continuing to use the Lanrovo app.";
				}
			}
		}

		public bool ShowPrivacyPolicyLink => Account.Instance.IsPrivacyPolicyAgreementRequired();

		public bool ShowTerminsAndConditionsLink => Account.Instance.IsTermsAndConditionsAgreementRequired();

		public AgreementViewModel(ILifetimeScope scope) : base(scope)
		{
			ShowTermsAndConditions = SetupAsyncCommand(ShowTermsAndConditionsHandler);
			ShowPrivacyPolicy = SetupAsyncCommand(ShowPrivacyPolicyHandler);
			// Only Agree and SignOut pass waitProgress: true, and they are the two commands that
			// change account state.
			Agree = SetupAsyncCommand(AgreeHandler, waitProgress: true);
			SignOut = SetupAsyncCommand(SignOutHandler, waitProgress: true);
		}

		public override void Prepare(Parameter parameter)
		{
			RequestedBy = parameter.RequestedBy;
			// When this stays null, Agree returns to RequestedBy instead of calling back, and
			// SignOut only dismisses the modal.
			_completionHandler = parameter.CompletionHandler;
		}

		#region Commands

		public ICommand ShowTermsAndConditions { get; protected set; }
		private Task ShowTermsAndConditionsHandler()
		{
			var parameter = new AboutDetailViewModel.Parameters { AboutUrl = MobileApp.Instance.Settings.TermsUrl, AboutTitle = "Terms and Conditions" };
			return Navigate<AboutDetailViewModel, AboutDetailViewModel.Parameters>(parameter, true);
		}

		public ICommand ShowPrivacyPolicy { get; protected set; }
		private Task ShowPrivacyPolicyHandler()
		{
			var parameter = new AboutDetailViewModel.Parameters { AboutUrl = MobileApp.Instance.Settings.PrivacyPolicyUrl, AboutTitle = "Privacy Policy" };
			return Navigate<AboutDetailViewModel, AboutDetailViewModel.Parameters>(parameter, true);
		}

		public ICommand Agree { get; protected set; }
		private async Task AgreeHandler()
		{
			// Awaited first: if recording the agreement throws, the modal is not dismissed and no
			// callback or navigation runs.
			await Account.Instance.UpdateTermsPolicy();

			if (_completionHandler != null)
			{
				// Dismissing before the callback means the callback runs only after the agreement
				// screen is gone.
				await DismissModal();

				await _completionHandler();
			}
			else
			{
				await DismissModalThenGoToRequestedBy();
			}
		}

		public ICommand SignOut { get; protected set; }
		private async Task SignOutHandler()
		{
			Account.Instance.Logout(true);

			await DismissModal();

			// The same callback runs after sign-out as after agreement, so it has to cope with
			// both a signed-in and a signed-out account.
			if (_completionHandler != null)
			{
				await _completionHandler();
			}
		}
		#endregion

		public class Parameter
		{
			public MustBeLoggedInPages RequestedBy { get; set; }
			public Func<Task> CompletionHandler { get; set; }
		}
	}
}
