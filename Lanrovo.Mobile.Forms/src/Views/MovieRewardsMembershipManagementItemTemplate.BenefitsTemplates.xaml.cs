using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Lanrovo.Mobile.Forms.Views
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class MovieRewardsMembershipManagementItemTemplate : Frame
	{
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

		/// <summary>
		/// Loader the code InitializeComponent gives the Movie Fan benefits repeater; each item gets
		/// the section CreateBenefitsSection builds.
		/// </summary>
		private class MovieFanBenefitTemplateLoader
		{
			internal object[] parentValues;
			internal MovieRewardsMembershipManagementItemTemplate root;

			internal object LoadDataTemplate() => CreateBenefitsSection();
		}

		/// <summary>
		/// The same section for the Movie Club benefits list.
		/// </summary>
		private sealed class MovieClubBenefitTemplateLoader : MovieFanBenefitTemplateLoader
		{
		}
	}
}
