/*
 * Loads the page's layout from its XAML file at run time, then finds each named element and stores
 * it in a field so the rest of the partial class can use it. The names exist only once the XAML
 * has been parsed, so the load must come before every lookup.
 */
using Lanrovo.Mobile.Forms.ViewModels;
using Lanrovo.Mobile.Forms.Services;
using CommunityToolkit.Mvvm.Messaging;
using Lanrovo.Web.Umbraco.Mobile.ApiModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using FFImageLoading.Svg.Forms;

namespace Lanrovo.Mobile.Forms.Views
{
    [XamlFilePath("Views/Subscription/SubscriptionConfirmationPage.xaml")]
    public partial class SubscriptionConfirmationPage : TalvabexContentPage<SubscriptionConfirmationViewModel>
    {
        /// <summary>
        /// Every field set here stays unset until this runs, so it must run before code reads them.
        /// </summary>
        private void __InitComponentRuntime()
        {
            // Builds the visual tree from the XAML tied to this type and records its named
            // elements in the page's name scope, where the lookups below search.
            global::Xamarin.Forms.Xaml.Extensions.LoadFromXaml(this, typeof(SubscriptionConfirmationPage));
            // Each lookup casts the named element to the field's type, so the name and type here
            // must match those in the XAML.
            mainStack = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.StackLayout>(this, "mainStack");
            SignedOutUserTemplate = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Lanrovo.Mobile.Forms.Views.SignedOutUserSubscriptionTemplate>(this, "SignedOutUserTemplate");
            welcomeStack = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.StackLayout>(this, "welcomeStack");
            LoyaltyMessagesStack = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.StackLayout>(this, "LoyaltyMessagesStack");
            TotalMessageLabel = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Label>(this, "TotalMessageLabel");
            LoyaltyMessagesRepeater = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.StackLayout>(this, "LoyaltyMessagesRepeater");
            MFAEnablePanel = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Lanrovo.Mobile.Forms.Views.MFAEnableCardView>(this, "MFAEnablePanel");
        }
    }
}
