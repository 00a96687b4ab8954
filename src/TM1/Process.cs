/*
 * Holds a TurboIntegrator process and derives links from it to the cubes, dimensions, processes,
 * data sources and text files its code touches. Its settings and procedure texts live in the base
 * value store through ValueString and SetData, while every related object is found by filtering
 * Relationships on the exact relationship type and on whether this process is source or target.
 * ProcessFile is the entry point: for a file from disk it keeps the raw text, parses the lines
 * with the shared PROCESS codes, strips quotes from the data source fields and only then calls
 * SetDataSource, which needs those cleaned values. Both disk and API processes then go through
 * LinkCode. LinkCode reads the four procedure texts, so they must already be filled by the time
 * ProcessFile runs it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml.Serialization;
using FileReader;
using RalroRex;
using RalroRex.Common;

namespace TM1
{
    /// <summary>
    /// A TurboIntegrator process read from a .pro file (or filled from the API): its four
    /// procedures, data source, parameters and variables. The procedures are scanned for the TI
    /// functions that write to or read from cubes, change dimensions, run other processes and
    /// write text files, and the process is linked to those objects.
    /// </summary>
    [CoreClassObject(PersistObject = true, IsComparable = true, IsSearchable = true)]
    public class Process : xObject, IObjectInvalid, IFileParsing, ILogging
    {
        /// <summary>
        /// Shared by all processes, like the chore's code file.
        /// </summary>
        [XmlIgnore]
        protected static FileCodes _codefile;

        public Process()
        {
            isInvalid = false;
        }

        /// <summary>
        /// Same as the parameterless constructor, but the base constructor attaches the object to
        /// the given context.
        /// </summary>
        public Process(xContext Model)
            : base(Model)
        {
            isInvalid = false;
        }

        #region Relationship Properties

        public List<ProcessParameter> Parameters
        {
            get
            {
                // GetType equality matches the exact relationship class only, not subclasses;
                // parameters come back in Relationships order, unlike Variables, which are sorted.
                return Relationships.Where(d => d.GetType() == typeof(ProcessParameterRelationship) && d.Source == this)
                    .Select(d => d.Target).Cast<ProcessParameter>().ToList();
            }
        }

        /// <summary>
        /// In source column order (Position).
        /// </summary>
        public List<ProcessVariable> Variables
        {
            get
            {
                // A Position that is not an integer sorts last through int.MaxValue, and OrderBy
                // keeps ties in relationship order; for example positions "2", "1" and "x" come
                // out as 1, 2, x.
                return Relationships.Where(d => d.GetType() == typeof(ProcessVariableRelationship) && d.Source == this)
                    .Select(d => d.Target).Cast<ProcessVariable>()
                    .OrderBy(v => int.TryParse(v.Position, out var p) ? p : int.MaxValue).ToList();
            }
        }

        /// <summary>
        /// The data source object (ViewDataSource, SubsetDataSource, TextDataSource or
        /// OdbcDataSource), or null.
        /// </summary>
        [XmlIgnore]
        [NonSearchable]
        public dynamic DataSource
        {
            get
            {
                // FirstOrDefault gives null when no data source was linked, for example when
                // DataSourceType matched no case in SetDataSource. Because the result is dynamic,
                // member access on it is bound at run time against the actual class.
                return Relationships.Where(d => d.GetType() == typeof(ProcessDataSourceRelationship) && d.Source == this)
                    .Select(d => d.Target).FirstOrDefault();
            }
        }

        /// <summary>
        /// The cube (view source) or dimension (subset source) the data source lies in.
        /// </summary>
        [XmlIgnore]
        [NonSearchable]
        public xObject DataSourceLocationRef
        {
            get
            {
                // SetDataSource adds this link for every VIEW source, even to a placeholder cube,
                // but for a SUBSET source only when the dimension exists.
                return Relationships.Where(d => d.GetType() == typeof(DatasourceLocationParent) && d.Source == this)
                    .Select(d => d.Target).FirstOrDefault();
            }
        }

        /// <summary>
        /// The cubes this process writes to.
        /// </summary>
        [NonSearchable]
        public List<Cube> TargetCubes
        {
            get
            {
                // Distinct drops repeated cubes; LinkCode also checks RelationshipExists before
                // adding a write link.
                return Relationships.Where(d => d.GetType() == typeof(CubeSourceProcess) && d.Source == this)
                    .Select(d => d.Target).Cast<Cube>().Distinct().ToList();
            }
        }

        /// <summary>
        /// The cubes this process reads from.
        /// </summary>
        [NonSearchable]
        public List<Cube> SourceCubes
        {
            get
            {
                // Here the direction is reversed: CubeTargetProcess relationships run from the
                // cube to the process, so the cube is read from Source.
                return Relationships.Where(d => d.GetType() == typeof(CubeTargetProcess) && d.Target == this)
                    .Select(d => d.Source).Cast<Cube>().Distinct().ToList();
            }
        }

        /// <summary>
        /// The dimensions this process changes.
        /// </summary>
        [NonSearchable]
        public List<Dimension> DimensionUpdates
        {
            get
            {
                // DimensionProcess relationships can also start at a ParameterObject, so the
                // Source type test keeps only the dimensions.
                return Relationships.Where(d => d.GetType() == typeof(DimensionProcess) && d.Target == this && d.Source is Dimension)
                    .Select(d => d.Source).Cast<Dimension>().Distinct().ToList();
            }
        }

        /// <summary>
        /// The parameters that name a dimension this process changes.
        /// </summary>
        [NonSearchable]
        public List<ParameterObject> ParameterDimensionUpdates
        {
            get
            {
                // The counterpart of DimensionUpdates: the same relationship type, keeping only
                // ParameterObject sources.
                return Relationships.Where(d => d.GetType() == typeof(DimensionProcess) && d.Target == this && d.Source is ParameterObject)
                    .Select(d => d.Source).Cast<ParameterObject>().Distinct().ToList();
            }
        }

        /// <summary>
        /// The processes this process runs.
        /// </summary>
        [NonSearchable]
        public List<Process> ExecutesProcess
        {
            get
            {
                return Relationships.Where(d => d.GetType() == typeof(ProcessExecute) && d.Source == this)
                    .Select(d => d.Target).Cast<Process>().Distinct().ToList();
            }
        }

        /// <summary>
        /// The processes that run this process.
        /// </summary>
        [NonSearchable]
        public List<Process> ExecutedByProcess
        {
            get
            {
                // LinkCode adds ProcessExecutedFrom on the called process with the caller as
                // target, so from the callee's side the callers are found as targets of its own
                // relationships.
                return Relationships.Where(d => d.GetType() == typeof(ProcessExecutedFrom) && d.Source == this)
                    .Select(d => d.Target).Cast<Process>().Distinct().ToList();
            }
        }

        [NonSearchable]
        public List<Chore> Chores
        {
            get
            {
                return Relationships.Where(d => d.GetType() == typeof(ProcessChore) && d.Source == this)
                    .Select(d => d.Target).Cast<Chore>().ToList();
            }
        }

        [NonSearchable]
        public List<SecurityGroup> SecurityGroups
        {
            get
            {
                // Security links run from the group to the process, hence the Target filter.
                return Relationships.Where(d => d.GetType() == typeof(CoreObjectSecurity) && d.Target == this)
                    .Select(d => d.Source).Cast<SecurityGroup>().ToList();
            }
        }

        #endregion

        #region Properties

        /// <summary>
        /// The new modifier hides base.Name only to give it display order 1; the value is still
        /// stored in the base.
        /// </summary>
        [CoreDefault(Order = 1)]
        public new string Name
        {
            get { return base.Name; }
            set { base.Name = value; }
        }

        /// <summary>
        /// The four procedure texts are plain strings; LinkCode joins them in prolog, metadata,
        /// data, epilog order and skips any that are null.
        /// </summary>
        [CoreDefault(Order = 2)]
        public string PrologProcedure
        {
            get { return ValueString("PrologProcedure"); }
            set { SetData("PrologProcedure", value); }
        }

        [CoreDefault(Order = 3)]
        public string MetadataProcedure
        {
            get { return ValueString("MetadataProcedure"); }
            set { SetData("MetadataProcedure", value); }
        }

        [CoreDefault(Order = 4)]
        public string DataProcedure
        {
            get { return ValueString("DataProcedure"); }
            set { SetData("DataProcedure", value); }
        }

        [CoreDefault(Order = 5)]
        public string EpilogProcedure
        {
            get { return ValueString("EpilogProcedure"); }
            set { SetData("EpilogProcedure", value); }
        }

        [CoreDefault(Order = 13)]
        public string Description
        {
            get { return ValueString("Description"); }
            set { SetData("Description", value); }
        }

        /// <summary>
        /// Run statistics from the server's statistics cube.
        /// </summary>
        [CoreDefault(Order = 14, IsComparable = false)]
        public string ProcessRun
        {
            get { return ValueString("ProcessRun"); }
            set { SetData("ProcessRun", value); }
        }

        /// <summary>
        /// Like ProcessRun, the timing fields are left out of comparison, so two otherwise equal
        /// processes with different run times still compare as equal.
        /// </summary>
        [CoreDefault(Order = 15, IsComparable = false)]
        public string LastStartTime
        {
            get { return ValueString("LastStartTime"); }
            set { SetData("LastStartTime", value); }
        }

        [CoreDefault(Order = 16, IsComparable = false)]
        public string LastEndTime
        {
            get { return ValueString("LastEndTime"); }
            set { SetData("LastEndTime", value); }
        }

        [CoreDefault(Order = 17, IsComparable = false)]
        public string MaxDuration
        {
            get { return ValueString("MaxDuration"); }
            set { SetData("MaxDuration", value); }
        }

        /// <summary>
        /// SetDataSource switches on this value in upper case; only CHARACTERDELIMITED,
        /// CHARACTERFIXED, VIEW, SUBSET and ODBC build a data source object.
        /// </summary>
        [CoreDefault(Order = 6)]
        public string DataSourceType
        {
            get { return ValueString("DataSourceType"); }
            set { SetData("DataSourceType", value); }
        }

        /// <summary>
        /// The view or subset name of a cube or dimension source.
        /// </summary>
        [CoreDefault(Order = 7)]
        public string DataSourceName
        {
            get { return ValueString("DataSourceName"); }
            set { SetData("DataSourceName", value); }
        }

        /// <summary>
        /// The cube, dimension, file or ODBC source name.
        /// </summary>
        [CoreDefault(Order = 8)]
        public string DataSourceLocation
        {
            get { return ValueString("DataSourceLocation"); }
            set { SetData("DataSourceLocation", value); }
        }

        /// <summary>
        /// Copied into SourceQuery of the data source object that SetDataSource builds or reuses.
        /// </summary>
        [CoreDefault(Order = 9)]
        public string DataSourceQuery
        {
            get { return ValueString("DataSourceQuery"); }
            set { SetData("DataSourceQuery", value); }
        }

        /// <summary>
        /// Only the ODBC case reads this, and only when it creates a new OdbcDataSource.
        /// </summary>
        [CoreDefault(Order = 10)]
        public string DataSourceUsername
        {
            get { return ValueString("DataSourceUsername"); }
            set { SetData("DataSourceUsername", value); }
        }

        [System.ComponentModel.DefaultValue(false)]
        [CoreDefault(Order = 11, IsSearchable = true, IsComparable = true)]
        public bool isInvalid
        {
            get { return ValueBoolean("isInvalid"); }
            set { SetData("isInvalid", value); }
        }

        /// <summary>
        /// Filled from the file's raw text in ProcessFile before parsing; IsSerializable = false
        /// keeps it out of serialisation.
        /// </summary>
        [NonSearchable]
        [CoreDefault(Order = 12, IsComparable = true, IsSearchable = false, IsSerializable = false)]
        public string RawFile
        {
            get { return ValueString("RawFile"); }
            set { SetData("RawFile", value); }
        }

        [NonSearchable]
        [CoreDefault(IsComparable = false, IsSearchable = false)]
        public string SourceFile
        {
            get { return ValueString("SourceFile"); }
            set { SetData("SourceFile", value); }
        }

        [NonSearchable]
        [CoreDefault(IsComparable = false, IsSearchable = false)]
        public string FileSize
        {
            get { return ValueString("FileSize"); }
            set { SetData("FileSize", value); }
        }

        [CoreDefault(IsComparable = false)]
        public DateTime? LastUpdateFile
        {
            get { return ValueDate("LastUpdateFile"); }
            set { SetData("LastUpdateFile", value); }
        }

        /// <summary>
        /// Optional; when null, ProcessFile just skips its log line.
        /// </summary>
        [XmlIgnore]
        [NonSearchable]
        public IQDLogger _logger { get; set; }

        [XmlIgnore]
        [NonSearchable]
        public FileCodes fCode
        {
            get
            {
                // Created on first use and then shared by every Process through the static field;
                // assigning fCode replaces the codes for all processes, not just this one.
                if (_codefile == null)
                    _codefile = new FileCodes("PROCESS");
                return _codefile;
            }
            set { _codefile = value; }
        }

        public override string ObjectStyle
        {
            get
            {
                // An empty or whitespace base style falls back to this Graphviz-style attribute
                // list.
                return string.IsNullOrWhiteSpace(base.ObjectStyle) ? "shape=\"box\",color=\"black\",style=\"solid\",fontsize=8,fontname=\"verdana\"" : base.ObjectStyle;
            }
            set { base.ObjectStyle = value; }
        }

        #endregion

        #region Methods

        public ProcessParameter AddParameter(string ParameterName, string Prompt, string Value)
        {
            var parameter = new ProcessParameter(ParameterName, Prompt, Value);
            // The unique name joins the process name and the parameter name, e.g. "Load@pYear", so
            // Name must be set before parameters are added.
            parameter.setUniqueName(Name + "@" + ParameterName);
            Context.AddObject(parameter);
            AddRelationship(typeof(ProcessParameterRelationship), parameter);
            return parameter;
        }

        /// <summary>
        /// A variable without a position takes the next one.
        /// </summary>
        public ProcessVariable AddVariable(string VariableName, string Type, string Position, int StartByte, int EndByte, string DefaultValue)
        {
            // With three variables already linked, a variable with no position gets "4".
            if (string.IsNullOrEmpty(Position)) Position = (Variables.Count + 1).ToString();

            var variable = new ProcessVariable(VariableName, Type, Position, StartByte, EndByte) { DefaultValue = DefaultValue };
            // Keyed like parameters, e.g. "Load@vRegion"; the variable is added to the context
            // before it is linked.
            variable.setUniqueName(Name + "@" + VariableName);
            Context.AddObject(variable);
            AddRelationship(typeof(ProcessVariableRelationship), variable);
            return variable;
        }

        public override string GetFilePathForDeployment()
        {
            // For a process named "Load" this gives "Load.pro".
            return Name + ".pro";
        }

        public override IList<xRelationship> GetRelationshipsWithCustomSerialisationRules()
        {
            throw new NotImplementedException();
        }

        public override string ToString()
        {
            return Name;
        }

        #endregion

        #region IFileParsing

        /// <summary>
        /// A file from disk is parsed with the PROCESS codes; a process from the API already holds
        /// its procedures and data source. Both then get their code links.
        /// </summary>
        void IFileParsing.ProcessFile(IFileDetails SourceFile)
        {
            // Inside this method SourceFile is the parameter, which hides the SourceFile property
            // of the same name.
            if (!SourceFile.IsApi)
            {
                if (_logger != null) _logger.Info("Processing Process File " + Name);

                // The raw text is kept before parsing, whatever the parse yields.
                RawFile = SourceFile.RawFile;

                // The result tree targets this process, and the root's ProcessNode applies what
                // ParseFile found to it; the unquoting below works on the values it filled in.
                var tree = new Interpreter.ResultTree { TargetObject = this };
                Interpreter.ParseFile(fCode, SourceFile.Lines, 0, tree, 0).Root.ProcessNode(this);

                // Values come quoted from the file, as the data source strategies expect.
                DataSourceType = Unquote(DataSourceType);
                DataSourceLocation = Unquote(DataSourceLocation);
                DataSourceName = Unquote(DataSourceName);

                // Names beginning with "}" leave UniqueName as it is; any other name becomes the
                // unique name.
                if (!Name.StartsWith("}")) UniqueName = Name;

                // Must follow the unquoting, since SetDataSource matches types and looks up
                // objects by these plain strings.
                SetDataSource();
            }

            // Runs for API processes as well, whose procedures and data source are already set.
            LinkCode();
        }

        private static string Unquote(string value)
        {
            // Removes every double quote, not just the outer ones, then trims; "\"VIEW\" " becomes
            // "VIEW", and null stays null.
            return value == null ? null : value.Replace("\"", "").Trim();
        }

        /// <summary>
        /// Builds the data source object the same way the API interpreter does.
        /// </summary>
        private void SetDataSource()
        {
            var model = Context;

            // A null type becomes empty and matches no case, so no data source is built;
            // upper-casing lets "View" match "VIEW".
            switch ((DataSourceType ?? string.Empty).ToUpper())
            {
                case "CHARACTERDELIMITED":
                case "CHARACTERFIXED":
                {
                    // Without a location there is nothing to name the text source by, so the
                    // process gets no data source link.
                    if (string.IsNullOrWhiteSpace(DataSourceLocation)) return;

                    // The file name is the part after the last back or forward slash, e.g.
                    // "C:\data\sales.csv" gives "sales.csv". Text sources are looked up by that
                    // name, so processes reading files of the same name share one object.
                    var fileName = DataSourceLocation.Split('\\', '/').Last();
                    var dataSource = model.GetObject<TextDataSource>(fileName);
                    if (dataSource == null)
                    {
                        dataSource = new TextDataSource
                        {
                            Name = fileName,
                            FilePath = DataSourceLocation.Substring(0, DataSourceLocation.Length - fileName.Length),
                            FileFullPath = DataSourceLocation,
                            Type = DataSourceType
                        };
                        model.AddObject(dataSource, false);
                    }
                    AddRelationship(typeof(ProcessDataSourceRelationship), dataSource);
                    // Set after the lookup, so a reused text source takes the query of the last
                    // process that links it.
                    dataSource.SourceQuery = DataSourceQuery;
                    break;
                }
                case "VIEW":
                {
                    // Unlike text and ODBC sources, a view source is never looked up: each process
                    // gets a new one named after the process.
                    var viewDataSource = new ViewDataSource(Name, DataSourceType) { SourceQuery = DataSourceQuery };
                    model.AddObject(viewDataSource, false);
                    AddRelationship(typeof(ProcessDataSourceRelationship), viewDataSource);

                    var cube = model.GetObject<Cube>(DataSourceLocation);
                    // A missing cube is replaced by a placeholder marked invalid, so the location
                    // link still has a target.
                    if (cube == null)
                    {
                        cube = new Cube { Name = DataSourceLocation, isInvalid = true };
                        model.AddObject(cube, false);
                    }
                    // Both the data source and the process point at the cube;
                    // DataSourceLocationRef reads the process's link.
                    viewDataSource.AddRelationship(typeof(DatasourceLocationParent), cube);
                    AddRelationship(typeof(DatasourceLocationParent), cube);

                    // If the cube has no view of that name, the data source stays without a view
                    // link.
                    var view = cube.GetView(DataSourceName);
                    if (view != null)
                        viewDataSource.AddRelationship(typeof(ProcessDataSourceLocationRelationship), view);
                    break;
                }
                case "SUBSET":
                {
                    var subsetDataSource = new SubsetDataSource(Name, DataSourceType) { SourceQuery = DataSourceQuery };
                    model.AddObject(subsetDataSource, false);
                    AddRelationship(typeof(ProcessDataSourceRelationship), subsetDataSource);

                    // Unlike the view case there is no placeholder: with no such dimension,
                    // neither the data source nor the process gets a location link.
                    var dimension = model.GetObject<Dimension>(DataSourceLocation);
                    if (dimension != null)
                    {
                        subsetDataSource.AddRelationship(typeof(DatasourceLocationParent), dimension);
                        AddRelationship(typeof(DatasourceLocationParent), dimension);

                        var subset = dimension.GetSubset(DataSourceName);
                        if (subset != null)
                            subsetDataSource.AddRelationship(typeof(ProcessDataSourceLocationRelationship), subset);
                    }
                    break;
                }
                case "ODBC":
                {
                    // The name joins location and type as written, e.g. location "SalesDB" with
                    // type "odbc" gives "SalesDB (odbc)".
                    var name = $"{DataSourceLocation} ({DataSourceType})";
                    var odbcDataSource = model.GetObject<OdbcDataSource>(name);
                    // Query, type and username are set only when the object is created, so a
                    // reused ODBC source keeps the values of the first process that made it.
                    if (odbcDataSource == null)
                    {
                        odbcDataSource = new OdbcDataSource { Name = name, Type = DataSourceType, SourceQuery = DataSourceQuery, Username = DataSourceUsername };
                        model.AddObject(odbcDataSource, false);
                    }
                    AddRelationship(typeof(ProcessDataSourceRelationship), odbcDataSource);
                    break;
                }
            }
        }

        #endregion

        #region TI code

        /// <summary>
        /// TI functions and the position of the argument naming the object they touch.
        /// </summary>
        private static readonly Dictionary<string, int> CubeWrites = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase)
        {
            { "CellPutN", 1 }, { "CellPutS", 1 }, { "CellIncrementN", 1 }, { "CellPutProportionalSpread", 1 },
            { "CubeClearData", 0 }, { "ViewZeroOut", 0 }
        };

        /// <summary>
        /// Reads take the cube as the first argument, e.g. CellGetN('Sales', 'Jan') names "Sales";
        /// lookups ignore case, so cellgetn matches too.
        /// </summary>
        private static readonly Dictionary<string, int> CubeReads = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase)
        {
            { "CellGetN", 0 }, { "CellGetS", 0 }, { "CellIsUpdateable", 0 }
        };

        /// <summary>
        /// Attribute puts take the value first, so in AttrPutS(vText, 'Region', ...) the dimension
        /// is at position 1.
        /// </summary>
        private static readonly Dictionary<string, int> DimensionChanges = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase)
        {
            { "DimensionCreate", 0 }, { "DimensionDestroy", 0 }, { "DimensionDeleteAllElements", 0 },
            { "DimensionElementInsert", 0 }, { "DimensionElementInsertDirect", 0 }, { "DimensionElementDelete", 0 },
            { "DimensionElementComponentAdd", 0 }, { "DimensionElementComponentAddDirect", 0 },
            { "DimensionElementComponentDelete", 0 }, { "DimensionSortOrder", 0 },
            { "AttrInsert", 0 }, { "AttrDelete", 0 }, { "AttrPutS", 1 }, { "AttrPutN", 1 },
            { "ElementAttrPutS", 1 }, { "ElementAttrPutN", 1 }
        };

        /// <summary>
        /// The process name is the first argument of both calls.
        /// </summary>
        private static readonly Dictionary<string, int> ProcessCalls = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase)
        {
            { "ExecuteProcess", 0 }, { "RunProcess", 0 }
        };

        /// <summary>
        /// The first argument is the output file name.
        /// </summary>
        private static readonly Dictionary<string, int> TextOutputs = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase)
        {
            { "ASCIIOutput", 0 }, { "TextOutput", 0 }
        };

        /// <summary>
        /// Any identifier directly before "(" is a candidate, IF included; only names found in the
        /// tables above lead to a link.
        /// </summary>
        private static readonly Regex CallExpression = new Regex(@"\b([A-Za-z]\w*)\s*\(", RegexOptions.Compiled);
        /// <summary>
        /// Matches a whole statement on one line assigning a single-quoted literal with '' escapes,
        /// e.g. vCube = 'Sales'; maps vCube to Sales. Assignments built from concatenation or
        /// function results do not match.
        /// </summary>
        private static readonly Regex AssignmentExpression = new Regex(@"^\s*([A-Za-z]\w*)\s*=\s*'((?:[^']|'')*)'\s*;", RegexOptions.Compiled | RegexOptions.Multiline);

        /// <summary>
        /// Links the process to the objects its procedures name. An object argument is either a
        /// quoted name or a variable assigned a quoted name in the procedures; with the model's
        /// user-defined variables on, a matching rule names the object for a variable.
        /// </summary>
        private void LinkCode()
        {
            // Joining all procedures lets a variable assigned in the prolog resolve a call in the
            // data procedure.
            var code = string.Join(Environment.NewLine, new[] { PrologProcedure, MetadataProcedure, DataProcedure, EpilogProcedure }.Where(p => p != null));
            // Lines whose first non-blank character is "#" are dropped before scanning, so calls
            // and assignments in them are ignored.
            code = string.Join(Environment.NewLine, code.Split(new[] { "\r\n", "\n" }, StringSplitOptions.None).Where(l => !l.TrimStart().StartsWith("#")));

            // Keys ignore case, and the first assignment to a variable wins: a later reassignment
            // to another name is not seen.
            var assignments = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            foreach (Match m in AssignmentExpression.Matches(code))
                if (!assignments.ContainsKey(m.Groups[1].Value))
                    assignments[m.Groups[1].Value] = m.Groups[2].Value.Replace("''", "'");

            // When Context is not a Model this is null, and Find then skips the user-defined
            // rules.
            var model = Context as Model;

            foreach (Match call in CallExpression.Matches(code))
            {
                var function = call.Groups[1].Value;
                // The argument scan starts just past the "(" that the match ends with.
                var arguments = Arguments(code, call.Index + call.Length);
                int position;

                if (CubeWrites.TryGetValue(function, out position))
                {
                    var cube = Find<Cube>(arguments, position, assignments, model, out var userDefined);
                    // The existence check keeps repeated writes to one cube down to a single link.
                    if (cube != null && !RelationshipExists(typeof(CubeSourceProcess), cube))
                        AddRelationship(typeof(CubeSourceProcess), cube, userDefined);
                }
                else if (CubeReads.TryGetValue(function, out position))
                {
                    var cube = Find<Cube>(arguments, position, assignments, model, out var userDefined);
                    if (cube != null) cube.addCubeTargetProcess(this, userDefined);
                }
                else if (DimensionChanges.TryGetValue(function, out position))
                {
                    var dimension = Find<Dimension>(arguments, position, assignments, model, out var userDefined);
                    if (dimension != null) dimension.addDimensionProcess(this, true, userDefined);
                }
                else if (ProcessCalls.TryGetValue(function, out position))
                {
                    var process = Find<Process>(arguments, position, assignments, model, out var userDefined);
                    // Both directions are added together, and the check on ProcessExecute alone
                    // stops both being repeated.
                    if (process != null && !RelationshipExists(typeof(ProcessExecute), process))
                    {
                        AddRelationship(typeof(ProcessExecute), process, userDefined);
                        process.AddRelationship(typeof(ProcessExecutedFrom), this, userDefined);
                    }
                }
                else if (TextOutputs.TryGetValue(function, out position))
                {
                    // Text files are named by the resolved argument alone; a call whose name
                    // cannot be resolved is skipped.
                    var fileName = Resolve(arguments, position, assignments);
                    if (string.IsNullOrWhiteSpace(fileName)) continue;

                    var textFile = Context.GetObject<TextFile>(fileName);
                    if (textFile == null)
                    {
                        // The same string serves as Name, FilePath and UniqueName, so later
                        // lookups by that name find this object.
                        textFile = new TextFile { Name = fileName, FilePath = fileName, UniqueName = fileName };
                        Context.AddObject(textFile);
                    }
                    if (!RelationshipExists(typeof(ProcessTextFileOutput), textFile))
                        AddRelationship(typeof(ProcessTextFileOutput), textFile);
                }
            }
        }

        private T Find<T>(List<string> arguments, int position, Dictionary<string, string> assignments, Model model, out bool userDefined) where T : xObject
        {
            userDefined = false;
            // A call with fewer arguments than the table expects names nothing.
            if (position >= arguments.Count) return null;

            var name = Resolve(arguments, position, assignments);
            // A quoted or assigned name is looked up directly, and the user-defined rules are not
            // consulted.
            if (name != null) return Context.GetObject<T>(name);

            // An unresolved variable: the user-defined rules for this process may name the object.
            if (model != null && model.IncludeUserDefinedVariables && model.UserDefinedVariables != null)
            {
                var variable = arguments[position].Trim();
                // The first rule wins that has the same variable name and a type equal to T's
                // class name (e.g. "Cube"), and whose filter is blank or matches the process name.
                // IsMatch finds a match anywhere, so filter "Load" fits "LoadSales".
                var rule = model.UserDefinedVariables.FirstOrDefault(r =>
                    string.Equals(r.VariableName, variable, StringComparison.OrdinalIgnoreCase) &&
                    string.Equals(r.ObjectToMapType, typeof(T).Name, StringComparison.OrdinalIgnoreCase) &&
                    (string.IsNullOrWhiteSpace(r.ProcessNameFilter) || Regex.IsMatch(Name, r.ProcessNameFilter, RegexOptions.IgnoreCase)));

                if (rule != null)
                {
                    // Set only here, so the links LinkCode adds can record that the object came
                    // from a rule.
                    userDefined = true;
                    return Context.GetObject<T>(rule.ObjectMapName);
                }
            }

            return null;
        }

        /// <summary>
        /// The quoted name at the position, or the name assigned to the variable there; null when
        /// neither.
        /// </summary>
        private static string Resolve(List<string> arguments, int position, Dictionary<string, string> assignments)
        {
            if (position >= arguments.Count) return null;

            var argument = arguments[position].Trim();
            // A literal needs both quotes and at least two characters; "'It''s'" gives "It's".
            if (argument.Length >= 2 && argument.StartsWith("'") && argument.EndsWith("'"))
                return argument.Substring(1, argument.Length - 2).Replace("''", "'");

            string value;
            // A numeric expression or unassigned variable finds no entry and gives null, which
            // sends Find on to the rules.
            return assignments.TryGetValue(argument, out value) ? value : null;
        }

        /// <summary>
        /// Splits the arguments of a call that starts at the given index, keeping quoted text and
        /// nested brackets whole.
        /// </summary>
        private static List<string> Arguments(string code, int start)
        {
            var arguments = new List<string>();
            var current = new StringBuilder();
            var depth = 0;
            var quoted = false;

            // Each quote toggles the flag, so a doubled '' inside text toggles twice and stays
            // quoted; quote characters and leading spaces are kept in the argument, and Resolve
            // trims later.
            for (var i = start; i < code.Length; i++)
            {
                var c = code[i];

                if (c == '\'') quoted = !quoted;
                else if (!quoted && c == '(') depth++;
                else if (!quoted && c == ')')
                {
                    // The ")" at depth 0 closes the call itself, e.g. CellPutN(v, 'Sales', f(x))
                    // yields "v", " 'Sales'" and " f(x)".
                    if (depth == 0)
                    {
                        arguments.Add(current.ToString());
                        return arguments;
                    }
                    depth--;
                }
                else if (!quoted && depth == 0 && c == ',')
                {
                    arguments.Add(current.ToString());
                    current.Clear();
                    continue;
                }
                else if (!quoted && c == ';') break;

                current.Append(c);
            }

            // Reached at the end of the text or at ";" outside quotes when the call is not closed;
            // the partial last argument is still returned.
            arguments.Add(current.ToString());
            return arguments;
        }

        #endregion
    }
}
