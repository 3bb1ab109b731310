/*
 * Loyalty scan card view that restyles its labels and loads a QR code image each time it is bound
 * to a LoyaltyQRCodeViewModel. The constructor shows or hides the wallet image depending on Apple
 * Wallet support and sets the header height from the screen width. On a binding change, text
 * styles and colors are applied right away. QR loading is then queued on the main thread, where
 * the view model is initialized only if it has no image bytes yet.
 */
using System;
using System.Threading.Tasks;
using Lanrovo.Framework.Enums.Customer;
using Lanrovo.Mobile.Forms.ViewModels;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Lanrovo.Mobile.Forms.Views.DataTemplates
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LoyaltyScanItemTemplate : TalvabexContentView<LoyaltyQRCodeViewModel>
    {
        /// <summary>
        /// Serializes assignments to qrCodeImage.Source made by the queued image loads.
        /// </summary>
        private readonly object _qrCodeImageLock = new object();
        
        public LoyaltyScanItemTemplate()
        {
            InitializeComponent();

            if (MobileApp.Instance.IsAppleWalletSupported)
            {
                // Visibility and enabled state are switched together, so a hidden wallet image is
                // also disabled.
                imgWallet.IsVisible = true;
                imgWallet.IsEnabled = true;
            }
            else
            {
                imgWallet.IsVisible = false;
                imgWallet.IsEnabled = false;
            }


            // Dividing by 16/9 gives a 16:9 header, for example a screen width of 360 gives a
            // height of 202.5.
            double heightVal = (App.Current.ScreenWidth) / (16.0 / 9.0);
            headerLayout.HeightRequest = heightVal;
        }

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();
            if (ViewModel != null)
            {
                SetTextColors();
                // OnBindingContextChanged cannot await, so the load is queued on the main thread
                // rather than awaited here.
                MainThread.BeginInvokeOnMainThread(async () => { await SetQrCodeImage(); });
            }
        }

        private async Task SetQrCodeImage()
        {
            // Initialize runs only when no bytes are present, so a view model that already holds
            // bytes is not initialized again.
            if (ViewModel != null && ViewModel.QrCodeImageBytes == null)
            {
                await ViewModel.Initialize();
            }

            // Checked again after Initialize, because initialization can still leave the bytes
            // null.
            if (ViewModel?.QrCodeImageBytes != null)
            {
                lock (_qrCodeImageLock)
                {
                    // The factory makes a new MemoryStream each time the source is read, and it
                    // reads ViewModel at that moment.
                    qrCodeImage.Source = ImageSource.FromStream(() => new System.IO.MemoryStream(ViewModel?.QrCodeImageBytes));
                }
            }
        }

        private void SetTextColors()
        {
            try
            {
                var namedResources = App.Current.NamedResources;
                var bodyStylePlatinum = namedResources.tl_BodyTextPlatinumStyle;
                var headerStylePlatinum = namedResources.tl_HeaderPlatinumStyle;
                var ctaTextPlatinumStyle = namedResources.tl_CTATextPlatinumStyle;
                var bodyTextBoldPlatinumStyle = namedResources.tl_BodyTextBoldPlatinumStyle;
                var rewardTitlePrimaryPlatinumStyle = namedResources.tl_RewardTitlePrimaryPlatinumStyle;
                var bodyTextBoldStyle = namedResources.tl_BodyTextBoldStyle;
                var sectionHeaderStyle = namedResources.sectionHeaderStyle;
                var bodyTextStyle = namedResources.tl_BodyTextStyle;
                var headerTextStyle = namedResources.tl_HeaderLargeStyle;

                // Black stays in effect when there is no account status or the color resource is
                // not found.
                var membershipTextColor = Color.Black;

                if (Account.Instance?.CustomerAcctStatus != null)
                {
                    // The Dash program and the MCP tier use loyaltyMemberTextColor, and every
                    // other program uses loyaltyMemberMCTextColor.
                    if (Account.Instance?.CustomerAcctStatus?.Program == Program.Dash || ViewModel.IsMCPTier)
                    {
                        if (Application.Current.Resources.TryGetValue("loyaltyMemberTextColor", out object color)
                            && color != null)
                        {
                            membershipTextColor = (Color)color;
                        }
                    }
                    else
                    {
                        if (Application.Current.Resources.TryGetValue("loyaltyMemberMCTextColor", out object color)
                            && color != null)
                        {
                            membershipTextColor = (Color)color;
                        }
                    }
                }

                var loyaltyMemberMCTextColor = (Color)Application.Current.Resources["loyaltyMemberMCTextColor"];
                // The MCP tier gets the platinum styles, and other tiers get the standard header
                // and body styles.
                if (ViewModel.IsMCPTier)
                {
                    lblCustomerName.Style = rewardTitlePrimaryPlatinumStyle;
                    lblCustomerId.Style = bodyStylePlatinum;
                    lblBottomHeaderText.Style = headerStylePlatinum;
                    lblBottomText.Style = bodyStylePlatinum;
                }
                else
                {
                    lblCustomerName.Style = headerTextStyle;
                    lblCustomerId.Style = bodyTextStyle;
                    lblBottomHeaderText.Style = sectionHeaderStyle;
                    lblBottomText.Style = bodyTextStyle;
                }
                
                // Colors are set after the styles so they override the styles' colors, while the
                // customer name keeps its style color.
                lblCustomerId.TextColor = membershipTextColor;
                lblBottomHeaderText.TextColor = membershipTextColor;
                lblBottomText.TextColor = membershipTextColor;
                statusLabel.TextColor = membershipTextColor;
                membershipStatusLimitations.TextColor = membershipTextColor;
                membershipStatusPauseOrHold.TextColor = membershipTextColor;
                
            }
            catch (Exception e)
            {
                // Any failure is logged and not rethrown, which can leave the labels only partly
                // styled.
                MobileApp.Instance?.LogException(e);
            }
        }

    }
}
