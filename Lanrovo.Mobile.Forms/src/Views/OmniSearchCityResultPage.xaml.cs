/*
 * Defines a page whose markup is compiled at build time and whose base class is given
 * OmniSearchCityResultViewModel as its type argument.
 */
using CommunityToolkit.Mvvm.Messaging;

using Xamarin.CommunityToolkit.Extensions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using Lanrovo.Mobile.Forms.ViewModels;

namespace Lanrovo.Mobile.Forms.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class OmniSearchCityResultPage : TalvabexContentPage<OmniSearchCityResultViewModel>
    {
        public OmniSearchCityResultPage()
        {
            // This builds the compiled XAML layout, so named elements from the markup only exist
            // after this call.
            InitializeComponent();
        }
    }
}
