namespace Lanrovo.Web.Umbraco.Mobile.ApiModels
{
    /// <summary>
    /// A rewards category; rewards are matched to it by Name.
    /// </summary>
    public class LoyaltyCategory
    {
        public string Name { get; set; }

        public int DisplayOrder { get; set; }
    }
}
