/*
 * A BasicTheater with a Rank; BasicCustomer.FavoriteTheaters holds these.
 */
namespace Lanrovo.Web.Umbraco.Mobile.ApiModels
{
    public class FavoriteTheater : BasicTheater
    {
        public int Rank { get; set; }
    }
}
