/*
 * Lists the named text styles a themed label can take. Default is value 0, so a label whose style
 * is never set falls back to it. Many styles have a Platinum twin declared after the standard
 * ones.
 */
namespace Lanrovo.Mobile.Forms.CustomElements {
    public enum ThemeLabelStyle {
        /// <summary>
        /// Members have no explicit values, so each is numbered by its position, and inserting a
        /// member mid-list renumbers every later member.
        /// </summary>
        Default,
        Header,
        HeaderLarge,
        HeaderBig,
        HeaderLight,
        MembershipDesc,
        DashboardTitle,
        DashboardDescription,
        BulletText,
        CardHeaderLarge,
        CardHeader,
        BulletTextGray,
        CTAButton,
        RewardTitlePrimary,
        RewardDescText,
        RewardExpirationText,
        RewardTitle,
        CTAText,
        BodyText,
        BodyTextBold,
        ItemTitle,
        RewardStatusPrimary,
        RewardStatus,
        Subtitle,
        DescriptionText,
        PrintType,
        Regular14,
        MovieSynopsis,
        RecommendedforYou,
        CategorySelected,
        Category,
        Details,
        WelcomeBackFAQ,
        MovieTitle,
        DescriptionHeader16,
        DescriptionText16,
        EventInfo,
        EventInfoBold,
        EventInfoDarker,
        EventInfoSecondary,
        SectionHeading,
        MediumBodyText,
        SmallBodyText,
        LoyaltyOutOfStockText,
        /// <summary>
        /// From here on, the Platinum-suffixed entries mirror earlier styles such as Header,
        /// CTAText, MembershipDesc and RewardTitle.
        /// </summary>
        HeaderPlatinum,
        CTATextPlatinum,
        TicketEventInfo,
        MembershipDescPlatinum,
        DashboardTitlePlatinum,
        DashboardDescriptionPlatinum,
        CategorySelectedPlatinum,
        BulletTextGrayPlatinum,
        RewardTitlePlatinum,
        EventInfoPlatinum,
        RewardTitlePrimaryPlatinum,
        ExtraLargeLabelStylePlatinum,
        BodyTextStylePlatinum,
        BodyTextBoldPlatinum,
        /// <summary>
        /// Reward card styles set from code (LoyaltyRewardItemTemplate, LoyaltyMiniRewardItemTemplate).
        /// </summary>
        ConfirmationLabel,
        FormStaticLabelContent,
        LargeButtonLabel,
        MediumTitle,
        ProfileHighlightFeature,
        RewardTitleText,
        SmallTitleText
    }
}
