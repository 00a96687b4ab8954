using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using RalroRex;
using SqlServerDataAccess;
namespace TM1
{
    /// <summary>
    /// A ViewAxisSelection is a model that represents a is dimension defintion that is attached a row or column of a cube view.
    /// These ViewAxisSelections can only exist when attached as as a dimension to a view. By themselves they are meaningless 
    /// </summary>
    [Serializable()]
    [CoreClassObject(PersistObject = true, IsSearchable = true, IsComparable = true)]
    public class ViewAxisSelection : xObject
    {
        /// <summary>
        /// Constructor of ViewAxisSelection objects
        /// </summary>
        public ViewAxisSelection()
        {
        }

        /// <summary>
        /// Constructor of ViewAxisSelection objects
        /// </summary>
        /// <param name="Model">The model this object is being deployed in</param>
        public ViewAxisSelection(xContext Model) : base(Model) { }

        /// <summary>
        /// Constructor of ViewAxisSelection objects
        /// </summary>
        /// <param name="Dimension">Dimension to relationship with this Axis</param>
        public ViewAxisSelection(Dimension Dimension)
        {
            // This constructor records the dimension with ViewElementDimension, the link type the
            // Dimension property reads.
            if (Dimension != null) AddRelationship(typeof(ViewElementDimension), Dimension);
        }

        #region "Relationship Methods"
        public override string GetFilePathForDeployment()
        {
            // Parent resolves only through a column or row link that belongs to this axis. If
            // there is none, this throws.
            return Parent.Name + "}vues/" + Name + ".vue";
        }

        /// <summary>
        /// Assign a dimension object to this axis.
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

                // Each call adds another ViewElementDimension link, and Dimension returns only the
                // first one.
                AddRelationship(typeof(ViewElementDimension), dim);

                return dim;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Assign a subset to this axis object.
        /// </summary>
        /// <param name="SubsetName"></param>
        /// <returns></returns>
        public Subset SetSubset(string SubsetName)
        {
            if (!string.IsNullOrWhiteSpace(SubsetName))
            {
                // The Subset index is rebuilt so that subsets added earlier in the same parse can
                // be found by unique name.
                Context.Objects.RebuildIndex<Subset>();

                // Subsets are keyed as name@subset, where the prefix is this axis's Name, for
                // example "Region@Top10". This matches only when Name is the dimension name.
                var subset = Context.GetObject<Subset>(Name + "@" + SubsetName);

                if (subset == null)
                {
                    subset = new Subset { Name = SubsetName, UniqueName = Name + "@" + SubsetName, isInvalid = true };
                    Context.AddObject(subset);

                    // The new placeholder subset is attached to the dimension only when a
                    // ViewElementDimension link already exists, so SetDimension must be called
                    // first.
                    if (Dimension != null)
                        Dimension.AddRelationship(typeof(DimensionSubset), subset);
                }

                // Each call adds another subset link. Subset returns the first one, while
                // SubsetName keeps the last name set.
                AddRelationship(typeof(ViewElementSubset), subset);
                this.SubsetName = SubsetName;
                return subset;
            }
            else { return null; }

        }

        /// <summary>
        /// Add a element to this objects member list
        /// </summary>
        /// <param name="ElementName"></param>
        /// <returns></returns>
        public Element AddElement(string ElementName)
        {
            if (!string.IsNullOrWhiteSpace(ElementName))
            {
                // Elements are looked up by their bare name across the whole context, so elements
                // with the same name in different dimensions resolve to one object.
                var element = Context.GetObject<Element>(ElementName);
                if (element == null)
                {
                    element = new Element(ElementName);
                    Context.AddObject(element);
                }

                // NumberOfElements is not changed here. Callers must count the element with
                // IncreaseElementNumber.
                AddRelationship(typeof(Relationship), element);

                return element;
            }
            else { return null; }
        }

        /// <summary>
        /// Increase the element count.  For those axis set by a set we cannot compute the number of elements but need to increase it anyway
        /// </summary>
        public void IncreaseElementNumber()
        {
            // The count starts from ValueInt, which gives the stored number before the first
            // increment.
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
                // The Parent lookup can find something only if this axis holds the column or row
                // link itself. The link's source is cast to NativeView, and its cube is returned.
                var result = Relationships.Where(d => d.Target.GetType() == typeof(ViewAxisSelection) && (d.GetType() == typeof(ViewColumnElement) || d.GetType() == typeof(ViewRowElement))).Select(d => d.Source).Cast<NativeView>().FirstOrDefault();
                if (result != null)
                {
                    return result.Parent;

                }

                return null;
            }
        }

        #endregion

        #region "Axis attributes"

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
                SetData("UniqueName", value);
            }
        }

        /// <summary>
        /// The dimension this axis is based on.
        /// </summary>
        [NonSearchable()]
        [XmlIgnore()]
        public Dimension Dimension
        {
            get
            {
                // Only ViewElementDimension links count. A dimension linked by AddColumn or AddRow
                // through a plain Relationship is not returned here.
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
        /// A list of elements from the member lists in this view
        /// </summary>
        [NonSearchable()]
        public List<Element> Elements
        {
            get
            {
                // Plain Relationship links to Element objects form the member list. Dimension
                // links made by AddColumn or AddRow are filtered out by target type.
                return Relationships.Where(d => d.Target.GetType() == typeof(Element) && d.GetType() == typeof(Relationship)).Select(d => d.Target).Cast<Element>().ToList();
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
        /// Name of axis
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // If no dimension is linked, this returns "Axis: " with nothing after it.
            return "Axis: " + Dimension?.Name;
        }
    }
}
