using FFImageLoading;
using CommunityToolkit.Mvvm.Input;
using Lanrovo.Mobile.Forms.Constants;
using Lanrovo.Mobile.Forms.CustomElements;
using Lanrovo.Mobile.Forms.Extensions;
using Lanrovo.Mobile.Forms.Services;
using Lanrovo.Mobile.Forms.ViewModels;
using Lanrovo.Web.Umbraco.Mobile.ApiModels;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Lanrovo.Mobile.Forms.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AccountDashboardView : TalvabexContentView
    {
    }
}
