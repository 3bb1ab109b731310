using System.Runtime.CompilerServices;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Lanrovo.Mobile.Forms.Effects;

namespace Lanrovo.Mobile.Forms.Views
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class ErrorLoadingPanel : Frame
	{
		public ErrorLoadingPanel()
		{
			InitializeComponent();			

            // A missing key throws here, and a resource that is not a ControlTemplate sets null.
            this.ControlTemplate = App.Current.Resources["ErrorLoadingPanelKey"] as ControlTemplate;
        }

        protected override void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            //Fix for setting a control template when BackgroundColor is set.
            //It clears the background color binding which in turn clears the shadow effects.
            base.OnPropertyChanged(propertyName);

            if (propertyName == "BackgroundColor")
            {
                // Clear first so repeated background colour changes leave exactly one shadow
                // effect.
                ErrorLoadingFrame.Effects.Clear();
                ErrorLoadingFrame.Effects.Add(new ViewShadowEffect());
            }
        }		
	}
}
