/*
 * Code-behind for a XAML-compiled page whose generic base is typed with
 * MovieRewardsMembershipManagementViewModel; it adds nothing beyond loading its markup.
 */
using Lanrovo.Framework;
using Lanrovo.Mobile.Forms.CustomElements;
using Lanrovo.Mobile.Forms.ViewModels;
using Plugin.Fingerprint;
using Plugin.Fingerprint.Abstractions;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration;
using Xamarin.Forms.PlatformConfiguration.TizenSpecific;
using Xamarin.Forms.Xaml;

namespace Lanrovo.Mobile.Forms.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MembershipManagementPage : TalvabexContentPage<MovieRewardsMembershipManagementViewModel>
    {
        public MembershipManagementPage()
        {
            // InitializeComponent is generated from the page's XAML and builds its element tree,
            // so named elements stay null until it has run.
            InitializeComponent();
        }
    }
}
