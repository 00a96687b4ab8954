/*
 * Models a single entry under an ApplicationGroup, with a name, a sort order, a description, a
 * document name and URL pair, and a URL name and URL pair. All values except the name are kept in
 * the base keyed data store. The item finds its Application by going two links up: first to the
 * group that links to it, then to that group's Parent.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RalroRex;
using Fenletia.Connections;

namespace TM1
{
    [Serializable]
    [CoreClassObject(IsComparable = false)]
    public class ApplicationItem : xObject
    {
        public ApplicationItem() : base() { }

        public ApplicationItem(xContext Model) : base(Model) { }

        /// <summary>
        /// Every one of the six values is written, so optional arguments that are left out store
        /// empty strings rather than leaving their keys unset.
        /// </summary>
        public ApplicationItem(string Name, string Description = "", string DocumentName = "", string URLName = "", string DocumentURL = "",string URL = "") : base()
        {
            base.Name = Name;
            this.Description = Description;
            this.DocumentName = DocumentName;
            this.URLName = URLName;
            this.DocumentURL = DocumentURL;
            this.URL = URL;
        }

        [NonSearchable]
        public Application Parent
        {
            get
            {
                // If several groups link to this item, the first in relationship order wins. A
                // missing group gives null, and so does a group that has no parent.
                var objGroup = this.Relationships.Where(d => d.Target == this && d.Source.GetType() == typeof(ApplicationGroup) && d.GetType() == typeof(ApplicationGroupItemRel)).Select(d => d.Source).Cast<ApplicationGroup>().FirstOrDefault();
                if (objGroup != null) return objGroup.Parent; else return null;
        
            }
          }

      [CoreDefault(Order = 1)]
         public string DisplayName
         {
             get 
             {
                 // Uses the same '@' rule as ApplicationGroup, and the read also writes back:
                 // "x@y@Item" becomes "Item", while a blank name is left unchanged.
                 Name = string.IsNullOrWhiteSpace(Name) ? Name : Name.Split('@').Last().ToString();
                 return Name; 
             }
             set { Name = value; }
         }

        [CoreDefault(Order = 2)]
        public string SortOrder
        {
            // The sort order is stored and returned as text, not as a number.
            get { return base.ValueString("SortOrder"); }
            set { base.SetData("SortOrder", value); }
        }

        [CoreDefault(Order = 3)]
        public string Description
        {
            get { return base.ValueString("Description"); }
            set { base.SetData("Description", value); }
        }

        [CoreDefault(Order = 4)]
        public string DocumentName
        {
            get { return base.ValueString("DocumentName"); }
            set { base.SetData("DocumentName", value); }
        }

        [CoreDefault(Order = 5)]
        public string URLName
        {
            get { return base.ValueString("URLName"); }
            set { base.SetData("URLName", value); }
        }


        [CoreDefault(Order = 6)]
        public string DocumentURL
        {
            get { return base.ValueString("DocumentURL"); }
            set { base.SetData("DocumentURL", value); }
        }

        [CoreDefault(Order = 7)]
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
