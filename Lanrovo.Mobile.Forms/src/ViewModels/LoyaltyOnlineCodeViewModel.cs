/*
 * Displays one loyalty reward's online code, either as a QR image or as copy and email actions,
 * along with captions for expiry or prior use. Prepare fills the state from Parameters,
 * deserializing the reward JSON and setting the used flag, used date, theater name and title.
 * Initialize reads that state, so Prepare has to run first for it to take effect. Initialize then
 * optionally refreshes the account and signals completion, loads share points, and fetches the QR
 * image. The display flags and captions are recomputed from CustomerReward and IsCouponUsed on
 * every read.
 */
using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Threading.Tasks;
using Autofac;
using Lanrovo.Framework.Enums.Mobile;
using Lanrovo.Mobile.Forms.Services;
using Lanrovo.Web.Umbraco.Mobile.ApiModels;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Newtonsoft.Json;
using Xamarin.Essentials;

namespace Lanrovo.Mobile.Forms.ViewModels
{
    public partial class LoyaltyOnlineCodeViewModel : LoyaltyConfirmViewModel, ITalvabexViewModel<LoyaltyOnlineCodeViewModel.Parameters>, ICloseOnSignOut
    {
        private IQrCodeService _qrCodeService;
        /// <summary>
        /// Set only by Prepare; when true, Initialize refreshes the account summary and signals
        /// redemption completion.
        /// </summary>
        private bool _redeemCompletion = false;

        /// <summary>
        /// The toolkit generates a notifying QrCodeImageBytes property from this field; it stays
        /// null unless Initialize finds ShouldShowQrCode true.
        /// </summary>
        [ObservableProperty]
        private byte[] _qrCodeImageBytes;

        public bool IsCouponUsed { get; set; }
        public DateTime CouponUsedDate { get; set; }
        public bool ShouldShowInstructions
        {
            get
            {
                return CustomerReward == null ? false : !string.IsNullOrEmpty(CustomerReward.RedemptionInstructions);
            }
        }
        /// <summary>
        /// False when no reward is loaded, and false once the coupon is used, even if the reward
        /// asks for a QR code.
        /// </summary>
        public bool ShouldShowQrCode
        {
            get
            {
                return CustomerReward == null ? false : CustomerReward.RenderQrCode && !IsCouponUsed;
            }
        }
        /// <summary>
        /// The copy and email actions are the alternative to the QR code; for example, RenderQrCode
        /// false and IsCouponUsed false gives true, while a used coupon hides both.
        /// </summary>
        public bool ShouldShowCodeActions
        {
            get
            {
                return !ShouldShowQrCode && !IsCouponUsed;
            }
        }
        public string QRCodeUseInstructions
        {
            get
            {
                return "Take this barcode to your local Lanrovo theatre, using your smartphone.";
            }
        }
        /// <summary>
        /// Reads CustomerReward without a null check, so it needs a loaded reward; the format gives
        /// the month and day without leading zeros and a four-digit year.
        /// </summary>
        public string ExpiresCaptionFormat2
        {
            get
            {
                return "Expires " + CustomerReward.ExpirationDate.ToString("M/d/yyyy");
            }
        }
        /// <summary>
        /// Also needs a loaded reward; QR rewards label the instructions section as restrictions.
        /// </summary>
        public string InstructionsTitle
        {
            get
            {
                if (CustomerReward.RenderQrCode) return "Restrictions";
                else return "How to Use Your Code";
            }
        }
        public string ExpiresCaption
        {
            get
            {
                if (!IsCouponUsed)
                    return base.ExpiresCaption;
                else
                    return string.Empty;
            }
        }
        /// <summary>
        /// Built from CouponUsedDate with the full month name and TheaterName; an empty TheaterName
        /// leaves the caption ending in " at ".
        /// </summary>
        public string CouponUsedCaption
        {
            get
            {
                if (!IsCouponUsed)
                    return string.Empty;
                else
                    return "Coupon Used " + CouponUsedDate.ToString("MMMM d, yyyy") + " at " + TheaterName;
            }
        }
        /// <summary>
        /// A blank or whitespace-only code becomes null.
        /// </summary>
        public string OnlineCode
        {
            get
            {
                if (CustomerReward == null || string.IsNullOrWhiteSpace(CustomerReward.OnlineCode))
                    return null;
                else
                    return CustomerReward.OnlineCode;
            }
        }
        public string TheaterName { get; set; } = string.Empty;

        public LoyaltyOnlineCodeViewModel(ILifetimeScope scope, IQrCodeService qrCodeService) : base(scope)
        {
            _qrCodeService = qrCodeService;
            AutoTrackTealiumPageView = true;
        }

        /// <summary>
        /// With null parameters the existing state is kept, but the title is still recomputed
        /// below.
        /// </summary>
        public void Prepare(Parameters parameters)
        {
            if (parameters != null)
            {
                _redeemCompletion = parameters.RedeemCompletion;
                CustomerReward = JsonConvert.DeserializeObject<LoyaltyCustomerReward>(parameters.Reward);
                IsCouponUsed = parameters.IsCouponUsed;
                CouponUsedDate = parameters.CouponUsedDate;
                TheaterName = parameters.TheaterName;
                InvokedFrom = parameters.InvokedFrom;
            }

            // Falls back to "Reward" when no reward is loaded or its name is null.
            Title = CustomerReward?.Name ?? "Reward";
        }

        public override async Task Initialize()
        {
            await base.Initialize();

            Analytics.MeasureScreen(AnalyticsScreenNames.LoyaltyOnlineCode);

            if (_redeemCompletion)
            {
                // The refresh is awaited, so the account summary is updated before completion is
                // signalled.
                await Account.Instance.RefreshAccountSummary(false);
                SignalRedemptionComplete();
            }

            await GetSharePoints();

            // Checked after GetSharePoints; the QR text comes from GenerateOnlineQRCode and is
            // rendered at 200 by 200.
            if (ShouldShowQrCode)
            {
                string qrCode = GenerateOnlineQRCode();
                QrCodeImageBytes = await _qrCodeService.GetQrCodeBytesAsync(qrCode, 200, 200);
            }
        }

        [RelayCommand]
        private void CopyContent()
        {
            // The clipboard task is discarded, so the toast appears without waiting for the copy;
            // with no reward the toast reads just " copied.".
            _ = Clipboard.SetTextAsync(CustomerReward?.OnlineCode);
            ShowToast(CustomerReward?.OnlineCode + " copied.");
        }

        [RelayCommand]
        private async Task SendEmail()
        {
            // The recipient address comes from the signed-in customer, so a signed-out user gets
            // an alert and IsBusy is never set.
            if (!Account.Instance.IsLoggedIn)
            {
                ShowAlert("Can't Send Email", "You must sign-in before sending email.", "OK");
                return;
            }

            try
            {
                IsBusy = true;

                // Placeholders are replaced literally; a null reward field passed to Replace
                // removes its placeholder.
                string body = await GetEmailTemplate();
                body = body.Replace("{Reward.Name}", CustomerReward.Name);
                body = body.Replace("{Reward.Description}", CustomerReward.Description);
                body = body.Replace("{Reward.OnlineCode}", CustomerReward.OnlineCode);
                body = body.Replace("{Reward.RedemptionInstructions}", CustomerReward.RedemptionInstructions);

                var message = new EmailMessage
                {
                    Subject = "Your Lanrovo Connections Reward Information",
                    To = new List<string>() { Account.Instance.Customer.Email },
                    BodyFormat = EmailBodyFormat.Html,
                    Body = body
                };

                await Email.ComposeAsync(message);
            }
            catch (FeatureNotSupportedException ex)
            {
                // Email.ComposeAsync raises this when the device has no mail client; other errors
                // go through HandleException as an alert.
                ShowAlert("Can't Send Email", "Could not find an email client or account on this device. Please add an email account to your devices default e-mail application.", "OK");
                MobileApp.Instance.LogException(ex);
            }
            catch (Exception ex)
            {
                HandleException(ex, "Can't Send Email", false, HandleExceptionType.ShowAlert);
            }
            finally
            {
                // Clears the busy flag on success and on both error paths.
                IsBusy = false;
            }
        }

        /// <summary>
        /// Every platform other than iOS uses the Android template URL; the template is downloaded
        /// as raw HTML with a client that is disposed after the single request.
        /// </summary>
        private async Task<string> GetEmailTemplate()
        {
            string url = string.Empty;
            if (MobileApp.Instance.Platform == Platform.iOS)
                url = MobileApp.Instance.Settings.OnlineCodeInstructionsEmailiOSUrl;
            else
                url = MobileApp.Instance.Settings.OnlineCodeInstructionsEmailAndroidUrl;

            var email = string.Empty;
            using (var client = new System.Net.Http.HttpClient())
            {
                email = await client.GetStringAsync(new Uri(url));
            }
            return email;
        }

        /// <summary>
        /// The prefix form is used only when the reward also has a non-blank OnlineCode; for
        /// example, OnlineCode "A1" with an empty PrefixOnlineCode returns "A1".
        /// </summary>
        public string GenerateOnlineQRCode()
        {
            if (CustomerReward == null || string.IsNullOrWhiteSpace(CustomerReward.OnlineCode))
                return null;
            else if (!string.IsNullOrEmpty(CustomerReward.PrefixOnlineCode))
                return CustomerReward.PrefixOnlineCode;
            else
                return CustomerReward.OnlineCode;
        }

        public class Parameters
        {
            public bool RedeemCompletion { get; set; }
            /// <summary>
            /// Carries the reward serialized as JSON, which Prepare deserializes into a
            /// LoyaltyCustomerReward.
            /// </summary>
            public string Reward { get; set; }
            public bool IsCouponUsed { get; set; }
            public DateTime CouponUsedDate { get; set; }
            public string InvokedFrom { get; set; }
            public string TheaterName { get; set; } = string.Empty;
        }
    }
}
