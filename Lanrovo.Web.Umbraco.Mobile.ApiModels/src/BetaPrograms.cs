/*
 * Holds one beta-program flag, LoyaltyRebranding, which defaults to false.
 */
namespace Lanrovo.Web.Umbraco.Mobile.ApiModels
{
    public class BetaPrograms
    {
        public bool LoyaltyRebranding { get; set; }
    }
}
