/*
 * Holds one TM1 model as a keyed-data context: typed lists over its stored objects, scalar
 * settings kept under string keys, and builders that turn its processes and cubes into diagrams.
 * Each object-list property fetches its type through GetObjects on every read. Each scalar
 * property reads and writes a single key through ValueInt, ValueString or ValueBoolean and
 * SetData. The summary, process, rule, all-flows and all-cubes builders each follow the same
 * steps: create a fresh TM1Diagram, register node styles, and add flows from view-sourced
 * processes, cube-to-cube links or both. Some then add external mappings and unconnected cubes,
 * and each calls ApplyFilters last. Diagrams runs three of these builders on separate tasks and
 * waits for all of them, while the application diagram methods hand layout to
 * ApplicationDiagram.CalculateDiagram.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Diagnostics;
using System.Linq;
using System.Threading.Tasks;
using System.Xml.Serialization;
using Integration.Services.Api.FailureReasons;
using RalroRex;
using RalroRex.Data_Model.Collections;
using RalroRex.Diagrams;



namespace TM1
{
    /// <summary>
    /// Derives from xContext, and every property and builder below calls ValueInt, ValueString,
    /// ValueBoolean, SetData, GetObjects and Name unqualified, so they come from xContext or its
    /// bases. The only state declared here is the three auto-properties for mappings, variables and
    /// failure reasons.
    /// </summary>
    public class Model : xContext
    {
        #region Constructor

        /// <summary>
        /// Both constructors create the same four collections, so these lists start empty rather
        /// than null on a new model. ExternalMappings is not created here and stays null until
        /// assigned.
        /// </summary>
        public Model() : base()
        {
            Objects = new xList<xObject>();
            Relationships = new xListRel<xRelationship>();
            UserDefinedVariables = new List<GlobalVarMappingRule>();
            FailureReasons = new List<FailureReason>();
        }
        /// <summary>
        /// Passes the given id to the base constructor and is otherwise identical to the
        /// parameterless one, so any change to the collection setup has to be made in both.
        /// </summary>
        public Model(Guid id) : base(id)
        {
            Objects = new xList<xObject>();
            Relationships = new xListRel<xRelationship>();
            UserDefinedVariables = new List<GlobalVarMappingRule>();
            FailureReasons = new List<FailureReason>();
        }
       
        #endregion

        #region Linked objects

        /// <summary>
        /// Each object-list getter calls GetObjects&lt;T&gt; on every read and holds no cached
        /// list. Code that indexes one of these properties inside a loop therefore asks for the
        /// list again at each access, as the diagram builders do with Processes and Cubes.
        /// </summary>
        [Editable(false)]
        public IList<Cube> Cubes
        {
            get
            {
                return this.GetObjects<Cube>();
            }
        }

        /// <summary>
        /// XmlIgnore keeps XmlSerializer from writing native views. Subsets below carries the same
        /// attribute, while the other object lists do not.
        /// </summary>
        [XmlIgnore]
        [Editable(false)]
        public IList<NativeView> NativeViews
        {
            get
            {
                return this.GetObjects<NativeView>();
            }
        }

        [Editable(false)]
        public IList<Dimension> Dimensions
        {
            get
            {
                return this.GetObjects<Dimension>();
            }
        }

        [Editable(false)]
        public IList<Application> Applications
        {
            get
            {
                return this.GetObjects<Application>();
            }
        }


        [XmlIgnore]
        [Editable(false)]
        public IList<Subset> Subsets
        {
            get
            {
                return this.GetObjects<Subset>();
            }
        }

        [Editable(false)]
        public IList<Process> Processes
        {
            get
            {
                return this.GetObjects<Process>();
            }
        }

        [Editable(false)]
        public IList<Chore> Chores
        {
            get
            {
                return this.GetObjects<Chore>();
            }
        }

        [Editable(false)]
        public IList<Document> Documents
        {
            get
            {
                return this.GetObjects<Document>();
            }
        }

        [Editable(false)]
        public IList<Element> Elements
        {
            get
            {
                return this.GetObjects<Element>();
            }
        }

        [Editable(false)]
        public IList<Configuration> ConfigurationFiles
        {
            get
            {
                return this.GetObjects<Configuration>();
            }
        }

        [Editable(false)]
        public IList<SecurityUser> Users
        {
            get
            {
                return this.GetObjects<SecurityUser>();
            }
        }

        [Editable(false)]
        public IList<SecurityGroup> SecurityGroups
        {
            get
            {
                return this.GetObjects<SecurityGroup>();
            }
        }

        /// <summary>
        /// Neither constructor creates this list, so it is null until set. BuildSummaryDot and
        /// BuildAllCubesDot test it for null before passing it to AddExternalMappingToDiagram.
        /// </summary>
        [Editable(false)]
        public IList<EnvironmentByAppMapping> ExternalMappings { get; set; }

        /// <summary>
        /// Created empty by both constructors, but the public setter can replace it with any list
        /// or with null.
        /// </summary>
        [Editable(false)]
        public IList<GlobalVarMappingRule> UserDefinedVariables { get; set; }

        /// <summary>
        /// Declared as a concrete List rather than IList like its neighbours; created empty by both
        /// constructors and replaceable through the setter.
        /// </summary>
        [Editable(false)]
        public List<FailureReason> FailureReasons { get; set; }

        #endregion

        #region Fields

        /// <summary>
        /// Each stored field pairs a getter and a setter on one literal key string. The two strings
        /// must stay identical, or reads and writes land on different entries.
        /// </summary>
        [CoreDefault(IsComparable = false)]
        public int CubeCount
        {
            get { return ValueInt("CubeCount"); }
            set { SetData("CubeCount", value); }
        }

        [CoreDefault(IsComparable = false)]
        public int DimensionCount
        {
            get { return ValueInt("DimensionCount"); }
            set { SetData("DimensionCount", value); }
        }

        [CoreDefault(IsComparable = false)]
        public int ChoreCount
        {
            get { return ValueInt("ChoreCount"); }
            set { SetData("ChoreCount", value); }
        }

        [CoreDefault(IsComparable = false)]
        public int HashCodeVersion
        {
            get { return ValueInt("HashCodeVersion"); }
            set { SetData("HashCodeVersion", value); }
        }

        [CoreDefault(IsComparable = false)]
        public int ProcessCount
        {
            get { return ValueInt("ProcessCount"); }
            set { SetData("ProcessCount", value); }
        }

        [CoreDefault(IsComparable = false)]
        public int ViewCount
        {
            get { return ValueInt("ViewCount"); }
            set { SetData("ViewCount", value); }
        }

        [CoreDefault(IsComparable = false)]
        public int SubsetCount
        {
            get { return ValueInt("SubsetCount"); }
            set { SetData("SubsetCount", value); }
        }

        [CoreDefault(IsComparable = false)]
        public String DatabaseDirectory
        {
            get { return ValueString("DatabaseDirectory"); }
            set { SetData("DatabaseDirectory", value); }
        }

        [CoreDefault(IsComparable = false)]
        public String ConfigurationDirectory
        {
            get { return ValueString("ConfigurationDirectory"); }
            set { SetData("ConfigurationDirectory", value); }
        }

        [CoreDefault(IsComparable = false)]
        public String QDVersion
        {
            get { return ValueString("QDVersion"); }
            set { SetData("QDVersion", value); }
        }

        [CoreDefault(IsComparable = false)]
        public String Settings
        {
            get { return ValueString("Settings"); }
            set { SetData("Settings", value); }
        }

		/// <summary>
		/// Protected and ExportedToCloud carry no CoreDefault attribute, unlike the stored fields
		/// above them.
		/// </summary>
		public Boolean Protected
		{
			get { return ValueBoolean("Protected"); }
			set { SetData("Protected", value); }
		}

        /// <summary>
        /// Uses nameof for its key, so renaming the property also changes the key it reads and
        /// writes, unlike the literal keys above.
        /// </summary>
        public bool ExportedToCloud
        {
            get
            {
                return ValueBoolean(nameof(ExportedToCloud));
            }
            set
            {
                SetData(nameof(ExportedToCloud), value);
            }
        }

        #endregion

        #region Methods

        #region Diagrams
        /// <summary>
        /// Builds the application diagram on a thread-pool task and waits for it. Data sources and
        /// the context line are always switched on in the call; only showExternalMappings is
        /// forwarded.
        /// </summary>
        public Diagram GetApplicationDiagram(bool pControlObjectsON = true, bool showExternalMappings = true)
        {
            try
            {


                // The elapsed time printed below is in TimeSpan ticks of 100 nanoseconds, so 1 ms
                // prints as 10000. The builders themselves log milliseconds.
                var stopWatch = new Stopwatch();
                stopWatch.Start();
                // Result blocks the calling thread until the task finishes, so the caller gets the
                // finished diagram and no background work outlives this method.
                var t1 = Task.Factory.StartNew(() => BuildApplicationDiagramDot(true, true, showExternalMappings));
                // An exception thrown inside BuildApplicationDiagramDot reaches this line wrapped
                // in an AggregateException, because Task.Result wraps task failures. The catch
                // block passes that wrapper on unchanged.
                var appDiag = t1.Result;
                stopWatch.Stop();
                Console.WriteLine("Parallel Diagrams: " + stopWatch.Elapsed.Ticks);
                return appDiag;


            }
            catch (Exception)
            {

                throw;
            }
        }
        /// <summary>
        /// Produces the all-flows, summary and all-cubes diagrams at once. includeAllCubes is
        /// forwarded as given, default false, even though BuildAllCubesDot's own default is true.
        /// </summary>
        public List<Diagram> Diagrams(Boolean pControlObjectsON = true, bool showExternalMappings = true, bool includeAllCubes = false)
        {
            try
            {


                var stopWatch = new Stopwatch();
                stopWatch.Start();
                // All three tasks are started before any Result is read, so the builders run
                // concurrently. Each builds its own TM1Diagram, but all three read this model's
                // Processes and Cubes at the same time.
                var t1 = Task.Factory.StartNew(() => BuildSummaryDot(pControlObjectsON, showExternalMappings, includeAllCubes));

                var t2 = Task.Factory.StartNew(() => BuildAllFlowsDot(pControlObjectsON, includeAllCubes));
                    var t3 = Task.Factory.StartNew(() => BuildAllCubesDot(pControlObjectsON, showExternalMappings, includeAllCubes));
                // Waiting on t1 first does not hold back t2 or t3, which are already running. A
                // failure in any task surfaces as an AggregateException from the Result that reads
                // it.
                Diagram sumDiag = t1.Result;
                var flowDiag = t2.Result;
                    var CubesDiag = t3.Result;
                    stopWatch.Stop();
                    Console.WriteLine("Parallel Diagrams: " + stopWatch.Elapsed.Ticks);
                // The list order is flows, summary, cubes, which differs from the order the tasks
                // were started. Callers that pick a diagram by index depend on this order.
                return new List<Diagram>() { flowDiag, sumDiag, CubesDiag};
            }
            catch (Exception)
            {

                throw;
            }
        }
        /// <summary>
        /// Returns the whole ApplicationDiagram object, whereas BuildApplicationDiagramDot returns
        /// only its Diagram. This variant also lets the caller override the displayed name.
        /// </summary>
        public TM1.Applications.Graphics.ApplicationDiagram BuildApplicationDiagram(Boolean pIncludeDataSources = true,
            Boolean pIncludeContextLineVisible = true, String ConnectionName = "", bool pShowExternalMappings = true)
        {
            try
            {
                // The name falls back to the model's own Name when ConnectionName is null, empty
                // or only whitespace. For example, "  " gives the model name, while "Prod" gives
                // "Prod".
                var appDiag = new TM1.Applications.Graphics.ApplicationDiagram
                {
                    Name = String.IsNullOrWhiteSpace(ConnectionName) ? base.Name : ConnectionName,
                    IncludeExternalDataSources = pIncludeDataSources,
                    ContextLineVisible = pIncludeContextLineVisible

                };

                // CalculateDiagram receives this model and does the layout; the flags set in the
                // initializer above must be in place before this call.
                appDiag.CalculateDiagram(this, pShowExternalMappings);
                return appDiag;
            }
            catch (Exception)
            {

                throw;
            }
        }
        /// <summary>
        /// Same setup as BuildApplicationDiagram, but the name is always the model's Name and only
        /// the inner Diagram is returned.
        /// </summary>
        public Diagram BuildApplicationDiagramDot(Boolean pIncludeDataSources = true, Boolean pIncludeContextLineVisible = true, bool pShowExternalMappings = true)
        {
            Stopwatch stopWatch = new Stopwatch();
            stopWatch.Start();
            try
            {
                var appDiag = new TM1.Applications.Graphics.ApplicationDiagram
                {
                    Name = base.Name,
                    IncludeExternalDataSources = pIncludeDataSources,
                    ContextLineVisible = pIncludeContextLineVisible

                };

                appDiag.CalculateDiagram(this, pShowExternalMappings);
                // The log reads the elapsed milliseconds while the watch is still running, so it
                // includes the CalculateDiagram call above.
                Console.WriteLine("Application Diagram: " + stopWatch.ElapsedMilliseconds + " ms.");
                stopWatch.Stop();
                return appDiag.Diagram;
            }
            catch (Exception)
            {

                throw;
            }
        }

        /// <summary>
        /// Builds a cube-level summary diagram. Edges come from view-sourced processes and from
        /// cube source, target and link relations, all drawn with one SummaryFlow style. External
        /// mappings and unconnected cubes are added when their flags allow.
        /// </summary>
        public Diagram BuildSummaryDot(bool pControlObjectsOn = true, bool pShowExternalMappings = true, bool includeAllCubes = false)
        {
            Stopwatch stopWatch = new Stopwatch();
            stopWatch.Start();

            try
            {
                DordaTix.Graphics.TM1Diagram ModelDiagram = new DordaTix.Graphics.TM1Diagram();
                ModelDiagram.Name = Name + " tm1 model summary diagram";
                ModelDiagram.Description = "This diagram show the summary for the " + Name + " tm1 model";
                ModelDiagram.DoubleArrowFlows = true;
                ModelDiagram.ControlObjectsON = pControlObjectsOn;
                // The attribute string holds two pairs, and the ';' delimiter set in the
                // initializer is what FromString uses to split them.
                ModelDiagram.DiagramStyle = new ElementStyle() { DelimiterCharacter = ';' }.FromString("rankdir=LR;ranksep = 0.5");

                //Adding styles
                ModelDiagram.SetStyle(ModelDiagram.TM1Styles.CubeMini, typeof(Cube));
                ModelDiagram.SetStyle(ModelDiagram.TM1Styles.ProcessDataSourceMini, typeof(ProcessDataSource));
                ModelDiagram.SetStyle(ModelDiagram.TM1Styles.ProcessMini, typeof(Process));
                // A second style registration for Cube, with the extra arguments null and true. It
                // is registered after CubeMini for the same type.
                ModelDiagram.SetStyle(ModelDiagram.TM1Styles.InvalidCubeMini, typeof(Cube), null, true);

                // Every summary edge below is added with this one style object, so all of them
                // carry the same URL settings.
                ElementStyle styleSumFlow = ModelDiagram.TM1Styles.SummaryFlow;
                styleSumFlow.URLActive = true;
                styleSumFlow.URLFormat = "SummaryFlow";

                // The count is read once before the loop. Each iteration then indexes through the
                // Processes property, which calls GetObjects again.
                int cntProcesses = this.Processes.Count;
                for (int i = 0; i < cntProcesses; i++)
                {
                    Process proc = this.Processes[i];

                    foreach (Cube targetCube in proc.TargetCubes)
                    {
                        // A flow is added only when DataSourceType equals "VIEW" ignoring case and
                        // a DataSource is set. "view" passes, while "ODBC" or a null type does
                        // not; String.Compare treats null as smaller and returns nonzero rather
                        // than throwing.
                        if (String.Compare(proc.DataSourceType, "VIEW", true) == 0)
                            if (proc.DataSource != null)
                            {
                                // When the data source implements IDataSourceLocation its
                                // DataSourceLocation becomes the start node, otherwise the data
                                // source itself. The test sits inside the target loop, so a view
                                // process with three target cubes yields three flows.
                                ModelDiagram.AddFlow(
                                    proc.DataSource is IDataSourceLocation ? (proc.DataSource as IDataSourceLocation).DataSourceLocation : proc.DataSource,
                                    targetCube, null, styleSumFlow);
                            }
                    }
                }

                // Adds cube-to-cube edges in both directions for each cube. Cube A listing B as a
                // target and B listing A as a source produces two AddFlow(A, B) calls, and whether
                // they merge is up to AddFlow.
                int cntCubes = this.Cubes.Count;
                for (int i = 0; i < cntCubes; i++)
                {
                    Cube cube = this.Cubes[i];
                    foreach (Cube sourceCube in cube.SourceCubes)
                    {

                        // Names are compared rather than references, so a cube that lists itself
                        // as its own source gets no loop edge.
                        if (sourceCube.Name != cube.Name)
                            ModelDiagram.AddFlow(sourceCube, cube, null, styleSumFlow);

                    }
                    foreach (Cube targetCube in cube.TargetCubes)
                    {
                        if (targetCube.Name != cube.Name)
                            ModelDiagram.AddFlow(cube, targetCube, null, styleSumFlow);
                    }

                    // Link relations are drawn with the same summary style and no extra label,
                    // unlike the rule and all-flows diagrams, which use a separate link style.
                    foreach (Cube sourceLinkedCube in cube.SourceLinkCubes)
                    {
                        if (sourceLinkedCube.Name != cube.Name)
                            ModelDiagram.AddFlow(sourceLinkedCube, cube, null, styleSumFlow);

                    }
                }

                // Apply external mapping rules using external system names
                if (pShowExternalMappings && this.ExternalMappings != null)
                {
                    // Mappings are added after all flows and before unconnected cubes are added.
                    // Any mapping node whose name matches a cube therefore counts as already
                    // present in the step below.
                    ModelDiagram.AddExternalMappingToDiagram(this.ExternalMappings);

                }

                if (includeAllCubes)
                {
                    // Cubes with no node of the same name are added as standalone nodes. The Where
                    // is lazy, so Nodes is checked again for each cube as the loop advances: two
                    // cubes both named "Sales" and absent from the diagram yield one node, because
                    // the first is added before the second is tested.
                    var icubes = Cubes.Where(c => !ModelDiagram.Nodes.Any(n => n.Node.Name == c.Name));

                    foreach (var icube in icubes)
                    {
                        ModelDiagram.AddNode(new DiagramNode(icube));
                    }
                }
                // Filters run once all flows, mappings and extra nodes are in place, so they see
                // the complete diagram.
                ModelDiagram.ApplyFilters();

                Console.WriteLine("Model Diagram: " + stopWatch.ElapsedMilliseconds + " ms.");
                stopWatch.Stop();

                // TM1Diagram is returned through its Diagram base type, the same as in the other
                // builders.
                return ModelDiagram as Diagram;
            }
            catch (Exception)
            {

                throw;
            }
        }

        /// <summary>
        /// Draws only process flows from view data sources into their target cubes. No cube
        /// relations, external mappings or unconnected cubes are added, and no ProcessMini style is
        /// registered.
        /// </summary>
        public Diagram BuildProcessFlowsDot( bool pControlObjectsOn = true)
        {
            Stopwatch stopWatch = new Stopwatch();
            stopWatch.Start();

            try
            {
                DordaTix.Graphics.TM1Diagram ModelDiagram = new DordaTix.Graphics.TM1Diagram();
                ModelDiagram.Name = Name + " Process flows";
                ModelDiagram.Description = "This diagram show process flows" ;
                ModelDiagram.DoubleArrowFlows = true;
                ModelDiagram.ControlObjectsON = pControlObjectsOn;
                ModelDiagram.DiagramStyle = new ElementStyle() { DelimiterCharacter = ';' }.FromString("rankdir=LR;ranksep = 0.5");

                //Adding styles
                ModelDiagram.SetStyle(ModelDiagram.TM1Styles.CubeMini, typeof(Cube));
                ModelDiagram.SetStyle(ModelDiagram.TM1Styles.ProcessDataSourceMini, typeof(ProcessDataSource));
                ModelDiagram.SetStyle(ModelDiagram.TM1Styles.InvalidCubeMini, typeof(Cube), null, true);

                ElementStyle styleProcFlow = ModelDiagram.TM1Styles.ProcessFlow;
                styleProcFlow.URLActive = true;
                styleProcFlow.URLFormat = "ProcessFlow";

                // Same filter as in BuildSummaryDot: a flow is added for each target cube of a
                // process whose DataSourceType is "VIEW" in any case and whose DataSource is set.
                int cntProcesses = this.Processes.Count;
                for (int i = 0; i < cntProcesses; i++)
                {
                    Process proc = this.Processes[i];
                
                    foreach (Cube targetCube in proc.TargetCubes)
                    {
                        if (String.Compare(proc.DataSourceType, "VIEW", true) == 0)
                            if (proc.DataSource != null)
                            {
                                ModelDiagram.AddFlow((proc.DataSource is IDataSourceLocation ? (proc.DataSource as IDataSourceLocation).DataSourceLocation : proc.DataSource), targetCube, null, styleProcFlow);
                              }
                    }
                }

                // With no cube loop, a diagram for a model without view-sourced processes reaches
                // ApplyFilters with no flows.
                ModelDiagram.ApplyFilters();
                Console.WriteLine("Model Diagram: " + stopWatch.ElapsedMilliseconds + " ms.");
                stopWatch.Stop();

                return ModelDiagram as Diagram;
            }
            catch (Exception)
            {

                throw;
            }
        }
        /// <summary>
        /// Draws only cube-to-cube relations: source and target links as rule flows, and link cubes
        /// with their own style and a "LinkRules" argument. Processes are not read.
        /// </summary>
        public Diagram BuildRuleFlowsDot(bool pControlObjectsOn = true)
        {
            Stopwatch stopWatch = new Stopwatch();
            stopWatch.Start();

            try
            {
                DordaTix.Graphics.TM1Diagram ModelDiagram = new DordaTix.Graphics.TM1Diagram();
                ModelDiagram.Name = Name + " tm1 model rule flow diagram";
                ModelDiagram.Description = "This diagram shows all TM1 cubes which have process flows";
                ModelDiagram.DoubleArrowFlows = true;
                ModelDiagram.ControlObjectsON = pControlObjectsOn;
                ModelDiagram.DiagramStyle = new ElementStyle() { DelimiterCharacter = ';' }.FromString("rankdir=LR;ranksep = 0.5");

                //Adding styles
                ModelDiagram.SetStyle(ModelDiagram.TM1Styles.CubeMini, typeof(Cube));
                ModelDiagram.SetStyle(ModelDiagram.TM1Styles.ProcessDataSourceMini, typeof(ProcessDataSource));
                ModelDiagram.SetStyle(ModelDiagram.TM1Styles.ProcessMini, typeof(Process));
                ModelDiagram.SetStyle(ModelDiagram.TM1Styles.InvalidCubeMini, typeof(Cube), null, true);

                ElementStyle styleRuleFlow = ModelDiagram.TM1Styles.RuleFlow;
                styleRuleFlow.URLActive = true;
                styleRuleFlow.URLFormat = "RuleFlow";

                // The link style also gets URLFormat "RuleFlow", so link edges build URLs with the
                // same format as ordinary rule edges here. BuildAllFlowsDot uses "RuleLinkFlow"
                // for them instead.
                ElementStyle styleRuleLinkFlow = ModelDiagram.TM1Styles.RuleLinkFlow;
                styleRuleLinkFlow.URLActive = true;
                styleRuleLinkFlow.URLFormat = "RuleFlow";

                int cntCubes = this.Cubes.Count;
                for (int i = 0; i < cntCubes; i++)
                {
                    Cube cube = this.Cubes[i];
                    foreach (Cube sourceCube in cube.SourceCubes)
                    {
                        if (sourceCube.Name != cube.Name)
                            ModelDiagram.AddFlow(sourceCube, cube, null, styleRuleFlow);
                    }
                    foreach (Cube targetCube in cube.TargetCubes)
                    {
                        if (targetCube.Name != cube.Name)
                            ModelDiagram.AddFlow(cube, targetCube, null, styleRuleFlow);
                    }
                    foreach (Cube sourceLinkedCube in cube.SourceLinkCubes)
                    {
                        // Only link edges pass the extra "LinkRules" argument to AddFlow, which
                        // sets them apart from the source and target edges that share the rule
                        // style.
                        if (sourceLinkedCube.Name != cube.Name)
                            ModelDiagram.AddFlow(sourceLinkedCube, cube, null, styleRuleLinkFlow, "LinkRules");
                    }
                }
                ModelDiagram.ApplyFilters();
                Console.WriteLine("Model Diagram: " + stopWatch.ElapsedMilliseconds + " ms.");
                stopWatch.Stop();

                return ModelDiagram as Diagram;
            }
            catch (Exception)
            {

                throw;
            }
        }
        /// <summary>
        /// Combines BuildProcessFlowsDot and BuildRuleFlowsDot in one diagram, with process, rule
        /// and link edges each in their own style. External mappings are not added; unconnected
        /// cubes are added only when includeAllCubes is true.
        /// </summary>
        public Diagram BuildAllFlowsDot(bool pControlObjectsOn = true, bool includeAllCubes = false)
        {
            Stopwatch stopWatch = new Stopwatch();
            stopWatch.Start();

            try
            {
                DordaTix.Graphics.TM1Diagram ModelDiagram = new DordaTix.Graphics.TM1Diagram();
                ModelDiagram.Name = Name + " tm1 model all flows diagram";
                ModelDiagram.Description = "This diagram shows all flows TM1 cubes";
                ModelDiagram.DoubleArrowFlows = true;
                ModelDiagram.ControlObjectsON = pControlObjectsOn;
                ModelDiagram.DiagramStyle = new ElementStyle() { DelimiterCharacter = ';' }.FromString("rankdir=LR;ranksep = 0.5");

                //Adding styles
                ModelDiagram.SetStyle(ModelDiagram.TM1Styles.CubeMini, typeof(Cube));
                ModelDiagram.SetStyle(ModelDiagram.TM1Styles.ProcessDataSourceMini, typeof(ProcessDataSource));
                ModelDiagram.SetStyle(ModelDiagram.TM1Styles.ProcessMini, typeof(Process));
                ModelDiagram.SetStyle(ModelDiagram.TM1Styles.InvalidCubeMini, typeof(Cube), null, true);

                ElementStyle styleProcFlow = ModelDiagram.TM1Styles.ProcessFlow;
                styleProcFlow.URLActive = true;
                styleProcFlow.URLFormat = "ProcessFlow";

                ElementStyle styleRuleFlow = ModelDiagram.TM1Styles.RuleFlow;
                styleRuleFlow.URLActive = true;
                styleRuleFlow.URLFormat = "RuleFlow";

                // Unlike BuildRuleFlowsDot, link edges here get URLFormat "RuleLinkFlow", distinct
                // from ordinary rule edges.
                ElementStyle styleRuleLinkFlow = ModelDiagram.TM1Styles.RuleLinkFlow;
                styleRuleLinkFlow.URLActive = true;
                styleRuleLinkFlow.URLFormat = "RuleLinkFlow";

                // Process flows are added before cube relations, so view data source nodes exist
                // before any cube-to-cube edge is drawn.
                int cntProcesses = this.Processes.Count;
                for (int i = 0; i < cntProcesses; i++)
                {
                    Process proc = this.Processes[i];

                    foreach (Cube targetCube in proc.TargetCubes)
                    {
                        if (String.Compare(proc.DataSourceType, "VIEW", true) == 0)
                            if (proc.DataSource != null)
                            {
                                ModelDiagram.AddFlow(
                                    proc.DataSource is IDataSourceLocation ? (proc.DataSource as IDataSourceLocation).DataSourceLocation : proc.DataSource,
                                    targetCube, null, styleProcFlow);
                            }
                    }
                }

                // Self-references are skipped by name, as in the other builders, and link cubes
                // carry the "LinkRules" argument.
                int cntCubes = this.Cubes.Count;
                for (int i = 0; i < cntCubes; i++)
                {
                    Cube cube = this.Cubes[i];
                    foreach (Cube sourceCube in cube.SourceCubes)
                    {
                        if (sourceCube.Name != cube.Name)
                            ModelDiagram.AddFlow(sourceCube, cube, null, styleRuleFlow);
                    }
                    foreach (Cube targetCube in cube.TargetCubes)
                    {
                        if(targetCube.Name != cube.Name)
                            ModelDiagram.AddFlow(cube, targetCube, null, styleRuleFlow);
                    }
                    foreach (Cube sourceLinkedCube in cube.SourceLinkCubes)
                    {
                        if (sourceLinkedCube.Name != cube.Name)
                            ModelDiagram.AddFlow(sourceLinkedCube, cube, null, styleRuleLinkFlow, "LinkRules");
                    }
                }
                // Runs after both edge loops, so only cubes with no process or rule edge at all
                // end up as standalone nodes.
                if (includeAllCubes)
                {
                    var icubes = Cubes.Where(c => !(ModelDiagram.Nodes.Any(n => n.Node.Name == c.Name)));

                    foreach (var icube in icubes)
                    {
                        ModelDiagram.AddNode(new DiagramNode(icube));
                    }
                }
                ModelDiagram.ApplyFilters();
                Console.WriteLine("Model Diagram: " + stopWatch.ElapsedMilliseconds + " ms.");
                stopWatch.Stop();

                return ModelDiagram as Diagram;
            }
            catch (Exception)
            {

                throw;
            }
        }

        /// <summary>
        /// Same content as BuildSummaryDot, but includeAllCubes defaults to true here, so a direct
        /// call lists every cube even when it has no flows. Diagrams overrides this with its own
        /// default of false.
        /// </summary>
        public Diagram BuildAllCubesDot(bool pControlObjectsOn = true, bool pShowExternalMappings = true, 
            bool includeAllCubes = true)
        {
            Stopwatch stopWatch = new Stopwatch();
            stopWatch.Start();

            try
            {
                DordaTix.Graphics.TM1Diagram ModelDiagram = new DordaTix.Graphics.TM1Diagram();
                // Shares the summary diagram's name and description, so the two can only be told
                // apart by their position in the list Diagrams returns.
                ModelDiagram.Name = Name + " tm1 model summary diagram";
                ModelDiagram.Description = "This diagram show the summary for the " + Name + " tm1 model";
                ModelDiagram.DoubleArrowFlows = true;
                ModelDiagram.ControlObjectsON = pControlObjectsOn;
                ModelDiagram.DiagramStyle = new ElementStyle() { DelimiterCharacter = ';' }.FromString("rankdir=LR;ranksep = 0.5");

                //Adding styles
                ModelDiagram.SetStyle(ModelDiagram.TM1Styles.CubeMini, typeof(Cube));
                ModelDiagram.SetStyle(ModelDiagram.TM1Styles.ProcessDataSourceMini, typeof(ProcessDataSource));
                ModelDiagram.SetStyle(ModelDiagram.TM1Styles.ProcessMini, typeof(Process));
                ModelDiagram.SetStyle(ModelDiagram.TM1Styles.InvalidCubeMini, typeof(Cube), null, true);

                ElementStyle styleSumFlow = ModelDiagram.TM1Styles.SummaryFlow;
                styleSumFlow.URLActive = true;
                styleSumFlow.URLFormat = "SummaryFlow";

                // Same view-only process filter and data source resolution as BuildSummaryDot,
                // drawn with the summary style.
                int cntProcesses = this.Processes.Count;
                for (int i = 0; i < cntProcesses; i++)
                {
                    Process proc = this.Processes[i];

                    foreach (Cube targetCube in proc.TargetCubes)
                    {
                        if (String.Compare(proc.DataSourceType, "VIEW", true) == 0)
                            if (proc.DataSource != null)
                            {
                                ModelDiagram.AddFlow(
                                    proc.DataSource is IDataSourceLocation ? (proc.DataSource as IDataSourceLocation).DataSourceLocation : proc.DataSource,
                                    targetCube, null, styleSumFlow);
                            }
                    }
                }

                int cntCubes = this.Cubes.Count;
                for (int i = 0; i < cntCubes; i++)
                {
                    Cube cube = this.Cubes[i];
                    foreach (Cube sourceCube in cube.SourceCubes)
                    {
                        if (sourceCube.Name != cube.Name)
                            ModelDiagram.AddFlow(sourceCube, cube, null, styleSumFlow);
                    }
                    foreach (Cube targetCube in cube.TargetCubes)
                    {
                        if (targetCube.Name != cube.Name)
                            ModelDiagram.AddFlow(cube, targetCube, null, styleSumFlow);
                    }

                    // Link cubes use the summary style without the "LinkRules" argument, matching
                    // BuildSummaryDot rather than the rule diagrams.
                    foreach (Cube sourceLinkedCube in cube.SourceLinkCubes)
                    {
                        if (sourceLinkedCube.Name != cube.Name)
                            ModelDiagram.AddFlow(sourceLinkedCube, cube, null, styleSumFlow);
                    }
                }

                // Apply external mapping rules using external system names
                if (pShowExternalMappings && this.ExternalMappings != null)
                {
                    ModelDiagram.AddExternalMappingToDiagram(this.ExternalMappings);
                }

                // The name test runs after external mappings were added. A cube whose name matches
                // a mapping node is therefore not added again.
                if (includeAllCubes)
                {
                   var icubes = Cubes.Where(c => !(ModelDiagram.Nodes.Any(n => n.Node.Name == c.Name)));

                  
                    foreach (var icube in icubes)
                    {
                        ModelDiagram.AddNode(new DiagramNode(icube));
                    }

                }


                // Filters run last on the complete diagram, as in every other TM1Diagram builder
                // here.
                ModelDiagram.ApplyFilters();
                Console.WriteLine("Model Diagram: " + stopWatch.ElapsedMilliseconds + " ms.");
                stopWatch.Stop();

                return ModelDiagram as Diagram;
            }
            catch (Exception)
            {

                throw;
            }
        }
        #endregion
        #endregion
    }
}
