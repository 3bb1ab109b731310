/*
 * Name and image URL pair; unlike Attribute, it has no description.
 */
namespace Lanrovo.Web.Umbraco.Mobile.ApiModels
{
    public class AccessibilityAttribute
    {
        public string Name { get; set; }
        public string ImageUrl { get; set; }
    }
}
