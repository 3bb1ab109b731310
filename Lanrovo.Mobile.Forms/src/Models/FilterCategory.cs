/*
 * Groups selectable filter values under a category name. Each Item raises change notifications
 * through generated properties, so toggling IsSelected can update bound views, and the constructor
 * starts Items as an empty list rather than null.
 */
using System.Collections.Generic;
using CommunityToolkit.Mvvm.ComponentModel;

namespace Lanrovo.Mobile.Forms.Models
{
    public class FilterCategory
    {
        public string Category { get; set; }

        public List<Item> Items { get; set; }

        public FilterCategory()
        {
            Items = new List<Item>();
        }
    }

    public partial class Item : ObservableObject
    {
        [ObservableProperty]
        private string _value;

        [ObservableProperty]
        private string _displayName;

        [ObservableProperty]
        private bool _isSelected;
    }
}
