using Xamarin.Forms;

namespace Lanrovo.Mobile.Forms.CustomElements
{
    /// <summary>
    /// DatePicker with no border of its own; TalvabexEntryDatePicker wraps it in the entry frame.
    /// Platform renderers remove the native underline/border by targeting this type.
    /// </summary>
    public class BorderlessDatePicker : DatePicker
    {
    }
}
