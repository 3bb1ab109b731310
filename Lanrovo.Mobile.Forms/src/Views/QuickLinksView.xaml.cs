/*
 * Code-behind for a content view derived from TalvabexContentView with QuickLinksViewModel as its
 * type argument; the layout comes from paired XAML.
 */
using Lanrovo.Mobile.Forms.Effects;
using Lanrovo.Mobile.Forms.ViewModels;
using Xamarin.CommunityToolkit.Converters;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Lanrovo.Mobile.Forms.Views
{
    public partial class QuickLinksView : TalvabexContentView<QuickLinksViewModel>
    {
        public QuickLinksView()
        {
            // Builds the controls declared in the XAML; named elements stay null until this call
            // runs.
            InitializeComponent();
        }
    }
}
