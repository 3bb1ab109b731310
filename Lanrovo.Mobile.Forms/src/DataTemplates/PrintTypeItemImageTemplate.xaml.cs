/*
 * Grid subclass whose contents come from its paired XAML markup.
 */
namespace Lanrovo.Mobile.Forms.DataTemplates;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

public partial class PrintTypeItemImageTemplate : Grid
{
    public PrintTypeItemImageTemplate()
    {
        // Builds the XAML-declared children.
        InitializeComponent();
    }
}
