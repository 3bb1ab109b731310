/*
 * Keeps exactly one tab's view model visible in a tabbed control and can scroll the selected page
 * to the top. Changes to SelectedIndex, the ViewModels property, or the items of the ViewModels
 * collection all go through UpdateSelectedTab, which hides every view model and then shows the one
 * at SelectedIndex. The collection's CollectionChanged event is subscribed only once per control.
 * Swipe between tabs starts enabled only on Android.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using Lanrovo.Mobile.Forms.Views;
using Xamarin.Forms;
using Lanrovo.Mobile.Forms.ViewModels;



namespace Lanrovo.Mobile.Forms.CustomElements
{
    public partial class TalvabexTabbedView
    {
        #region Bindable Properties
        /// <summary>
        /// Two-way binding; every assignment runs ViewModels_Changed, which may subscribe to the
        /// collection's item changes.
        /// </summary>
        public static readonly BindableProperty ViewModelsProperty =
            BindableProperty.Create(nameof(ViewModels), typeof(ObservableCollection<TalvabexViewModel>), typeof(TalvabexTabbedView), new ObservableCollection<TalvabexViewModel>(), BindingMode.TwoWay, propertyChanged: ViewModels_Changed);
        public ObservableCollection<TalvabexViewModel> ViewModels
        {
            get => GetValue(ViewModelsProperty) as ObservableCollection<TalvabexViewModel>;
            set => SetValue(ViewModelsProperty, value);
        }
        public static readonly BindableProperty TabDataTemplateProperty =
            BindableProperty.Create("TabDataTemplate", typeof(DataTemplate), typeof(TalvabexTabbedView), defaultValue: null);
        public DataTemplate TabDataTemplate
        {
            get => GetValue(TabDataTemplateProperty) as DataTemplate;
            set => SetValue(TabDataTemplateProperty, value);
        }
        public static readonly BindableProperty ContentDataTemplateProperty =
            BindableProperty.Create("ContentDataTemplate", typeof(DataTemplate), typeof(TalvabexTabbedView), defaultValue: null);
        public DataTemplate ContentDataTemplate
        {
            get => GetValue(ContentDataTemplateProperty) as DataTemplate;
            set => SetValue(ContentDataTemplateProperty, value);
        }
        /// <summary>
        /// Defaults to 0 and binds two-way, so a tab change made inside the control flows back to
        /// the bound source; each change goes through Index_Changed.
        /// </summary>
        public static readonly BindableProperty SelectedIndexProperty =
            BindableProperty.Create(nameof(SelectedIndex), typeof(int), typeof(TalvabexTabbedView), defaultValue: 0, defaultBindingMode: BindingMode.TwoWay, propertyChanged: Index_Changed);
        public int SelectedIndex
        {
            get => (int)GetValue(SelectedIndexProperty);
            set => SetValue(SelectedIndexProperty, value);
        }
        public static readonly BindableProperty IsSwipeEnabledProperty =
            BindableProperty.Create(nameof(IsSwipeEnabled), typeof(bool), typeof(TalvabexTabbedView), true, BindingMode.TwoWay);
        public bool IsSwipeEnabled
        {
            get => (bool)GetValue(IsSwipeEnabledProperty);
            set => SetValue(IsSwipeEnabledProperty, value);
        }

        #endregion
        /// <summary>
        /// Set once a CollectionChanged handler has been attached; it is never cleared, so a
        /// collection assigned afterwards gets no handler.
        /// </summary>
        private bool _collectionChangeEventWired = false;

        #region Constructor
        public TalvabexTabbedView()
        {
            InitializeComponent();
            // The constructor sets IsSwipeEnabled on every platform, so the bindable default of
            // true holds only on Android.
            if (Device.RuntimePlatform == "Android")
            {
                IsSwipeEnabled = true;
            }
            else
            {
                IsSwipeEnabled = false;
            }
        }

        #endregion

        /// <summary>
        /// Negative indexes are ignored, and equal old and new values skip the update. For example,
        /// 2 to -1 returns early, while 1 to 2 shows the second-index view model.
        /// </summary>
        private static void Index_Changed(BindableObject bindable, object oldvalue, object newvalue)
        {
            if (bindable is TalvabexTabbedView control)
            {
                int previousSelectedIndex = (int)oldvalue;
                int currentSelectedIndex = (int)newvalue;

                //guard clause for android because the index will become 0 prematurely when the tabview loads on android before displaying the content
                if (currentSelectedIndex < 0) return;

                if (previousSelectedIndex != currentSelectedIndex) control?.UpdateSelectedTab();
            }
        }

        private static void ViewModels_Changed(BindableObject bindable, object oldvalue, object newvalue)
        {
            if (bindable is TalvabexTabbedView control)
            {
                // Attaches the handler only for the first non-null collection, then refreshes
                // visibility at once so the initial SelectedIndex takes effect.
                if (control?.ViewModels != null && !control._collectionChangeEventWired)
                {
                    control.ViewModels.CollectionChanged += (sender, args) => control?.UpdateSelectedTab();
                    control._collectionChangeEventWired = true;
                    control?.UpdateSelectedTab();
                }
            }
        }

        /// <summary>
        /// All view models are hidden before the selected one is shown. With three items and
        /// SelectedIndex 1, items 0 and 2 end with IsVisible false and item 1 with true. An index
        /// at or beyond Count throws inside the try after the hiding loop has run, leaving every
        /// tab hidden and the exception logged.
        /// </summary>
        public void UpdateSelectedTab()
        {
            try
            {
                if (ViewModels == null || ViewModels.Count <= 0)
                    return;



                foreach (var viewModel in ViewModels)
                {
                    viewModel.IsVisible = false;
                }

                var currentViewModel = ViewModels[SelectedIndex];
                if (currentViewModel != null) currentViewModel.IsVisible = true;
            }
            catch (Exception ex)
            {
                // Exceptions are only logged, and nothing is reported when MobileApp.Instance is
                // null.
                MobileApp.Instance?.LogException(ex);
            }
        }

        public void ScrollToTop()
        {
            try
            {
                // This walks three levels of View children below the TabView and picks the
                // selected page by SelectedIndex at the third level. Only views implementing
                // ITalvabexScrollableView are scrolled. An index beyond that level's count throws, and
                // the exception is logged.
                var logicalFirstChildren = TabViewMain.LogicalChildren.Where(x => x is View)?.ToList();
                if (logicalFirstChildren.Count > 0)
                {
                    // ReSharper disable once PossibleNullReferenceException
                    foreach (var child in logicalFirstChildren)
                    {
                        // The same SelectedIndex is applied to the third-level list under every
                        // second-level view, so each branch must hold at least that many View
                        // children.
                        var logicalChildren = child.LogicalChildren.Where(x => x is View)?.ToList();

                        foreach (var view in logicalChildren)
                        {
                            var renderer = view.LogicalChildren.Where(x => x is View)?.ToList();

                            // Items that don't implement ITalvabexScrollableView are skipped
                            // without error.
                            if (renderer[SelectedIndex] is ITalvabexScrollableView control)
                            {
                                control.ScrollToTop();
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                MobileApp.Instance?.LogException(ex);
            }
        }
    }
}
