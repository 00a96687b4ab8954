/*
 * Represents one element of a dimension as an xObject whose attributes (names, type, level, index,
 * calculations and picklist) live in the object's key-value data, read through ValueString or
 * ValueInt and written through SetData. The owning Dimension is not kept in a field. It is found
 * on each read through the context's relationship store, by looking up DimensionElement
 * relationships that link the Dimension and Element types for this element's ID and taking their
 * source side.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RalroRex;



namespace TM1
{
    public class Element : xObject
    {
        public Element()
        {
        }

        /// <summary>
        /// Sets both Name and UniqueName to the given name, so a new element's unique name matches
        /// its display name until it is set separately.
        /// </summary>
        public Element(string ElementName)
        {
            this.Name = ElementName;
            this.UniqueName = ElementName;
        }

        public Dimension Parent
        {
            get
            {
                // Takes the Source of every matching relationship, casts each to Dimension and
                // returns the first one, or null when no relationship matches this element's ID.
                return (Dimension)(this.Context.Relationships
                    .GetByTypes(typeof(DimensionElement), typeof(Dimension), typeof(Element), this.ID)
                    .Select(x => x.Source)
                    .Cast<Dimension>()).FirstOrDefault();
            }
        }
        [NonSearchable("")]
        public Dimension Search
        {
            get
            {
                // Does the same lookup as Parent but fetches only the first relationship, so a
                // missing relationship or one with no source gives null.
                xRelationship Relationship = this.Context.Relationships.GetFirstByTypes(typeof(DimensionElement), typeof(Dimension), typeof(Element), this.ID);

                return (Relationship == null || Relationship.Source == null) ? null : (Dimension)Relationship.Source;
            }
        }

        [NonSearchable("")]
        [CoreDefault]
        public string UniqueName
        {
            get { return this.ValueString(nameof(this.UniqueName)); }
            set { this.SetData(nameof(this.UniqueName), value); }
        }

        [CoreDefault]
        public string Description
        {
            get { return this.ValueString(nameof(this.Description)); }
            set { this.SetData(nameof(this.Description), value); }
        }

        [CoreDefault(IsComparable = true, IsSearchable = true)]
        public string ElementType
        {
            get { return this.ValueString(nameof(this.ElementType)); }
            set { this.SetData(nameof(this.ElementType), value); }
        }

        [CoreDefault]
        public int Level
        {
            get { return this.ValueInt(nameof(this.Level)); }
            set { this.SetData(nameof(this.Level), value); }
        }

        [CoreDefault]
        public int Index
        {
            get { return this.ValueInt(nameof(this.Index)); }
            set { this.SetData(nameof(this.Index), value); }
        }

        [CoreDefault]
        public string DimensionCalc
        {
            // Stored under the key DimCalc rather than the property name, so renaming this
            // property does not change the stored key; DimensionCCalc below uses DimCCalc in the
            // same way.
            get { return this.ValueString("DimCalc"); }
            set { this.SetData("DimCalc", value); }
        }

        [CoreDefault]
        public string DimensionCCalc
        {
            get { return this.ValueString("DimCCalc"); }
            set { this.SetData("DimCCalc", value); }
        }

        [CoreDefault(IsComparable =true, IsSearchable=true)]
        public string DimPicklist
        {
            get { return this.ValueString(nameof(this.DimPicklist)); }
            set { this.SetData(nameof(this.DimPicklist), value); }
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
