/*
 * Represents a model dimension whose scalar properties are stored in the base object's key/value
 * data, read with ValueString, ValueDate or ValueBoolean and written with SetData under the
 * property's own name. Related objects are not held in fields: each list property queries
 * Context.Relationships by relationship type, source type, target type and this ID, and builds a
 * new list on every access. BuildSummaryDot uses the Processes list to draw each process, and its
 * data source when present, as flows into this dimension's focus node. Diagrams wraps that summary
 * in a one-entry list.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using RalroRex;
using FileReader;
using RalroRex.Diagrams;
using System.Diagnostics;
using System.Xml.Serialization;
using System.Security.Permissions;
using System.Runtime.Serialization;
using System.ComponentModel.DataAnnotations;
using DordaTix;

namespace TM1
{
    [CoreClassObject(PersistObject = true, IsComparable = true, IsSearchable = true)]
    public class Dimension : xObject, IObjectInvalid, IFileParsing
    {
        /// <summary>
        /// Both constructors write isInvalid as false, so a new dimension starts with that key
        /// already set in its data.
        /// </summary>
        public Dimension():base()
        { this.isInvalid = false; }

        public Dimension(xContext Model) : base(Model)
        {
            this.isInvalid = false;
        }

        [CoreDefault(Order = 15, IsSearchable = false, IsComparable = false, IsSerializable = true)]
        [DefaultValue(false)]
        public int SortOrder
        {
            get
            {
                // The value is stored as a string; a null value converts to 0, while a non-numeric
                // string makes Convert.ToInt32 throw a FormatException.
                return Convert.ToInt32(base.ValueString("SortOrder"));
            }
            set
            {
                base.SetData("SortOrder", value);
            }
        }


        /// <summary>
        /// Return the Sort order on a cube relationship
        /// </summary>
        /// <param name="CubeID"></param>
        /// <returns></returns>
        public int GetSortOrderByCubeId(Guid CubeID)
        {
            // The exact type is compared, so relationship subclasses of CubeDimension are not
            // matched, and only links whose source is the given cube count.
            var rel  = this.Relationships.Where(d => d.Source.GetType() == typeof(Cube) && d.GetType() == typeof(CubeDimension) && d.SourceID.Equals(CubeID));
            var cubedim = (CubeDimension)rel.FirstOrDefault();
            // The cube-specific sort order is a string on the relationship, so a missing link,
            // null or empty value all give 0 rather than the dimension's own SortOrder.
            if (cubedim != null && !string.IsNullOrEmpty(cubedim.SortOrder))
            {
                return Convert.ToInt32(cubedim.SortOrder);
            };
            return 0;
        }

        /// <summary>
        /// Get the expected file path for this object type
        /// </summary>
        /// <returns>the 'expected' file name for this object type</returns>
        public override string GetFilePathForDeployment()
        {
            // For example, a dimension named Region deploys as Region.dim.
            return Name + @".dim";
        }

        [XmlIgnore]
        public List<Process> Processes { get { return Context.Relationships.GetByTypes(typeof(DimensionProcess), typeof(Process), typeof(Dimension), this.ID).Select(x => x.Source.GetType() == typeof(Dimension) ? x.Target : x.Source).Cast<Process>().ToList(); } }
        /// <summary>
        /// Attributes, Elements, Subsets and Hierarchies match this.GetType() as the source type,
        /// whereas Processes and Cubes match typeof(Dimension), so the two kinds can differ for a
        /// subclass instance.
        /// </summary>
        public List<Attribute> Attributes { get { return Context.Relationships.GetByTypes(typeof(DimensionAttribute), this.GetType(), typeof(Attribute), this.ID).Select(x => x.Target).Cast<Attribute>().ToList(); } }
        public List<Element> Elements { get { return Context.Relationships.GetByTypes(typeof(DimensionElement), this.GetType(), typeof(Element), this.ID).Select(x => x.Target).Cast<Element>().ToList(); } }
        [NonSearchable()]
        public List<SecurityGroup> SecurityGroups { get { return Context.Relationships.GetByTypes(typeof(CoreObjectSecurity), typeof(SecurityGroup), this.GetType(), this.ID).Select(x => x.Source).Cast<SecurityGroup>().ToList(); } }
        public List<Subset> Subsets { get { return Context.Relationships.GetByTypes(typeof(DimensionSubset), this.GetType(), typeof(Subset), this.ID).Select(x => x.Target).Cast<Subset>().ToList(); } }
        public List<Hierarchy> Hierarchies { get { return Context.Relationships.GetByTypes(typeof(DimensionHierarchy), this.GetType(), typeof(Hierarchy), this.ID).Select(x => x.Target).Cast<Hierarchy>().ToList(); } }
        /// <summary>
        /// Cubes own the CubeDimension link as its source, which is why Source is returned here.
        /// </summary>
        public List<Cube> Cubes { get { return Context.Relationships.GetByTypes(typeof(CubeDimension), typeof(Cube), typeof(Dimension), this.ID).Select(x => x.Source).Cast<Cube>().ToList(); } }

        [CoreDefault(Order = 4, IsSearchable = true)]
        [DefaultValue(true)]
        public string Description
        {
            get
            {
                return base.ValueString("Description");
            }
            set
            {
                base.SetData("Description", value);
            }
        }

        [CoreDefault(Order = 5, IsSearchable = true)]
        [DataMember]
        public DateTime? ChangeDate
        {
            get
            {
                return base.ValueDate("ChangeDate");
            }
            set
            {
                base.SetData("ChangeDate", value);
            }
        }

        [CoreDefault(Order = 8, IsComparable = false, IsSearchable = false)]
        [NonSearchable()]
        public string URL
        {
            get
            {
                return base.ValueString("URL");
            }
            set
            {
                base.SetData("URL", value);
            }
        }

        [CoreDefault(Order = 10, IsComparable = false, IsSearchable = false)]
        [NonSearchable()]
        public string QDOperation
        {
            get
            {
                return base.ValueString("QDOperation");
            }
            set
            {
                base.SetData("QDOperation", value);
            }
        }


        [CoreDefault(Order = 12, IsSearchable = true, IsComparable = false)]
        [DefaultValue(false)]
        public bool isInvalid
        {
            get
            {
                return base.ValueBoolean("isInvalid");
            }
            set
            {
                base.SetData("isInvalid", value);
            }
        }

        [CoreDefault(Order = 13, IsComparable = false, IsSearchable = false)]
        [NonSearchable()]
        public string FileSize
        {
            get
            {
                return base.ValueString("FileSize");
            }
            set
            {
                base.SetData("FileSize", value);
            }
        }

        /// <summary>
        /// A null or whitespace stored style falls back to the default shape string, so setting a
        /// blank value restores the default on the next read.
        /// </summary>
        public override string ObjectStyle
        {
            get
            {

                return string.IsNullOrWhiteSpace(base.ObjectStyle) ? @"shape=""ellipse"",color=""white"",style= ""unfilled"",fontsize=8,fontname=""verdana"",image=""dimension24.svg"",labelloc=b,height=0.7"
                : base.ObjectStyle;
            }
            set { base.ObjectStyle = value; }
        }

        /// <summary>
        /// The summary is built on a task but Result blocks until it finishes, and the elapsed
        /// ticks are written to the console. If BuildSummaryDot fails, the single list entry is
        /// null.
        /// </summary>
        public override IList<Diagram> Diagrams(bool ControlObjectsOn = true, bool pShowExternalMappings = true)
        {
            var s = new Stopwatch();
            s.Start();
            var t1 = Task<Diagram>.Factory.StartNew((() => (BuildSummaryDot())));
            var d1 = t1.Result;
            s.Stop();

            System.Console.WriteLine("Parallel Diagrams: " + s.Elapsed.Ticks.ToString());
            return new List<Diagram>() { d1};
        }

        /// <summary>
        /// Adds a subset to a dimenson.
        /// </summary>
        /// <param name="Subset">A subset object</param>
        /// <returns>the subset</returns>
        public Subset AddSubset(Subset Subset)
        {
            // A null subset adds no relationship and returns null; otherwise the same instance
            // passed in is returned after it is linked.
            if (Subset != null)
            {
                AddRelationship(typeof(DimensionSubset), Subset);
                return Subset;
            }
            else
            {
                return null;
            }

        }

        /// <summary>
        /// Get the dimensions subset if it exists.
        /// </summary>
        /// <param name="SubsetName">the name of the subset</param>
        /// <returns>Subset</returns>
        public Subset GetSubset(string SubsetName)
        {
            // A null or whitespace name returns null without querying. Otherwise the first subset
            // whose name matches with case-sensitive equality is returned, or null if none
            // matches.
            if (!string.IsNullOrWhiteSpace(SubsetName))
            {
                return this.Subsets.Where(s => s.Name == SubsetName).FirstOrDefault();
            }
            else
            {
                return null;
            }
        }

        public override string ToString()
        {
            return Name;
        }

        /// <summary>
        /// With checkifExists false, the link is added unconditionally, so calling twice for the
        /// same process can create two DimensionProcess links. With true, RelationshipExists is
        /// checked first.
        /// </summary>
        public void addDimensionProcess(Process TargetProcess, bool checkifExists, bool UserDefined = false)
        {
            if (!checkifExists)
            {
                this.AddRelationship(typeof(DimensionProcess), TargetProcess, UserDefined);
            }
            else
            {
                if (!this.RelationshipExists(typeof(DimensionProcess), TargetProcess)) this.AddRelationship(typeof(DimensionProcess), TargetProcess, UserDefined);
            }
        }

        /// <summary>
        /// Build a summary diagram
        /// </summary>
        /// <returns></returns>
        public Diagram BuildSummaryDot()
        {
            try
            {
                var d = new DordaTix.Graphics.TM1Diagram();
                d.Name = this.Name + " dimension summary diagram";
                d.Description = "This diagram show the summary for the " + this.Name + " dimension";

                // The last two calls pass true, registering the invalid variants of the Process
                // and Dimension styles.
                d.SetStyle(d.TM1Styles.Cube, typeof(Cube));
                d.SetStyle(d.TM1Styles.ProcessDataSource, typeof(ProcessDataSource));
                d.SetStyle(d.TM1Styles.Process, typeof(Process));
                d.SetStyle(d.TM1Styles.OdbcDataSource, typeof(OdbcDataSource));
                d.SetStyle(d.TM1Styles.OtherDataSource, typeof(OtherDataSource));
                d.SetStyle(d.TM1Styles.TextDataSource, typeof(TextDataSource));
                d.SetStyle(d.TM1Styles.InvalidProcess, typeof(Process), null, true);
                d.SetStyle(d.TM1Styles.InvalidDimension, typeof(Dimension), null, true);


                //Add the focus
                d.SetFocusNode(new DiagramNode(this, @"shape=""box"",color=""grey"",style=""dashed"",fontsize=8,fontname=""verdana"",image=""dimension24.png"",labelloc=b,weight=3,height=0.7"));

                // The focus node is set a second time, now with the shared DimensionFocus style;
                // the flows below attach to whatever FocusNode holds after this call.
                d.SetFocusNode(new DiagramNode(this, d.TM1Styles.DimensionFocus.ToString()));

                var DatasourceFlow = d.TM1Styles.DatasourceFlow;
                // URL links are turned off on the data source flow style before it is used for
                // every data source edge.
                DatasourceFlow.URLActive = false;

                // Both the loop bound and Processes[i] read the property, and each read queries
                // the relationships again. Every process gets an edge into the focus node, drawn
                // in grey with its label hidden by zero font size and white text.
                for (int i = 0; i < this.Processes.Count; i++)
                {
                    //Add the datasource
                    var DimProc = Processes[i];
                    // A process without a data source still gets its edge to the focus node, but
                    // no source edge.
                    if (DimProc.DataSource != null)
                    {
                        d.AddFlow(DimProc.DataSource, DimProc, null, DatasourceFlow);
                    }


                    //Add Processs to focus.

                    d.AddFlow(DimProc, d.FocusNode.Node, null, new ElementStyle() { URLActive = false }.FromString(@"color=""grey"", fontsize=0, fontcolor=""white"""));


                }
                return d;
            }
            catch (Exception)
            { return null; }
        }

        /// <summary>
        /// File path where the source file is stored.
        /// </summary>
        [NonSearchable()]
        [CoreDefault(IsComparable = false, IsSearchable = false)]
        public string SourceFile
        {
            // Holds the path of the file the dimension was read from, as a plain string.
            get
            {
                return base.ValueString("SourceFile");
            }
            set
            {
                base.SetData("SourceFile", value);
            }
        }

        [CoreDefault(IsComparable = false)]
        public DateTime? LastUpdateFile
        {
            get
            {
                // A missing value reads as null through ValueDate, matching the nullable type.
                return base.ValueDate("LastUpdateFile");
            }
            set
            {
                base.SetData("LastUpdateFile", value);
            }
        }

        public override IList<xRelationship> GetRelationshipsWithCustomSerialisationRules()
        {
            throw new NotImplementedException();
        }

        void IFileParsing.ProcessFile(IFileDetails File)
        {
        }
    }
}
