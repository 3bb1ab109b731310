/*
 * Wraps one subscription plan for a plan list, exposing selection state and price and savings text
 * computed from the wrapped plan. Selection starts from whether the plan is the customer's current
 * one.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using Lanrovo.Web.Umbraco.Mobile.ApiModels;
using Autofac;
using Environment = System.Environment;

namespace Lanrovo.Mobile.Forms.ViewModels
{
    public class SubscriptionPlanViewModel : SubscriptionsBaseViewModel
    {
        public SubscriptionPlan Plan { get; set; }

        private bool _isSelected;
        public bool IsSelected
        {
            get => _isSelected;
            set => SetProperty(ref _isSelected, value);
        }

        /// <summary>
        /// Places "plus tax" on its own line above the plan's price label.
        /// </summary>
        public string PriceLabelFormatted => $"plus tax{Environment.NewLine}{Plan.PriceLabel}";
        public bool ShowSavingsText => Plan.SavingsAmount > 0m;
        /// <summary>
        /// Empty when there is no positive saving; a saving of 5 in a US culture reads "Save
        /// $5.00".
        /// </summary>
        public string SavingsText => !ShowSavingsText ? string.Empty : $"Save {Plan.SavingsAmount:C}";
        public bool ShowBasePlanPrice => Plan.BasePlanPrice > 0m;

        public SubscriptionPlanViewModel(ILifetimeScope scope, SubscriptionPlan plan) : base(scope)
        {
            Plan = plan;
            // Preselects the plan the customer already has, so the list opens with the current
            // plan marked.
            IsSelected = plan.IsCurrentPlan;
        }
    }
}
