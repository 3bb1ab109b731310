using Lanrovo.Framework.Enums;

namespace Lanrovo.Web.Umbraco.Mobile.ApiModels
{
    /// <summary>
    /// A customer's postal address; State is the two-letter code.
    /// </summary>
    public class Address
    {
        public string Name { get; set; }

        public string AddressLine1 { get; set; }

        public string AddressLine2 { get; set; }

        public string City { get; set; }

        public string State { get; set; }

        public string Zip { get; set; }

        public AddressType AddressType { get; set; }
    }
}
