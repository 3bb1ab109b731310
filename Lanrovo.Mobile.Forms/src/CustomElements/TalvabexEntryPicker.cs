using System.Collections;
using System.Reflection;
using System.Runtime.CompilerServices;
using Xamarin.Forms;

namespace Lanrovo.Mobile.Forms.CustomElements
{
    /// <summary>
    /// Picker drawn like the app's entries (same text colour and size, see entryStyle), used for
    /// month, year and state choices. Title is the placeholder shown before a choice is made;
    /// ItemsSource and SelectedItem come from Picker, SelectedItem binds two-way by default.
    /// </summary>
    public class TalvabexEntryPicker : Picker
    {
        public TalvabexEntryPicker()
        {
            SetDynamicResource(TextColorProperty, "bodyTextColor");
            SetDynamicResource(TitleColorProperty, "viewedItemTextColor");
            FontSize = 16;
        }

        protected override void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            base.OnPropertyChanged(propertyName);

            // Items that are objects with a Name (the state list) show that name instead of the
            // type name ToString would give; strings and numbers show as they are.
            if (propertyName == nameof(ItemsSource) && ItemDisplayBinding == null && HasNameProperty(ItemsSource))
            {
                ItemDisplayBinding = new Binding("Name");
            }
        }

        private static bool HasNameProperty(IList items)
        {
            if (items == null || items.Count == 0 || items[0] == null)
            {
                return false;
            }

            var type = items[0].GetType();
            if (type == typeof(string) || type.IsPrimitive)
            {
                return false;
            }

            return type.GetRuntimeProperty("Name")?.PropertyType == typeof(string);
        }
    }
}
