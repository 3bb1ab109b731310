/*
 * Defines a Label subclass whose Style comes from application resources and is chosen through an
 * enum-valued bindable property instead of being set directly. Assigning LabelStyle, from XAML,
 * code or a binding, stores the value in the bindable property system, and that property's change
 * callback calls ApplyStyle. ApplyStyle turns the enum member into a fixed resource key string and
 * attaches StyleProperty to that key as a dynamic resource. The style actually shown therefore
 * depends on whichever resource entry holds that key at the time. The only state is the label's
 * own bindable property store; no fields cache a value.
 */
using Xamarin.Forms;

namespace Lanrovo.Mobile.Forms.CustomElements
{
    /// <summary>
    /// Label whose Style is picked by a ThemeLabelStyle value and pulled from application resources
    /// by key, so every label with the same value shares one style definition.
    /// </summary>
    public class ThemeLabel : Label
    {
        /// <summary>
        /// Can be set from XAML or a binding. Each change re-applies the style through the
        /// property-changed callback below.
        /// </summary>
        public ThemeLabelStyle LabelStyle
        {
            // GetValue returns the boxed enum, so the cast is an unboxing. Before anything is
            // assigned, it yields the registered default, ThemeLabelStyle.Default.
            get { return (ThemeLabelStyle)GetValue(ThemeLabelStyleProperty); }
            // Assigning the value the property already holds raises no change callback. To re-run
            // the mapping for an unchanged value, call ApplyStyle explicitly.
            set { SetValue(ThemeLabelStyleProperty, value); }
        }

        /// <summary>
        /// The default is ThemeLabelStyle.Default, and Xamarin.Forms raises propertyChanged only
        /// when the value actually changes. A label left at Default therefore never runs ApplyStyle
        /// and keeps whatever Style it was given directly.
        /// </summary>
        public static readonly BindableProperty ThemeLabelStyleProperty =
            BindableProperty.Create(nameof(LabelStyle), typeof(ThemeLabelStyle), typeof(ThemeLabel), ThemeLabelStyle.Default, BindingMode.OneWay, propertyChanged: (bindable, oldvalue, newvalue) => { ((ThemeLabel)bindable).ApplyStyle(); });

        /// <summary>
        /// Construction applies no style. With XAML, the LabelStyle attribute is assigned after the
        /// constructor returns, and that assignment fires the callback and reaches ApplyStyle.
        /// </summary>
        public ThemeLabel()
        {

        }

        /// <summary>
        /// Public so callers can re-apply the mapping on demand. SetDynamicResource keeps a live
        /// link to the resource key instead of copying the style, so replacing the dictionary entry
        /// later (for example when swapping themes) restyles existing labels without calling this
        /// again.
        /// </summary>
        public void ApplyStyle()
        {
            // Each case maps one enum member to a "tl_"-prefixed key that must exist, spelled
            // exactly the same, in a merged resource dictionary. The lookup is by string and
            // nothing here checks it, so renaming either the key or the dictionary entry breaks
            // the link without any compile error.
            switch (LabelStyle)
            {
                // Trace: setting LabelStyle to Header raises the callback, ApplyStyle lands here,
                // and StyleProperty becomes linked to "tl_HeaderStyle". The label then shows
                // whatever Style that key holds in its parents' resources or the application's
                // resources.
                case ThemeLabelStyle.Header:
                    // A later SetDynamicResource on StyleProperty replaces this link. Moving from
                    // Header to HeaderLight therefore leaves the label tracking only
                    // tl_HeaderLightStyle.
                    SetDynamicResource(StyleProperty, "tl_HeaderStyle");
                    break;
                case ThemeLabelStyle.HeaderLight:
                    SetDynamicResource(StyleProperty, "tl_HeaderLightStyle");
                    break;
                case ThemeLabelStyle.HeaderLarge:
                    SetDynamicResource(StyleProperty, "tl_HeaderLargeStyle");
                    break;
                case ThemeLabelStyle.HeaderBig:
                    SetDynamicResource(StyleProperty, "tl_HeaderBigStyle");
                    break;
                case ThemeLabelStyle.MembershipDesc:
                    SetDynamicResource(StyleProperty, "tl_MembershipDescStyle");
                    break;
                case ThemeLabelStyle.DashboardTitle:
                    SetDynamicResource(StyleProperty, "tl_DashboardTitleStyle");
                    break;
                case ThemeLabelStyle.DashboardDescription:
                    SetDynamicResource(StyleProperty, "tl_DashboardDescriptionStyle");
                    break;
                case ThemeLabelStyle.BulletText:
                    SetDynamicResource(StyleProperty, "tl_BulletTextStyle");
                    break;
                case ThemeLabelStyle.CardHeaderLarge:
                    SetDynamicResource(StyleProperty, "tl_CardHeaderLargeStyle");
                    break;
                case ThemeLabelStyle.CardHeader:
                    SetDynamicResource(StyleProperty, "tl_CardHeaderStyle");
                    break;
                case ThemeLabelStyle.BulletTextGray:
                    SetDynamicResource(StyleProperty, "tl_BulletTextGrayStyle");
                    break;
                case ThemeLabelStyle.CTAButton:
                    SetDynamicResource(StyleProperty, "tl_CTAButtonStyle");
                    break;
                case ThemeLabelStyle.RewardTitlePrimary:
                    SetDynamicResource(StyleProperty, "tl_RewardTitlePrimaryStyle");
                    break;
                case ThemeLabelStyle.RewardDescText:
                    SetDynamicResource(StyleProperty, "tl_RewardDescTextStyle");
                    break;
                case ThemeLabelStyle.RewardExpirationText:
                    SetDynamicResource(StyleProperty, "tl_RewardExpirationTextStyle");
                    break;
                // DescriptionText and DescriptionText16 point to separate keys. The trailing
                // number in a member name is copied into the key as text and is not interpreted
                // here.
                case ThemeLabelStyle.DescriptionText:
                    SetDynamicResource(StyleProperty, "tl_DescriptionTextStyle");
                    break;
                case ThemeLabelStyle.RewardTitle:
                    SetDynamicResource(StyleProperty, "tl_RewardTitleStyle");
                    break;
                case ThemeLabelStyle.CTAText:
                    SetDynamicResource(StyleProperty, "tl_CTATextStyle");
                    break;
                // CategorySelected and Category differ only in their key. Toggling LabelStyle
                // between them, for example from a binding, restyles the label on every change,
                // because each change re-enters ApplyStyle.
                case ThemeLabelStyle.CategorySelected:
                    SetDynamicResource(StyleProperty, "tl_CategorySelectedStyle");
                    break;
                case ThemeLabelStyle.Category:
                    SetDynamicResource(StyleProperty, "tl_CategoryStyle");
                    break;
                case ThemeLabelStyle.BodyText:
                    SetDynamicResource(StyleProperty, "tl_BodyTextStyle");
                    break;
                case ThemeLabelStyle.BodyTextBold:
                    SetDynamicResource(StyleProperty, "tl_BodyTextBoldStyle");
                    break;
                case ThemeLabelStyle.ItemTitle:
                    SetDynamicResource(StyleProperty, "tl_ItemTitleStyle");
                    break;
                case ThemeLabelStyle.RewardStatusPrimary:
                    SetDynamicResource(StyleProperty, "tl_RewardStatusPrimaryStyle");
                    break;
                case ThemeLabelStyle.RewardStatus:
                    SetDynamicResource(StyleProperty, "tl_RewardStatusStyle");
                    break;
                case ThemeLabelStyle.LoyaltyOutOfStockText:
                    SetDynamicResource(StyleProperty, "tl_LoyaltyOutOfStockTextStyle");
                    break;
                // The member spells "for" in lower case, but the key uses "ForYou". The dictionary
                // entry has to match the key string here, not the member name.
                case ThemeLabelStyle.RecommendedforYou:
                    SetDynamicResource(StyleProperty, "tl_RecommendedForYouStyle");
                    break;
                case ThemeLabelStyle.Subtitle:
                    SetDynamicResource(StyleProperty, "tl_SubtitleStyle");
                    break;
                case ThemeLabelStyle.PrintType:
                    SetDynamicResource(StyleProperty, "tl_PrintTypeStyle");
                    break;
                case ThemeLabelStyle.Regular14:
                    SetDynamicResource(StyleProperty, "tl_Regular14Style");
                    break;
                case ThemeLabelStyle.MovieSynopsis:
                    SetDynamicResource(StyleProperty, "tl_MovieSynopsisStyle");
                    break;
                case ThemeLabelStyle.Details:
                    SetDynamicResource(StyleProperty, "tl_DetailsStyle");
                    break;
                case ThemeLabelStyle.WelcomeBackFAQ:
                    SetDynamicResource(StyleProperty, "tl_WelcomeBackFAQStyle");
                    break;
                case ThemeLabelStyle.MovieTitle:
                    SetDynamicResource(StyleProperty, "tl_MovieTitleStyle");
                    break;
                case ThemeLabelStyle.EventInfo:
                    SetDynamicResource(StyleProperty, "tl_EventInfoStyle");
                    break;
                case ThemeLabelStyle.TicketEventInfo:
                    SetDynamicResource(StyleProperty, "tl_TicketEventInfoStyle");
                    break;
                case ThemeLabelStyle.EventInfoBold:
                    SetDynamicResource(StyleProperty, "tl_EventInfoBoldStyle");
                    break;
                case ThemeLabelStyle.EventInfoDarker:
                    SetDynamicResource(StyleProperty, "tl_EventInfoDarkerStyle");
                    break;
                // Unlike its neighbours, this key has no "Style" suffix, so the resource must be
                // defined as exactly "tl_EventInfoSecondary".
                case ThemeLabelStyle.EventInfoSecondary:
                    SetDynamicResource(StyleProperty, "tl_EventInfoSecondary");
                    break;
                case ThemeLabelStyle.SectionHeading:
                    SetDynamicResource(StyleProperty, "tl_SectionHeadingStyle");
                    break;
                case ThemeLabelStyle.MediumBodyText:
                    SetDynamicResource(StyleProperty, "tl_MediumBodyTextStyle");
                    break;
                case ThemeLabelStyle.SmallBodyText:
                    SetDynamicResource(StyleProperty, "tl_SmallBodyTextStyle");
                    break;
                case ThemeLabelStyle.DescriptionHeader16:
                    SetDynamicResource(StyleProperty, "tl_DescriptionHeader16Style");
                    break;
                case ThemeLabelStyle.DescriptionText16:
                    SetDynamicResource(StyleProperty, "tl_DescriptionText16Style");
                    break;
                // The Platinum members use their own keys, so that set can be themed separately
                // from the matching base styles above.
                case ThemeLabelStyle.HeaderPlatinum:
                    SetDynamicResource(StyleProperty, "tl_HeaderPlatinumStyle");
                    break;
                case ThemeLabelStyle.CTATextPlatinum:
                    SetDynamicResource(StyleProperty, "tl_CTATextPlatinumStyle");
                    break;
                case ThemeLabelStyle.MembershipDescPlatinum:
                    SetDynamicResource(StyleProperty, "tl_MembershipDescPlatinumStyle");
                    break;
                case ThemeLabelStyle.DashboardTitlePlatinum:
                    SetDynamicResource(StyleProperty, "tl_DashboardTitlePlatinumStyle");
                    break;
                case ThemeLabelStyle.DashboardDescriptionPlatinum:
                    SetDynamicResource(StyleProperty, "tl_DashboardDescriptionPlatinumStyle");
                    break;
                case ThemeLabelStyle.CategorySelectedPlatinum:
                    SetDynamicResource(StyleProperty, "tl_CategorySelectedPlatinumStyle");
                    break;
                case ThemeLabelStyle.BulletTextGrayPlatinum:
                    SetDynamicResource(StyleProperty, "tl_BulletTextGrayPlatinumStyle");
                    break;
                case ThemeLabelStyle.RewardTitlePlatinum:
                    SetDynamicResource(StyleProperty, "tl_RewardTitlePlatinumStyle");
                    break;
                case ThemeLabelStyle.EventInfoPlatinum:
                    SetDynamicResource(StyleProperty, "tl_EventInfoPlatinumStyle");
                    break;
                case ThemeLabelStyle.RewardTitlePrimaryPlatinum:
                    SetDynamicResource(StyleProperty, "tl_RewardTitlePrimaryPlatinumStyle");
                    break;
                // This member reuses the RewardTitlePrimaryPlatinum key, so editing that style
                // changes both.
                case ThemeLabelStyle.ExtraLargeLabelStylePlatinum:
                    SetDynamicResource(StyleProperty, "tl_RewardTitlePrimaryPlatinumStyle");
                    break;
                // The member name puts "Style" before "Platinum", but the key follows the usual
                // pattern, "tl_BodyTextPlatinumStyle". The key is what must match the dictionary.
                case ThemeLabelStyle.BodyTextStylePlatinum:
                    SetDynamicResource(StyleProperty, "tl_BodyTextPlatinumStyle");
                    break;
                case ThemeLabelStyle.BodyTextBoldPlatinum:
                    SetDynamicResource(StyleProperty, "tl_BodyTextBoldPlatinumStyle");
                    break;
                // From here on the cases are ordinary keys with no Platinum counterpart, even
                // though they sit after the Platinum group.
                case ThemeLabelStyle.ConfirmationLabel:
                    SetDynamicResource(StyleProperty, "tl_ConfirmationLabelStyle");
                    break;
                case ThemeLabelStyle.FormStaticLabelContent:
                    SetDynamicResource(StyleProperty, "tl_FormStaticLabelContentStyle");
                    break;
                case ThemeLabelStyle.LargeButtonLabel:
                    SetDynamicResource(StyleProperty, "tl_LargeButtonLabelStyle");
                    break;
                case ThemeLabelStyle.MediumTitle:
                    SetDynamicResource(StyleProperty, "tl_MediumTitleStyle");
                    break;
                case ThemeLabelStyle.ProfileHighlightFeature:
                    SetDynamicResource(StyleProperty, "tl_ProfileHighlightFeatureStyle");
                    break;
                case ThemeLabelStyle.RewardTitleText:
                    SetDynamicResource(StyleProperty, "tl_RewardTitleTextStyle");
                    break;
                // A new enum member needs its own case here as well. Without one it falls through
                // to default and the label keeps its previous Style.
                case ThemeLabelStyle.SmallTitleText:
                    SetDynamicResource(StyleProperty, "tl_SmallTitleTextStyle");
                    break;
                // Default and any member not listed leave the current Style as it is rather than
                // clearing it.
                default:
                    // Trace: a label moved from Header back to Default does raise the callback,
                    // because the value changed, but it lands here. Its link to tl_HeaderStyle
                    // therefore stays in place and it still shows the Header style.
                    break;
            }
        }
    }
}
