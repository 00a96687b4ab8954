/*
 * Defines TM1 model objects (an application, a dimension attribute, a chore and a chore's process
 * step) on top of xObject, which stores their fields as named values via ValueString/SetData and
 * links objects through typed relationship objects held by the context. Application reads its
 * cubes through ApplicationCube links and turns their cube-to-cube and process data-source flows
 * into diagram objects built from DOT-style settings. Application and Chore also implement
 * IFileParsing: a lazily created FileCodes shared per class drives Interpreter.ParseFile, and the
 * resulting tree is applied back onto the instance. Chore builds ordered ChoreProcess steps, and
 * each step is tied to a Process through a ChoreProcessesProcess link.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.Threading.Tasks;
using System.Runtime.Serialization.Json;
using System.Xml.Serialization;
using RalroRex;
using RalroRex.Diagrams;
using DordaTix.Graphics;
using Integration.Services.Api;
using System.Diagnostics;
using FileReader;
using DordaTix;
using static TM1.Interpreter;
using System.Runtime.CompilerServices;

namespace TM1
{
    /// <summary>
    /// Model object for a TM1 application; its cubes and application groups are not stored on it
    /// but read from relationship objects each time the properties are accessed.
    /// </summary>
    [Serializable, DataContract, CoreClassObject(IsComparable=false)]
    public class Application : xObject, IFileParsing
    {
        /// <summary>
        /// Static, so every Application instance reads and replaces the same FileCodes through
        /// fCode; it is excluded from XML serialization.
        /// </summary>
        [XmlIgnore]
        public static FileCodes _codefile;

        public Application()
        {
            // Each constructor sets IncludeInDiagrams to true, so a new application is included in
            // diagrams unless the flag is cleared later.
            this.IncludeInDiagrams = true;
        }

        public Application(xContext Model)
           : base(Model)
        {
            this.IncludeInDiagrams = true;
        }

        /// <summary>
        /// Name goes to the base object, while the other arguments are written into the named value
        /// store through the property setters; empty strings are stored as given.
        /// </summary>
        public Application(string Name, string Description = "", string Owner = "", string Users = "", string DocumentName = "", string DocumentURL = "")
        {
            base.Name = Name;
            this.Description = Description;
            this.Owner = Owner;
            this.Users = Users;
            this.DocumentURL = DocumentURL;
            this.IncludeInDiagrams = true;
        }

        #region Properties
        /// <summary>
        /// Queries the context for ApplicationCube relationships whose source type matches this
        /// object's runtime type and whose target is a Cube, filtered by this object's ID, and
        /// returns the targets. A new list is built on every access, so callers that index it
        /// repeatedly re-run the query each time.
        /// </summary>
        public IList<Cube> Cubes
        {
            get
            {
                return (base.Context.Relationships.GetByTypes(typeof(ApplicationCube), base.GetType(), typeof(Cube), base.ID).Select<xRelationship, xObject>(
                    (Func<xRelationship, xObject>)(x => x.Target)).Cast<Cube>())
                    .ToList<Cube>();
            }
        }

        /// <summary>
        /// Uses exact type checks (GetType ==), so only ApplicationGroupRel links whose target is
        /// exactly an ApplicationGroup and whose source is this instance are returned; subclasses
        /// of either type are not matched.
        /// </summary>
        public IList<ApplicationGroup> ApplicationGroups
        {
            get
            {
                return (IList<ApplicationGroup>)base.Relationships.Where<xRelationship>((Func<xRelationship, bool>)(d => d.Target.GetType() == typeof(ApplicationGroup) && d.Source == (object)this && d.GetType() == typeof(ApplicationGroupRel))).Select<xRelationship, xObject>((Func<xRelationship, xObject>)(d => d.Target)).Cast<ApplicationGroup>().ToList<ApplicationGroup>();
            }

        }

        /// <summary>
        /// Held in the object's named value store under the property name rather than in a backing
        /// field; the same pattern applies to the other string properties below.
        /// </summary>
        public string Description
        {
            get
            {
                return this.ValueString(nameof(Description));
            }
            set
            {
                this.SetData(nameof(Description), value);
            }
        }

        [DataMember]
        public string Owner
        {
            get
            {
                return this.ValueString(nameof(Owner));
            }
            set
            {
                this.SetData(nameof(Owner), value);
            }
        }

        [DataMember]
        public string Users
        {
            get
            {
                return this.ValueString(nameof(Users));
            }
            set
            {
                this.SetData(nameof(Users), value);
            }
        }

        [DataMember]
        public string DocumentName
        {
            get
            {
                return this.ValueString(nameof(DocumentName));
            }
            set
            {
                this.SetData(nameof(DocumentName), value);
            }
        }

        [DataMember]
        public string DocumentURL
        {
            get
            {
                return this.ValueString(nameof(DocumentURL));
            }
            set
            {
               this. SetData(nameof(DocumentURL), value);
            }
        }

        public bool IncludeInDiagrams
        {
            get
            {
               return this.ValueBoolean(nameof(IncludeInDiagrams));
            }
            set
            {
                this.SetData(nameof(IncludeInDiagrams), value);
            }
        }

        /// <summary>
        /// When no style has been set (null or whitespace), a fixed DOT attribute string is
        /// returned so applications render as small unfilled ellipses with a cube image and the
        /// label below; any stored style takes precedence.
        /// </summary>
        public override string ObjectStyle
        {
            get
            {
                return string.IsNullOrWhiteSpace(base.ObjectStyle) ? "shape=\"ellipse\",color=\"white\",style=\"unfilled\",fontsize=8,fontname=\"Verdana\",image=\"cube24.svg\",labelloc=b,height=0.7" : base.ObjectStyle;
            }
            set
            {
                base.ObjectStyle = value;
            }
        }

        #endregion

        #region Methods
        /// <summary>
        /// Only links a cube that already exists in the context under this name; no cube is
        /// created. Returns null for a blank name, and also returns null without adding a link when
        /// no cube of that name is found.
        /// </summary>
        public Cube AddCube(string Name)
        {
            if (!string.IsNullOrWhiteSpace(Name))
            {
                Cube cube = base.Context.GetObject<Cube>(Name);
                if (cube != null)
                    this.AddRelationship(typeof(ApplicationCube), (xObject)cube);
                return cube;
            }

            return (Cube)null;
        }

        /// <summary>
        /// Creates a new group, registers it in the context and then links it, so the
        /// ApplicationGroups property will return it; a blank name creates nothing and returns
        /// null.
        /// </summary>
        public ApplicationGroup AddApplicationGroup(string Name, string Prompt = "", string Value = "")
        {
            if (!string.IsNullOrWhiteSpace(Name))
            {
                ApplicationGroup element = new ApplicationGroup()
                {
                    Name = Name
                };
                base.Context.AddObject((xObject)element);
                this.AddRelationship(typeof(ApplicationGroupRel), (xObject)element);
                return element;
            }

            return (ApplicationGroup)null;
        }

        /// <summary>
        /// Same registration and linking as the named overload, but for a group the caller already
        /// built; the group is not checked for null.
        /// </summary>
        public ApplicationGroup AddApplicationGroup(ApplicationGroup group)
        {
            base.Context.AddObject((xObject)group);
            this.AddRelationship(typeof(ApplicationGroupRel), (xObject)group);
            return group;
        }

        public override string ToString()
        {
            return base.Name;
        }

        /// <summary>
        /// Starts BuildExtendedFlowDot on a task and immediately blocks on Result, so the call
        /// completes synchronously. The returned list always has exactly one entry, which is null
        /// when the build caught an exception.
        /// </summary>
        public override IList<Diagram> Diagrams(bool ControlObjectsOn = true, bool pShowExternalMappings = true)
        {
            var extFlow = Task.Factory.StartNew(() => BuildExtendedFlowDot(pShowExternalMappings));

            var extres = extFlow.Result;

            var Results = new List<Diagram> { extres };

            return Results;
        }

        /// <summary>
        /// Builds a bottom-to-top diagram focused on this application node with flows to its cubes,
        /// logs the elapsed ticks to the console, and returns null if any step throws.
        /// </summary>
        public Diagram BuildSummaryDot()
        {
            try
            {
                Stopwatch watch = new Stopwatch();
                watch.Start();
                TM1Diagram TempDiagram = new TM1Diagram();
                TempDiagram.Name =  base.Name + " Application summary diagram";
                TempDiagram.Description = "This diagram show the summary for the " + base.Name + " Application";
                // The style text is split on ';', giving the Graphviz settings rankdir=BT (edges
                // drawn upward), ranksep=0.3 and straight-line splines.
                TempDiagram.DiagramStyle = new ElementStyle()
                {
                    DelimiterCharacter = ';'
                }.FromString("rankdir=BT;ranksep=0.3;splines=line");
                TempDiagram.SetStyle(TempDiagram.TM1Styles.Cube, typeof(Cube), (Type)null, false);
                TempDiagram.SetFocusNode(new DiagramNode(this, TempDiagram.TM1Styles.Application.ToString() ));

                // The cube list is fetched on a task but its Result is read before it is used, so
                // the list is ready when AddFlowListToNode is called.
                var cubesListTask = System.Threading.Tasks.Task.Factory.StartNew(() => (Cubes as IEnumerable<Cube>).ToBaseClass());

                // The SummaryFlow style taken from TM1Styles is modified in place to turn on URLs
                // with the "SummaryFlow" format before it is passed to the flow calls.
                ElementStyle Style = TempDiagram.TM1Styles.SummaryFlow;
                Style.URLActive = true;
                Style.URLFormat = "SummaryFlow";

                TempDiagram.AddFlowListToNode(cubesListTask.Result, (DiagramNode)null, (xRelationship)null, "", Style);

                watch.Stop();
                Console.WriteLine("Application Summary Diagram Ticks: " + watch.Elapsed.Ticks);
                return (Diagram)TempDiagram;
            }
            catch (Exception)
            {
                return (Diagram)null;
            }
        }

        /// <summary>
        /// Draws flows between the application's own cubes plus view-based process inputs that come
        /// from those cubes; cubes outside the application never appear as flow ends from these
        /// loops. Returns null when anything throws.
        /// </summary>
        public Diagram BuildFlowDot(bool pShowExternalMappings = true)
        {
            try
            {
                Stopwatch watch = new Stopwatch();
                watch.Start();
                TM1Diagram TempDiagram = new TM1Diagram();
                TempDiagram.Name = base.Name + " Application flows diagram";
                TempDiagram.Description = "This diagram show the flows for the " + base.Name + " Application";
                TempDiagram.DoubleArrowFlows = true;
                TempDiagram.SetStyle(TempDiagram.TM1Styles.Cube, typeof(Cube), (Type)null, false);
                TempDiagram.SetStyle(TempDiagram.TM1Styles.InvalidCube, typeof(Cube), (Type)null, true);
                TempDiagram.SetStyle(TempDiagram.TM1Styles.ProcessDataSource, typeof(ProcessDataSource), (Type)null, false);
                TempDiagram.SetStyle(TempDiagram.TM1Styles.OdbcDataSource, typeof(OdbcDataSource), (Type)null, false);
                TempDiagram.SetStyle(TempDiagram.TM1Styles.OtherDataSource, typeof(OtherDataSource), (Type)null, false);
                TempDiagram.SetStyle(TempDiagram.TM1Styles.TextDataSource, typeof(TextDataSource), (Type)null, false);
                ElementStyle Style = TempDiagram.TM1Styles.SummaryFlow;
                Style.URLActive = true;
                Style.URLFormat = "SummaryFlow";
                // The cube count is taken once before the loop, and each iteration re-reads Cubes
                // by index, which re-runs the relationship query.
                int disCnt = this.Cubes.Count;
                int disCntr = 0;


                while (disCntr < disCnt)
                {
                    Cube CurrentCube = this.Cubes[disCntr];
                    // The joins keep only the source and target cubes whose ID also appears in
                    // this application's cubes. For example, if cube A has source cubes B (in the
                    // application) and X (not in it), only the flow B to A is added.
                    IEnumerable<Cube> tempSourceCubes = CurrentCube.SourceCubes.Join(this.Cubes, (Func<Cube, Guid>)(obj => obj.ID), (Func<Cube, Guid>)(id => id.ID), (Func<Cube, Cube, Cube>)((obj, id) => obj));
                    IEnumerable<Cube> tempTargetCubes = CurrentCube.TargetCubes.Join(this.Cubes, (Func<Cube, Guid>)(obj => obj.ID), (Func<Cube, Guid>)(id => id.ID), (Func<Cube, Cube, Cube>)((obj, id) => obj));

                    foreach (Cube sourceCube in tempSourceCubes)
                    {
                        // Skips a cube that names itself as its own source or target, so no
                        // self-loop is drawn.
                        if ( sourceCube.Name !=   CurrentCube.Name)
                            TempDiagram.AddFlow(sourceCube, CurrentCube, (xRelationship)null, Style, "RuleFlow");
                    }

                    foreach (Cube targetCube in tempTargetCubes)
                    {
                        if (targetCube.Name !=  CurrentCube.Name)
                            TempDiagram.AddFlow(CurrentCube, targetCube, (xRelationship)null, Style, "RuleFlow");
                    }

                    // Only processes feeding the current cube whose data source is a
                    // ViewDataSource with a location reference that is one of this application's
                    // cubes add a flow from that location into the current cube.
                    foreach (Process CurrentProcess in CurrentCube.SourceProcesses)
                    {
                        if (CurrentProcess.DataSource != null)
                        {
                            if (CurrentProcess.DataSource is ViewDataSource)
                            {
                                if (CurrentProcess.DataSourceLocationRef != null)
                                {
                                    if (this.Cubes.Any(x => x.ID.Equals(((xObject)CurrentProcess.DataSourceLocationRef).ID)))
                                        TempDiagram.AddFlow((xObject)((IProcessDataSource)CurrentProcess.DataSource is ViewDataSource ? ((IDataSourceLocation)CurrentProcess.DataSource).DataSourceLocation : (IProcessDataSource)CurrentProcess.DataSource), (xObject)CurrentCube, (xRelationship)null, Style, "");
                                }
                            }
                        }
                    }
                    ++disCntr;

                }

                // With external mappings on, the cubes are grouped into an "ApplicationCluster"
                // and the model's external mappings are added; otherwise each cube is added as a
                // plain node.
                if (pShowExternalMappings)
                {
                    NodeCluster newCluster = new NodeCluster("ApplicationCluster");

                    newCluster.NodeStyle = TempDiagram.TM1Styles.Cluster; 
                    TempDiagram.AddCluster(newCluster); 
                    foreach (Cube Cube in Cubes)
                    {
                        newCluster.AddNode(new DiagramNode(Cube), "");
                    }

                    // Casts the context to Model to reach ExternalMappings; if the context is not
                    // a Model the cast throws and the catch below makes the method return null.
                    System.Collections.Generic.IList<EnvironmentByAppMapping> Mappings = ((Model)base.Context).ExternalMappings;
                    TempDiagram.AddExternalMappingToDiagram(Mappings);
                }
                else
                {
                    foreach (Cube Cube in Cubes) 
                    {
                        TempDiagram.AddNode(new DiagramNode(Cube), "");  
                    }
                }

                watch.Stop();
                Console.WriteLine("Application Flow Diagram Ticks: " + watch.Elapsed.Ticks);
                return TempDiagram;
            }
            catch (Exception)
            {
                // Any exception during the build is swallowed and reported to callers only as a
                // null diagram.
                return (Diagram)null;
            }
        }

        /// <summary>
        /// Like BuildFlowDot, but it also registers a Dimension style, takes every process data
        /// source rather than only views from application cubes, always clusters the cubes, and
        /// only makes the external mappings optional.
        /// </summary>
        public Diagram BuildExtendedFlowDot(bool pShowExternalMappings = true)
        {
            try
            {
                var watch = new Stopwatch();
                watch.Start();
                var TempDiagram = new TM1Diagram();
                TempDiagram.Name = base.Name + " Extended application flows diagram";
                TempDiagram.Description = "This diagram show the flows for the " + base.Name + " extended application";
                TempDiagram.DoubleArrowFlows = true;
                // These SetStyle calls use the shorter overload, without the extra null type and
                // flag arguments that BuildFlowDot passes.
                TempDiagram.SetStyle(TempDiagram.TM1Styles.Cube, typeof(Cube));
                TempDiagram.SetStyle(TempDiagram.TM1Styles.Dimension, typeof(Dimension));
                TempDiagram.SetStyle(TempDiagram.TM1Styles.ProcessDataSource, typeof(ProcessDataSource));
                TempDiagram.SetStyle(TempDiagram.TM1Styles.OdbcDataSource, typeof(OdbcDataSource));
                TempDiagram.SetStyle(TempDiagram.TM1Styles.OtherDataSource, typeof(OtherDataSource));
                TempDiagram.SetStyle(TempDiagram.TM1Styles.TextDataSource, typeof(TextDataSource));

                var Style = TempDiagram.TM1Styles.SummaryFlow;
                Style.URLActive = true;
                Style.URLFormat = "SummaryFlow";
                int disCnt = Cubes.Count;
                int disCntr = 0;


                // The same fixed-count loop as BuildFlowDot: cube-to-cube flows are limited by the
                // ID joins to cubes within this application, and self references are skipped.
                while (disCntr < disCnt)
                {
                    var CurrentCube = Cubes[disCntr];
                    var tempSourceCubes = CurrentCube.SourceCubes.Join(Cubes, (Func<Cube, Guid>)(obj => obj.ID), (Func<Cube, Guid>)(id => id.ID), (Func<Cube, Cube, Cube>)((obj, id) => obj));
                    var tempTargetCubes = CurrentCube.TargetCubes.Join(Cubes, (Func<Cube, Guid>)(obj => obj.ID), (Func<Cube, Guid>)(id => id.ID), (Func<Cube, Cube, Cube>)((obj, id) => obj));

                    foreach (Cube sourceCube in tempSourceCubes)
                    {
                        if (sourceCube.Name != CurrentCube.Name)
                            TempDiagram.AddFlow(sourceCube, CurrentCube, (xRelationship)null, Style, "RuleFlow");
                    }

                    foreach (Cube targetCube in tempTargetCubes)
                    {

                        if (targetCube.Name != CurrentCube.Name)
                            TempDiagram.AddFlow(CurrentCube, targetCube, (xRelationship)null, Style, "RuleFlow");
                    }

                    foreach (Process CurrentProcess in CurrentCube.SourceProcesses)
                    {
                        if (CurrentProcess.DataSource != null)
                        {
                            
                                // Any non-null data source adds a flow into the current cube; when
                                // the source implements IDataSourceLocation, the flow starts from
                                // its DataSourceLocation, otherwise from the data source object
                                // itself.
                                TempDiagram.AddFlow((xObject)((CurrentProcess.DataSource is IDataSourceLocation) ? ((IDataSourceLocation)CurrentProcess.DataSource).DataSourceLocation : (IProcessDataSource)CurrentProcess.DataSource),  CurrentCube   , (xRelationship)null, Style, "");
                        }
                    }
                    disCntr += 1;
                }

                // The cluster style from TM1Styles gets ';' as its delimiter character before the
                // cluster is built from it.
                var Tempstyle = TempDiagram.TM1Styles.Cluster;
                Tempstyle.DelimiterCharacter = ';';

                var newCluster = new NodeCluster("ApplicationCluster");

                newCluster.NodeStyle = Tempstyle;
                TempDiagram.AddCluster(newCluster);
                
                foreach (Cube Cube in Cubes)
                {

                    newCluster.AddNode(new DiagramNode(Cube), "");
                }
                // Only the external mappings depend on the flag here; the cluster containing every
                // application cube is added in both cases.
                if (pShowExternalMappings)
                {
                    System.Collections.Generic.IList<EnvironmentByAppMapping> Mappings = ((Model)base.Context).ExternalMappings;
                    TempDiagram.AddExternalMappingToDiagram(Mappings);
                }

                watch.Stop();
                Console.WriteLine("Application Flow Diagram Ticks: " + watch.Elapsed.Ticks);
                return TempDiagram;
            }
            catch (Exception)
            {
                return (Diagram)null;
            }
        }

        #endregion

        #region IFileParse
        /// <summary>
        /// Created on first read with the "APPLICATION" code and then reused by all Application
        /// instances, since the backing field is static; assigning a value replaces it for all of
        /// them.
        /// </summary>
        [XmlIgnore]
        [NonSearchable("")]
        public FileCodes fCode
        {
            get
            {
                if (_codefile == null)
                    _codefile = new FileCodes("APPLICATION");
                return _codefile;
            }
            set
            {
                _codefile = null;
                _codefile = value;
            }
        }

        [NonSearchable("")]
        [CoreDefault(IsComparable = false)]
        public string SourceFile
        {
            get
            {
                return this.ValueString("SourceFile");
            }
            set
            {
                this.SetData("SourceFile", value);
            }
        }

        [NonSearchable("")]
        [CoreDefault(Order = 30, IsSearchable = false, IsComparable = false)]
        public string FileSize
        {

            get
            {
                return this.ValueString("FileSize");
            }
            set
            {

                this.SetData("FileSize", value);
            }
        }

        [CoreDefault(IsComparable = false)]
        public DateTime? LastUpdateFile
        {
            get
            {
                return this.ValueDate(nameof(LastUpdateFile));
            }
            set
            {
                this.SetData(nameof(LastUpdateFile), value);
            }
        }

        /// <summary>
        /// Parses the file's lines with the shared FileCodes into a result tree whose target is
        /// this application, then lets the root node apply the parsed values to this instance.
        /// fCode must be readable before parsing, which the lazy getter ensures.
        /// </summary>
        void IFileParsing.ProcessFile(IFileDetails SourceFile)
        {

            ResultTree ReturnTree = new ResultTree();
            ReturnTree.TargetObject = this;
            ResultTree Parenttree = Interpreter.ParseFile(fCode, SourceFile.Lines, 0, ReturnTree, 0);

            Parenttree.Root.ProcessNode(this);
        }

        #endregion 

    }

    /// <summary>
    /// A dimension attribute; its owning dimension is found through the DimensionAttribute
    /// relationship in which the attribute is the target.
    /// </summary>
    [Serializable]
    public class Attribute : xObject
    {
        public Attribute()
        {
        }

        public Attribute(string AttributeName)
            
        {
            base.Name = AttributeName;
        }

        /// <summary>
        /// Queries DimensionAttribute links from a Dimension to this attribute's ID and returns the
        /// first source, or null when no link exists.
        /// </summary>
        public Dimension Parent
        {
            get
            {
                return base.Context.Relationships.GetByTypes(typeof(DimensionAttribute), typeof(Dimension), typeof(Attribute), base.ID).Select<xRelationship, xObject>((Func<xRelationship, xObject>)(x => x.Source)).Cast<Dimension>().FirstOrDefault<Dimension>();
            }
        }

        /// <summary>
        /// Resolves the same owning dimension as Parent, but through GetFirstByTypes and an
        /// explicit null check instead of a LINQ projection.
        /// </summary>
        [NonSearchable("")]
        public Dimension Search
        {
            get
            {
                xRelationship firstByTypes = base.Context.Relationships.GetFirstByTypes(typeof(DimensionAttribute), typeof(Dimension), typeof(Attribute), base.ID);
                if (firstByTypes == null)
                    return (Dimension)null;
                return (Dimension)firstByTypes.Source;
            }
        }

        /// <summary>
        /// The CoreDefault Order values (1 to 3) give UniqueName, Description and AttributeType a
        /// fixed order among the attribute's default fields.
        /// </summary>
        [CoreDefault(Order = 1, IsComparable = true)]
        [NonSearchable("")]
        public string UniqueName
        {
            get
            {
                return this.ValueString("UniqueName");
            }
            set
            {
                this.SetData("UniqueName", value);
            }
        }

        [CoreDefault(Order = 2)]
        public string Description
        {
            get
            {
                return this.ValueString(nameof(Description));
            }
            set
            {
                this.SetData(nameof(Description), value);
            }
        }

        [CoreDefault(Order = 3)]
        public string AttributeType
        {
            get
            {
                return this.ValueString(nameof(AttributeType));
            }
            set
            {
                this.SetData(nameof(AttributeType), value);
            }
        }

        public override string ToString()
        {
            return base.Name;
        }
    }

    /// <summary>
    /// A TM1 chore: its steps are ChoreProcess objects linked by ChoreProcessRel, and it parses its
    /// own source file through IFileParsing.
    /// </summary>
    [CoreClassObject(PersistObject = true, IsComparable = true, IsSearchable = true)]
    public class Chore : xObject, IFileParsing
    {
        /// <summary>
        /// Static and separate from Application's field, so every Chore shares one FileCodes,
        /// created with the "CHORE" code.
        /// </summary>
        [XmlIgnore]
        protected static FileCodes _codefile;

        public Chore()
        {
        }

        public Chore(xContext Model)
           : base(Model)
        {
        }

        #region Properties
        /// <summary>
        /// Returns the targets of this chore's ChoreProcessRel links whose target is exactly a
        /// ChoreProcess, in the order the relationship list holds them; it does not sort by
        /// ProcessOrder.
        /// </summary>
        public List<ChoreProcess> ChoreProcesses
        {
            get
            {
                return (base.Relationships.Where<xRelationship>((Func<xRelationship, bool>)(d => d.Target.GetType() == typeof(ChoreProcess) && d.GetType() == typeof(ChoreProcessRel))).Select<xRelationship, xObject>((Func<xRelationship, xObject>)(d => d.Target)).Cast<ChoreProcess>()).ToList<ChoreProcess>();
            }
        }

        /// <summary>
        /// Selects CoreObjectSecurity links whose source is exactly a SecurityGroup and whose
        /// target is exactly a Chore, and returns the security groups on the source side.
        /// </summary>
        [NonSearchable("")]
        public List<SecurityGroup> SecurityGroups
        {
            get
            {
                return (base.Relationships.Where<xRelationship>((Func<xRelationship, bool>)(d => d.Source.GetType() == typeof(SecurityGroup) && d.Target.GetType() == typeof(Chore) && d.GetType() == typeof(CoreObjectSecurity))).Select<xRelationship, xObject>((Func<xRelationship, xObject>)(d => d.Source)).Cast<SecurityGroup>()).ToList<SecurityGroup>();
            }
        }
        /// <summary>
        /// The deployment file name is the chore name with a ".cho" extension; for example a chore
        /// named "Nightly" gives "Nightly.cho".
        /// </summary>
        public override string GetFilePathForDeployment()
        {
            return this.Name + ".cho";
        }

        /// <summary>
        /// Re-exposes the base name with a CoreDefault order of 1, so it comes first among the
        /// chore's default fields; reads and writes go straight to the base Name.
        /// </summary>
        [CoreDefault(Order = 1)]
        public string Name
        {
            get
            {
                return base.Name;
            }
            set
            {
                base.Name = value;
            }
        }

        [CoreDefault(Order = 2)]
        public string Description
        {
            get
            {
                return this.ValueString(nameof(Description));
            }
            set
            {
                this.SetData(nameof(Description), value);
            }
        }
        [CoreDefault(Order = 3)]
        public bool ChoreActive
        {
            get
            {
                return this.ValueBoolean(nameof(ChoreActive));
            }
            set
            {
                this.SetData(nameof(ChoreActive), value);
            }
        }

        /// <summary>
        /// Date, frequency and timestamp values are kept as strings exactly as stored, with no
        /// parsing or conversion here.
        /// </summary>
        [CoreDefault(Order = 4)]
        public string ChoreDate
        {
            get
            {
                return this.ValueString(nameof(ChoreDate));
            }
            set
            {
                this.SetData(nameof(ChoreDate), value);
            }
        }
        [CoreDefault(Order = 5)]
        public string Frequency
        {
            get
            {
                return this.ValueString(nameof(Frequency));
            }
            set
            {
                this.SetData(nameof(Frequency), value);
            }
        }
        [CoreDefault(Order = 6)]
        public string FrequencyRaw
        {
            get
            {
                return this.ValueString(nameof(FrequencyRaw));
            }
            set
            {
                this.SetData(nameof(FrequencyRaw), value);
            }
        }
        [CoreDefault(Order = 7)]
        public string ChoreTimestamp
        {
            get
            {
                return this.ValueString(nameof(ChoreTimestamp));
            }
            set
            {
                this.SetData(nameof(ChoreTimestamp), value);
            }
        }
        [CoreDefault(Order = 8, IsComparable = false)]
        public string ChoreRun
        {
            get
            {
                return this.ValueString(nameof(ChoreRun));
            }
            set
            {
                this.SetData(nameof(ChoreRun), value);
            }
        }
        [NonSearchable("")]
        [CoreDefault(Order = 26, IsSearchable = false, IsComparable = false)]
        public string URL
        {
            get
            {
                return this.ValueString(nameof(URL));
            }
            set
            {
                this.SetData(nameof(URL), value);
            }
        }
        [NonSearchable("")]
        [CoreDefault(Order = 25, IsSearchable = false, IsComparable = false)]
        public string QDOperation
        {
            get
            {
                return this.ValueString(nameof(QDOperation));
            }
            set
            {
                this.SetData(nameof(QDOperation), value);
            }

        }
        [NonSearchable("")]
        [CoreDefault(Order = 28, IsSearchable = false, IsComparable = false)]
        public string FileSize
        {

            get
            {
                return this.ValueString("FileSize");
            }
            set
            {

                 this.SetData("FileSize", value);
            }
        }

        #endregion

        #region Methods
        /// <summary>
        /// With a name, it reuses the context's Process of that name or creates one, then adds a
        /// new step for it at the end of the chore and links the chore and process in both
        /// directions. Without a name, it returns an empty step that is added to the context but
        /// not linked to this chore.
        /// </summary>
        public ChoreProcess AddChoreProcess(string ChoreProcessName = null)
        {
            if (!string.IsNullOrWhiteSpace(ChoreProcessName))
            {
                Process Process = base.Context.GetObject<Process>(ChoreProcessName);
                if (Process == null)
                {
                    Process = new Process(Context)
                    {
                        Name = ChoreProcessName
                    };
                }
                // ProcessOrder is one-based and appended after the current steps: with two steps
                // already linked, the new step gets 3.
                ChoreProcess element = new ChoreProcess
                {
                    Name = Process.Name,
                    ProcessOrder = ChoreProcesses.Count + 1
                };
                Context.AddObject(element);
                element.SetProcess(Process);
                AddRelationship(typeof(ChoreProcessRel), element);
                // The reverse ProcessChore link from the process to this chore lets the process
                // side find the chores that run it.
                Process.AddRelationship(typeof(ProcessChore), this);
                return element;
            }

            // The unnamed step is bound to the chore's context and registered there, but it has no
            // process and no ChoreProcessRel link, so ChoreProcesses does not include it.
            ChoreProcess element2 = new ChoreProcess(Context);
            Context.AddObject(element2);
            return element2;
        }

        public override string ToString()
        {
            return this.Name;
        }

        #endregion
        #region IFileParse
        /// <summary>
        /// Lazily creates the shared "CHORE" FileCodes on first read; a set replaces the static
        /// value for all Chore instances.
        /// </summary>
        [XmlIgnore]
        [NonSearchable("")]
        public FileCodes fCode
        {
            get
            {
                if (_codefile == null)
                    _codefile = new FileCodes("CHORE");
                return _codefile;
            }
            set
            {
                _codefile = null;
                _codefile = value;
            }
        }

        [NonSearchable("")]
        [CoreDefault(IsComparable = false)]
        public string SourceFile
        {
            get
            {
                return this.ValueString("SourceFile");
            }
            set
            {
                this.SetData("SourceFile", value);
            }
        }

        [CoreDefault(IsComparable = false)]
        public DateTime? LastUpdateFile
        {
            get
            {
                return this.ValueDate(nameof(LastUpdateFile));
            }
            set
            {
                this.SetData(nameof(LastUpdateFile), value);
            }
        }

        /// <summary>
        /// Same parse-and-apply sequence as Application: the parsed tree targets this chore and its
        /// root node writes the results onto it.
        /// </summary>
        void IFileParsing.ProcessFile(IFileDetails SourceFile)
        {

            ResultTree ReturnTree = new ResultTree();
            ReturnTree.TargetObject = this;
            ResultTree Parenttree = Interpreter.ParseFile(fCode, SourceFile.Lines, 0, ReturnTree, 0);

            Parenttree.Root.ProcessNode(this);
        }

        #endregion
    }

    /// <summary>
    /// One step of a chore; its process is reached through a ChoreProcessesProcess link, and its
    /// parameters are held as a single comma-joined "name=value" string.
    /// </summary>
    [CoreClassObject(IsComparable = true, IsSearchable = false)]
    public class ChoreProcess : xObject
    {
        public ChoreProcess()
        {
        }

        public ChoreProcess(xContext Model)
          : base(Model)
        {
        }

        /// <summary>
        /// Links the given process when it is not null; unlike SetProcess, this constructor leaves
        /// the step's name unchanged.
        /// </summary>
        public ChoreProcess(Process Process)
        {
            if (Process != null)
                AddRelationship(typeof(ChoreProcessesProcess), Process);
        }
        #region Properties
        /// <summary>
        /// Returns the target of the first ChoreProcessesProcess link whose target is exactly a
        /// Process, or null when the step has no process linked.
        /// </summary>
        public Process Process
        {
            get
            {
                return Relationships.Where<xRelationship>((Func<xRelationship, bool>)(d => d.Target.GetType() == typeof(Process) && d.GetType() == typeof(ChoreProcessesProcess))).Select<xRelationship, xObject>((Func<xRelationship, xObject>)(d => d.Target)).Cast<Process>().FirstOrDefault<Process>();
            }
        }
        /// <summary>
        /// Splits the stored parameter string on commas, giving a new list each time; for example
        /// "p1=a,p2=b" gives "p1=a" and "p2=b". A blank string gives an empty list.
        /// </summary>
        public List<string> ParemeterValuesList
        {
            get
            {
                if (string.IsNullOrWhiteSpace(ParemeterValues))
                    return new List<string>();
                return ParemeterValues.Split(',').ToList();
            }
        }


        /// <summary>
        /// Raw comma-separated "name=value" pairs, built up by AddParameterValue and split by
        /// ParemeterValuesList.
        /// </summary>
        public string ParemeterValues
        {

            get
            {
                return this.ValueString("ParemeterValues");
            }
            set
            {
                this.SetData("ParemeterValues", value);
            }
        }
        /// <summary>
        /// One-based position of the step within its chore, as assigned by Chore.AddChoreProcess.
        /// </summary>
        public int ProcessOrder
        {
            get
            {
                return this.ValueInt("ProcessOrder");
            }
            set
            {
                this.SetData("ProcessOrder", value);
            }
        }

        #endregion
        #region Methods
        /// <summary>
        /// Looks the process up by name in the context and creates and registers a new one when
        /// none exists; the step then takes the process's name. A blank name changes nothing and
        /// returns null.
        /// </summary>
        public Process SetProcess(string ProcessName)
        {
            if (!string.IsNullOrWhiteSpace(ProcessName))
            {
                Process element = Context.GetObject<Process>(ProcessName);
                if (element == null)
                {
                    element = new Process
                    {
                        Name = ProcessName
                    };
                    Context.AddObject(element );
                }
                base.Name = element.Name;
                // This overload links the process through a ChoreProcessesProcess link, which the
                // Process property reads, so a process attached here is returned by that property.
                AddRelationship(typeof(ChoreProcessesProcess), element );
                return element;
            }
            return null;
        }

        /// <summary>
        /// Links an existing process and copies its name onto the step; a null process changes
        /// nothing and returns null.
        /// </summary>
        public Process SetProcess(Process Process)
        {
            if (Process != null)
            {
                AddRelationship(typeof(ChoreProcessesProcess), Process);
                base.Name = Process.Name;
                return Process;
            }
            return null;
        }

        /// <summary>
        /// Appends "name=value" to the stored string, adding a comma separator once it is no longer
        /// blank. For example, adding ("p1","x") and then ("p2","y") to an empty string gives
        /// "p1=x,p2=y". A blank value is not stored and null is returned; the name is not checked.
        /// </summary>
        public string AddParameterValue(string ParameterName, string ParameterValue)
        {
            if (!string.IsNullOrWhiteSpace(ParameterValue))
            {
                
                if (string.IsNullOrWhiteSpace(ParemeterValues))
                    ParemeterValues = ParameterName + "=" + ParameterValue;
                else
                    ParemeterValues = ParemeterValues + "," + ParameterName + "=" + ParameterValue;
                return ParameterValue;
            }
            return null;
        }

        public override string ToString()
        {
            return Name;
        }

        #endregion


    }
}
