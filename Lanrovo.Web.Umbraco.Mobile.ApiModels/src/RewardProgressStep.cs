namespace Lanrovo.Web.Umbraco.Mobile.ApiModels
{
    /// <summary>
    /// One step towards unlocking a reward.
    /// </summary>
    public class RewardProgressStep
    {
        public string Name { get; set; }

        /// <summary>
        /// Progress text shown beside the name.
        /// </summary>
        public string Value { get; set; }

        public bool IsComplete { get; set; }
    }
}
