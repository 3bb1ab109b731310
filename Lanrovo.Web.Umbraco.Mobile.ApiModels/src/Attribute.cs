/*
 * A named item with description and image URL; BasicMovie.Attributes holds these.
 */
using System;

namespace Lanrovo.Web.Umbraco.Mobile.ApiModels
{
    public class Attribute
    {
        public string Name { get; set; }
        public string Description { get; set; }
        public string ImageUrl { get; set; }
    }
}
