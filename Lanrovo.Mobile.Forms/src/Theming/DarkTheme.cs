/*
 * A resource dictionary that fills itself at runtime from the XAML tied to its type.
 */
namespace Lanrovo.Mobile.Forms.Theming {
    using Xamarin.Forms;
    using Xamarin.Forms.Xaml;
    using Xamarin.Forms.Internals;
    
    
    public partial class DarkTheme : ResourceDictionary {
        
        private void __InitComponentRuntime() {
            // Loads the entries into this same instance rather than into a new dictionary.
            Xamarin.Forms.Xaml.Extensions.LoadFromXaml<DarkTheme>(this, typeof(DarkTheme));
        }
    }
}
