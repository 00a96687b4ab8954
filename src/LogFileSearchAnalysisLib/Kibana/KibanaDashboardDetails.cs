/*
 * Holds dashboard data read from JSON: a generic wrapper pairs a payload with its id and type, and
 * dashboard details add a title and a security options string.
 */
using System;
using Newtonsoft.Json;

namespace LogFileSearchAnalysisLib.Kibana
{
    public class KibanaDashboardWrapper<T>
    {
        [JsonProperty("dashboard")]
        public T Dashboard { get; set; }
        public string Id { get; set; }
        public string Type { get; set; }
    }

    public class KibanaDashboardDetails : KibanaSecurity
    {
        public string Id { get; set; }
        public string Title { get; set; }
        /// <summary>
        /// Id must begin with a prefix of the length of "dashboard:"; for Id "dashboard:abc" this
        /// gives "abc", and a shorter or null Id throws.
        /// </summary>
        public string ViewId => Id.Substring("dashboard:".Length);
    }

    public class KibanaSecurity
    {
        [JsonProperty("optionsJSON")]
        public string OptionsJSON { get; set; }
    }
}
