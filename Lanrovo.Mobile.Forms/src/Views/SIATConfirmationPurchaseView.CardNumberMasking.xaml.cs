/*
 * Masks the payment card number for display, then tells any in-memory combos menu about basket
 * navigation.
 */
using NordaNor.Mobile.Entities;
using Lanrovo.Mobile.Forms.Core;
using Lanrovo.Web.Umbraco.Mobile.ApiModels;
using System.Linq;

namespace Lanrovo.Mobile.Forms.Views
{
    public partial class SIATConfirmationPurchaseView : TalvabexContentView
    {
        public SIATConfirmationPurchaseView()
        {
            InitializeComponent();

            // Returning here also skips the menu call below.
            if (Payment == null)
                return;

            // Null stays null; otherwise only the last four characters remain, e.g.
            // "4111111111111111" becomes "xxxx xxxx xxxx 1111".
            Payment.CardNumber = Payment.CardNumber?
                                        .TakeLast(4)
                                        .ToArray() is var cardNumber && cardNumber is not null
                                    ? $"xxxx xxxx xxxx {new string(cardNumber)}"
                                    : null;

            // Skipped when no combos menu is held in memory.
            App.Navigation
                .GetInterfaceInMemory<ICombosMenu>(LocationTypes.CombosMenu)?
                .NavigatedToBasket(false);
        }
    }
}
