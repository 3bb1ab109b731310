/*
 * Carries a page title and its tutorial items as a plain data object.
 */
using System.Collections.Generic;

namespace Lanrovo.Web.Umbraco.Mobile.ApiModels
{
    public class MainLoyaltyTutorialPage
    {
        public string Title { get; set; }

        public List<LoyaltyTutorialItem> Items { get; set; }


        public MainLoyaltyTutorialPage()
        {
            // Starts empty so callers can add items without first creating the list.
            Items = new List<LoyaltyTutorialItem>();
        }
    }
}
