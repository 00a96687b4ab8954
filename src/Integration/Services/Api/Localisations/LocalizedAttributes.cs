/*
 * Pairs one LocaleID with a string-keyed dictionary of attribute values for that locale.
 */
using System.Collections.Generic;

namespace Integration.Services.Api.Localisations
{
    public class LocalizedAttributes : OData
    {
        public string LocaleID { get; set; }

        public Dictionary<string, string> Attributes { get; set; }
    }
}
