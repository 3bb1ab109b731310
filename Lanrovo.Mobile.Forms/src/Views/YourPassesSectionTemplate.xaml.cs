/*
 * A Xamarin.Forms content view whose layout comes from its paired XAML, compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Lanrovo.Mobile.Forms.Views {
    [global::Xamarin.Forms.Xaml.XamlCompilationAttribute(global::Xamarin.Forms.Xaml.XamlCompilationOptions.Compile)]
    public partial class YourPassesSectionTemplate : global::Xamarin.Forms.ContentView {

        public YourPassesSectionTemplate() {
            // Builds the controls declared in the XAML, which stay unset until this call runs.
            InitializeComponent();
        }
    }
}
