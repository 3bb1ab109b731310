/*
 * Page for NewVersionViewModel whose constructor builds the XAML-defined layout and then sets
 * HideOmniSearch.
 */
using Lanrovo.Mobile.Forms.ViewModels;

namespace Lanrovo.Mobile.Forms.Views
{
	public partial class NewVersionPage : TalvabexContentPage<NewVersionViewModel>
	{
		public NewVersionPage()
		{
			InitializeComponent();
			// Hide the Omni Search Bar
			HideOmniSearch = true;
		}
	}
}
