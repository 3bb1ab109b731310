/*
 * Id, headline and description of a discount on a confirmation showtime.
 */
namespace Lanrovo.Web.Umbraco.Mobile.ApiModels
{
    public class Discount
    {
        public int Id { get; set; }

        public string Headline { get; set; }

        public string Description { get; set; }
    }
}
