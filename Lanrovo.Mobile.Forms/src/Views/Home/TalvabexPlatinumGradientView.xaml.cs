/*
 * Code-behind for a view whose layout comes from its compiled XAML, typed through the generic base
 * over TalvabexPlatinumGradientViewModel.
 */
using Lanrovo.Mobile.Forms.Constants;
using Lanrovo.Mobile.Forms.Effects;
using Lanrovo.Mobile.Forms.ViewModels;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Lanrovo.Mobile.Forms.Views.Home
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TalvabexPlatinumGradientView : TalvabexContentView<TalvabexPlatinumGradientViewModel>
    {
        public TalvabexPlatinumGradientView()
        {
            // InitializeComponent builds the controls declared in the XAML, so named elements are
            // unavailable before it runs.
            InitializeComponent();
        }
    }
}
