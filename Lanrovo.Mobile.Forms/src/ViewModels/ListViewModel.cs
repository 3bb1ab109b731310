/*
 * Exposes one observable collection of untyped items. The toolkit's [ObservableProperty] generates
 * a ListItems property that raises change notifications, and the constructor starts it empty
 * rather than null.
 */
using Lanrovo.Mobile.Forms.Utilities;
using CommunityToolkit.Mvvm.ComponentModel;

namespace Lanrovo.Mobile.Forms.ViewModels
{
    public partial class ListViewModel : ObservableObject
    {
        [ObservableProperty]
        private ObservableRangeCollection<object> _listItems;

        public ListViewModel()
        {
            ListItems = new ObservableRangeCollection<object>();
        }
    }
}
