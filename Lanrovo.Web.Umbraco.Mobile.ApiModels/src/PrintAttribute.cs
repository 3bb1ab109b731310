namespace Lanrovo.Web.Umbraco.Mobile.ApiModels
{
    /// <summary>
    /// One format of a screening, such as "IMAX 3D" or "Luxury Lounger".
    /// </summary>
    public class PrintAttribute
    {
        public string DisplayName { get; set; }

        /// <summary>
        /// Attributes are shown in ascending DisplayOrder.
        /// </summary>
        public int DisplayOrder { get; set; }

        public string Description { get; set; }

        public string ImageUrl { get; set; }

        /// <summary>
        /// The display name, so a list of attributes joins into readable text.
        /// </summary>
        public override string ToString() => DisplayName;
    }
}
