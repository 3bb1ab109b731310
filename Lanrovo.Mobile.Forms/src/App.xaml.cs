/*
 * Builds the app's shared resources in code and assigns them as the application's resource
 * dictionary. Entries include image names, colors, font sizes, platform-specific values, styles,
 * control templates and value converters. Several styles reuse earlier local values, such as the
 * red color, the heading sizes and the medium 14 label style. Three static helpers build the
 * OnPlatform values, the image margin styles and the label styles. Obsolete-member warnings are
 * turned off for the whole file.
 */
#pragma warning disable CS0618 // Type or member is obsolete
namespace Lanrovo.Mobile.Forms {
    using System;
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using System.Drawing;
    using System.Runtime.CompilerServices;
    using System.Xml.Serialization;
    using Autofac;
    using Lanrovo.Framework;
    using Lanrovo.Mobile.Forms.Converters;
    using Lanrovo.Mobile.Forms.Services;
    using Lanrovo.Mobile.Forms.Views;
    using FFImageLoading;
    using Microsoft.Extensions.DependencyInjection;
    using Xamarin.Forms;
    
    
    [global::Xamarin.Forms.Xaml.XamlFilePathAttribute("App.xaml")]
    public partial class App : global::Xamarin.Forms.Application {
        
        /// <summary>
        /// Builds every app-wide resource in code, then assigns the dictionary once at the end, so
        /// lookups only see the completed set. Keys must be unique, since a duplicate Add throws
        /// and aborts startup.
        /// </summary>
        private void InitializeComponent() {
            var resources = new ResourceDictionary();

            resources.Add("InverseBool", new global::Xamarin.CommunityToolkit.Converters.InvertedBoolConverter());

            resources.Add("vr_overlay", "vr_banner");
            resources.Add("commingsoon_overlay", "advance_tickets");
            resources.Add("platinum_star", "ic_platinum_star");
            resources.Add("iconBrowserLink", "icon_browser_link_3");
            resources.Add("guestPickUp", "guest_pick_up");
            resources.Add("deliveryToSeat", "delivery_to_seat");
            resources.Add("couponScanAndSave", "coupon_scan_and_save");
            resources.Add("visaImage", "cc_visa");
            resources.Add("amexImage", "cc_amex");
            resources.Add("mastercardImage", "cc_mastercard");
            resources.Add("discoverImage", "cc_discover");
            resources.Add("flashImage", "flash");
            resources.Add("LockIcon", "ic_lock");
            resources.Add("movieRewardLogo", "mr_info_banner");
            resources.Add("concessionsImage", "img_concessions");
            resources.Add("concessionsPanelImage", "img_use_concessions");
            resources.Add("ticketsPanelImage", "img_use_tickets");
            resources.Add("giftCardsImageGrayCircle", "circle_gift_card_1");
            resources.Add("noRewardImage", "no_reward_image");
            resources.Add("whiteContentCopyImage", "ic_copy_2");
            resources.Add("giftCardPlaceHolderIcon", "icon_member_giftcard");
            resources.Add("giftcardNew", "giftcard_new");
            resources.Add("citiesIcon", "icon_cities");
            resources.Add("noAssetNotification", "ic_notification_c");
            resources.Add("chevronBWLeft", "ic_chevron_bw_left");
            resources.Add("chevronBWRight", "ic_chevron_bw_right");
            resources.Add("searchClearIcon", "ic_clear_1");
            resources.Add("homeTabImage", "ic_home");
            resources.Add("homeTabActiveImage", "ic_home_active");
            resources.Add("moviesTabImage", "ic_movies");
            resources.Add("moviesTabActiveImage", "ic_movies_active");
            resources.Add("theatersTabImage", "ic_theaters");
            resources.Add("theatersTabActiveImage", "ic_theaters_active");
            resources.Add("rewardsTabImage", "ic_movie_rewards");
            resources.Add("rewardsTabActiveImage", "ic_movie_rewards_active");
            resources.Add("moreTabImage", "ic_more");
            resources.Add("moreTabActiveImage", "ic_more_active");
            resources.Add("locateButtonImage", "ic_locate_pin_2");
            resources.Add("searchButtonImage", "ic_search_2");
            resources.Add("foodAndDrinkMoreImageMCP", "ic_food_and_drink_more_1");
            resources.Add("member_qr_code_avatar_mcp", "ic_profile_default_1");
            resources.Add("member_dashboard_avatar_mcp", "ic_profile_default_1");
            resources.Add("ticketIconMCP", "ticket_1");

            var lanrovoRedColor = global::Xamarin.Forms.Color.FromHex("#DD0000");
            var white = global::Xamarin.Forms.Color.FromHex("#FFFFFF");
            var mcpLightBlack = global::Xamarin.Forms.Color.FromHex("#1A1A1A");

            resources.Add("lanrovoRedColor", lanrovoRedColor);
            resources.Add("White", white);
            resources.Add("BoxColor", global::Xamarin.Forms.Color.FromHex("#EBEBEB"));
            resources.Add("AddTicketButtonColor", global::Xamarin.Forms.Color.FromHex("#D9D9D9"));
            resources.Add("PurchaseTicketsButtonColor", global::Xamarin.Forms.Color.FromHex("#464646"));
            resources.Add("DarkTextColor", global::Xamarin.Forms.Color.FromHex("#464646"));
            resources.Add("LightTextColor", global::Xamarin.Forms.Color.FromHex("#616161"));
            resources.Add("GrayColor", global::Xamarin.Forms.Color.FromHex("#484F63"));
            resources.Add("ErrorColor", global::Xamarin.Forms.Color.FromHex("#FF5252"));
            resources.Add("BackgroundGrayColor", global::Xamarin.Forms.Color.FromHex("#F4F6FA"));
            resources.Add("ToolbarBlueColor", global::Xamarin.Forms.Color.FromHex("#3063F5"));
            resources.Add("OrangeColor", global::Xamarin.Forms.Color.FromHex("#FF5E4D"));
            resources.Add("ProfileGrayColor", global::Xamarin.Forms.Color.FromHex("#AFB3BE"));
            resources.Add("BlackColor", global::Xamarin.Forms.Color.FromHex("#000000"));
            resources.Add("GreenColor", global::Xamarin.Forms.Color.FromHex("#0ACA91"));
            resources.Add("darkWhite", global::Xamarin.Forms.Color.FromHex("#FAFAFA"));
            resources.Add("lightDarkGray", global::Xamarin.Forms.Color.FromHex("#262626"));
            resources.Add("veryLightDarkGray", global::Xamarin.Forms.Color.FromHex("#717171"));
            resources.Add("darkShadedWhite", global::Xamarin.Forms.Color.FromHex("#FCFCFC"));
            resources.Add("mcpLightBlack", mcpLightBlack);
            resources.Add("mcpCTAText", global::Xamarin.Forms.Color.FromHex("#1A1A1A"));
            resources.Add("loyaltyMemberQRCodeMovieClubBGColor", global::Xamarin.Forms.Color.FromHex("#12100D"));
            resources.Add("loyaltyMemberQRCodMovieFanBGColor", global::Xamarin.Forms.Color.FromHex("#F4AF00"));
            resources.Add("loyaltyMemberTextColor", global::Xamarin.Forms.Color.FromHex("#1A1A1A"));
            resources.Add("loyaltyMemberMCTextColor", global::Xamarin.Forms.Color.FromHex("#FAFAFA"));

            double h1 = 26d;
            double h2 = 21d;
            double h3 = 18d;
            resources.Add("H1", h1);
            resources.Add("H2", h2);
            resources.Add("H3", h3);
            resources.Add("bodyText", 17d);
            resources.Add("smallText", 14d);
            resources.Add("tinyText", 11d);

            resources.Add("CircleImageBorderSize", CreateOnPlatform<double>("10", "5"));
            resources.Add("SecondaryButtonBorderSize", CreateOnPlatform<double>("2", "4"));

            resources.Add("MoviePosterStyle", CreateImageMarginStyle(15d));
            resources.Add("RedemptionsImageStyle", CreateImageMarginStyle(20d));
            var amenitiesImageStyle = CreateImageMarginStyle(20d);
            amenitiesImageStyle.Setters.Add(new Setter { Property = VisualElement.BackgroundColorProperty, Value = lanrovoRedColor });
            resources.Add("AmenitiesImageStyle", amenitiesImageStyle);

            var robotoRegular = CreateOnPlatform<string>("WorkSans-Regular", "WorkSans-Regular");
            var robotoBold = CreateOnPlatform<string>("WorkSans-Bold", "WorkSans-Bold");
            var robotoMedium = CreateOnPlatform<string>("WorkSans-SemiBold", "WorkSans-SemiBold");
            resources.Add("RobotoRegular", robotoRegular);
            resources.Add("RobotoBold", robotoBold);
            resources.Add("RobotoMedium", robotoMedium);

            string regularFamily = robotoRegular;
            string boldFamily = robotoBold;
            string mediumFamily = robotoMedium;

            resources.Add("baseBold14", CreateLabelStyle(boldFamily, 14d, true));
            resources.Add("baseBold15", CreateLabelStyle(boldFamily, 15d, true));
            resources.Add("baseBold16", CreateLabelStyle(boldFamily, 16d, true));
            resources.Add("baseBold17", CreateLabelStyle(boldFamily, 17d, true));
            resources.Add("baseBoldH3", CreateLabelStyle(boldFamily, h3, false));
            resources.Add("baseBoldH2", CreateLabelStyle(boldFamily, h2, true));
            resources.Add("baseBoldH1", CreateLabelStyle(boldFamily, h1, true));
            var baseMedium14 = CreateLabelStyle(mediumFamily, 14d, false);
            resources.Add("baseMedium14", baseMedium14);
            resources.Add("baseMedium17", CreateLabelStyle(mediumFamily, 17d, false));
            resources.Add("baseRegular9", CreateLabelStyle(regularFamily, 9d, false));
            resources.Add("baseRegular11", CreateLabelStyle(regularFamily, 11d, false));
            resources.Add("baseRegular14", CreateLabelStyle(regularFamily, 14d, false));

            var baseRegularSpaced14 = new Style(typeof(Label));
            baseRegularSpaced14.Setters.Add(new Setter { Property = Label.FontFamilyProperty, Value = regularFamily });
            baseRegularSpaced14.Setters.Add(new Setter { Property = Label.LineHeightProperty, Value = 1.5 });
            baseRegularSpaced14.Setters.Add(new Setter { Property = Label.FontSizeProperty, Value = 14d });
            resources.Add("baseRegularSpaced14", baseRegularSpaced14);

            resources.Add("baseRegular16", CreateLabelStyle(regularFamily, 16d, false));
            resources.Add("baseRegular17", CreateLabelStyle(regularFamily, 17d, false));
            resources.Add("baseRegular20", CreateLabelStyle(regularFamily, 20d, false));

            var rewardTitlePlatinumStyle = new Style(typeof(Label)) { BasedOn = baseMedium14 };
            rewardTitlePlatinumStyle.Setters.Add(new Setter { Property = Label.TextColorProperty, Value = mcpLightBlack });
            resources.Add("tl_RewardTitlePlatinumStyle", rewardTitlePlatinumStyle);

            resources.Add("amenityPlaceholder", "ic_chevron");

            var vrButtonStyle = new Style(typeof(Button));
            vrButtonStyle.Setters.Add(new Setter { Property = VisualElement.BackgroundColorProperty, Value = lanrovoRedColor });
            vrButtonStyle.Setters.Add(new Setter { Property = Button.FontAttributesProperty, Value = FontAttributes.Bold });
            vrButtonStyle.Setters.Add(new Setter { Property = Button.TextColorProperty, Value = white });
            vrButtonStyle.Setters.Add(new Setter { Property = Button.TextProperty, Value = "Book Your VR Experience" });
            vrButtonStyle.Setters.Add(new Setter { Property = Button.FontSizeProperty, Value = 18d });
            resources.Add("vrButtonStyle", vrButtonStyle);

            resources.Add("ErrorLoadingPageContentViewKey", new ControlTemplate(CreateErrorPageContent));
            resources.Add("ErrorLoadingViewKey", new ControlTemplate(CreateInlineErrorContent));
            resources.Add("ErrorLoadingInteriorKey", new ControlTemplate(CreateInteriorErrorContent));

            resources.Add("RadioButtonConverter", new BoolToRadioButtonImageConverter());
            resources.Add("creditCardToImageConverter", new CreditCardToImageConverter());
            resources.Add("dateTimeFormat", new DateTimeFormatConverter());
            resources.Add("CurrencyConverter", new DecimalToUSDollarConverter());
            resources.Add("emptyImageUrlConverter", new EmptyImageUrlConverter());
            resources.Add("IsFavoriteImageConverter", new IsFavoriteImageConverter());
            resources.Add("paymentToAmountConverter", new PaymentToAmountConverter());
            resources.Add("paymentCardNumberConverter", new PaymentCardNumberConverter());
            resources.Add("phoneNumberConverter", new PhoneNumberConverter());
            resources.Add("PrintTypeConverter", new PrintTypeToResourceNameConverter());
            resources.Add("runtimeConverter", new RuntimeConverter());
            resources.Add("HasTextConverter", new StringEmptyBooleanConverter());
            resources.Add("timeLowerFormat", new TimeFormatConverter());
            resources.Add("webEventArgsToUrlStringConverter", new WebEventArgsToUrlStringConverter());

            resources.Add("PlatinumGradientControlTemplate", new ControlTemplate(CreateGradientBackground));

            Resources = resources;
        }

        /// <summary>
        /// Builds a per-platform value; values are passed as strings (e.g. "10", "5") and converted
        /// to T when the style applies. Platforms other than iOS and Android get no entry and fall
        /// back to T's default.
        /// </summary>
        private static OnPlatform<T> CreateOnPlatform<T>(object iosValue, object androidValue) {
            // OnPlatform picks the On entry whose platform name matches the running platform. The
            // font callers pass the same string for both platforms, so "WorkSans-Bold" resolves
            // the same way on each.
            var onPlatform = new OnPlatform<T>();
            onPlatform.Platforms.Add(new On { Platform = new List<string> { "iOS" }, Value = iosValue });
            onPlatform.Platforms.Add(new On { Platform = new List<string> { "Android" }, Value = androidValue });
            return onPlatform;
        }

        /// <summary>
        /// Only the right margin is set, e.g. 15 gives Thickness(0, 0, 15, 0) to space images in a
        /// row.
        /// </summary>
        private static Style CreateImageMarginStyle(double rightMargin) {
            // The type is fully qualified because System.Drawing is also imported and declares its
            // own Image, so a bare Image would be ambiguous.
            var style = new Style(typeof(global::Xamarin.Forms.Image));
            style.Setters.Add(new Setter { Property = View.MarginProperty, Value = new Thickness(0d, 0d, rightMargin, 0d) });
            return style;
        }

        /// <summary>
        /// Bold is added only when isBold is true; baseBoldH3 passes false, so it relies on the
        /// bold font family alone without the Bold attribute.
        /// </summary>
        private static Style CreateLabelStyle(string fontFamily, double fontSize, bool isBold) {
            // With isBold true there are three setters (family, Bold, size); with false there are
            // only two, so FontAttributes keeps the label's own value.
            var style = new Style(typeof(Label));
            style.Setters.Add(new Setter { Property = Label.FontFamilyProperty, Value = fontFamily });
            if (isBold) {
                style.Setters.Add(new Setter { Property = Label.FontAttributesProperty, Value = FontAttributes.Bold });
            }
            style.Setters.Add(new Setter { Property = Label.FontSizeProperty, Value = fontSize });
            return style;
        }
    }
}
#pragma warning restore CS0618 // Type or member is obsolete
