using System;
using System.Threading.Tasks;
using System.Windows.Input;
using Autofac;
using CommunityToolkit.Mvvm.Messaging;
using Lanrovo.Mobile.Forms.Enums;
using Lanrovo.Mobile.Forms.Messages;

namespace Lanrovo.Mobile.Forms.ViewModels
{
    /// <summary>
    /// The card on confirmation pages that invites a signed-in customer without two-factor
    /// authentication to turn it on. Its button opens the enrollment page; the card hides itself
    /// once the customer is enrolled or signs out.
    /// </summary>
    public class MFAEnableCardViewModel : TalvabexViewModel<MFAEnableCardViewModel.Parameter>
    {
        private MFAEnrollmentViewModel.Parameters _mfaEnrollmentViewModelParameters;
        private bool _showCard;
        private bool _isListening;

        public MFAEnableCardViewModel(ILifetimeScope scope) : base(scope)
        {
            EnableMFACommand = SetupAsyncCommand(EnableMFAHandler);
        }

        public string CardTitle => "Protect your account";

        public string CardMessage => "Turn on Two-Factor Authentication, or 2FA, to verify new devices that sign in to your account.";

        public string ButtonText => "Enable 2FA";

        /// <summary>
        /// True while the customer is signed in and not enrolled.
        /// </summary>
        public bool ShowCard
        {
            get => _showCard;
            private set => SetProperty(ref _showCard, value);
        }

        public ICommand EnableMFACommand { get; protected set; }

        /// <summary>
        /// The parameters are handed to the enrollment page; without them the enrollment goes on
        /// to verification, as the enrollment page does by itself.
        /// </summary>
        public override void Prepare(Parameter parameter)
        {
            _mfaEnrollmentViewModelParameters = parameter?.MFAEnrollmentViewModelParameters;
        }

        public override async Task Initialize()
        {
            await base.Initialize();

            if (!_isListening)
            {
                _isListening = true;
                Account.Instance.LoginStateChanged += OnLoginStateChanged;
                WeakReferenceMessenger.Default.Register<MFAEnrollmentChangedMessage>(this, OnMFAEnrollmentChanged);
            }

            UpdateShowCard();
        }

        public override void Stop()
        {
            base.Stop();

            // Account.Instance lives as long as the app, so the handler must be removed or this
            // card stays referenced after its page closes.
            if (_isListening)
            {
                _isListening = false;
                Account.Instance.LoginStateChanged -= OnLoginStateChanged;
                WeakReferenceMessenger.Default.UnregisterAll(this);
            }
        }

        private void UpdateShowCard()
        {
            var customer = Account.Instance.IsLoggedIn ? Account.Instance.Customer : null;
            ShowCard = customer != null && !customer.MFAEnrolled;
        }

        private void OnLoginStateChanged(object sender, LoginStateChangedArgs e) => UpdateShowCard();

        private void OnMFAEnrollmentChanged(object r, MFAEnrollmentChangedMessage message) => UpdateShowCard();

        private async Task EnableMFAHandler()
        {
            if (!ShowCard)
            {
                return;
            }

            var callerCompletionHandler = _mfaEnrollmentViewModelParameters?.AgreeToMFACompletionHandler;
            var parameters = new MFAEnrollmentViewModel.Parameters
            {
                // Runs once the enrollment succeeded: the card hides, then the caller's next step
                // runs, or verification opens as the enrollment page would have opened it.
                AgreeToMFACompletionHandler = async () =>
                {
                    UpdateShowCard();
                    if (callerCompletionHandler != null)
                    {
                        await callerCompletionHandler();
                    }
                    else
                    {
                        await OpenVerification();
                    }
                }
            };

            // Inside a modal the page is pushed onto that modal's stack rather than opening a
            // second modal.
            if (ModalNavigationExists)
            {
                await Navigate<MFAEnrollmentViewModel, MFAEnrollmentViewModel.Parameters>(parameters, true);
            }
            else
            {
                await NavigateModal<MFAEnrollmentViewModel, MFAEnrollmentViewModel.Parameters>(parameters);
            }
        }

        private async Task OpenVerification()
        {
            var parameter = new MFAVerifyViewModel.Parameters { verifyMode = MFAVerifyMode.DuringEnrollment };
            if (ModalNavigationExists)
            {
                await Navigate<MFAVerifyViewModel, MFAVerifyViewModel.Parameters>(parameter, true);
            }
            else
            {
                await NavigateModal<MFAVerifyViewModel, MFAVerifyViewModel.Parameters>(parameter);
            }
        }

        public class Parameter
        {
            public MFAEnrollmentViewModel.Parameters MFAEnrollmentViewModelParameters { get; set; }
        }
    }
}
