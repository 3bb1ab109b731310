/*
 * Name–value string pairs; ConfigSettings wraps them in a list that starts empty, and nothing
 * prevents duplicate names.
 */
using System.Collections.Generic;

namespace Lanrovo.Web.Umbraco.Mobile.ApiModels
{
    public class ConfigSetting
    {
        public string Name { get; set; }

        public string Value { get; set; }
    }

    public class ConfigSettings
    {
        public ConfigSettings()
        {
            Settings = new List<ConfigSetting>();
        }

        public List<ConfigSetting> Settings { get; set; }
    }
}
