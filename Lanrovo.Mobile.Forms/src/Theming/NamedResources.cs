/*
 * Gives typed, named access to entries of a Xamarin.Forms ResourceDictionary. Each property passes
 * its own name, through CallerMemberName, to one of three typed helpers, which look that name up
 * as a key in the wrapped dictionary. Nothing is cached, so every read does a fresh lookup against
 * the dictionary's current contents. A missing key is logged to the console and yields null;
 * strings and styles then come back null, while colors fail at the cast.
 */
using System;
using System.Runtime.CompilerServices;
using Xamarin.Forms;


namespace Lanrovo.Mobile.Forms.Theming
{
    /// <summary>
    /// Property names double as resource keys, so renaming or adding a property changes which entry
    /// it reads. For example, backgroundColor reads the entry keyed "backgroundColor", and the
    /// dictionary key must be spelled exactly like the property.
    /// </summary>
    public class NamedResources
    {
        /// <summary>
        /// Must be non-null before any property is read, because GetResource calls TryGetValue on
        /// it directly. The protected setter lets a subclass swap in another dictionary, and later
        /// reads then resolve against it.
        /// </summary>
        public ResourceDictionary Resources { get; protected set; }

        /// <summary>
        /// Color is a value type, so when a key is missing the null from GetResource cannot be
        /// unboxed. The read then throws NullReferenceException instead of returning a default, and
        /// an entry of another type throws InvalidCastException.
        /// </summary>
        public Color backgroundColor => GetColorResource();
        public Color cardBackgroundColor => GetColorResource();
        public Color badgeBackgroundColor => GetColorResource();
        public Color bodyTextColor => GetColorResource();
        public Color pendingItemBackgroundColor => GetColorResource();
        public Color selectedShowDateColor => GetColorResource();
        public Color showdateColor => GetColorResource();
        public Color showdayColor => GetColorResource();
        public Color toolbarBackgroundColor => GetColorResource();
        public Color toolbarTextColor => GetColorResource();

        public Color toolbarIconColor => GetColorResource();
        public Color historyImageBorderColor => GetColorResource();
        public Color saleableColor => GetColorResource();
        public Color nonsaleableColor => GetColorResource();
        public Color presaleableColor => GetColorResource();
        public Color indicatorColor => GetColorResource();
        public Color toastBackgroundColor => GetColorResource();
        public Color cornerRadiusBackgroundColor => GetColorResource();
        public Color separatorColor => GetColorResource();
        public Color notificationImageBackgroundColor => GetColorResource();
        public Color viewedItemTextColor => GetColorResource();
        public Color mcpLightBlack => GetColorResource();
        public Color tabBarBackgroundColor => GetColorResource();

        /// <summary>
        /// String entries are returned as stored. An entry under this name that is not a string
        /// yields null just like a missing one, but without the console message, since the lookup
        /// itself succeeded.
        /// </summary>
        public string qrCloseIcon => GetStringResource();
        public string closeIcon => GetStringResource();

        public string omniSearchImage => GetStringResource();

        public string visaImage => GetStringResource();
        public string amexImage => GetStringResource();
        public string mastercardImage => GetStringResource();
        public string discoverImage => GetStringResource();

        public string collapseImage => GetStringResource();
        public string expandImage => GetStringResource();
        public string favoriteImage => GetStringResource();
        public string unfavoriteImage => GetStringResource();
        public string xdImage => GetStringResource();
        public string reald3dImage => GetStringResource();
        public string auro2Image => GetStringResource();
        public string dboxImage => GetStringResource();

        public string dboxSomeImage => GetStringResource();
        public string immersiveCinemaImage => GetStringResource();
        public string imax2dImage => GetStringResource();
        public string imax3dImage => GetStringResource();
        public string ultra3dImage => GetStringResource();
        public string dolbyAtmosImage => GetStringResource();
        public string campLanrovoImage => GetStringResource();
        public string screenXImage => GetStringResource();

        public string upArrowImage => GetStringResource();
        public string downArrowImage => GetStringResource();

        public string homeTabActiveImage => GetStringResource();
        public string homeTabImage => GetStringResource();

        public string moviesTabActiveImage => GetStringResource();
        public string moviesTabImage => GetStringResource();

        public string theatersTabActiveImage => GetStringResource();
        public string theatersTabImage => GetStringResource();


        public string rewardsTabActiveImage => GetStringResource();
        public string rewardsTabImage => GetStringResource();

        public string moreTabActiveImage => GetStringResource();
        public string moreTabImage => GetStringResource();

        public string advancedTicketImage => GetStringResource();
        public string informationalMessageImage => GetStringResource();
        public string purchaseConfirmationImage => GetStringResource();
        public string rewardEarnedImage => GetStringResource();
        public string rewardUnlockedImage => GetStringResource();
        public string posterPlaceholder => GetStringResource();
        public string movieTicketDefaultImage => GetStringResource();
        public string LockIcon => GetStringResource();

        public string movieStillPlaceholder => GetStringResource();
        public string rewardStillPlaceholder => GetStringResource();

        public string historyMovieClub => GetStringResource();
        public string historyMovieRewards => GetStringResource();
        public string historyConcessions => GetStringResource();

        public string theaterPlaceholderImage => GetStringResource();
        public string radioOnImage => GetStringResource();
        public string radioOffImage => GetStringResource();
        public string castPlaceholder => GetStringResource();

        public string watchListActiveImage => GetStringResource();
        public string watchListDisabledImage => GetStringResource();

        public string swipeDeleteImage => GetStringResource();
        public string deleteImage => GetStringResource();
        public string shareIcon => GetStringResource();

        public string concessionsImage => GetStringResource();
        public string playImage => GetStringResource();
        public string moviesATTImage => GetStringResource();
        public string deliverImage => GetStringResource();
        public string pickupImage => GetStringResource();

        public string notificationOn => GetStringResource();
        public string notificationOff => GetStringResource();

        public string guestPickUp => GetStringResource();
        public string deliveryToSeat => GetStringResource();

        public string couponScanAndSave => GetStringResource();
        public string noRewardImage => GetStringResource();

        /// <summary>
        /// Style lookups behave like the string ones: a missing key and a non-Style value both
        /// produce null, which whoever applies the style has to handle.
        /// </summary>
        public Style entryLabelStyle => GetStyleResource();
        public Style entryFrameStyle => GetStyleResource();
        public Style entryLabelErrorStyle => GetStyleResource();
        public Style entryFrameErrorStyle => GetStyleResource();
        public Style primaryButtonStyle => GetStyleResource();

        public Style tl_BodyTextPlatinumStyle => GetStyleResource();
        public Style tl_HeaderPlatinumStyle => GetStyleResource();
        public Style tl_CTATextPlatinumStyle => GetStyleResource();
        public Style tl_BodyTextBoldPlatinumStyle => GetStyleResource();
        public Style tl_RewardTitlePrimaryPlatinumStyle => GetStyleResource();

        public Style sectionHeaderStyle => GetStyleResource();

        public Style tl_BodyTextBoldStyle => GetStyleResource();
        public Style tl_BodyTextStyle => GetStyleResource();

        public Style tl_HeaderLargeStyle => GetStyleResource();


        /// <summary>
        /// The dictionary is held by reference, so entries added to it later are visible through
        /// these properties.
        /// </summary>
        public NamedResources(ResourceDictionary resourceDictionary)
        {
            Resources = resourceDictionary;
        }

        /// <summary>
        /// Central lookup shared by all three helpers; it returns the raw object so each helper
        /// decides how to convert it.
        /// </summary>
        object GetResource(string name)
        {
            if (Resources.TryGetValue(name, out var value))
            {
                return value;
            }
            else
            {
                // A missing resource is written to the console rather than thrown, so it shows up
                // only in output logs while the caller receives null.
                Console.WriteLine($"---- ResourceDictionary does name contain a resource named \"{name}\"");
                return null;
            }
        }
        /// <summary>
        /// The compiler fills name with the calling property's name, so the properties here pass no
        /// argument.
        /// </summary>
        string GetStringResource([CallerMemberName] string name = "") => GetResource(name) as string;
        Style GetStyleResource([CallerMemberName] string name = "") => GetResource(name) as Style;
        /// <summary>
        /// Uses a direct cast rather than as, because as cannot target a struct such as Color; this
        /// is why missing color keys throw while string and style keys return null.
        /// </summary>
        Color GetColorResource([CallerMemberName] string name = "") => (Color)GetResource(name);

    }
}
