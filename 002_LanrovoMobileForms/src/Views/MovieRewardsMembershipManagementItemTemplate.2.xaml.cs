using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Lanrovo.Mobile.Forms.Views
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class MovieRewardsMembershipManagementItemTemplate : Frame
	{
		public MovieRewardsMembershipManagementItemTemplate()
		{
			InitializeComponent();
			// Must follow InitializeComponent, because the XAML load assigns the repeater fields.
			InitializeBenefitsTemplates();
		}

		private void InitializeBenefitsTemplates()
		{
			MovieFanCurrentBenefitsRepeater.ItemTemplate = new DataTemplate(CreateBenefitsSection);
			// This repeater takes its template through BindableLayout instead of an ItemTemplate
			// property.
			BindableLayout.SetItemTemplate(MovieClubCurrentBenefitsRepeater, new DataTemplate(CreateBenefitsSection));
		}

		/// <summary>
		/// DataTemplate calls this per item, so each benefits section gets its own view.
		/// </summary>
		private static object CreateBenefitsSection()
		{
			return new MovieRewardsCurrentBenefitsView
			{
				StyleId = "BenefitstSection"
			};
		}
	}
}
