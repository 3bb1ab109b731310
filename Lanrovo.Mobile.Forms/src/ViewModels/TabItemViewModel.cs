/*
 * Holds one tab's bindable style, name and selection through properties generated by
 * ObservableProperty; a new tab starts unselected with the "Category" style.
 */
using CommunityToolkit.Mvvm.ComponentModel;

namespace Lanrovo.Mobile.Forms.ViewModels
{
    public partial class TabItemViewModel : TalvabexViewModel
    {
        public TabItemViewModel(Autofac.ILifetimeScope scope) : base(scope)
        {
            Selected = false;
            TabStyle = "Category";
        }

        [ObservableProperty]
        private string _tabStyle;

        [ObservableProperty]
        private string _tabName;

        [ObservableProperty]
        private bool _selected;
    }
}
