/*
 * Code-behind for a XAML content view whose constructor just builds the declared markup.
 */
using Lanrovo.Mobile.Forms.ViewModels;
using Xamarin.CommunityToolkit.Extensions;
using Xamarin.Forms;

namespace Lanrovo.Mobile.Forms.DataTemplates
{
    public partial class AdvanceSaleMessageView : ContentView
    {
        /// <summary>
        /// InitializeComponent is generated from the XAML and creates the child elements.
        /// </summary>
        public AdvanceSaleMessageView() => InitializeComponent();
    }
}
