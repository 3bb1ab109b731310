/*
 * A view model that holds a set of child tab view models and the selected tab index. The generic
 * subclass adds an abstract Prepare so a tabbed screen can take a navigation parameter.
 */
using System.Collections.ObjectModel;
using Autofac;

namespace Lanrovo.Mobile.Forms.ViewModels
{
    public class TalvabexTabbedViewModel : TalvabexViewModel, ITalvabexTabbedViewModel
    {
        /// <summary>
        /// Backing field read by SelectedTab; SyncSelectedTab writes it directly.
        /// </summary>
        private int _selectedTab;

        public ObservableCollection<TalvabexViewModel> TabViewModels { get; set; }
        public int SelectedTab {
            get => _selectedTab;
            set {
                _selectedTab = value;
                RaisePropertyChanged(nameof(SelectedTab));
            }
        }

        public void SyncSelectedTab(int selectedTab){ //this is a method to set a selected tab without receiving notifychanged event.
            _selectedTab = selectedTab;
        }

        public void StopAndClearTabViewModels(){
            // A null or empty collection is left as it is.
            if (TabViewModels is not null && TabViewModels.Count > 0){
                foreach(var vm in TabViewModels){
                    // Each child is stopped before the collection is replaced.
                    vm.Stop();
                }

                // A new collection replaces the old one instead of clearing it, so code holding
                // the old reference still sees the stopped children.
                TabViewModels = new ObservableCollection<TalvabexViewModel>();
            }
        }

        public TalvabexTabbedViewModel(ILifetimeScope scope) : base(scope)
        {
            TabViewModels = new ObservableCollection<TalvabexViewModel>();
        }
    }

    public abstract class TalvabexTabbedViewModel<TParameter> : TalvabexTabbedViewModel, ITalvabexViewModel<TParameter>
    {
        public abstract void Prepare(TParameter parameter);
        public TalvabexTabbedViewModel(ILifetimeScope scope) : base(scope)
        {
        }
    }
}
