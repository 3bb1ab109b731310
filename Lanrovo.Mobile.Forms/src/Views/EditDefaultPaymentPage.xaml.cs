/*
 * Keeps the card-editing screen in step with its view model. The page listens for view model
 * property changes. From those it guesses the card brand from the first four characters,
 * highlights the matching brand icon, sets the entry length limits, and shows or clears the card
 * error. Focusing the card entry clears a stored masked number so a new one can be typed. Handlers
 * attached in the constructor and in OnViewModelSet are detached in Stop.
 */
using Lanrovo.Mobile.Forms.ViewModels;
using Lanrovo.Mobile.Forms.ViewModels.Common;
using Xamarin.Forms;
using Lanrovo.Mobile.Forms.Extensions;
using System;
using Xamarin.Forms.PancakeView;
using Tealium.Common;
using System.Text.RegularExpressions;

namespace Lanrovo.Mobile.Forms.Views
{
    public partial class EditDefaultPaymentPage : TalvabexEntryPage<EditDefaultPaymentViewModel>
    {
        public EditDefaultPaymentPage()
        {
            InitializeComponent();

            // Attached after InitializeComponent, once the entry exists; the handler reaches
            // ViewModel through null-conditional access, so a focus before a view model is set
            // does nothing.
            CreditCardEntry.Entry.Focused += OnCreditCardEntryFocused;
        }

        protected override void OnViewModelSet()
        {
            base.OnViewModelSet();

            // Subscribed only once a view model exists; Stop removes it, so each set should be
            // paired with a Stop or the handler would run more than once per change.
            ViewModel.PropertyChanged += OnViewModelPropertyChanged;
        }

        public override void Stop()
        {
            ViewModel.PropertyChanged -= OnViewModelPropertyChanged;
            CreditCardEntry.Entry.Focused -= OnCreditCardEntryFocused;

            base.Stop();
        }

        private void OnCreditCardEntryFocused(object sender, FocusEventArgs e)
        {
            // Only a stored masked number triggers the reset; once it is empty, later focuses
            // leave typed digits alone.
            if (!string.IsNullOrWhiteSpace(ViewModel?.DefaultPaymentMethod?.CardNumberMasked))
            {
                ViewModel.DefaultPaymentMethod.CardNumberMasked = string.Empty;
                CreditCardEntry.Text = string.Empty;
                // Raised by hand so the save button's binding re-reads its enabled state after the
                // masked number is cleared.
                ViewModel.RaisePropertyChanged(nameof(ViewModel.IsSaveButtonEnabled));
            }
        }

        private void OnViewModelPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case nameof(ViewModel.CardType):
                    HighlightCreditCardIcon(ViewModel.CardType);
                    break;

                case nameof(ViewModel.CreditCardNumber):
                    // The brand is detected only at exactly four characters; longer input keeps
                    // the brand found at four, and shorter input resets it to unknown. For example
                    // 5412 fails the 4 prefix, matches 5[1-5], and becomes MASTERCARD.
                    if (ViewModel.CreditCardNumber.Length == 4)
                    {
                        var cardType = GetCardTypeFromNumber(ViewModel.CreditCardNumber);
                        // When the view model reports this change, the CardType case of this same
                        // handler updates the icons.
                        ViewModel.CardType = cardType;
                    }
                    else if(ViewModel.CreditCardNumber.Length < 4)
                    {
                        ViewModel.CardType = "unknown";
                    }
                    break;

                case nameof(ViewModel.CreditCardErrorMessage):
                    // An empty or whitespace message marks the entry valid again; any other text
                    // is shown and marks it invalid.
                    if(string.IsNullOrWhiteSpace(ViewModel.CreditCardErrorMessage))
                    {
                        CreditCardEntry.ErrorMessageText = string.Empty;
                        CreditCardEntry.IsValid = true;
                    } 
                    else
                    {
                        CreditCardEntry.ErrorMessageText = ViewModel.CreditCardErrorMessage;
                        CreditCardEntry.IsValid = false;
                    }
                    break;
            }
            
        }

        private void HighlightCreditCardIcon(string cardType)
        {
            float opacityOn = 1.0f;
            float opacity30 = 0.35f;

            // Spaces are stripped and case ignored, so "American Express" matches AMERICANEXPRESS;
            // strings such as "unknown card: JCB" match no case and fall to the default.
            switch (cardType.Replace(" ", string.Empty).ToUpper())
            {
                // map them to icons based off the first 4 digits

                // https://cscc.its.fsu.edu/card-basics/bin-ranges

                case "VISA":
                    VisaIcon.Opacity = opacityOn;
                    MasterCardIcon.Opacity = opacity30;
                    DiscoverIcon.Opacity = opacity30;
                    AmxIcon.Opacity = opacity30;
                    CardSecurityCodeEntry.MaxLength = 3;
                    CreditCardEntry.MaxLength = 19;
                    break;
                case "MASTERCARD":
                    VisaIcon.Opacity = opacity30;
                    MasterCardIcon.Opacity = opacityOn;
                    DiscoverIcon.Opacity = opacity30;
                    AmxIcon.Opacity = opacity30;
                    CardSecurityCodeEntry.MaxLength = 3;
                    CreditCardEntry.MaxLength = 19;
                    break;
                case "DISCOVER":
                    VisaIcon.Opacity = opacity30;
                    MasterCardIcon.Opacity = opacity30;
                    DiscoverIcon.Opacity = opacityOn;
                    AmxIcon.Opacity = opacity30;
                    CardSecurityCodeEntry.MaxLength = 3;
                    CreditCardEntry.MaxLength = 19;
                    break;
                // For example 3712 lights this icon alone, allows a four-character security code
                // and caps the number entry at 17 rather than 19.
                case "AMERICANEXPRESS":
                    VisaIcon.Opacity = opacity30;
                    MasterCardIcon.Opacity = opacity30;
                    DiscoverIcon.Opacity = opacity30;
                    AmxIcon.Opacity = opacityOn;
                    CardSecurityCodeEntry.MaxLength = 4;
                    CreditCardEntry.MaxLength = 17;
                    break;

                // With no known brand all four icons stay fully visible and the limits return to 3
                // and 19.
                default:
                    VisaIcon.Opacity = opacityOn;
                    MasterCardIcon.Opacity = opacityOn;
                    DiscoverIcon.Opacity = opacityOn;
                    AmxIcon.Opacity = opacityOn;
                    CardSecurityCodeEntry.MaxLength = 3;
                    CreditCardEntry.MaxLength = 19;
                    break;
            }
        }

        /// <summary>
        /// Tests prefixes in order and returns at the first match, so earlier patterns win: any
        /// number starting with 4 returns VISA, and 34 or 37 return American Express before the
        /// Diners check on 36. Brands without an icon return text starting with "unknown card".
        /// </summary>
        string GetCardTypeFromNumber(string cardNumber)
        {
            Regex? check;

            check = new Regex(@"^4");
            if (check.Match(cardNumber).Success)
                return "VISA";

            check = new Regex(@"^5[1-5]");
            if (check.Match(cardNumber).Success)
                return "MASTERCARD";

            check = new Regex(@"^3[47]");
            if (check.Match(cardNumber).Success)
                return "AMERICANEXPRESS";

            // discover only:
            check = new Regex(@"^(6011|622(12[6-9]|1[3-9][0-9]|[2-8][0-9]{2}|9[0-1][0-9]|92[0-5]|64[4-9])|65)");
            // For example 6011 or 6512 returns DISCOVER here.
            if (check.Match(cardNumber).Success)
                return "DISCOVER";

            // Diners
            check = new Regex(@"^36");
            if (check.Match(cardNumber).Success)
                return "unknown card: Diners";

            // Diners - Carte Blanche
            check = new Regex(@"^30[0-5]");
            if (check.Match(cardNumber).Success)
                return "unknown card: Diners - Carte Blanche";

            // JCB
            check = new Regex(@"^35(2[89]|[3-8][0-9])");
            if (check.Match(cardNumber).Success)
                return "unknown card: JCB";

            // Visa Electron
            check = new Regex(@"^(4026|417500|4508|4844|491(3|7))");
            if (check.Match(cardNumber).Success)
                return "unknown card: Visa Electron";

            // Returned when no prefix matches, the same value the property handler sets for fewer
            // than four characters.
            return "unknown";
        }
    }
}
