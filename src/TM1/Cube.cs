/*
 * Models a TM1 cube as an xObject whose scalar attributes live in the base object's keyed data
 * store and whose links to dimensions, views, rules, processes and other cubes are typed
 * relationship objects. Read-only list properties rebuild their results from those relationships
 * on every access. The add methods create the links, and most of them can check for an existing
 * relationship first. The Build*Dot methods read those lists to draw Graphviz-style TM1Diagram
 * graphs centred on this cube. Diagrams and Diagram run the builders on tasks and hand back the
 * finished graphs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Web.Routing;
using System.Diagnostics;

using RalroRex;
using RalroRex.Common;
using RalroRex.Diagrams;

using DordaTix.Graphics;


namespace TM1
{
    /// <summary>
    /// Almost every property below is a lookup and not a backing field: scalars go through
    /// ValueString, ValueBoolean, ValueDate and SetData under string keys, and collections are
    /// queried from relationships each time they are read, so two reads can return different lists
    /// if relationships change in between.
    /// </summary>
    [CoreClassObject(PersistObject = true, IsComparable=true, IsSearchable = true)]
    public class Cube : xObject, IObjectInvalid, IFileParsing, ILogging
    {
        /// <summary>
        /// default constructor
        /// </summary>
        public Cube()
        {
            // Writing through the setter stores an explicit false under the isInvalid key from
            // construction on, so the key is present before any parser touches the object.
            isInvalid = false;
        }

        /// <summary>
        /// constructor for a new a Cube
        /// </summary>
        /// <param name="Model">the xContext owner</param>
        public Cube(xContext Model)
            : base(Model)
        {
            // Same as the default constructor, but run after base(Model) has completed, so the
            // isInvalid write happens on an object that already has its context.
            isInvalid = false;
        }

        
        /// <summary>
        /// returns the list of Views - Views 
        /// </summary>
        public IList<NativeView> Views { get 
            { 
                // Asks the context-wide relationship store for CubeView relationships keyed on
                // this object's runtime type and ID, then casts each target to NativeView. The
                // list is new on each read, so adding to it changes nothing stored; AddView is the
                // way to attach a view.
                return Context.Relationships.GetByTypes( typeof(CubeView), this.GetType(), typeof(NativeView), this.ID).Select(x => x.Target).Cast<NativeView>().ToList(); 
            } 
        }

        /// <summary>
        /// returns the list of Dimensions - Dimensions 
        /// </summary>
        public List<Dimension> Dimensions 
        { 
            get 
            {
                // Keyed on this.GetType(), so for an instance of a class derived from Cube the
                // lookup uses the derived type. The result is a fresh list; AddDimension creates
                // the CubeDimension relationships it finds.
                return Context.Relationships.GetByTypes(typeof(CubeDimension), this.GetType(), typeof(Dimension),  ID).Select(x => x.Target).Cast<Dimension>().ToList();
            }
        }


        /// <summary>
        /// returns the list of Cubes which feed this cube
        /// </summary>
        public List<Cube> SourceCubes 
        { 
            get 
            {
                // Scans this object's own Relationships (not the context store) for entries whose
                // exact type is CubeSourceCube, since the == type test rejects subclasses, with
                // this cube as target, and returns their sources. addSourceCube adds such a
                // relationship on the sending cube with this cube as the other end.
                return Relationships.Where(d => d.GetType() == (typeof(CubeSourceCube)) && d.Target == this).Select(d => d.Source).Cast<Cube>().ToList();
            }
        }

        /// <summary>
        /// returns the list of Cubes which this cube feeds 
        /// </summary>
        public List<Cube> TargetCubes 
        { 
            get 
            {
                // Uses the same filter shape as SourceCubes, target equal to this cube and source
                // returned, but for CubeTargetCube relationships. There is no Distinct here, so a
                // cube reached by two matching relationships appears twice.
                return Relationships.Where(d => d.GetType() == (typeof(CubeTargetCube)) && d.Target == this).Select(d => d.Source).Cast<Cube>().ToList();
            }
        }

        /// <summary>
        /// returns the list of Cubes which feed this cube
        /// </summary>
        public List<Cube> SourceLinkCubes 
        { 
            get 
            {
                // LinkRule relationships whose target is this cube, returning their sources.
                // Distinct collapses repeats, so a cube that links into this one through three
                // LinkRule entries is listed once.
                return  Relationships.Where(d => d.GetType() == (typeof(LinkRule)) && d.Target == this).Select(d => d.Source).Cast<Cube>().Distinct().ToList();
            }
        }

        /// <summary>
        /// returns the list of Cubes which this cube feeds 
        /// </summary>
        public List<Cube> TargetLinkCubes 
        { 
            get 
            {
                // Mirror of SourceLinkCubes: LinkRule relationships whose source is this cube,
                // returning their targets, deduplicated. addLinkRule creates these on this cube
                // with the given cube as the other end.
                return Relationships.Where(d => d.GetType() == (typeof(LinkRule)) && d.Source == this).Select(d => d.Target).Cast<Cube>().Distinct().ToList();
            }
        }

        /// <summary>
        /// returns the list of Cubes which feed this cube
        /// </summary>
        public List<Cube> SourceFeederCubes 
        { 
            get 
            {
                // CubeTargetFeederCube relationships ending at this cube, returning their sources
                // once each; BuildFeederRuleFlowDot draws these after dropping invalid cubes.
                return Relationships.Where(d => d.GetType() == (typeof(CubeTargetFeederCube)) && d.Target == this).Select(d => d.Source).Cast<Cube>().Distinct().ToList();
            }
        }

        /// <summary>
        /// returns the list of Cubes which this cube feeds 
        /// </summary>
        public List<Cube> TargetFeederCubes 
        { 
            get 
            {
                // CubeTargetFeederCube relationships starting at this cube, returning their
                // targets once each; addTargetFeederCube creates them.
                return Relationships.Where(d => d.GetType() == (typeof(CubeTargetFeederCube)) && d.Source == this).Select(d => d.Target).Cast<Cube>().Distinct().ToList();
            }
        }

        /// <summary>
        /// returns the list of Processes which feed this cube
        /// </summary>
        public List<Process> SourceProcesses 
        { 
            get 
            {
                // The relationship can be stored with the cube at either end, so the Select keeps
                // whichever end is not exactly of type Cube. If the kept end is not a Process, the
                // Cast throws InvalidCastException when ToList enumerates it.
                return Context.Relationships.GetByTypes(typeof(CubeSourceProcess), this.GetType(), typeof(Process), ID)
                    .Select(x => x.Source.GetType() == typeof(Cube) ? x.Target : x.Source)
                    .Cast<Process>()
                    .ToList();
            }
        }

        /// <summary>
        /// returns the list of Processes which this cube feeds 
        /// </summary>
        public List<Process> TargetProcesses 
        { 
            get 
            {
                // Unlike SourceProcesses this reads this object's own Relationships, not the
                // context store, and filters only on the exact type CubeTargetProcess; it then
                // picks the non-Cube end the same way. addCubeTargetProcess creates these entries.
                return this.Relationships.Where(d => d.GetType() == typeof(CubeTargetProcess))
                    .Select(d => d.Source.GetType() == typeof(Cube) ? d.Target : d.Source)
                    .Cast<Process>()
                    .ToList();
            }
        }

        /// <summary>
        /// Reverse lookup: DatasourceLocationParent relationships running from a Process to this
        /// cube's type and ID, returning the Process at the source end.
        /// </summary>
        [NonSearchable]
        public List<Process> CubeAsDataSource
        {
            get
            {
                return Context.Relationships.GetByTypes(typeof(DatasourceLocationParent), typeof(Process), this.GetType(), ID)
                    .Select(x => x.Source)
                    .Cast<Process>()
                    .ToList();
            }
        }

        /// <summary>
        /// Returns a bare file name: a cube named Sales deploys as Sales.cub, with no folder prefix
        /// and no change to the name's characters.
        /// </summary>
        public override string GetFilePathForDeployment()
        {
            return Name + ".cub";
        }


        /// <summary>
        /// returns the Rule of the Cube
        /// </summary>
        [NonSearchable]
        public Rule Rule 
        { 
            // Only the first CubeRule target is returned; with no rule attached the result is
            // null, so callers must check before use, and with several attached the others are not
            // reachable here.
            get
            {
                return Context.Relationships.GetByTypes(typeof(CubeRule), this.GetType(), typeof(Rule), ID)
                    .Select(x => x.Target)
                    .Cast<Rule>()
                    .FirstOrDefault();
            }
            
        }

        /// <summary>
        /// Reads targets of RuleTM1Region relationships. addRuleTM1Region accepts any xObject, so a
        /// target that is not a TM1Region makes the Cast throw when the list is built.
        /// </summary>
        [NonSearchable]
        public List<TM1Region> RuleRegions
        {
            get
            {
                return Context.Relationships.GetByTypes(typeof(RuleTM1Region), this.GetType(), typeof(TM1Region), ID)
                    .Select(x => x.Target)
                    .Cast<TM1Region>()
                    .ToList();
            }
        }

        
        /// <summary>
        /// returns list of QDRules
        /// </summary>
        [NonSearchable]
        public List<QDRule> QDRules
        {
            get
            {
                // Each addQDRule call adds a relationship without checking for an existing one, so
                // a rule added twice appears twice in this list.
                return Context.Relationships.GetByTypes(typeof(CubeQDRule), this.GetType(), typeof(QDRule), ID).Select(x => x.Target).Cast<QDRule>().ToList();
            }
        }

        /// <summary>
        /// returns list of TM1Rules
        /// </summary>
        [NonSearchable]
        public List<TM1Rule> TM1Rules
        {
            get
            {
                // Targets of CubeTM1Rule relationships, which addCubeTM1Rule creates.
                return Context.Relationships.GetByTypes(typeof(CubeTM1Rule), this.GetType(), typeof(TM1Rule), ID).Select(x => x.Target).Cast<TM1Rule>().ToList();
            }
        }

        /// <summary>
        /// Direction is SecurityGroup to cube, so the groups are the sources. The key uses the
        /// literal typeof(Cube) and not this.GetType(), so a derived cube is still looked up as
        /// Cube.
        /// </summary>
        [NonSearchable]
        public List<SecurityGroup> SecurityGroups
        {
            get
            {
                return Context.Relationships.GetByTypes(typeof (CoreObjectSecurity), typeof (SecurityGroup) , typeof (Cube), ID)
                    .Select(x => x.Source)
                    .Cast<SecurityGroup>().ToList();
            }
        }

        /// <summary>
        /// Property objects linked through CubeProperty; like SecurityGroups it is keyed on
        /// typeof(Cube) rather than on the runtime type.
        /// </summary>
        [CoreDefault(Order=33, IsSearchable=true, IsComparable=true)]
        public List<Property> CubeProperties
        {
            get
            {
                return Context.Relationships.GetByTypes(typeof(CubeProperty), typeof(Cube), typeof(Property), ID)
                    .Select(x => x.Target)
                    .Cast<Property>()
                    .ToList();
            }
        }

        /// <summary>
        /// Each scalar property from here on pairs one string key in its getter and setter. The two
        /// keys must stay identical, because a value written under one key is only read back under
        /// exactly the same key.
        /// </summary>
        [CoreDefault(Order = 1, IsSearchable = true, IsComparable = true)]
        public String Description 
        { 
            get 
            {
                return ValueString("Description");
            }
            set 
            { 
                SetData("Description", value); 
            }
        }

        /// <summary>
        /// Kept as a boolean through ValueBoolean and SetData, unlike HasElementSecurity below,
        /// which is text.
        /// </summary>
        [NonSearchable]
        [CoreDefault(Order = 2, IsSearchable=false)]
        public bool HasSecurityAccess
        {
            get
            {
                return ValueBoolean("HasSecurityAccess");
            }
            set
            {
                SetData("HasSecurityAccess", value);
            }
        }

        /// <summary>
        /// Stored and returned as a string, not a bool, so callers compare its text.
        /// </summary>
        [NonSearchable]
        [CoreDefault(Order = 3, IsSearchable = false)]
        public String HasElementSecurity 
        { 
            get
            {
                return ValueString("HasElementSecurity");
            }
            set 
            { 
                SetData("HasElementSecurity", value); 
            }
        }

        /// <summary>
        /// The cell counts and memory figures from here through MemUsedViews are held as strings,
        /// so sums or comparisons need parsing by the caller. Several of them share Order 24 in
        /// their CoreDefault metadata.
        /// </summary>
        [NonSearchable]
        [CoreDefault(Order = 24, IsComparable = false, IsSearchable = false)]
        public String NumStoredCalcCells 
        { 
            get
            {
                return ValueString("NumStoredCalcCells");
            }
            set 
            { 
                SetData("NumStoredCalcCells", value); 
            }
        }

        [NonSearchable]
        [CoreDefault(Order = 24, IsComparable = false, IsSearchable = false)]
        public String NumPopStringCells 
        { 
            get
            {
                return ValueString("NumPopStringCells");
            }
            set 
            { 
                SetData("NumPopStringCells", value); 
            }
        }
        
        [NonSearchable]
        [CoreDefault(Order = 24, IsComparable = false, IsSearchable = false)]
        public String NumPopNumericCells 
        { 
            get
            {
                return ValueString("NumPopNumericCells");
            }
            set 
            { 
                SetData("NumPopNumericCells", value); 
            }
        }
        
        [NonSearchable]
        [CoreDefault(Order = 24, IsComparable = false, IsSearchable = false)]
        public String NumFedCells 
        { 
            get
            {
                return ValueString("NumFedCells");
            }
            set 
            { 
                SetData("NumFedCells", value); 
            }
        }

        [CoreDefault(Order = 25, IsComparable = false, IsSearchable = false)]
        [NonSearchable]
        public String MemUsedInputData 
        { 
            get
            {
                return ValueString("MemUsedInputData");
            }
            set 
            { 
                SetData("MemUsedInputData", value); 
            }
        }

        [NonSearchable]
        [CoreDefault(Order = 26, IsComparable = false, IsSearchable = false)]
        public String MemUsedFeeders 
        { 
            get
            {
                return ValueString("MemUsedFeeders");
            }
            set 
            { 
                SetData("MemUsedFeeders", value); 
            }
        }

        [NonSearchable]
        [CoreDefault(Order = 27, IsComparable = false, IsSearchable = false)]
        public String MemUsedCalcs 
        { 
            get
            {
                return ValueString("MemUsedCalcs");
            }
            set 
            { 
                SetData("MemUsedCalcs", value); 
            }
        }

        [NonSearchable]
        [CoreDefault(Order = 28, IsComparable = false, IsSearchable = false)]
        public String MemUsedTotal 
        { 
            get
            {
                return ValueString("MemUsedTotal");
            }
            set 
            { 
                SetData("MemUsedTotal", value); 
            }
        }

        /// <summary>
        /// The data key here is "NumStoredViews " with a trailing space in both accessors; any
        /// other code that reads this value by key has to use the same spelling to find it.
        /// </summary>
        [NonSearchable]
        [CoreDefault(Order = 29, IsComparable = false, IsSearchable = false)]
        public String NumStoredViews 
        { 
            get
            {
                return ValueString("NumStoredViews ");
            }
            set 
            { 
                SetData("NumStoredViews ", value); 
            }
        }

        /// <summary>
        /// As with NumStoredViews, the key "MemUsedViews " carries a trailing space in both
        /// accessors, and readers by key must match it exactly.
        /// </summary>
        [NonSearchable]
        [CoreDefault(Order = 30, IsComparable = false, IsSearchable = false)]
        public String MemUsedViews 
        { 
            get
            {
                return ValueString("MemUsedViews ");
            }
            set 
            { 
                SetData("MemUsedViews ", value); 
            }
        }

        [NonSearchable]
        [CoreDefault(Order = 31, IsComparable = false, IsSearchable = false)]
        public String QDOperation 
        { 
            get
            {
                return ValueString("QDOperation");
            }
            set 
            { 
                SetData("QDOperation", value); 
            }
        }
        
        /// <summary>
        /// returns url
        /// </summary>
        [NonSearchable]
        [CoreDefault(Order = 32, IsComparable = false, IsSearchable = false)]
        public String URL 
        { 
            get
            {
                return ValueString("URL");
            }
            set 
            { 
                SetData("URL", value); 
            }
        }

        /// <summary>
        /// DefaultValue(false) is component-model metadata and sets nothing by itself; the
        /// constructors store false explicitly. Diagram builders register an InvalidCube style for
        /// cubes flagged true, and BuildFeederRuleFlowDot leaves them out.
        /// </summary>
        [System.ComponentModel.DefaultValue(false)]
        [CoreDefault(Order = 33, IsSearchable = true, IsComparable = true)]
        public Boolean isInvalid 
        { 
            get
            {
                return ValueBoolean("isInvalid");
            }
            set 
            { 
                SetData("isInvalid", value); 
            }
        }

        [NonSearchable]
        [CoreDefault(Order = 34, IsComparable = false, IsSearchable = false)]
        public String FileSize 
        { 
            get
            {
                return ValueString("FileSize");
            }
            set 
            { 
                SetData("FileSize", value); 
            }
        }

        /// <summary>
        /// Marked IsSerializable=false in its CoreDefault metadata, unlike the other scalar
        /// attributes here.
        /// </summary>
        [NonSearchable]
        [CoreDefault(Order = 3, IsComparable = true, IsSearchable = false, IsSerializable=false)]
        public string RawRuleFile
        {
            get
            {
                return ValueString("RawRuleFile");
            }
            set
            {
                SetData("RawRuleFile", value);
            }
        }

        [NonSearchable]
        [CoreDefault(IsComparable = false, IsSearchable = false)]
        public String SourceFile
        {
            get
            {
                return ValueString("SourceFile");
            }
            set
            {
                SetData("SourceFile", value);
            }
        }
        
        /// <summary>
        /// Nullable, so callers must allow for a cube that has no recorded file date.
        /// </summary>
        [CoreDefault(IsComparable = false)]
        public DateTime? LastUpdateFile
        {
            get
            {
                return ValueDate("LastUpdateFile");
            }
            set
            {
                SetData("LastUpdateFile", value);
            }
        }

        /// <summary>
        /// When no style is stored, or only whitespace, this yields a grey filled 3D box in
        /// Graphviz attribute syntax; any non-blank stored value replaces the whole default and is
        /// not merged with it.
        /// </summary>
        [NonSearchable]
        [NonComparable]
        public override string ContextNodeStyle
        {
            get
            {
                return string.IsNullOrWhiteSpace(base.ContextNodeStyle) ? @"shape=""box3d"",color=""black"",fillcolor=""lightgrey"",style=""filled"",fontsize=8,fontname=""verdana""" : base.ContextNodeStyle;
            }
            set
            {
                base.ContextNodeStyle = value;
            }
        }


        /// <summary>
        /// Same fallback rule as ContextNodeStyle: a blank stored value gives an unfilled ellipse
        /// showing cube24.svg with its label at the bottom, and a non-blank value is used as is.
        /// </summary>
        [NonSearchable]
        [NonComparable]
        public override string ObjectStyle
        {
            get
            {
                return string.IsNullOrWhiteSpace(base.ObjectStyle) ? @"shape=""ellipse"",color=""white"",style= ""unfilled"",fontsize=8,fontname=""verdana"",image=""cube24.svg"",labelloc=b,height=0.7" : base.ObjectStyle;
            }
            set
            {
                base.ObjectStyle = value;
            }
        }


        #region LoggingMethods  and Properties

        /// <summary>
        /// Must be assigned before ProcessFile runs; ProcessFile dereferences it with no null
        /// check, so an unset logger throws NullReferenceException.
        /// </summary>
        public IQDLogger _logger
        {
            get; set;

        }

        /// <summary>
        /// Explicit interface implementation, so it is reachable only through an IFileParsing
        /// reference. It logs the file name and does not read the file or change this cube.
        /// </summary>
        void IFileParsing.ProcessFile(FileReader.IFileDetails SourceFile)
        {
            _logger.Info("Processing Cube File " + SourceFile.Name);
        }


        #endregion LoggingMethods

        #region MethodsForDiagrams

        /// <summary>
        /// Builds all five standard diagrams at once and returns them in a fixed order.
        /// ShowExternalMappings reaches only the summary builder; the others take just
        /// ControlObjectsOn.
        /// </summary>
        public override IList<Diagram> Diagrams(bool ControlObjectsOn = true, bool ShowExternalMappings = true)
        {
            try
            {
                // Times the whole parallel build, from starting the first task to collecting the
                // last result.
                Stopwatch sw = new Stopwatch();
                sw.Start();

                // Each builder creates its own TM1Diagram, so the tasks share only this cube and
                // its context, which they all read at the same time through the relationship
                // properties.
                Task<Diagram> dControlDiagramTask = Task.Factory.StartNew<Diagram>(() => BuildSummaryDot(ControlObjectsOn, ShowExternalMappings));
                Task<Diagram> sProcessFlowDiagramTask = Task.Factory.StartNew<Diagram>(() => BuildProcessFlowsDot(ControlObjectsOn));
                Task<Diagram> dRuleFlowDiagramTask = Task.Factory.StartNew<Diagram>(() => BuildRuleFlowDot(ControlObjectsOn));
                Task<Diagram> lAllFlowDiagramTask = Task.Factory.StartNew<Diagram>(() => BuildAllFlowsDot(ControlObjectsOn));
                Task<Diagram> lFeederRuleFlowDiagramTask = Task.Factory.StartNew<Diagram>(() => BuildFeederRuleFlowDot(ControlObjectsOn));

                // Result blocks until each task ends. If a builder throws, Result raises an
                // AggregateException wrapping the error, which the rethrow passes on unchanged,
                // and the later results are not collected.
                Diagram lSummaryDiagram = dControlDiagramTask.Result;
                Diagram lProcessFlowDiagram = sProcessFlowDiagramTask.Result;
                Diagram lRuleFlowDiagram = dRuleFlowDiagramTask.Result;
                Diagram lAllFlowDiagram = lAllFlowDiagramTask.Result;
                Diagram lFeederRuleFlowDiagram = lFeederRuleFlowDiagramTask.Result;

                sw.Stop();
                // Elapsed.Ticks counts 100-nanosecond units, so a printed value of 25000000 means
                // 2.5 seconds.
                Console.WriteLine("Parallel Diagrams: " + sw.Elapsed.Ticks.ToString());
                // This order fixes the indices Diagram(int) uses: 1 summary, 2 process flows, 3
                // rule flow, 4 all flows, 5 feeder rules.
                IList<Diagram> rList = new List<Diagram>(5) { lSummaryDiagram, lProcessFlowDiagram, lRuleFlowDiagram, lAllFlowDiagram, lFeederRuleFlowDiagram };


                return rList;
            }
            catch (Exception)
            {
                throw;
            }
        }


        /// <summary>
        /// DiagramIndex is 1-based and matches the order of the Diagrams list; 0, negative numbers
        /// and anything above 5 return null rather than throwing.
        /// </summary>
        public override Diagram Diagram(int DiagramIndex, bool pControlObjectsOn = true)
        {
            try
            {
                Stopwatch sw = new Stopwatch();
                sw.Start();

                Diagram returnDiagram;

                switch (DiagramIndex)
                {
                    case 1:
                        // The task is awaited at once through Result, so the caller blocks as with
                        // a direct call, but failures arrive wrapped in AggregateException.
                        // pShowExternalMappings is left at its default, so this path always
                        // includes external mappings.
                        Task<Diagram> dControlDiagramTask = Task.Factory.StartNew<Diagram>(() => BuildSummaryDot(pControlObjectsOn));
                        returnDiagram = dControlDiagramTask.Result;
                        break;
                    case 2:
                        Task<Diagram> sProcessFlowDiagramTask = Task.Factory.StartNew<Diagram>(() => BuildProcessFlowsDot(pControlObjectsOn));
                        returnDiagram = sProcessFlowDiagramTask.Result;
                        break;
                    case 3:
                        Task<Diagram> dRuleFlowDiagramTask = Task.Factory.StartNew<Diagram>(() => BuildRuleFlowDot(pControlObjectsOn));
                        returnDiagram = dRuleFlowDiagramTask.Result;
                        break;
                    case 4:
                        Task<Diagram> lAllFlowDiagramTask = Task.Factory.StartNew<Diagram>(() => BuildAllFlowsDot(pControlObjectsOn));
                        returnDiagram = lAllFlowDiagramTask.Result;
                        break;
                    case 5:
                        Task<Diagram> lFeederRuleFlowDiagramTask = Task.Factory.StartNew<Diagram>(() => BuildFeederRuleFlowDot(pControlObjectsOn));
                        returnDiagram = lFeederRuleFlowDiagramTask.Result;
                        break;
                    default:
                        // An unknown index still falls through to the timing output below and then
                        // returns null.
                        returnDiagram = null;
                        break;
                }

                sw.Stop();
                // Logs the index with the elapsed ticks, also for an index that produced no
                // diagram.
                Console.WriteLine("Diagram Index " + DiagramIndex.ToString() + ": " + sw.Elapsed.Ticks.ToString());

                return returnDiagram;
            }
            catch (Exception)
            {
                throw;
            }
        }


        #endregion

        #region Public Methods

        /// <summary>
        /// Adds a dimension to the cube
        /// </summary>
        /// <param name="Dimension">the dimension to add</param>
        /// <returns>the dimension</returns>
        public Dimension AddDimension(Dimension Dimension)
        {

            // A null dimension creates no relationship and returns null, so the return value can
            // be checked for success; there is no duplicate check, so adding the same dimension
            // twice stores two links.
            if (Dimension != null)
            {
                AddRelationship(typeof(CubeDimension), Dimension);
                return Dimension;
            }
            else
                return null;
        }

        /// <summary>
        /// Adds a view to the cube
        /// </summary>
        /// <param name="View">the view to add</param>
        /// <returns>the NativeView</returns>
        public NativeView AddView(NativeView View)
        {

            // Same contract as AddDimension: null in, null out and nothing stored; a repeated view
            // is not detected.
            if (View != null)
            {
                AddRelationship(typeof(CubeView), View);
                return View;
            }
            else
                return null;
        }


        /// <summary>
        /// returns the <see cref="NativeView"/> by Name
        /// </summary>
        /// <param name="ViewName">the name of the <see cref="NativeView"/> required</param>
        /// <returns>the <see cref="NativeView"/> by Name or NULL if name empty/whitespace or not found</returns>
        public NativeView GetView(string ViewName)
        {
            // Null, empty or whitespace names return null at once, without querying the
            // relationship store.
            if (!string.IsNullOrWhiteSpace(ViewName))
            {
                // Compares with string.Compare(..., true), a case-insensitive comparison under the
                // current culture, so "budget" finds a view named "BUDGET". If two views share a
                // name, the first one Views yields wins; Views is rebuilt on each call.
                return (from v in Views
                        where string.Compare(v.Name, ViewName, true) == 0
                        select v)
                            .FirstOrDefault();
            }
            else
                return null;
        }

        /// <summary>
        /// adds a relationship to a Source cube
        /// <remarks>NB this method adds the relationship to the cube sending it!</remarks> 
        /// </summary>
        /// <param name="SourceCube">the cube sending the feed</param>
        /// <param name="checkIfExists">true to make sure the relationship does not exist</param>
        public void addSourceCube(Cube SourceCube, bool checkIfExists = true)
        {
            // The relationship is added on SourceCube, not on this cube, so SourceCube must be
            // non-null or the call throws NullReferenceException. With checkIfExists false the
            // existence check is skipped, and calling twice stores two relationships.
            if (!checkIfExists)
            {
                SourceCube.AddRelationship(typeof(CubeSourceCube), this);
            }
            else
                if (!SourceCube.RelationshipExists(typeof(CubeSourceCube), this))
                {
                    SourceCube.AddRelationship(typeof(CubeSourceCube), this);
                }

        }

        /// <summary>
        /// adds a relationship to a target cube
        /// </summary>
        /// <param name="TargetCube">the cube receiving the feed</param>
        /// <param name="checkIfExists">true to make sure the relationship does not exist</param>
        public void addTargetCube(Cube TargetCube, bool checkIfExists = true)
        {
            // Added on this cube with TargetCube as the other end. Passing false skips
            // RelationshipExists, so repeated calls then store duplicates, and TargetCubes has no
            // Distinct to hide them.
            if (!checkIfExists)
            {
                AddRelationship(typeof(CubeTargetCube), TargetCube);
            }
            else
                if (!RelationshipExists(typeof(CubeTargetCube), TargetCube))
                {
                    
                    AddRelationship(typeof(CubeTargetCube), TargetCube);
                }

        }


        /// <summary>
        /// adds a relationship to a target cube
        /// </summary>
        /// <param name="TargetFeederCube">the cube receiving the feed</param>
        /// <param name="checkIfExists">true to make sure the relationship does not exist</param>
        public void addTargetFeederCube(Cube TargetFeederCube, bool checkIfExists = true)
        {
            // Same pattern as addTargetCube for CubeTargetFeederCube; duplicates made with
            // checkIfExists false are hidden by the Distinct in TargetFeederCubes and
            // SourceFeederCubes.
            if (!checkIfExists)
            {
                AddRelationship(typeof(CubeTargetFeederCube), TargetFeederCube);
            }
            else if (!RelationshipExists(typeof(CubeTargetFeederCube), TargetFeederCube))
            {

                AddRelationship(typeof(CubeTargetFeederCube), TargetFeederCube);
            }

        }


        /// <summary>
        /// Adds this TM1Rule to the lookups of this cube
        /// </summary>
        /// <param name="TM1Rule">the rule to add</param>
        /// <param name="checkIfExists">true to make sure the relationship does not exist</param>
        public void addRuleLookupTM1Rule(TM1Rule TM1Rule, bool checkIfExists = true)
        {
            // Links a TM1Rule to this cube as a RuleLookup; with checkIfExists true an existing
            // identical link is left as it is and nothing new is added.
            if (!checkIfExists)
            {
                AddRelationship(typeof(RuleLookup), TM1Rule);
            }
            else if (!RelationshipExists(typeof(RuleLookup), TM1Rule))
            {
                AddRelationship(typeof(RuleLookup), TM1Rule);
            }

        }

        /// <summary>
        /// Adds this TM1Rule to the rule of this cube
        /// </summary>
        /// <param name="TM1Rule">the rule to add</param>
        /// <param name="checkIfExists">true to make sure the relationship does not exist</param>
        public void addCubeTM1Rule(TM1Rule TM1Rule, bool checkIfExists = true)
        {
            // Creates the CubeTM1Rule relationships that TM1Rules reads, with the same optional
            // duplicate check as the other add methods.
            if (!checkIfExists)
            {
                AddRelationship(typeof(CubeTM1Rule), TM1Rule);
            }
            else if (!RelationshipExists(typeof(CubeTM1Rule), TM1Rule))
            {
                AddRelationship(typeof(CubeTM1Rule), TM1Rule);
            }

        }

        /// <summary>
        /// No existence check: each call adds one CubeTM1Feeder relationship, even for the same
        /// feeder.
        /// </summary>
        public void addCubeTM1Feeder(TM1RuleFeeder TM1RuleFeeder)
        {
            AddRelationship(typeof(CubeTM1Feeder), TM1RuleFeeder); 
        }

        /// <summary>
        /// adds a QDRule to this cube
        /// </summary>
        /// <param name="QDRule">the rule to add</param>
        public void addQDRule(QDRule QDRule)
        {
            // Unconditional add, so a QDRule passed twice shows up twice in QDRules.
            this.AddRelationship(typeof(CubeQDRule), QDRule);
        }

        /// <summary>
        /// adds a relationship to a cubes where a link modifies this cube
        /// </summary>
        /// <param name="TargetCube">the cube being updated</param>
        public void addLinkRule(Cube TargetCube)
        {
            // Always checks first, so each target cube is linked at most once through this method,
            // whatever order calls arrive in.
            if(!RelationshipExists(typeof(LinkRule), TargetCube))
                this.AddRelationship(typeof(LinkRule), TargetCube); 
        }

        /// <summary>
        /// Accepts any xObject; RuleRegions later casts these targets to TM1Region, so other types
        /// here make that property throw.
        /// </summary>
        public void addRuleTM1Region(xObject Region)
        {
            AddRelationship(typeof(RuleTM1Region), Region);
        }

        /// <summary>
        /// Adds in a control relationship - flow to/from process and cube
        /// </summary>
        /// <param name="TargetProcess">the process</param>
        public void addCubeTargetProcess(Process TargetProcess, bool UserDefined = false)
        {
            // The first call for a process wins: if the relationship already exists, nothing is
            // added, and the UserDefined value of the later call is dropped.
            if (!RelationshipExists(typeof(CubeTargetProcess), TargetProcess)) AddRelationship(typeof(CubeTargetProcess), TargetProcess, UserDefined);
        }

        /// <summary>
        /// Builds the 'summary' dot diagram
        /// </summary>
        public Diagram BuildSummaryDot(bool pControlObjectsOn = true, bool pShowExternalMappings = true)
        {
            // Summary view: this cube in the centre with rule and link cubes on both sides, data
            // sources of feeding processes drawn straight into the cube, processes that read this
            // cube through a view, and optionally connections to external models.
            try
            {
                Stopwatch sw = new Stopwatch();
                sw.Start();
                DordaTix.Graphics.TM1Diagram lDotGraph = new DordaTix.Graphics.TM1Diagram() { DoubleArrowFlows = true };

                lDotGraph.Name = Name + " cube summary diagram";
                lDotGraph.Description = "This diagram show the summary for the " + Name + " cube";
                lDotGraph.DoubleArrowFlows = true;
                lDotGraph.ControlObjectsON = pControlObjectsOn;
                
                // Parses the semicolon-delimited Graphviz attributes into the diagram style: ranks
                // laid out left to right with 0.5 separation between them.
                lDotGraph.DiagramStyle = new ElementStyle() { DelimiterCharacter = ';' }.FromString(@"rankdir=LR;ranksep = 0.5");


                lDotGraph.SetStyle(lDotGraph.TM1Styles.Cube, typeof(Cube));
                lDotGraph.SetStyle(lDotGraph.TM1Styles.Dimension, typeof(Dimension));
                lDotGraph.SetStyle(lDotGraph.TM1Styles.ProcessDataSource, typeof(ProcessDataSource));
                lDotGraph.SetStyle(lDotGraph.TM1Styles.OdbcDataSource, typeof(OdbcDataSource));
                lDotGraph.SetStyle(lDotGraph.TM1Styles.OtherDataSource, typeof(OtherDataSource));
                lDotGraph.SetStyle(lDotGraph.TM1Styles.TextDataSource, typeof(TextDataSource));
                lDotGraph.SetStyle(lDotGraph.TM1Styles.Process, typeof(Process));
                // Cubes flagged isInvalid get their own style, registered next to the normal Cube
                // style.
                lDotGraph.SetStyle(lDotGraph.TM1Styles.InvalidCube, typeof(Cube), isInvalid: true);
                // The focus node has to be set before any flow is added, because later steps use
                // FocusNode.Node as an endpoint and compare node IDs against it.
                lDotGraph.SetFocusNode(new DiagramNode(this, lDotGraph.TM1Styles.CubeFocus.ToString()));

                

                lDotGraph.SetStyle(lDotGraph.TM1Styles.ProcessDataSource, typeof(ProcessDataSource));

                // In the summary, link-rule cubes and source or target cubes all use the RuleFlow
                // style and the RuleFlow group, so the two kinds look the same here.
                lDotGraph.AddFlowListToNode(SourceLinkCubes,
                    style: lDotGraph.TM1Styles.RuleFlow, groupName: "RuleFlow");

                lDotGraph.AddFlowNodeToList(TargetLinkCubes,
                    style: lDotGraph.TM1Styles.RuleFlow,
                    groupName: "RuleFlow");


               lDotGraph.AddFlowListToNode(SourceCubes,
                     style: lDotGraph.TM1Styles.RuleFlow, groupName: "RuleFlow");

                lDotGraph.AddFlowNodeToList(TargetCubes,
                    style: lDotGraph.TM1Styles.RuleFlow,
                    groupName: "RuleFlow");


                // Each process feeding this cube is skipped as a node; its data source is drawn
                // straight to the cube. If the data source exposes a DataSourceLocation, that
                // location object is drawn instead. Processes with no data source add nothing.
                foreach (var item in SourceProcesses)
                {
                    if (item.DataSource != null)
                    {
                        lDotGraph.AddFlow(item.DataSource is IDataSourceLocation ? ((IDataSourceLocation)item.DataSource).DataSourceLocation : item.DataSource, 
                            lDotGraph.FocusNode.Node, 
                            groupName: "",
                            style: lDotGraph.TM1Styles.SummaryFlow);
                    }
                }

                // The cast throws InvalidCastException if this cube's context is an xContext that
                // is not a Model.
                var tmpListProcessesView = ((Model)Context).Processes;

                // Scans every process in the model for ones that read this cube through a view:
                // DataSourceType equal to VIEW in any case and DataSourceLocation equal to this
                // cube's name ignoring case. For each, flows run from its data source node to
                // every cube the process targets.
                foreach (var item in tmpListProcessesView)
                {
                    if (string.Compare(item.DataSourceType, "VIEW", true) == 0)
                    {
                        if (string.Equals(item.DataSourceLocation, this.Name, StringComparison.OrdinalIgnoreCase))
                        {
                            if (item.DataSource != null)
                            {
                                lDotGraph.AddFlowNodeToList(
                                    item.TargetCubes.Cast<xObject>(),
                                    new DiagramNode(item.DataSource is IDataSourceLocation ? ((IDataSourceLocation)item.DataSource).DataSourceLocation : item.DataSource, ""),
                                    groupName: string.Empty,
                                    style: lDotGraph.TM1Styles.SummaryFlow);
                            }
                        }
                    }

                }

                // Adds flows between nodes already in the graph and the connections of other
                // models named in the model's external mappings; a null ExternalMappings list is
                // skipped without error.
                if (pShowExternalMappings)
                {
                    Model lModel = ((Model)this.Context);
                    if (lModel.ExternalMappings != null)
                    {
                        foreach (var item in lModel.ExternalMappings)
                        {
                            DiagramNode sFlowNode = null;
                            DiagramNode tFlowNode = null;
                            DiagramNode mFlowNode = null;

                            // Manual mappings look up both ends by process ID. Other mappings try
                            // the data source IDs first and fall back to the cube IDs only when
                            // that lookup gave null, so a mapping with both IDs set uses the data
                            // source node when the graph has one.
                            if (item.MappingType == MappingTypes.Manual.ToString())
                            {
                                if (sFlowNode == null) sFlowNode = lDotGraph.GetNode(item.sProcessID);
                                if (tFlowNode == null) tFlowNode = lDotGraph.GetNode(item.tProcessID);
                            }
                            else
                            {
                                if (item.sDataSourceID.HasValue) sFlowNode = lDotGraph.GetNode(item.sDataSourceID.Value);
                                if (item.tDataSourceID.HasValue) tFlowNode = lDotGraph.GetNode(item.tDataSourceID.Value);
                                if (sFlowNode == null && item.sCubeID.HasValue) sFlowNode = lDotGraph.GetNode(item.sCubeID.Value);
                                if (tFlowNode == null && item.tCubeID.HasValue) tFlowNode = lDotGraph.GetNode(item.tCubeID.Value);
                            }

                            // Passes when the found node is a data source or a text file, or else
                            // when it is this diagram's focus cube; any other object, such as a
                            // process or another cube, adds no external flow. The connection node
                            // is reused if one with tConnectionID is already in the graph,
                            // otherwise created as an Application node.
                            if (sFlowNode != null)
                            {
                                if (( sFlowNode.Node is IProcessDataSource || sFlowNode.Node is TextFile)
                                    || (!(sFlowNode.Node is IProcessDataSource) && !(sFlowNode.Node is TextFile) && sFlowNode.Node.ID == lDotGraph.FocusNode.Node.ID))
                                {
                                    mFlowNode = lDotGraph.GetNode(item.tConnectionID);
                                    if (mFlowNode == null)
                                    {
                                        var lObject = new Application() { ID = item.tConnectionID, Name = item.tConnectionName, ContextID = item.tConnectionID };
                                        // The href begins with a closing quote and a URL=
                                        // attribute so it splices into the node's attribute text;
                                        // for a tContextID of 7 the fragment reads ",
                                        // URL="qdlink/7/tm1.model.
                                        mFlowNode = new DiagramNode(lObject) { LinkEnabled = true, LinkHRef = @""", URL=""qdlink/" + item.tContextID.ToString() + @"/tm1.model", NodeStyle = lDotGraph.TM1Styles.Model };
                                        lDotGraph.AddNode(mFlowNode);
                                    }
                                    lDotGraph.AddFlow(sFlowNode, mFlowNode, style: lDotGraph.ExternalMappingTypeStyle(item.MappingType), groupName: "SummaryFlow");
                                }
                            }
                            // Mirror of the source side: the node for sConnectionID is found or
                            // created and the flow runs from that connection into the target node,
                            // under the same data source, text file or focus test.
                            if (tFlowNode != null)
                            {
                                if ((tFlowNode.Node is IProcessDataSource || tFlowNode.Node is TextFile)
                                    || (!(tFlowNode.Node is IProcessDataSource) && !(tFlowNode.Node is TextFile) && tFlowNode.Node.ID == lDotGraph.FocusNode.Node.ID))
                                {
                                    mFlowNode = lDotGraph.GetNode(item.sConnectionID);
                                    if (mFlowNode == null)
                                    {
                                        var lObject = new Application() { ID = item.sConnectionID, Name = item.sConnectionName, ContextID = item.sConnectionID };
                                        mFlowNode = new DiagramNode(lObject) { LinkEnabled = true, LinkHRef = @""", URL=""qdlink/" + item.sContextID.ToString() + @"/tm1.model", NodeStyle = lDotGraph.TM1Styles.Model };
                                        lDotGraph.AddNode(mFlowNode);
                                    }
                                    lDotGraph.AddFlow(mFlowNode, tFlowNode, style: lDotGraph.ExternalMappingTypeStyle(item.MappingType), groupName: "SummaryFlow");
                                }
                            }
                        }
                    }
                }


                // Runs after every node and flow has been added, so it works on the complete
                // graph.
                lDotGraph.ApplyFilters();

                sw.Stop();
                Console.WriteLine("Cube Summary Diagram Ticks: " + sw.Elapsed.Ticks.ToString());

                return lDotGraph;
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Process view: data source to process to this cube for every feeding process, plus
        /// processes that read this cube through a view and the cubes they write to.
        /// </summary>
        public Diagram BuildProcessFlowsDot(bool pControlObjectsOn = true)
        {
            try
            {
                Stopwatch sw = new Stopwatch();
                sw.Start();

                DordaTix.Graphics.TM1Diagram lDotGraph = new DordaTix.Graphics.TM1Diagram() { DoubleArrowFlows = true };
                lDotGraph.Name = Name + " cube diagram";
                lDotGraph.Description = "This diagram show focuses on the " + Name + " cube";
                lDotGraph.DoubleArrowFlows = true;
                lDotGraph.ControlObjectsON = pControlObjectsOn;

                lDotGraph.SetStyle(lDotGraph.TM1Styles.Cube, typeof(Cube));
                lDotGraph.SetStyle(lDotGraph.TM1Styles.Dimension, typeof(Dimension));
                lDotGraph.SetStyle(lDotGraph.TM1Styles.ProcessDataSource, typeof(ProcessDataSource));
                lDotGraph.SetStyle(lDotGraph.TM1Styles.OdbcDataSource, typeof(OdbcDataSource));
                lDotGraph.SetStyle(lDotGraph.TM1Styles.OtherDataSource, typeof(OtherDataSource));
                lDotGraph.SetStyle(lDotGraph.TM1Styles.TextDataSource, typeof(TextDataSource));
                lDotGraph.SetStyle(lDotGraph.TM1Styles.Process, typeof(Process));
                lDotGraph.SetStyle(lDotGraph.TM1Styles.InvalidCube, typeof(Cube), isInvalid: true);
                lDotGraph.SetStyle(lDotGraph.TM1Styles.InvalidProcess, typeof(Process), isInvalid: true);
                lDotGraph.SetStyle(lDotGraph.TM1Styles.InvalidDimension, typeof(Dimension), isInvalid: true);
                lDotGraph.SetFocusNode(new DiagramNode(this, lDotGraph.TM1Styles.CubeFocus.ToString()));

                // URLActive is switched off on the style objects taken from TM1Styles before use,
                // so the data source and process flows drawn here carry no links.
                ElementStyle lDataFlowStyle = lDotGraph.TM1Styles.DatasourceFlow;
                lDataFlowStyle.URLActive = false;

                ElementStyle lProcessFlowStyle = lDotGraph.TM1Styles.ProcessFlow;
                lProcessFlowStyle.URLActive = false;

                // Unlike the summary, each feeding process is its own node: its data source flows
                // into it, then it flows into this cube. The process-to-cube flow is added even
                // when the process has no data source.
                foreach (var item in SourceProcesses)
                {
                    if (item.DataSource != null)
                    {
                        lDotGraph.AddFlow((item.DataSource is IDataSourceLocation ? ((IDataSourceLocation)item.DataSource).DataSourceLocation : item.DataSource), item,
                            style: lDataFlowStyle, groupName: "Datasource");
                    }

                    lDotGraph.AddFlow(item, lDotGraph.FocusNode.Node,
                        style: lProcessFlowStyle,
                        groupName: "");

                }

                var tmpListProcessesView = ((Model)Context).Processes;

                // Same view-reader match as the summary, but the process appears as a node: data
                // source into the process, then the process into each cube it targets.
                foreach (var item in tmpListProcessesView)
                {
                    if (string.Compare(item.DataSourceType, "VIEW", true) == 0)
                    {
                        if (string.Equals(item.DataSourceLocation, this.Name, StringComparison.OrdinalIgnoreCase))
                        {
                            lDotGraph.AddFlow(item.DataSource is IDataSourceLocation ? ((IDataSourceLocation)item.DataSource).DataSourceLocation : item.DataSource, item,
                                style: lDataFlowStyle, groupName: "Datasource");

                            lDotGraph.AddFlowNodeToList(
                                item.TargetCubes.Cast<xObject>(),
                                new DiagramNode(item, ""),
                                groupName: string.Empty,
                                style: lProcessFlowStyle
                                );
                        }
                    }

                }

                lDotGraph.ApplyFilters();

                sw.Stop();
                Console.WriteLine("Cube Process Flows Diagram Ticks: " + sw.Elapsed.Ticks.ToString());
                return lDotGraph;
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Rule view: link-rule cubes and source or target cubes around this cube, kept in separate
        /// LinkRules and RuleFlow groups with different styles.
        /// </summary>
        public Diagram BuildRuleFlowDot(bool pControlObjectsOn = true)
        {
            try
            {
                Stopwatch sw = new Stopwatch();
                sw.Start();

                DordaTix.Graphics.TM1Diagram lDotGraph = new DordaTix.Graphics.TM1Diagram() { DoubleArrowFlows = true };
                lDotGraph.Name = Name + " cube flow diagram";
                lDotGraph.Description = "This diagram show the flow for the " + Name + " cube";
                lDotGraph.DoubleArrowFlows = true;
                lDotGraph.ControlObjectsON = pControlObjectsOn;

                List<xObject> lVisitedMaster = new List<xObject>();
                List<xObject> lVisitedClients = new List<xObject>();

                lDotGraph.SetStyle(lDotGraph.TM1Styles.Cube, typeof(Cube));
                lDotGraph.SetStyle(lDotGraph.TM1Styles.Dimension, typeof(Dimension));
                lDotGraph.SetStyle(lDotGraph.TM1Styles.ProcessDataSource, typeof(ProcessDataSource));
                lDotGraph.SetStyle(lDotGraph.TM1Styles.OdbcDataSource, typeof(OdbcDataSource));
                lDotGraph.SetStyle(lDotGraph.TM1Styles.OtherDataSource, typeof(OtherDataSource));
                lDotGraph.SetStyle(lDotGraph.TM1Styles.TextDataSource, typeof(TextDataSource));
                lDotGraph.SetStyle(lDotGraph.TM1Styles.Process, typeof(Process));
                lDotGraph.SetStyle(lDotGraph.TM1Styles.InvalidCube, typeof(Cube), isInvalid: true);
                lDotGraph.SetFocusNode(new DiagramNode(this, lDotGraph.TM1Styles.CubeFocus.ToString()));

                // In this diagram ProcessDataSource nodes are given the Process style.
                lDotGraph.SetStyle(lDotGraph.TM1Styles.Process, typeof(ProcessDataSource));


                ElementStyle lLinkRuleFlowStyle = lDotGraph.TM1Styles.RuleLinkFlow;
                lLinkRuleFlowStyle.URLActive = false;

                // Link cubes use RuleLinkFlow with links off, while source and target cubes use
                // RuleFlow with URLFormat set to RuleFlow, so the two kinds are drawn and grouped
                // apart.
                ElementStyle lMasterFlowStyle = lDotGraph.TM1Styles.RuleFlow;
                lMasterFlowStyle.URLFormat = "RuleFlow";

                lDotGraph.AddFlowListToNode(SourceLinkCubes,
                    style: lLinkRuleFlowStyle, groupName: "LinkRules");

                lDotGraph.AddFlowNodeToList(TargetLinkCubes,
                    style: lLinkRuleFlowStyle,
                    groupName: "LinkRules");


                lDotGraph.AddFlowListToNode(SourceCubes,
            style: lMasterFlowStyle, groupName: "RuleFlow");

                lDotGraph.AddFlowNodeToList(TargetCubes,
                    style: lMasterFlowStyle,
                    groupName: "RuleFlow");

                lDotGraph.ApplyFilters();

                sw.Stop();
                Console.WriteLine("Cube Flow Diagram Ticks: " + sw.Elapsed.Ticks.ToString());
                return lDotGraph;
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Feeder view: cubes joined to this one by CubeTargetFeederCube relationships, on both
        /// sides of the focus cube.
        /// </summary>
        public Diagram BuildFeederRuleFlowDot(bool pControlObjectsOn = true)
        {
            try
            {
                Stopwatch sw = new Stopwatch();
                sw.Start();

                DordaTix.Graphics.TM1Diagram lDotGraph = new DordaTix.Graphics.TM1Diagram() { DoubleArrowFlows = true };
                lDotGraph.Name = Name + " cube feeder rule diagram";
                lDotGraph.Description = "This diagram show the feeder rules to the " + Name + " cube";
                lDotGraph.DoubleArrowFlows = true;
                lDotGraph.ControlObjectsON = pControlObjectsOn;

                lDotGraph.SetStyle(lDotGraph.TM1Styles.Cube, typeof(Cube));
                lDotGraph.SetStyle(lDotGraph.TM1Styles.InvalidCube, typeof(Cube), isInvalid: true);
                lDotGraph.SetFocusNode(new DiagramNode(this, lDotGraph.TM1Styles.CubeFocus.ToString()));

            
                // URLActive is turned on here, unlike the flow styles in the other builders, so
                // feeder flows keep their links.
                ElementStyle lFeederStyle = lDotGraph.TM1Styles.FeederFlow;
                lFeederStyle.URLActive = true;

                // Invalid cubes are filtered out of both lists before drawing, so a feeder link to
                // a cube flagged isInvalid never appears.
                lDotGraph.AddFlowListToNode(SourceFeederCubes.Where(x => !x.isInvalid),
                    style: lFeederStyle, groupName: "TM1Feeders");

                lDotGraph.AddFlowNodeToList(TargetFeederCubes.Where(x=> !x.isInvalid),
                    style: lFeederStyle,
                    groupName: "TM1Feeders");

                lDotGraph.ApplyFilters();

                sw.Stop();
                Console.WriteLine("Cube Flow Diagram Ticks: " + sw.Elapsed.Ticks.ToString());
                return lDotGraph;
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Link-rule view only: the LinkRules part of BuildRuleFlowDot without the RuleFlow cubes.
        /// </summary>
        public Diagram BuildLinkRuleFlowDot(bool pControlObjectsOn = true)
        {
            try
            {
                Stopwatch sw = new Stopwatch();
                sw.Start();

                DordaTix.Graphics.TM1Diagram lDotGraph = new DordaTix.Graphics.TM1Diagram() { DoubleArrowFlows = true };
                lDotGraph.Name = Name + " cube link rule diagram";
                lDotGraph.Description = "This diagram show the link rules to the " + Name + " cube";
                lDotGraph.DoubleArrowFlows = true;
                lDotGraph.ControlObjectsON = pControlObjectsOn;

                lDotGraph.SetStyle(lDotGraph.TM1Styles.Cube, typeof(Cube));
                lDotGraph.SetStyle(lDotGraph.TM1Styles.InvalidCube, typeof(Cube), isInvalid: true);
                lDotGraph.SetFocusNode(new DiagramNode(this, lDotGraph.TM1Styles.CubeFocus.ToString()));


                // The same RuleLinkFlow style with links off that the rule flow and all-flows
                // builders use for link cubes.
                ElementStyle lLinkRuleFlowStyle = lDotGraph.TM1Styles.RuleLinkFlow;
                lLinkRuleFlowStyle.URLActive = false;

                lDotGraph.AddFlowListToNode(SourceLinkCubes,
                    style: lLinkRuleFlowStyle, groupName: "LinkRules");

                lDotGraph.AddFlowNodeToList(TargetLinkCubes,
                    style: lLinkRuleFlowStyle,
                    groupName: "LinkRules");

                lDotGraph.ApplyFilters();

                sw.Stop();
                Console.WriteLine("Cube Link Diagram Ticks: " + sw.Elapsed.Ticks.ToString());
                return lDotGraph;
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Combined view: the link and rule cubes of BuildRuleFlowDot plus the data source, process
        /// and view-reader flows of BuildProcessFlowsDot, in one graph.
        /// </summary>
        public Diagram BuildAllFlowsDot(bool pControlObjectsOn = true)
        {
            try
            {
                Stopwatch sw = new Stopwatch();
                sw.Start();

                DordaTix.Graphics.TM1Diagram lDotGraph = new DordaTix.Graphics.TM1Diagram() { DoubleArrowFlows = true };
                lDotGraph.Name = Name + " cube all flows diagram";
                lDotGraph.Description = "This diagram shows all flows for the " + Name + " cube";
                lDotGraph.DoubleArrowFlows = true;
                lDotGraph.ControlObjectsON = pControlObjectsOn;

                lDotGraph.SetStyle(lDotGraph.TM1Styles.Cube, typeof(Cube));
                lDotGraph.SetStyle(lDotGraph.TM1Styles.ProcessDataSource, typeof(ProcessDataSource));
                lDotGraph.SetStyle(lDotGraph.TM1Styles.OdbcDataSource, typeof(OdbcDataSource));
                lDotGraph.SetStyle(lDotGraph.TM1Styles.OtherDataSource, typeof(OtherDataSource));
                lDotGraph.SetStyle(lDotGraph.TM1Styles.TextDataSource, typeof(TextDataSource));
                lDotGraph.SetStyle(lDotGraph.TM1Styles.Process, typeof(Process));
                lDotGraph.SetStyle(lDotGraph.TM1Styles.InvalidCube, typeof(Cube), isInvalid: true);
                lDotGraph.SetStyle(lDotGraph.TM1Styles.InvalidProcess, typeof(Process), isInvalid: true);
                lDotGraph.SetStyle(lDotGraph.TM1Styles.InvalidDimension, typeof(Dimension), isInvalid: true);
                lDotGraph.SetFocusNode(new DiagramNode(this, lDotGraph.TM1Styles.CubeFocus.ToString()));

                lDotGraph.SetStyle(lDotGraph.TM1Styles.ProcessDataSource, typeof(ProcessDataSource));

                // Link cubes come first with links off, then source and target cubes with the
                // RuleFlow style, as in BuildRuleFlowDot.
                ElementStyle lLinkRuleFlowStyle = lDotGraph.TM1Styles.RuleLinkFlow;
                lLinkRuleFlowStyle.URLActive = false;

                lDotGraph.AddFlowListToNode(SourceLinkCubes,
                    style: lLinkRuleFlowStyle, groupName: "LinkRules");

                lDotGraph.AddFlowNodeToList(TargetLinkCubes,
                    style: lLinkRuleFlowStyle,
                    groupName: "LinkRules");

                ElementStyle lMasterFlowStyle = lDotGraph.TM1Styles.RuleFlow;
                lMasterFlowStyle.URLFormat = "RuleFlow";

                lDotGraph.AddFlowListToNode(SourceCubes,
                    style: lMasterFlowStyle, groupName: "RuleFlow");

                lDotGraph.AddFlowNodeToList(TargetCubes,
                    style: lMasterFlowStyle,
                    groupName: "RuleFlow");

                // Process and data source flows get links off, as in BuildProcessFlowsDot.
                ElementStyle lProcessFlowStyle = lDotGraph.TM1Styles.ProcessFlow;
                lProcessFlowStyle.URLActive = false;

                ElementStyle lDataFlowStyle = lDotGraph.TM1Styles.DatasourceFlow;

                lDataFlowStyle.URLActive = false;

                // Each feeding process is drawn as its own node: data source into process, then
                // process into this cube, the second flow even when there is no data source.
                foreach (var item in SourceProcesses)
                {
                    if (item.DataSource != null)
                    {
                        lDotGraph.AddFlow(item.DataSource is IDataSourceLocation ? ((IDataSourceLocation)item.DataSource).DataSourceLocation : item.DataSource, item,
                            style: lDataFlowStyle, groupName: "Datasource");
                    }

                    lDotGraph.AddFlow(item, lDotGraph.FocusNode.Node,
                        style: lProcessFlowStyle,
                        groupName: "");

                }

                // The cast to Model throws InvalidCastException if the context is another kind of
                // xContext.
                var tmpListProcessesView = ((Model)Context).Processes;

                // Processes reading this cube through a VIEW data source, matched by name ignoring
                // case, flow from their data source and on to every cube they target.
                foreach (var item in tmpListProcessesView)
                {
                    if (string.Compare(item.DataSourceType, "VIEW", true) == 0)
                    {
                        if (string.Equals(item.DataSourceLocation, this.Name, StringComparison.OrdinalIgnoreCase))
                        {
                            lDotGraph.AddFlow(item.DataSource is IDataSourceLocation ? ((IDataSourceLocation)item.DataSource).DataSourceLocation : item.DataSource, item,
                                style: lDataFlowStyle, groupName: "Datasource");

                            lDotGraph.AddFlowNodeToList(
                                item.TargetCubes.Cast<xObject>(),
                                new DiagramNode(item, ""),
                                groupName: string.Empty,
                                style: lProcessFlowStyle
                                );
                        }
                    }

                }

                // Applied once at the end, after every flow group has been added.
                lDotGraph.ApplyFilters();

                sw.Stop();
                Console.WriteLine("Cube All Flows Diagram Ticks: " + sw.Elapsed.Ticks.ToString());
                return lDotGraph;
            }
            catch (Exception)
            {
                throw;
            }
        }

        #endregion

        #region System Methods
        /// <summary>
        /// [override] converts the object to a string (the Name)
        /// </summary>
        /// <returns>the ToString overload</returns>
        public override string ToString()
        {
            // Returns Name alone, with no type or ID, so two cubes with the same name print the
            // same text.
            return Name;
        }

        #endregion

    }
}
