/*
 * Strips the frame's margin, padding, shadow and border when the bound view model asks for content
 * only, and reloads the view model's data each time a theme is applied.
 */
using Lanrovo.Mobile.Forms.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Lanrovo.Mobile.Forms.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ForcedPauseView : TalvabexContentView<ForcedPauseViewModel>
    {
        public ForcedPauseView()
        {
            InitializeComponent();
        }

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();
            // Other binding contexts leave the frame as laid out in XAML.
            if (BindingContext is ForcedPauseViewModel)
            {
                StyleFrame();
            }
        }

        public override void ApplyTheme(AppTheme theme)
        {
            base.ApplyTheme(theme);
            // The reload runs after the base theme work on every call.
            ViewModel.LoadData();
        }

        private void StyleFrame()
        {
            // Nothing is restored when ContentOnly is false, so earlier styling stays.
            if (ViewModel != null && ViewModel.ContentOnly)
            {
                forcedPauseFrame.Margin = new Thickness(0, 0, 0, 0);
                forcedPauseFrame.Padding = new Thickness(0, 0, 0, 0);
                forcedPauseFrame.Margin = new Thickness(0, 0, 0, 0);
                forcedPauseFrame.HasShadow = false;
                forcedPauseFrame.BorderColor = Color.Transparent;
            }
        }
    }
}
