// Part of the backend stand-in: the data of search, FAQs, the site's content pages, and what the
// messaging (Iterable) and Facebook stand-ins keep: the in-app messages waiting for each user and
// every call they receive.
using System.Collections.Generic;
using Lanrovo.Web.Umbraco.Mobile.ApiModels;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Lanrovo.MobileApiServer
{
    public sealed partial class Seed
    {
        /// <summary>
        /// FAQs by category name, as the app sends it (General, MovieRewards, MFA...).
        /// </summary>
        public Dictionary<string, List<Faq>> Faqs { get; set; } = new Dictionary<string, List<Faq>>();

        /// <summary>
        /// The site's pages, by the name after /info/; search finds them too.
        /// </summary>
        public Dictionary<string, SeedContentPage> ContentPages { get; set; } = new Dictionary<string, SeedContentPage>();

        public List<SeedInAppMessage> InAppMessages { get; set; } = new List<SeedInAppMessage>();

        /// <summary>
        /// The devices registered with the messaging service for push.
        /// </summary>
        [JsonIgnore]
        public List<JObject> IterableDevices { get; } = new List<JObject>();

        /// <summary>
        /// Every call the messaging service received, by its route, with its body.
        /// </summary>
        [JsonIgnore]
        public List<(string Route, JObject Body)> IterableCalls { get; } = new List<(string, JObject)>();

        /// <summary>
        /// Every app event Facebook received.
        /// </summary>
        [JsonIgnore]
        public List<JObject> FacebookEvents { get; } = new List<JObject>();
    }

    public sealed class SeedContentPage
    {
        public string Title { get; set; }
        public string Body { get; set; }

        /// <summary>
        /// Words that find the page in search besides its title.
        /// </summary>
        public string Keywords { get; set; }
    }

    /// <summary>
    /// An in-app message for one user, for the app page it names (none: Home).
    /// </summary>
    public sealed class SeedInAppMessage
    {
        public string MessageId { get; set; }
        public string UserId { get; set; }
        public string PageName { get; set; }
        public string Html { get; set; }
        public bool Read { get; set; }
        public bool Consumed { get; set; }
    }
}
