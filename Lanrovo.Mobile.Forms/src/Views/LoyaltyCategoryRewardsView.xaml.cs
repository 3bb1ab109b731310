/*
 * Keeps this view bound to its own view model: the first LoyaltyCategoryRewardsViewModel set as
 * binding context is remembered, and any later context of another type, or null, is replaced with
 * it. Each change is logged to the console first.
 */
using System;
using Lanrovo.Mobile.Forms.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Lanrovo.Mobile.Forms.Views
{
    public partial class LoyaltyCategoryRewardsView : TalvabexContentView<LoyaltyCategoryRewardsViewModel>
    {
        /// <summary>
        /// Assigned only once. A later, different instance of the same type stays bound but is not
        /// stored here.
        /// </summary>
        private LoyaltyCategoryRewardsViewModel _saveViewModel;
        
        public LoyaltyCategoryRewardsView()
        {
            InitializeComponent();
        }

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();
            Console.WriteLine($"--- LoyaltyCategoryRewardsView.OnBindingContextChanged() type is {BindingContext?.GetType().Name ?? "null"}");

            UndoInternalOverriddenBinding();
        }

        private void UndoInternalOverriddenBinding()
        {
            if (BindingContext is LoyaltyCategoryRewardsViewModel)
            {
                if (_saveViewModel == null)
                {
                    _saveViewModel = BindingContext as LoyaltyCategoryRewardsViewModel;
                    Console.WriteLine($"--- LoyaltyCategoryRewardsView.OnBindingContextChanged() saved correct binding context.");
                }
            }
            else if (_saveViewModel != null)
            {
                // This assignment raises OnBindingContextChanged again, which then finds the
                // matching type and changes nothing.
                BindingContext = _saveViewModel;
                Console.WriteLine($"--- LoyaltyCategoryRewardsView.OnBindingContextChanged() binding context restored.");
            }
        }
    }
}
