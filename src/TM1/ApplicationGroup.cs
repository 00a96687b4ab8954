/*
 * Models a group that sits under an Application and owns ApplicationItem entries, all held
 * together by typed relationship objects rather than fields. A group is linked to its Application
 * by an ApplicationGroupRel. It is linked to each item by an ApplicationGroupItemRel, which
 * AddApplicationItem creates and ApplicationItems reads back. Description lives in the base
 * class's keyed data store under the key "Description".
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
    public class ApplicationGroup : xObject
    {
        public ApplicationGroup() : base() { }
        public ApplicationGroup(xContext Model) : base(Model) { }
        public ApplicationGroup(string Name, string Description = "") : base()
        {
            base.Name = Name;
            this.Description = Description;

        }

        [NonSearchable]
        public Application Parent
        {
            get
            {
                // Scans this group's own relationships for one where this group is the target, the
                // link type is ApplicationGroupRel and the source's runtime type is exactly
                // Application. Subclasses do not match because GetType is compared. With no match
                // the result is null.
                return this.Relationships.Where(d => (d.Target == this) && d.Source.GetType() == typeof(Application) && d.GetType() == typeof(ApplicationGroupRel)).Select(d => d.Source).Cast<Application>().FirstOrDefault();

            }
        }

        [NonSearchable]
        public Application Search
        {
            get
            {
                // Reaches the same parent as Parent, but through the context's relationship lookup
                // with the source type, link type, target type and this ID, instead of this
                // object's own list.
                var objRel = base.Context.Relationships.GetFirstByTypes(typeof(Application), typeof(ApplicationGroupRel), typeof(ApplicationGroup), this.ID);

                if (objRel == null) return null;

                return (Application)objRel.Source;

            }
        }

        public List<ApplicationItem> ApplicationItems
        {
            get
            {
                // Builds a new list on every read, so adding to or removing from the returned list
                // does not change any links.
                return this.Relationships.Where(d => d.Target.GetType() == typeof(ApplicationItem) && d.Source == this && d.GetType() == typeof(ApplicationGroupItemRel)).Select(d => d.Target).Cast<ApplicationItem>().ToList();
            }
        }


        [CoreDefault(Order = 2)]
        public string DisplayName
        {
            get
            {
                // Reading rewrites Name to the text after its last '@', so a get changes stored
                // state: "a@b@Sales" becomes "Sales". A name with no '@' stays whole, and a null
                // or blank name is left as it is.
                Name = string.IsNullOrWhiteSpace(Name) ? Name : Name.Split('@').Last().ToString();
                return Name;
            }
            set { Name = value; }
        }

        [CoreDefault(Order = 3)]
        public string Description
        {
            get { return base.ValueString("Description"); }
            set { base.SetData("Description", value); }
        }


        public ApplicationItem AddApplicationItem(string Name, string Description = "", string DocumentName ="", string URLName = "", string DocumentURL ="", string URL = "")
        {

            // A null or whitespace name creates nothing and returns null.
            if (!string.IsNullOrWhiteSpace(Name))
            {
                var item = new ApplicationItem(Name, Description,DocumentName, URLName, DocumentURL, URL);

                // The new item is registered with the context first and then linked from this
                // group, which makes it appear in ApplicationItems.
                base.Context.AddObject(item);

                this.AddRelationship(typeof(ApplicationGroupItemRel), item);

                return item;
            }
            else
                return null;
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
