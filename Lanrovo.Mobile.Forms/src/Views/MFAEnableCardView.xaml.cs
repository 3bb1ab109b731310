namespace Lanrovo.Mobile.Forms.Views
{
    /// <summary>
    /// The two-factor authentication invitation on confirmation pages. The page hands it its
    /// view model; layout, bindings and visibility come from the XAML.
    /// </summary>
    public partial class MFAEnableCardView : TalvabexContentView<ViewModels.MFAEnableCardViewModel>
    {
        public MFAEnableCardView()
        {
            this.InitializeComponent();
        }
    }
}
