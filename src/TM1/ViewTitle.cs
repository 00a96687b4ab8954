using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using RalroRex;

namespace TM1
{
    /// <summary>
    /// A ViewTitle is a model that represents a is dimension defintion that is attached a Title of a cube view.
    /// These ViewTitles can only exist when attached as as a dimension to a view. By themselves they are meaningless.
    /// </summary>
    [Serializable()]
    [CoreClassObject(PersistObject = true, IsSearchable = true, IsComparable = true)]
    public class ViewTitle : xObject
    {
        /// <summary>
        /// Constructor of ViewTitle objects
        /// </summary>
        public ViewTitle()
        {
        }

        /// <summary>
        /// Constructor of ViewTitle objects
        /// </summary>
        /// <param name="Model">the model this object will be deployed in</param>
        public ViewTitle(xContext Model) : base(Model) { }

        /// <summary>
        /// Constructor of ViewTitle objects
        /// </summary>
        /// <param name="Dimension">Dimension to relationship with this Title</param>
        public ViewTitle(Dimension Dimension)
        {
            Context = Dimension?.Context;
            if (Dimension != null) AddRelationship(typeof(ViewElementDimension), Dimension);
        }

        /// <summary>
        /// Constructor of ViewTitle objects
        /// </summary>
        /// <param name="Dimension">Dimension to relationship with this Title</param>
        /// <param name="Element">if provided, Element to relationship with this Title</param>
        public ViewTitle(Dimension Dimension, Element Element = null) : this(Dimension)
        {
            if (Element != null) AddRelationship(typeof(Relationship), Element);
        }

        /// <summary>
        /// Constructor of ViewTitle objects
        /// </summary>
        /// <param name="Dimension">Dimension to relationship with this Title</param>
        /// <param name="Subset">if provided, Subset to relationship with this Title</param>
        public ViewTitle(Dimension Dimension, Subset Subset = null) : this(Dimension)
        {
            if (Subset != null) AddRelationship(typeof(ViewElementSubset), Subset);
        }

        #region "Relationship Methods"

        /// <summary>
        /// Return the File Path as it would look once it has been deployed to a TM1 server
        /// For example, "Cube a}vues/ViewX.vue"
        /// </summary>
        /// <returns></returns>
        public override string GetFilePathForDeployment()
        {
            // This throws when the title is not linked to a view that has a parent cube.
            return Parent.Name + "}vues/" + Name + ".vue";
        }

        /// <summary>
        /// Attach a Dimension for this Title.
        /// </summary>
        /// <param name="DimensionName"></param>
        /// <returns></returns>
        public Dimension SetDimension(string DimensionName)
        {
            if (!string.IsNullOrWhiteSpace(DimensionName))
            {
                var dim = Context.GetObject<Dimension>(DimensionName);
                if (dim == null)
                {
                    dim = new Dimension { Name = DimensionName, isInvalid = true };
                    Context.AddObject(dim);
                }

                AddRelationship(typeof(ViewElementDimension), dim);

                return dim;
            }
            else { return null; }

        }

        /// <summary>
        /// Attach a Subset for this Title.
        /// </summary>
        /// <param name="SubsetName"></param>
        /// <returns></returns>
        public Subset SetSubset(string SubsetName)
        {
            if (!string.IsNullOrWhiteSpace(SubsetName))
            {
                Context.Objects.RebuildIndex<Subset>();

                // The lookup key is this title's Name plus "@" plus the subset name, for example
                // "Region@Top10".
                var subset = Context.GetObject<Subset>(Name + "@" + SubsetName);

                if (subset == null)
                {
                    subset = new Subset { Name = SubsetName, UniqueName = Name + "@" + SubsetName, isInvalid = true };
                    Context.AddObject(subset);

                    // The placeholder subset joins the dimension only if SetDimension has already
                    // linked one.
                    if (Dimension != null)
                        Dimension.AddRelationship(typeof(DimensionSubset), subset);
                }

                AddRelationship(typeof(ViewElementSubset), subset);
                this.SubsetName = SubsetName;
                return subset;
            }
            else { return null; }

        }

        /// <summary>
        /// Attach an Element to this Title
        /// </summary>
        /// <param name="ElementName"></param>
        /// <returns></returns>
        [NonSearchable()]
        public Element AddElement(string ElementName)
        {
            if (!string.IsNullOrWhiteSpace(ElementName))
            {
                // Unlike ViewAxisSelection.AddElement, this always creates a new Element and never
                // reuses one already in the context.
                var element = new Element(ElementName);
                Context.AddObject(element);

                // The element count is not changed here. Callers use IncreaseElementNumber for
                // that.
                AddRelationship(typeof(Relationship), element);

                return element;
            }
            else { return null; }
        }

        /// <summary>
        /// Increse the Element count
        /// </summary>
        public void IncreaseElementNumber()
        {
            NumberOfElements += 1;
        }
        #endregion

        #region Relationship links

        /// <summary>
        /// The Cube that is the parent object of the view
        /// </summary>
        [NonSearchable()]
        public Cube Parent
        {
            get
            {
                // The link is matched by title type and ViewTitleElement, and its source is cast
                // to NativeView to reach the cube.
                var result = Relationships.Where(d => d.Target.GetType() == typeof(ViewTitle) && d.GetType() == typeof(ViewTitleElement)).Select(d => d.Source).Cast<NativeView>().FirstOrDefault();
                if (result != null)
                {
                    return result.Parent;
                }

                return null;

            }
        }
        #endregion

        #region "Title attributes"

        /// <summary>
        /// Name is stored as a concadination of the Model, View and Dimension.
        /// </summary>
        [NonSearchable()]
        public override string UniqueName
        {
            get
            {
                return ValueString("UniqueName");
            }
            set
            {
                // Unlike the other setters, this one passes the type explicitly to SetData.
                SetData("UniqueName", value, typeof(string));
            }
        }

        /// <summary>
        /// The dimension this Title is based on.
        /// </summary>
        [NonSearchable()]
        [XmlIgnore()]
        public Dimension Dimension
        {
            get
            {
                return Relationships.Where(d => d.Target.GetType() == typeof(Dimension) && d.GetType() == typeof(ViewElementDimension)).Select(d => d.Target).Cast<Dimension>().FirstOrDefault();
            }
        }

        /// <summary>
        /// A Subset who member list is used in this relationship.
        /// </summary>
        public Subset Subset
        {
            get
            {
                return Relationships.Where(d => d.Target.GetType() == typeof(Subset) && d.GetType() == typeof(ViewElementSubset)).Select(d => d.Target).Cast<Subset>().FirstOrDefault();
            }
        }

        /// <summary>
        /// Subset Name
        /// </summary>
        public string SubsetName
        {
            get
            {
                return ValueString("SubsetName");
            }

            set
            {
                SetData("SubsetName", value);
            }
        }

        /// <summary>
        /// A list of elements from the member lists
        /// </summary>
        [NonSearchable()]
        public List<Element> Elements
        {
            get
            {
                return Relationships.Where(d => d.Target.GetType() == typeof(Element) && d.GetType() == typeof(Relationship)).Select(d => d.Target).Cast<Element>().ToList();
            }
        }

        /// <summary>
        /// The selected element from the relationship list
        /// </summary>
        [NonSearchable()]
        public Element Selected
        {
            set
            {
                if (value != null) AddRelationship(typeof(Relationship), value);
            }

            get
            {
                // The getter returns the first relationship target of type Element, which may be
                // any element added with AddElement.
                return GetRelationshipTarget<Element>();
            }
        }
        /// <summary>
        /// Subset Alias
        /// </summary>
        public string SubsetAlias
        {
            get
            {
                return ValueString("SubsetAlias");
            }

            set
            {
                SetData("SubsetAlias", value);
            }
        }

        /// <summary>
        /// Subset Expression
        /// </summary>
        public string SubsetExpression
        {
            get
            {
                return ValueString("SubsetExpression");
            }

            set
            {
                SetData("SubsetExpression", value);
            }
        }

        /// <summary>
        /// Sort Expand Above
        /// </summary>
        public bool SubsetExpandAbove
        {
            get
            {
                return ValueBoolean("SubsetExpandAbove");
            }

            set
            {
                SetData("SubsetExpandAbove", value);
            }
        }

        //Number of elements in the title. Not in TM1 file but used for refernce when resolving objects

        /// <summary>
        /// The number of elements attached to this view.
        /// <para>Used when elements are added as fixed members. Not when it is added from a subset</para>
        /// <para>Altered by Add Element or Increase Element Number</para>
        /// </summary>
        public int NumberOfElements
        {
            get
            {
                return ValueInt("NumberOfElements");
            }

            set
            {
                SetData("NumberOfElements", value);
            }
        }

        #endregion

        /// <summary>
        /// Name of Title
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // If no ViewElementDimension link exists, this returns "Title: " with nothing after
            // it.
            return "Title: " + Dimension?.Name;
        }
    }
}
