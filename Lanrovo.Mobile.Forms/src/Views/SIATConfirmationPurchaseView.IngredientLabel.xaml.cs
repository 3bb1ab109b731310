/*
 * Builds an unstyled label that shows a confirmation item's ingredient text, visible only while
 * that item's ingredient flag is true.
 */
using Lanrovo.Mobile.Forms.ViewModels;
using Xamarin.Forms;

namespace Lanrovo.Mobile.Forms.Views
{
    public partial class SIATConfirmationPurchaseView 
    {
        private static View CreateProductIngredientLabel()
        {
            var ingredientLabel = new Label();
            // Bare property-name paths resolve against the inherited BindingContext, so the label
            // only works inside a ConfirmationConcessionItemViewModel template.
            ingredientLabel.SetBinding(VisualElement.IsVisibleProperty, nameof(ConfirmationConcessionItemViewModel.ShowProductIngredient));
            ingredientLabel.SetBinding(Label.TextProperty, nameof(ConfirmationConcessionItemViewModel.ProductIngredient));
            return ingredientLabel;
        }
    }
}
