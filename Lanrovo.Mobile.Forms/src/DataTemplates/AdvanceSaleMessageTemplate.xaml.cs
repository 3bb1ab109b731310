using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Lanrovo.Mobile.Forms.DataTemplates
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AdvanceSaleMessageTemplate : ViewCell
    {
        /// <summary>
        /// Wraps AdvanceSaleMessageView in a ViewCell so lists can show the advance sale notice as
        /// a row; the cell's binding context, an AdvanceSaleMessageViewModel, flows to the view.
        /// </summary>
        public AdvanceSaleMessageTemplate()
        {
            InitializeComponent();
        }
    }
}
