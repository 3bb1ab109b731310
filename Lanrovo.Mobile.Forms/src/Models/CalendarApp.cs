/*
 * Holds one selectable calendar entry; the toolkit's ObservableProperty attributes generate public
 * properties that raise change notifications whenever a field is set.
 */
using CommunityToolkit.Mvvm.ComponentModel;

namespace Lanrovo.Mobile.Forms.Models
{
    public partial class CalendarApp : ObservableObject
    {
        [ObservableProperty]
        private string _displayName;

        [ObservableProperty]
        private string _accountName;

        [ObservableProperty]
        private bool _isSelected;

        [ObservableProperty]
        private string _name;

        [ObservableProperty]
        private string _externalId;
    }
}
