/*
 * Explains tracking-based personalization, shows the system tracking prompt when the user asks,
 * then leaves the screen by one of three exits. Prepare copies the requesting page and an optional
 * completion callback out of the Parameter before Initialize runs, and Initialize records the
 * screen measure. The Next and Done flags start as true and false and swap only after the prompt
 * call completes, so the view replaces Next with Done. The privacy policy command opens a modal
 * about page with the configured policy URL and does not change the flags.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using Autofac;
using Lanrovo.Mobile.Forms.Services;

namespace Lanrovo.Mobile.Forms.ViewModels
{
	public class AppTrackingTransparencyViewModel : TalvabexViewModel<AppTrackingTransparencyViewModel.Parameter>
	{
        #region internal stored variables
        /// <summary>
        /// Callback from the Parameter; when non-null it takes priority over RequestedBy in
        /// DoneCommandHandler.
        /// </summary>
        private Func<Task> _completionHandler;
        private IDataPrivacyMgr _dataPrivacyMgr;
        /// <summary>
        /// Backing field for the Next button's visibility; true until the tracking prompt call
        /// finishes.
        /// </summary>
        bool _showATTPromptCTA;
        /// <summary>
        /// Backing field for the Done button's visibility; false until the tracking prompt call
        /// finishes, the reverse of _showATTPromptCTA.
        /// </summary>
        bool _showDoneCTA;
	    #endregion

		#region public accessors
		public string HeaderText { get { return "We want to make this app better for you—by showing you:"; }  }
		public string Benefit1Text { get { return "<b>Movie trailers</b> you’re excited about."; } }
		public string Benefit2Text { get { return "<b>Stars & movie news</b> you’re interested in."; } }
		public string DetailsText { get { return "Select \"Allow\" on the next screen to let us use your activity in the Lanrovo app (on this device) to personalize your experience. If not, you’ll continue getting ads, but they may not be as relevant to you.\r\n\r\nLanrovo cares about your privacy. View our "; } }
        public string ShowATTPromptCTAText { get { return "Next"; } }
        public string DoneCTAText { get { return "Done"; } }

        /// <summary>
        /// SetProperty writes the field and raises the change notification, so a bound view updates
        /// when the handler flips the flag.
        /// </summary>
        public bool ShowATTPromptCTA {
            get => _showATTPromptCTA;
            set => SetProperty(ref _showATTPromptCTA, value);
        }

        public bool ShowDoneCTA {
            get => _showDoneCTA;
            set => SetProperty(ref _showDoneCTA, value);
        }

        #endregion

        public AppTrackingTransparencyViewModel(ILifetimeScope scope, IDataPrivacyMgr dataPrivacyMgr) : base (scope)
        {
            ShowATTPromptCommand = SetupAsyncCommand(ShowATTPromptCommandHandler, false, false, commandCoordinatorScope: CommandCoordinatorScope.ViewModel);
            DoneCommand = SetupAsyncCommand(DoneCommandHandler, false, false, commandCoordinatorScope: CommandCoordinatorScope.ViewModel);
            PrivacyPolicyCommand = SetupAsyncCommand(PrivacyPolicyHandler, false, false, commandCoordinatorScope: CommandCoordinatorScope.ViewModel);

            _dataPrivacyMgr = dataPrivacyMgr;

            // Initial state shows only Next, so the user has to pass through the prompt before
            // Done appears.
            ShowATTPromptCTA = true;
            ShowDoneCTA = false;
            AutoTrackTealiumPageView = true;
        }

        /// <summary>
        /// Reads parameter members without a null check, so a null Parameter throws here.
        /// </summary>
        public override void Prepare(Parameter parameter)
		{ // this is called before initialize.
			
            RequestedBy = parameter.RequestedBy;
            _completionHandler = parameter.CompletionHandler;
        }

        public override async Task Initialize()
		{
			await base.Initialize();

            Analytics.MeasureScreen(AnalyticsScreenNames.AppTrackingTransparency);
        }

        #region command methods

        public ICommand ShowATTPromptCommand { get; protected set; }
        private async Task ShowATTPromptCommandHandler(){
            // The flags are set only after this await; if the prompt call throws, both flags keep
            // their values and Next stays visible.
            await _dataPrivacyMgr.ShowAppTrackingTransparencyPrompt();

            ShowATTPromptCTA = false;
            ShowDoneCTA = true;
        }

        public ICommand DoneCommand { get; protected set; }
        private async Task DoneCommandHandler()
        {
            // Order of exits: a supplied callback wins, then a default RequestedBy, then the
            // requested page.
            if (_completionHandler != null)
            {
                //if we get a completion handler, this ViewModel isn't the main focus, the completion handler is, let it make choices
                await _completionHandler();

                // Close runs after the callback finishes, so the callback acts while this screen
                // is still open.
                await Close();
            }
            else if (RequestedBy == default(MustBeLoggedInPages))
            {
                // Reached when RequestedBy holds the enum's default value, for example when the
                // caller built a Parameter without setting it; the main page is set before this
                // screen closes.
                await SetMainPage<MainViewModel>(openMenu: false);
                await Close();
            }
            else
            {
                // A non-default RequestedBy with no callback goes to CloseThenGoToRequestedBy.
                await CloseThenGoToRequestedBy();
            }
        }

        public ICommand PrivacyPolicyCommand { get; protected set; }
        private Task PrivacyPolicyHandler(){
            // Passes ShouldSetTrackingPermission = false to the about page, along with the policy
            // URL from app settings and a fixed title.
            return Task.FromResult(NavigateModal<AboutDetailViewModel, AboutDetailViewModel.Parameters>(new AboutDetailViewModel.Parameters() { AboutUrl = MobileApp.Instance.Settings.PrivacyPolicyUrl, AboutTitle = "Privacy Policy", ShouldSetTrackingPermission = false }));
        }

        #endregion
        
		#region custom types
		/// <summary>
		/// Navigation argument for Prepare; a null CompletionHandler sends DoneCommandHandler to
		/// the RequestedBy-based exits.
		/// </summary>
		public class Parameter
		{
            public MustBeLoggedInPages RequestedBy { get; set; }
            public Func<Task> CompletionHandler { get; set; }
        }
		#endregion

	}
}
