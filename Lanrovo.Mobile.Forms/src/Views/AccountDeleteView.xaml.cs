/*
 * Page shell tied to its view model through the generic base class.
 */
#nullable disable
namespace Lanrovo.Mobile.Forms.Views
{
  public partial class AccountDeleteView : TalvabexContentPage<Lanrovo.Mobile.Forms.ViewModels.AccountDeleteViewModel>
  {
    /// <summary>
    /// Builds the controls declared in the matching XAML markup.
    /// </summary>
    public AccountDeleteView() => this.InitializeComponent();
  }
}
