/*
 * Code-behind for a XAML page typed to ChangePasswordViewModel through TalvabexEntryPage, with its
 * markup compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using Lanrovo.Mobile.Forms.ViewModels;

namespace Lanrovo.Mobile.Forms.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ChangePasswordPage : TalvabexEntryPage<ChangePasswordViewModel>
    {
        #region Constructors

        /// <summary>
        /// InitializeComponent builds the controls declared in the page's XAML.
        /// </summary>
        public ChangePasswordPage() => InitializeComponent();

        #endregion
    }
}
