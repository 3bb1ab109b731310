namespace Lanrovo.Mobile.Forms.DataTemplates;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

[XamlFilePath("Views/DataTemplates/PrintTypeItemImageTemplate.xaml")]
public partial class PrintTypeItemImageTemplate : Grid
{
    public PrintTypeItemImageTemplate()
    {
        // Builds the XAML view; its compiled bindings expect a PrintTypeViewModel context.
        InitializeComponent();
    }
}
