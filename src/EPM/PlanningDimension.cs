/*
 * Maps one Dimension XML element into a PlanningDimension whose scalar values are stored through
 * ValueString and SetData under a key equal to each property's name. Its navigation properties
 * look up related objects in Context.Relationships by this object's ID on every read. ReadXml
 * first copies the root element's attributes, then walks the child elements in document order.
 * Density elements create one PlanningDimensionSettings per plan, and the EnumOrder, PerfOrder and
 * ValidFor elements fill entries that already exist; any other element name is matched to a public
 * property by reflection. Only reading is implemented, since WriteXml throws, and Dimensions is
 * the DIMENSIONS wrapper holding one such element.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using RalroRex;
using RalroRex.Hyperion;
using EPM;

namespace EPM
{
    /// <summary>
    /// Because the class implements IXmlSerializable, XmlSerializer hands the whole Dimension
    /// element to ReadXml, so the XmlElement and XmlAttribute attributes on the members below do
    /// not drive how it is read.
    /// </summary>
    [XmlRoot(ElementName = "Dimension")]
    [CoreClassObject(IsSearchable = true, IsComparable = true)]
    public class PlanningDimension : IXmlObject, IXmlSerializable
    {
        public PlanningServer Parent
        {
            get
            {
                // Passes PlanningServer, the PlanningServerDimension relationship type, this
                // object's runtime type and its ID, and keeps only the first match.
                xRelationship r = Context.Relationships.GetFirstByTypes(typeof(PlanningServer), typeof(PlanningServerDimension), this.GetType(), this.ID);
                // With no matching relationship the result is null rather than an exception, so
                // callers of Parent and Search must handle a dimension that has no server.
                return r != null ? (PlanningServer)r.Source : null;
            }
        }

        [NonSearchable]
        public PlanningServer Search
        {
            get
            {
                // Repeats the Parent lookup on every read; nothing is cached.
                return Parent;
            }
        }

        public List<PlanningDimensionSettings> PlanningDimensionSettings
        {
            get
            {
                // Queries the relationship store on each read and builds a new list from the
                // targets, so adding to or removing from the returned list changes nothing stored.
                // Cast throws InvalidCastException if a target is not a PlanningDimensionSettings.
                // ReadXml fills Settings, not this list, and nothing in this class links those
                // entries into the store.
                return Context.Relationships.GetByTypes(typeof(PlanningDimensionPlanningDimensionSettings), this.GetType(), typeof(PlanningDimensionSettings), this.ID).Select(x => x.Target).ToList().Cast<PlanningDimensionSettings>().ToList();
            }
        }

        public List<StandardDimension> ChildMembers
        {
            get
            {
                // Uses the same pattern with StandardDimensionChild relationships and
                // StandardDimension targets, and returns a fresh list per read.
                return Context.Relationships.GetByTypes(typeof(StandardDimensionChild), this.GetType(), typeof(StandardDimension), this.ID).Select(x => x.Target).ToList().Cast<StandardDimension>().ToList();
            }
        }

        /// <summary>
        /// Filled only by ReadXml, which replaces it with a new list on each call. Entries appear
        /// in the order of their Density elements, and that position is what an EnumOrderN element
        /// indexes.
        /// </summary>
        [NonSearchable]
        [NonComparable]
        [FlattenXml(false, null, Property = "Name")]
        public List<PlanningDimensionSettings> Settings { get; set; }


        #region Core Values

        /// <summary>
        /// Both accessors derive the storage key at run time from their own accessor names,
        /// get_ApplySecurity and set_ApplySecurity, by removing the four-character prefix, so both
        /// use the key ApplySecurity. Every ValueString/SetData property in this file follows this
        /// pattern, so renaming a property also renames its stored key.
        /// </summary>
        [XmlElement(ElementName = "ApplySecurity")]
        [CoreDefault(Order = 2, IsSearchable = true, IsComparable = true)]
        public string ApplySecurity { get { return ValueString(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4)); } set { SetData(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4), value); } }

        [XmlElement(ElementName = "DisplayOption")]
        [CoreDefault(Order = 3, IsSearchable = true, IsComparable = true)]
        public string DisplayOption { get { return ValueString(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4)); } set { SetData(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4), value); } }

        [XmlElement(ElementName = "Consolidation")]
        [CoreDefault(Order = 4, IsSearchable = true, IsComparable = true)]
        public string Consolidation { get { return ValueString(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4)); } set { SetData(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4), value); } }

        [XmlElement(ElementName = "ConsolidationWF")]
        [CoreDefault(Order = 5, IsSearchable = true, IsComparable = true)]
        public string ConsolidationWF { get { return ValueString(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4)); } set { SetData(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4), value); } }

        [XmlElement(ElementName = "ConsolidationCX")]
        [CoreDefault(Order = 6, IsSearchable = true, IsComparable = true)]
        public string ConsolidationCX { get { return ValueString(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4)); } set { SetData(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4), value); } }

        /// <summary>
        /// The Consolidation and DataStorage series differ only in name suffix and Order. ReadXml
        /// sets each one only through its reflection fallback, when a child element carries exactly
        /// that name.
        /// </summary>
        [XmlElement(ElementName = "Consolidation8")]
        [CoreDefault(Order = 7, IsSearchable = true, IsComparable = true)]
        public string Consolidation8 { get { return ValueString(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4)); } set { SetData(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4), value); } }

        [XmlElement(ElementName = "Consolidation16")]
        [CoreDefault(Order = 8, IsSearchable = true, IsComparable = true)]
        public string Consolidation16 { get { return ValueString(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4)); } set { SetData(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4), value); } }

        [XmlElement(ElementName = "Consolidation32")]
        [CoreDefault(Order = 9, IsSearchable = true, IsComparable = true)]
        public string Consolidation32 { get { return ValueString(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4)); } set { SetData(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4), value); } }

        [XmlElement(ElementName = "Consolidation64")]
        [CoreDefault(Order = 10, IsSearchable = true, IsComparable = true)]
        public string Consolidation64 { get { return ValueString(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4)); } set { SetData(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4), value); } }

        [XmlElement(ElementName = "Consolidation128")]
        [CoreDefault(Order = 11, IsSearchable = true, IsComparable = true)]
        public string Consolidation128 { get { return ValueString(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4)); } set { SetData(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4), value); } }

        [XmlElement(ElementName = "Consolidation256")]
        [CoreDefault(Order = 12, IsSearchable = true, IsComparable = true)]
        public string Consolidation256 { get { return ValueString(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4)); } set { SetData(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4), value); } }

        [XmlElement(ElementName = "Consolidation512")]
        [CoreDefault(Order = 13, IsSearchable = true, IsComparable = true)]
        public string Consolidation512 { get { return ValueString(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4)); } set { SetData(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4), value); } }

        [XmlElement(ElementName = "Consolidation1024")]
        [CoreDefault(Order = 14, IsSearchable = true, IsComparable = true)]
        public string Consolidation1024 { get { return ValueString(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4)); } set { SetData(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4), value); } }

        [XmlElement(ElementName = "Consolidation2048")]
        [CoreDefault(Order = 15, IsSearchable = true, IsComparable = true)]
        public string Consolidation2048 { get { return ValueString(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4)); } set { SetData(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4), value); } }

        [XmlElement(ElementName = "Consolidation4096")]
        [CoreDefault(Order = 16, IsSearchable = true, IsComparable = true)]
        public string Consolidation4096 { get { return ValueString(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4)); } set { SetData(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4), value); } }

        [XmlElement(ElementName = "Consolidation8192")]
        [CoreDefault(Order = 17, IsSearchable = true, IsComparable = true)]
        public string Consolidation8192 { get { return ValueString(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4)); } set { SetData(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4), value); } }

        [XmlElement(ElementName = "Consolidation16384")]
        [CoreDefault(Order = 18, IsSearchable = true, IsComparable = true)]
        public string Consolidation16384 { get { return ValueString(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4)); } set { SetData(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4), value); } }

        /// <summary>
        /// A plain auto-property with no CoreDefault Order, not a stored key. ReadXml sets it from
        /// the table attribute alone, so any text content of the Alias element is not kept.
        /// </summary>
        [FlattenXml(false, null, Property = "Table")]
        [XmlElement(ElementName = "Alias")]
        public Alias Alias { get; set; }

        /// <summary>
        /// Order resumes at 19 here, after Consolidation16384 ends at 18, and continues through the
        /// attribute-backed values.
        /// </summary>
        [XmlElement(ElementName = "DataStorage")]
        [CoreDefault(Order = 19, IsSearchable = true, IsComparable = true)]
        public string DataStorage { get { return ValueString(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4)); } set { SetData(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4), value); } }

        [XmlElement(ElementName = "DataStorage2")]
        [CoreDefault(Order = 20, IsSearchable = true, IsComparable = true)]
        public string DataStorage2 { get { return ValueString(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4)); } set { SetData(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4), value); } }

        [XmlElement(ElementName = "DataStorage4")]
        [CoreDefault(Order = 21, IsSearchable = true, IsComparable = true)]
        public string DataStorage4 { get { return ValueString(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4)); } set { SetData(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4), value); } }

        [XmlElement(ElementName = "DataStorage8")]
        [CoreDefault(Order = 22, IsSearchable = true, IsComparable = true)]
        public string DataStorage8 { get { return ValueString(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4)); } set { SetData(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4), value); } }

        [XmlElement(ElementName = "DataStorage16")]
        [CoreDefault(Order = 23, IsSearchable = true, IsComparable = true)]
        public string DataStorage16 { get { return ValueString(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4)); } set { SetData(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4), value); } }

        [XmlElement(ElementName = "DataStorage32")]
        [CoreDefault(Order = 24, IsSearchable = true, IsComparable = true)]
        public string DataStorage32 { get { return ValueString(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4)); } set { SetData(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4), value); } }

        [XmlElement(ElementName = "DataStorage64")]
        [CoreDefault(Order = 25, IsSearchable = true, IsComparable = true)]
        public string DataStorage64 { get { return ValueString(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4)); } set { SetData(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4), value); } }

        [XmlElement(ElementName = "DataStorage128")]
        [CoreDefault(Order = 26, IsSearchable = true, IsComparable = true)]
        public string DataStorage128 { get { return ValueString(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4)); } set { SetData(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4), value); } }

        [XmlElement(ElementName = "DataStorage256")]
        [CoreDefault(Order = 27, IsSearchable = true, IsComparable = true)]
        public string DataStorage256 { get { return ValueString(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4)); } set { SetData(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4), value); } }

        [XmlElement(ElementName = "DataStorage512")]
        [CoreDefault(Order = 28, IsSearchable = true, IsComparable = true)]
        public string DataStorage512 { get { return ValueString(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4)); } set { SetData(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4), value); } }

        [XmlElement(ElementName = "DataStorage1024")]
        [CoreDefault(Order = 29, IsSearchable = true, IsComparable = true)]
        public string DataStorage1024 { get { return ValueString(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4)); } set { SetData(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4), value); } }

        [XmlElement(ElementName = "DataStorage2048")]
        [CoreDefault(Order = 30, IsSearchable = true, IsComparable = true)]
        public string DataStorage2048 { get { return ValueString(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4)); } set { SetData(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4), value); } }

        [XmlElement(ElementName = "DataStorage4096")]
        [CoreDefault(Order = 31, IsSearchable = true, IsComparable = true)]
        public string DataStorage4096 { get { return ValueString(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4)); } set { SetData(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4), value); } }

        [XmlElement(ElementName = "DataStorage8192")]
        [CoreDefault(Order = 32, IsSearchable = true, IsComparable = true)]
        public string DataStorage8192 { get { return ValueString(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4)); } set { SetData(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4), value); } }

        [XmlElement(ElementName = "DataStorage16384")]
        [CoreDefault(Order = 33, IsSearchable = true, IsComparable = true)]
        public string DataStorage16384 { get { return ValueString(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4)); } set { SetData(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4), value); } }

        [XmlElement(ElementName = "HierarchyType")]
        [CoreDefault(Order = 34, IsSearchable = true, IsComparable = true)]
        public string HierarchyType { get { return ValueString(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4)); } set { SetData(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4), value); } }

        /// <summary>
        /// With empty element text, ReadXml stores the most recent table attribute value here
        /// instead.
        /// </summary>
        [XmlElement(ElementName = "DataType")]
        [CoreDefault(Order = 35, IsSearchable = true, IsComparable = true)]
        public string DataType { get { return ValueString(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4)); } set { SetData(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4), value); } }

        #endregion

        #region Attributes
        /// <summary>
        /// These eight attribute-backed values are read by ReadXml directly from the root element
        /// with GetAttribute. GetAttribute gives null for an absent attribute, so SetData then
        /// receives null.
        /// </summary>
        [XmlAttribute(AttributeName = "csversion")]
        [CoreDefault(Order = 36, IsSearchable = true, IsComparable = true)]
        public string Csversion { get { return ValueString(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4)); } set { SetData(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4), value); } }

        [XmlAttribute(AttributeName = "density")]
        [CoreDefault(Order = 37, IsSearchable = true, IsComparable = true)]
        public string Density { get { return ValueString(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4)); } set { SetData(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4), value); } }

        [XmlAttribute(AttributeName = "dimensionName")]
        [CoreDefault(Order = 38, IsSearchable = true, IsComparable = true)]
        public string DimensionName { get { return ValueString(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4)); } set { SetData(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4), value); } }

        [XmlAttribute(AttributeName = "name")]
        [CoreDefault(Order = 39, IsSearchable = true, IsComparable = true)]
        public string Name { get { return ValueString(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4)); } set { SetData(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4), value); } }

        [XmlAttribute(AttributeName = "dimensionType")]
        [CoreDefault(Order = 40, IsSearchable = true, IsComparable = true)]
        public string DimensionType { get { return ValueString(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4)); } set { SetData(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4), value); } }

        [XmlAttribute(AttributeName = "origname")]
        [CoreDefault(Order = 41, IsSearchable = true, IsComparable = true)]
        public string Origname { get { return ValueString(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4)); } set { SetData(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4), value); } }

        [XmlAttribute(AttributeName = "DimensionAlias")]
        [CoreDefault(Order = 42, IsSearchable = true, IsComparable = true)]
        public string DimensionAlias { get { return ValueString(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4)); } set { SetData(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4), value); } }

        [XmlAttribute(AttributeName = "comment")]
        [CoreDefault(Order = 43, IsSearchable = true, IsComparable = true)]
        public string Comment { get { return ValueString(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4)); } set { SetData(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4), value); } }

        #endregion

        #region Placeholders / DB Storage

        /// <summary>
        /// The getter always returns an empty string, and the setter ignores what is assigned.
        /// </summary>
        public string SourceFile { get { return ""; } set { } }
        /// <summary>
        /// Reports GenerateDate, and assignments are discarded, so this property cannot be set on
        /// its own.
        /// </summary>
        public DateTime? LastUpdateFile { get { return GenerateDate; } set { } }

        #endregion

        public override IList<xRelationship> GetRelationshipsWithCustomSerialisationRules()
        {
            // Any call throws, so code that gathers relationships with custom serialisation rules
            // must not reach this type.
            throw new NotSupportedException();
        }

        public XmlSchema GetSchema()
        {
            // No schema is supplied; reading relies entirely on ReadXml.
            return null;
        }

        /// <summary>
        /// Expects the reader to be on the Dimension start element, because the attributes are read
        /// before anything is advanced. On return the reader has moved past this element's end tag.
        /// </summary>
        public void ReadXml(XmlReader reader)
        {
            // A fresh list on each call, so reading twice into the same object does not pile up
            // settings.
            Settings = new List<PlanningDimensionSettings>();
            // Holds the entry made by the most recent Density element, so a repeat of the same
            // plan name does not add a second entry.
            PlanningDimensionSettings pds = null;

            string currentName = String.Empty;
            string currentValue = String.Empty;
            // Only currentValue is cleared per element; currentName and currentTable keep their
            // last non-empty values until they are overwritten.
            string currentTable = String.Empty;

            // All attributes are taken from the root element before the subtree reader is created.
            Csversion = reader.GetAttribute("csversion");

            Density = reader.GetAttribute("density");

            DimensionName = reader.GetAttribute("dimensionName");

            Name = reader.GetAttribute("name");

            DimensionType = reader.GetAttribute("dimensionType");

            Origname = reader.GetAttribute("origname");

            DimensionAlias = reader.GetAttribute("DimensionAlias");

            Comment = reader.GetAttribute("comment");

            // Limits reading to this element and its descendants. Its first Read lands on the
            // Dimension element itself.
            var sub = reader.ReadSubtree();


            // Each pass handles one node, and only an element start triggers the inner scan. For
            // any other node, such as whitespace or an end tag, currentName and currentValue stay
            // as the last scan left them. The branches below then run again for that name with the
            // same values, and the pds check keeps Density from adding a duplicate.
            while (sub.Read())
            {

                if (sub.NodeType == XmlNodeType.Element)
                {
                    currentValue = String.Empty;
                    // Advances node by node until the first end tag. For <DataType>x</DataType>,
                    // the start element sets currentName to DataType, the text node has an empty
                    // name and the value x, and the end tag stops the scan. On the root the scan
                    // runs straight into its first child, so currentName ends as that child's
                    // name, not Dimension.
                    while (sub.NodeType != XmlNodeType.EndElement && !sub.EOF)
                    {
                        if (!String.IsNullOrEmpty(sub.Name)) currentName = sub.Name;
                        if (!String.IsNullOrEmpty(sub.Value)) currentValue = sub.Value;
                        // GetAttribute returns null on nodes that are not elements, so only
                        // element starts can change currentTable.
                        if (!String.IsNullOrEmpty(sub.GetAttribute("table"))) currentTable = sub.GetAttribute("table");
                        sub.Read();
                    }
                }

                // Reaching PlanTypes ends the walk, so nothing after it in this element is
                // interpreted. An empty currentName also ends the loop.
                if (currentName.Equals("PlanTypes") || currentName == String.Empty) break;

                // The plan name is the element name with Density removed, so ConsolDensity gives
                // the entry name Consol. An element named just Density yields an empty plan name
                // and never reaches the Density property.
                if (currentName.EndsWith("Density") && (pds == null || pds.Name != currentName.Replace("Density", "")))
                {
                    pds = new PlanningDimensionSettings();
                    pds.Density = currentValue;
                    pds.Name = currentName.Replace("Density", "");
                    Settings.Add(pds);
                }
                else if (currentName.StartsWith("EnumOrder"))
                {
                    int i;
                    // EnumOrderN addresses Settings by 1-based position, not by name: EnumOrder2
                    // sets the second entry created by a Density element. A suffix that is not an
                    // integer is skipped. N of 0, or N greater than Settings.Count, makes
                    // ElementAt throw ArgumentOutOfRangeException.
                    bool parseSuccesso = Int32.TryParse(currentName.Replace("EnumOrder", ""), out i);

                    if (parseSuccesso) Settings.ElementAt(i - 1).EnumOrder = currentValue;
                }
                else if (currentName.EndsWith("PerfOrder"))
                {
                    string plan = currentName.Replace("PerfOrder", "");
                    // ConsolPerfOrder targets the entry named Consol. First throws
                    // InvalidOperationException when no earlier Density element created that plan,
                    // so a plan's Density element must come before its other settings.
                    Settings.First(x => x.Name == plan).PerfOrder = currentValue;
                }
                else if (currentName.StartsWith("ValidFor"))
                {
                    string plan = currentName.Replace("ValidFor", "");
                    // ValidForConsol sets IsValidForPlan on the Consol entry, with the same
                    // ordering rule and exception as PerfOrder.
                    Settings.First(x => x.Name == plan).IsValidForPlan = currentValue;
                }
                else if (currentName.Equals("Alias"))
                {
                    // Only the table attribute is used. Because currentTable is not cleared, an
                    // Alias element without that attribute takes the most recent table value seen.
                    Alias = new Alias()
                    {
                        Table = currentTable
                    };
                }
                else
                {
                    //Check for a class property mathcing the current value
                    var schemaProperty = typeof(PlanningDimension).GetProperty(currentName, System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance);
                    // GetProperty with these flags matches names case-sensitively, so an element
                    // named DataType reaches DataType, while datatype matches no property and is
                    // ignored.
                    if (schemaProperty != null)
                    {
                        // Text content takes priority; an element with empty text gets the current
                        // table attribute instead. The value passes through the property's setter,
                        // so it is stored by SetData under the same key.
                        schemaProperty.SetValue(this, string.IsNullOrEmpty(currentValue) ? currentTable : currentValue);
                    }
                }
            }

            // Closing the subtree reader leaves the outer reader on this element's end tag, even
            // when the loop stopped early at PlanTypes. The following Read moves past that tag, so
            // the caller resumes at the next node.
            sub.Close();
            reader.Read();
        }

        public void WriteXml(XmlWriter writer)
        {
            // Writing is not implemented, so serializing a PlanningDimension, or a Dimensions
            // whose Dimension is not null, throws.
            throw new NotSupportedException();
        }
    }

    /// <summary>
    /// Relationship type with no members of its own; it only supplies a parameterless constructor
    /// that chains to xRelationship.
    /// </summary>
    public class DimensionsPlanningDimension : xRelationship
    {
        /* Do not modify below this line */
        public DimensionsPlanningDimension() : base() { }
    }

    /// <summary>
    /// Root wrapper for XmlSerializer: the DIMENSIONS element holds one Dimension child, which is
    /// read through PlanningDimension.ReadXml.
    /// </summary>
    [XmlRoot(ElementName = "DIMENSIONS")]
    public class Dimensions
    {
        [XmlElement(ElementName = "Dimension")]
        public PlanningDimension Dimension { get; set; }
    }
}
