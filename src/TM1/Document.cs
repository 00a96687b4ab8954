/*
 * Holds a named document with a description and a URL. Both are stored in the base keyed data
 * store under "Description" and "URL", and the name is kept on base Name. Unlike the application
 * types, it has no relationship helpers, and ToString returns the name.
 */
using System;
using System.Collections.Generic;
using RalroRex;

namespace TM1
{
    [Serializable]
    public class Document : xObject
    {
        public Document() : base() { }
        public Document(xContext Model) : base(Model) { }
        /// <summary>
        /// Leaving out the optional arguments stores empty strings for both keys.
        /// </summary>
        public Document(string Name, string Description = "", string URL = "") : base()
        {

            base.Name = Name;
            this.Description = Description;
            this.URL = URL;
        }

        public string Description
        {
            get { return base.ValueString("Description"); }
            set { base.SetData("Description", value); }
        }

        public string URL
        {
            get { return base.ValueString("URL"); }
            set { base.SetData("URL", value); }
        }

        public override IList<xRelationship> GetRelationshipsWithCustomSerialisationRules()
        {
            throw new NotImplementedException();
        }

        public override string ToString()
        {
            return this.Name;
        }
    }
}
