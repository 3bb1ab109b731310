/*
 * Code-behind for a compiled-XAML view that builds its components and cancels every web navigation
 * passed to its handler.
 */
using LabelHtml.Forms.Plugin.Abstractions;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Lanrovo.Mobile.Forms.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MFASelectMethodView : TalvabexContentView
    {
        public MFASelectMethodView()
        {
            InitializeComponent();
        }
        
         private void HtmlLabel_OnNavigating(object sender, WebNavigatingEventArgs e)
        {
            // Cancelling keeps the view in place instead of following the link.
            e.Cancel = true;
        }
    }
}
