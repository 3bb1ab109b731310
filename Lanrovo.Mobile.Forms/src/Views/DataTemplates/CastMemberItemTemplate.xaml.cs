/*
 * Stack layout built from its compiled XAML markup when constructed; holds no logic of its own.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Lanrovo.Mobile.Forms.Views.DataTemplates
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CastMemberItemTemplate : StackLayout
    {
        public CastMemberItemTemplate()
        {
            InitializeComponent();
        }
    }
}
