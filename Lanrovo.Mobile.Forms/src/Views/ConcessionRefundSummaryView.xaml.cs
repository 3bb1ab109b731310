/*
 * Code-behind for a view whose constructor only loads its XAML-declared layout, adding no logic.
 */
using Lanrovo.Mobile.Forms.ViewModels;
using CommunityToolkit.Mvvm.Input;
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration.WindowsSpecific;

namespace Lanrovo.Mobile.Forms.Views
{
    public partial class ConcessionsRefundSummaryView : TalvabexContentView
    {
        public ConcessionsRefundSummaryView()
        {
            // This must run before any named element from the XAML is touched.
            InitializeComponent();
        }
    }
}
