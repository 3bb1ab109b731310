using Lanrovo.Mobile.Forms.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Lanrovo.Mobile.Forms.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ResumeMembershipWelcomeBackPage
    {
        #region constructors

        /// <summary>
        /// Base type TalvabexContentPage and its view-model type argument come from the XAML root.
        /// </summary>
        public ResumeMembershipWelcomeBackPage()
        {
            InitializeComponent();
        }

        #endregion
    }
}
