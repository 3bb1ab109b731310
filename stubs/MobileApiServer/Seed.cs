// Part of the backend stand-in: the data it serves, read from seed.json, with a week of showtimes
// computed from today and everything the app changes kept in memory.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Lanrovo.Framework.Enums;
using Lanrovo.Web.Umbraco.Mobile.ApiModels;
using Newtonsoft.Json;

namespace Lanrovo.MobileApiServer
{
    public sealed class Seed
    {
        /// <summary>
        /// The server's own address; "{base}" in a setting or link stands for it.
        /// </summary>
        [JsonIgnore]
        public string BaseUrl { get; set; }

        public Dictionary<string, string> Settings { get; set; } = new Dictionary<string, string>();
        public Dictionary<MobileGenericMessageKey, Message> GenericMessages { get; set; } = new Dictionary<MobileGenericMessageKey, Message>();
        public List<MobileRegistration> Registrations { get; set; } = new List<MobileRegistration>();
        public List<SeedCustomer> Customers { get; set; } = new List<SeedCustomer>();
        public List<BasicTheater> Theaters { get; set; } = new List<BasicTheater>();

        public string WithBase(string text) => text?.Replace("{base}", BaseUrl);

        /// <summary>
        /// Reads every .json file of the folder into one seed; each file holds some of its lists.
        /// </summary>
        public static Seed Load(string folder)
        {
            var seed = new Seed();
            foreach (var file in Directory.GetFiles(folder, "*.json").OrderBy(f => f))
                JsonConvert.PopulateObject(File.ReadAllText(file), seed);
            return seed;
        }
    }

    /// <summary>
    /// A customer as the backend keeps it: the profile the app sees, the password, the tokens
    /// issued at sign-in.
    /// </summary>
    public sealed class SeedCustomer
    {
        public Customer Customer { get; set; }
        public string Password { get; set; }

        [JsonIgnore]
        public List<string> Tokens { get; } = new List<string>();
    }
}
