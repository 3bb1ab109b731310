/*
 * View model for a loyalty QR code screen that reads the shared Account.Instance state to decide
 * what to show. Initialize first runs the base setup, then CheckMembershipStatus sets the paused
 * or on-hold banner text, the QR image is fetched for LoyaltyID at 204 by 204, and the bottom text
 * is chosen from the account's panel message or a fixed fallback. BottomText and the bottom header
 * flag are backed by fields written directly, so Initialize raises their change notifications
 * itself. AddToWalletCommand hands the customer to a wallet service resolved from the lifetime
 * scope, if one is registered.
 */
using Autofac;
using Lanrovo.Framework.Enums;
using Lanrovo.Mobile.Common;
using Lanrovo.Mobile.Forms.Services;
using Lanrovo.Mobile.Forms.ViewModels;
using Lanrovo.Web.Umbraco.Mobile.ApiModels;
using CommunityToolkit.Mvvm.ComponentModel;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Input;
#nullable enable
namespace Lanrovo.Mobile.Forms.ViewModels
{
    public partial class LoyaltyQRCodeViewModel : TalvabexViewModel<LoyaltyQRCodeViewModel.Parameter>
    {
        /// <summary>
        /// Fallback bottom text, used when the account has no bottom panel message with a non-blank
        /// description.
        /// </summary>
        private const string _commonBottomText = "Scan at the box office and concession stand to earn points, unlock rewards and use your movie credits.";

        private string? _membershipLimitationsText;
        private string? _bottomText;
        [ObservableProperty]
        private string? _bottomHeaderText;
        [ObservableProperty]
        private byte[]? _qrCodeImageBytes;

        [ObservableProperty]
        private bool _showMovieClubPlatinumBenefits;
        private string? _pausedOrHoldMembershipStatusDisplay;
        private bool _pausedOrHoldMembershipStatusVisible;

        private IQrCodeService _qrCodeService;

        /// <summary>
        /// Prepare ignores this parameter, so TodayShowtimes is not read anywhere in this class.
        /// </summary>
        public class Parameter
        {
            public List<ConfirmationShowtimeViewModel>? TodayShowtimes { get; set; }
        }

        public bool ShowAnimation {
            get {
                return Account.Instance != null && Account.Instance.HasSubscriptionBenefits;
            }
        }
        /// <summary>
        /// True when there is no account, no status, or the status is on hold or paused.
        /// </summary>
        public bool ShowUnavailableMessage {
            get {
                return Account.Instance?.CustomerAcctStatus == null
                    || Account.Instance.CustomerAcctStatus.IsOnHold
                    || Account.Instance.CustomerAcctStatus.IsPaused;
            }
        }
        /// <summary>
        /// Gives null instead of a blank or whitespace ID; Initialize passes this value to the QR
        /// service.
        /// </summary>
        public string? LoyaltyID {
            get {
                if (!String.IsNullOrWhiteSpace(Account.Instance.LoyaltyID))
                    return Account.Instance.LoyaltyID;
                return null;
            }
        }
        /// <summary>
        /// An empty string rather than null when there is no account.
        /// </summary>
        public string? CustomerID {
            get {
                if (Account.Instance != null)
                    return Account.Instance.CustomerID;
                return "";
            }
        }
        public string? CustomerFullName {
            get {
                if (Account.Instance != null)
                    return Account.Instance.CustomerGreeting;
                return "";
            }
        }
        public string UnavailBenefitsMessage {
            get {
                return ProgramName + " benefits are unavailable while " + CustomerAccountDashStatus.ToLower();
            }
        }
        public string? MembershipLimitationsText {
            get
            {
                return _membershipLimitationsText;
            }
            set
            {
                SetProperty(ref _membershipLimitationsText, value);
            }
        }
        public string? BottomText {
            get
            {
                return _bottomText;
            }
            set
            {
                SetProperty(ref _bottomText, value);
            }
        }
        /// <summary>
        /// Computed from the field, so setting BottomHeaderText alone does not refresh it;
        /// Initialize raises its change by hand.
        /// </summary>
        public bool ShowBottomHeaderText {
            get
            {
                return !String.IsNullOrWhiteSpace(_bottomHeaderText);
            }
        }
        public ICommand AddToWalletCommand { get; protected set; }
        /// <summary>
        /// Requires a loaded status and a non-IsMCPTier account; IsMovieFan depends on this.
        /// </summary>
        public bool MemberShipBannerVisibility {
            get
            {
                return Account.Instance?.CustomerAcctStatus != null && !IsMCPTier;
            }
        }
        public string? PausedOrHoldMemberShipStatusDisplay
        {
            get { return _pausedOrHoldMembershipStatusDisplay; }
            set
            {
                SetProperty(ref _pausedOrHoldMembershipStatusDisplay, value);
            }
        }
        public bool PausedOrHoldMembershipStatusVisible
        {
            get { return _pausedOrHoldMembershipStatusVisible; }
            set { SetProperty(ref _pausedOrHoldMembershipStatusVisible, value); }
        }
        /// <summary>
        /// True only when the banner is visible and the program is MovieClub, which selects the
        /// banner file below.
        /// </summary>
        public bool IsMovieFan {
            get
            {
                if (Account.Instance?.CustomerAcctStatus == null
                    || !MemberShipBannerVisibility
                    || Account.Instance.CustomerAcctStatus.Program != Lanrovo.Framework.Enums.Customer.Program.MovieClub)
                    return false;
                return true;
            }
        }
        public string? MembershipLottieBanner {
            get
            {
                return IsMovieFan ? "Banners/MovieFanBanner.json" : "Banners/MovieClubBlackBanner.json";
            }
        }

        public LoyaltyQRCodeViewModel(ILifetimeScope scope, IQrCodeService qrCodeService) : base(scope)
        {
            _qrCodeService = qrCodeService;
            AddToWalletCommand = SetupAsyncCommand(AddToWalletHandler);
            // These start values hold until Initialize runs; the visibility flag is only ever
            // switched on, in CheckMembershipStatus.
            ShowMovieClubPlatinumBenefits = true;
            PausedOrHoldMembershipStatusVisible = false;
        }

        /// <summary>
        /// If no IAppleWallet is registered, the handler does nothing. CA1416 is the platform
        /// compatibility warning, silenced around the wallet call.
        /// </summary>
        private async Task AddToWalletHandler()
        {
            try
            {
                #pragma warning disable CA1416
                Scope.TryResolve(out IAppleWallet? wallet);
                if (wallet != null)
                {
                    await wallet.AddToPassbook(Account.Instance.CustomerID!, this);
                }
                #pragma warning restore CA1416
            }
            catch (Exception ex)
            {
                // Wallet failures are shown as an alert.
                HandleException(
                    ex,
                    "Error Attempting to add user to wallet.",
                    handleExceptionType: HandleExceptionType.ShowAlert
                );
            }
        }

        public override async Task Initialize()
        {
            await base.Initialize();

            // Runs before the QR fetch, so the paused or hold banner is set even while the image
            // is still loading.
            CheckMembershipStatus(Account.Instance?.CustomerAcctStatus?.QrCodePanelTopMessage);
            QrCodeImageBytes = await _qrCodeService.GetQrCodeBytesAsync(
                LoyaltyID,
                204,
                204);

            var bottomMsg = Account.Instance?.CustomerAcctStatus?.QrCodePanelBottomMessage;
            if (!String.IsNullOrWhiteSpace(bottomMsg?.Description))
            {
                // Where the platform newline is "\n", "Earn\n points" becomes "Earn  points" and
                // then "Earn points". It is a single pass, so three spaces still end up as two.
                _bottomText = bottomMsg.Description.Replace(Environment.NewLine, " ");
                _bottomText = _bottomText.Replace("  ", " ");
                BottomHeaderText = bottomMsg.Title;
            }
            else
            {
                _bottomText = _commonBottomText;
                BottomHeaderText = String.Empty;
            }
            // The fields were written directly, bypassing SetProperty, so the UI is only told
            // about BottomText and ShowBottomHeaderText here.
            RaisePropertyChanged(nameof(BottomText));
            RaisePropertyChanged(nameof(ShowBottomHeaderText));
        }

        public override void Prepare(Parameter parameter)
        {
        }


        /// <summary>
        /// Does nothing unless the status is paused or on hold, so active members keep the hidden
        /// banner from the constructor.
        /// </summary>
        private void CheckMembershipStatus(Message? message)
        {
            try
            {
                if (Account.Instance?.CustomerAcctStatus != null
                    && (Account.Instance.CustomerAcctStatus.IsPaused || Account.Instance.CustomerAcctStatus.IsOnHold))
                {
                    PausedOrHoldMembershipStatusVisible = true;
                    if (Account.Instance.CustomerAcctStatus.IsPaused)
                    {
                        PausedOrHoldMemberShipStatusDisplay
                                = Account.Instance.CustomerAcctStatus.PauseEndDate == null
                                                    ? "Paused"
                                                    : "Paused Until " + Account.Instance?.CustomerAcctStatus?.PauseEndDate.Value.ToShortDateString();
                    }
                    // Checked after the paused case, so an account that is both paused and on hold
                    // shows "Hold".
                    if (Account.Instance.CustomerAcctStatus.IsOnHold)
                        PausedOrHoldMemberShipStatusDisplay = "Hold";
                    // A description containing " 0%" is cleared on the shared message object
                    // itself, which sends it to the generated text below.
                    if (message?.Description != null && message.Description.Contains(" 0%"))
                        message.Description = String.Empty;
                    if (!String.IsNullOrWhiteSpace(message?.Description))
                        MembershipLimitationsText = message.Description;
                    else
                    {
                        var stateForBody = Account.Instance.CustomerAcctStatus.IsPaused
                                    ? "paused"
                                    : "on hold";
                        // For example, an on-hold account where IsMCPTier is false gets "Movie
                        // Club benefits (including 20% concession discount and member pricing on
                        // tickets) are unavailable while on hold."
                        int tempDescPercentage = IsMCPTier ? 25 : 20;
                        MembershipLimitationsText = $"Movie Club benefits (including {tempDescPercentage}% concession discount and member pricing on tickets) are unavailable while {stateForBody}.";
                    }
                }
            }
            catch (Exception ex)
            {
                // The exception is only logged and not rethrown, so Initialize goes on to load the
                // QR code and bottom text.
                MobileApp.Instance?.LogException(ex);
            }
        }
    }
}
