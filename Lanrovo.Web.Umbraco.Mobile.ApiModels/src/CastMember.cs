/*
 * A cast member's name and image URL, both plain strings.
 */
namespace Lanrovo.Web.Umbraco.Mobile.ApiModels
{
    public class CastMember
    {
        public string Name { get; set; }

        public string ImageUrl { get; set; }
    }
}
