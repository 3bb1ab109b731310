using System.Collections.Generic;

namespace Lanrovo.Mobile.Forms.Services
{
    /// <summary>
    /// A completed purchase as analytics measures it.
    /// </summary>
    public class ECommerceTransaction
    {
        public string Id { get; set; }
        public string Affiliation { get; set; }
        public decimal Revenue { get; set; }
        public decimal Tax { get; set; }
        public decimal Shipping { get; set; }
        public string Category { get; set; }
        public string Coupon { get; set; }
        public string MemberStatus { get; set; }
        public List<ECommerceItem> Items { get; set; }
    }

    public class ECommerceItem
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public string Category { get; set; }
        public string Category2 { get; set; }
        public string Category3 { get; set; }
        public string Variant { get; set; }
        public string Affiliation { get; set; }
        public string ShowDateString { get; set; }
        public string ShowTimeString { get; set; }
        public decimal Price { get; set; }
        public int Quantity { get; set; }
    }

    /// <summary>
    /// The device's advertising id and whether the customer allows ad tracking.
    /// </summary>
    public class AdvertisingInfo
    {
        public bool IsAdTrackingEnabled { get; set; }
        public string AdvertisingId { get; set; }
    }
}
