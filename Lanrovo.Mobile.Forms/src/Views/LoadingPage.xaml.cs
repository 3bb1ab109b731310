/*
 * Code-behind for a page whose layout and content come entirely from its compiled XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Lanrovo.Mobile.Forms.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LoadingPage : TalvabexContentPage
	{
		public LoadingPage ()
		{
			InitializeComponent ();
        }       
    }
}
