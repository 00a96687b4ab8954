/*
 * Parses and builds index names of the form "logstash-tenant" + connection id without dashes + "-"
 * + year.
 */
using System;

namespace LogFileSearchAnalysisLib.Elasticsearch
{
    public static class ElasticsearchHelper
    {
        public static int? TryToGetYear(string key)
        {
            try
            {
                // Splitting on '-' puts the year third. A name with fewer segments, or a
                // non-numeric segment, throws and returns null through the catch. Only 1 to 9998
                // is accepted.
                var yearAsString = key.Split('-')[2];
                var yearAsInt = int.Parse(yearAsString);
                if ((yearAsInt > 0) && (yearAsInt < 9999))
                    return yearAsInt;
                return null;
            }
            catch(Exception)
            {
                return null;
            }
        }

        public static string ToPrefix(this Guid connectionId)
        {
            return "logstash-tenant" + connectionId.ToString().Replace("-", "");
        }
    }
}
