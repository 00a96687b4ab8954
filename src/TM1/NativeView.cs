using FileReader;
using FileReader.TM1;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using RalroRex;
using RalroRex.Common;

namespace TM1
{
    /// <summary>
    /// A view is one persisted object whose cube, axes and titles are reached only through
    /// relationship records, never through stored fields.
    /// </summary>
    [CoreClassObject(PersistObject = true, IsSearchable = true, IsComparable = true)]
    public class NativeView : xObject, IFileParsing, ILogging
    {
        [XmlIgnore]
        protected FileCodes _codefile = null;  // This is the cached file code list used throughout the business objects.

        /// <summary>
        /// Constructor of NativeView objects
        /// </summary>
        public NativeView()
        {
            // Each property default is written through SetData, so every key exists in the data
            // store before any file is parsed.
            SuppressEmptyColumns = false;
            SuppressEmptyRows = false;
            FormatString = string.Empty;
            AutoRecalculation = false;
        }

        /// <summary>
        /// Constructor of NativeView objects
        /// </summary>
        /// <param name="Cube">Cube to which the view is attached</param>
        public NativeView(Cube Cube = null)
        {
            SuppressEmptyColumns = false;
            SuppressEmptyRows = false;
            FormatString = string.Empty;
            AutoRecalculation = false;
            // With no cube given, the view stays unlinked until ProcessFile attaches it to a cube
            // taken from its folder name.
            if (Cube != null)
            {
                // Only the cube records the CubeView link, which is why Parent searches for links
                // whose source is a Cube and whose target is this view.
                Cube.AddRelationship(typeof(CubeView), this);
            }
        }

        #region "Relationship links"

        /// <summary>
        /// The Cube that is the parent object of the view
        /// </summary>
        public Cube Parent
        {
            get
            {
                // Returns null when no CubeView link exists, and every path that builds
                // "Parent.Name" then throws a NullReferenceException.
                return Relationships.Where(d => d.GetType() == typeof(CubeView) && d.Target == this && d.Source.GetType() == typeof(Cube)).Select(d => d.Source).Cast<Cube>().FirstOrDefault();
            }
        }

        /// <summary>
        /// All of the elements in the view hierarchy
        /// <para>This is from is tied to all versions of a view and not just it's earlier relationship from Cube</para>
        /// </summary>
        public List<ViewAxisSelection> ColumnElements
        {
            get
            {
                // This matches the link type, not the source, so every ViewColumnElement link in
                // Relationships that targets a ViewAxisSelection is included.
                return Relationships.Where(d => d.Target.GetType() == typeof(ViewAxisSelection) && d.GetType() == typeof(ViewColumnElement)).Select(d => d.Target).Cast<ViewAxisSelection>().ToList();
            }
        }

        /// <summary>
        /// All of the elements in the view hierarchy
        /// <para>This is from is tied to all versions of a view and not just it's earlier relationship from Cube</para>
        /// </summary>
        public List<ViewAxisSelection> RowElements
        {
            get
            {
                // Rows and columns share the ViewAxisSelection type, and only the link type,
                // ViewRowElement or ViewColumnElement, tells them apart.
                return Relationships.Where(d => d.Target.GetType() == typeof(ViewAxisSelection) && d.GetType() == typeof(ViewRowElement)).Select(d => d.Target).Cast<ViewAxisSelection>().ToList();
            }
        }

        /// <summary>
        /// All of the elements in the view hierarchy
        /// <para>This is from is tied to all versions of a view and not just it's earlier relationship from Cube</para>
        /// </summary>
        public List<ViewTitle> TitleElements
        {
            get
            {
                // A title is told apart by both its target type, ViewTitle, and its link type,
                // ViewTitleElement.
                return Relationships.Where(d => d.Target.GetType() == typeof(ViewTitle) && d.GetType() == typeof(ViewTitleElement)).Select(d => d.Target).Cast<ViewTitle>().ToList();
            }
        }

        #endregion "Relationship links"

        #region "Cube View attributes"

        /// <summary>
        /// The column definitions of the view
        /// </summary>
        [CoreDefault(Order = 1, IsSearchable = true)]
        public new string Name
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

        /// <summary>
        /// The column definitions of the cube view
        /// </summary>
        [TM1File(TM1Code = "385")]
        [CoreDefault(Order = 2, IsSearchable = true, IsComparable = true)]
        public bool SuppressEmptyColumns
        {
            get
            {
                // The stored key differs from the property name, so searches and comparisons that
                // read raw data must use "ViewColumnSuppressZeroes".
                return ValueBoolean("ViewColumnSuppressZeroes");
            }

            set
            {
                SetData("ViewColumnSuppressZeroes", value);
            }
        }

        /// <summary>
        /// The row definitions of the cube view
        /// </summary>
        [TM1File(TM1Code = "384")]
        [CoreDefault(Order = 3, IsSearchable = true, IsComparable = true)]
        public bool SuppressEmptyRows
        {
            get
            {
                // The stored key is "ViewRowSuppressZeroes", which differs from the property name.
                return ValueBoolean("ViewRowSuppressZeroes");
            }

            set
            {
                SetData("ViewRowSuppressZeroes", value);
            }
        }

        /// <summary>
        /// The column definitions of the cube view
        /// </summary>
        [CoreDefault(Order = 4, IsSearchable = true, IsComparable = true)]
        public string FormatString
        {
            get
            {
                return ValueString("FormatString");
            }

            set
            {
                SetData("FormatString", value);
            }
        }

        /// <summary>
        /// The filter string for the view
        /// </summary>
        [CoreDefault(Order = 5, IsSearchable = true, IsComparable = true)]
        public string ViewFilter
        {
            get
            {
                return ValueString("ViewFilter");
            }

            set
            {
                SetData("ViewFilter", value);
            }
        }

        /// <summary>
        /// TM1 File Code: 376
        /// TM1 Function: VueWert
        /// TM1 Desc: Whether the view recalculates automatically when a value is entered
        /// </summary>
        [TM1File(TM1Code = "376")]
        [CoreDefault(Order = 6, IsSearchable = true, IsComparable = true)]
        public bool AutoRecalculation
        {
            get
            {
                // AutoRecalculation is stored under the key "ViewShowAutomatically", so raw data
                // must be read by that key.
                return ValueBoolean("ViewShowAutomatically");
            }

            set
            {
                SetData("ViewShowAutomatically", value);
            }
        }

        /// <summary>
        /// Full name of the view. <b>CubeName@Viewname</b>
        /// </summary>
        [NonSearchable()]
        [CoreDefault(IsComparable = false)]
        public string UniqueName
        {
            get
            {
                // The value is filled in by ProcessFile as "cube@view", with the cube's UniqueName
                // used when the cube already exists; for example "Sales@Default".
                return ValueString("UniqueName");
            }
            set
            {
                SetData("UniqueName", value);
            }
        }

        /// <summary>
        /// TM1 File Code: 391
        /// TM1 Function: VueMdx
        /// TM1 Desc: The MDX expression for this view. This line will not exist if the view is not native
        /// </summary>
        [TM1File(TM1Code = "391")]
        [CoreDefault(Order = 7, IsSearchable = true, IsComparable = true)]
        public string Mdx
        {
            get
            {
                return ValueString("Mdx");
            }

            set
            {
                SetData("Mdx", value);
            }
        }

        #endregion "Cube View attributes"

        #region "Common Methods"

        public override string ToString()
        {
            return Name;
        }

        /// <summary>
        /// Add a Column to the view
        /// If a View is created as a new object it would most likely not have a dimension attached to it.
        /// </summary>
        /// <param name="DimensionName">Dimension Name to attach</param>
        /// <param name="ParentName">Parent name. Generally the parent name is "Columns"</param>
        /// <returns>Axis Selection object</returns>
        public ViewAxisSelection AddColumn(string ParentName, string DimensionName = null)
        {
            // A null, empty or blank dimension name yields an empty axis that has no dimension
            // link and no UniqueName.
            if (!string.IsNullOrWhiteSpace(DimensionName))
            {
                // A dimension missing from the context is created as an invalid placeholder, so
                // that the axis can still link to it and the missing reference can be reported
                // later.
                var dim = Context.GetObject<Dimension>(DimensionName);
                if (dim == null)
                {
                    // Unlike AddRow and AddTitle, this placeholder is built without the context
                    // constructor.
                    dim = new Dimension { Name = DimensionName, isInvalid = true };
                    Context.AddObject(dim);
                }

                // The UniqueName is cube@view@dimension, for example "Sales@Default@Region". It
                // needs Parent, so the view must already be linked to a cube.
                var axissel = new ViewAxisSelection { Name = DimensionName, UniqueName = Parent.Name + "@" + Name + "@" + DimensionName };
                Context.AddObject(axissel);
                // The axis links to its dimension with a plain Relationship, not
                // ViewElementDimension, so the Dimension property of the returned axis stays null.
                axissel.AddRelationship(typeof(Relationship), dim);

                return axissel;
            }
            else
            {
                var axisSelection = new ViewAxisSelection(Context);
                Context.AddObject(axisSelection);
                return axisSelection;
            }
        }

        /// <summary>
        /// Add a Rows to the view
        /// If a View is created as a new object it would most likely not have a dimension attached to it.
        /// </summary>
        /// <param name="DimensionName">Dimension Name to attach</param>
        /// <param name="ParentName">Parent name. Generally the parent name is "Rows"</param>
        /// <returns>Axis Selection object</returns>
        public ViewAxisSelection AddRow(string ParentName, string DimensionName = null)
        {
            if (!string.IsNullOrWhiteSpace(DimensionName))
            {
                // The dimension is looked up by its plain name, so dimensions in the context are
                // keyed by name alone.
                var dim = Context.GetObject<Dimension>(DimensionName);
                if (dim == null)
                {
                    dim = new Dimension(Context) { Name = DimensionName, isInvalid = true };
                    Context.AddObject(dim);
                }

                var axissel = new ViewAxisSelection { Name = DimensionName, UniqueName = Parent.Name + "@" + Name + "@" + DimensionName };
                if (axissel != null)
                {
                    Context.AddObject(axissel);
                    axissel.AddRelationship(typeof(Relationship), dim);
                }
                return axissel;
            }
            else
            {
                var axisSelection = new ViewAxisSelection(Context);
                Context.AddObject(axisSelection);
                return axisSelection;
            }
        }

        /// <summary>
        /// Add a Title to the view
        /// If a View is created as a new object it would most likely not have a dimension attached to it.
        /// </summary>
        /// <param name="DimensionName">Dimension Name to attach</param>
        /// <param name="ParentName">Parent name. Generally the parent name is "Titles"</param>
        /// <returns>Title Element Object</returns>
        public ViewTitle AddTitle(string ParentName, string DimensionName)
        {
            if (!string.IsNullOrWhiteSpace(DimensionName))
            {
                var dim = Context.GetObject<Dimension>(DimensionName);
                if (dim == null)
                {
                    dim = new Dimension(Context) { Name = DimensionName, isInvalid = true };
                    Context.AddObject(dim);
                }

                // The NativeView index is rebuilt before the title is added. The title's
                // UniqueName depends on Parent and Name, so the view must already be registered
                // with its cube.
                Context.Objects.RebuildIndex<NativeView>();

                var title = new ViewTitle { Name = DimensionName, UniqueName = Parent.Name + "@" + Name + "@" + DimensionName };
                if (title != null)
                {
                    Context.AddObject(title);
                    // Titles link to their dimension with ViewTitleElement, while the Dimension
                    // property reads only ViewElementDimension links.
                    title.AddRelationship(typeof(ViewTitleElement), dim);
                }
                return title;
            }
            else
            {
                var title = new ViewTitle(Context);
                Context.AddObject(title);
                return title;
            }
        }

        #endregion "Common Methods"

        #region File Parsing items

        // This handles the _logger for any writeLine statements within TM1 Code...
        [NonSearchable()]

        /// <summary>
        /// The Logger to use when parsing a file
        /// </summary>
        public IQDLogger _logger { get; set; } = null;

        /// <summary>
        /// Method to get or set the File Codes for parsing a file
        /// </summary>
        // We can cache the FileCodes here...
        [XmlIgnore]
        [NonSearchable()]
        public FileCodes fCode
        {
            get
            {
                // The code list is built lazily and captures _logger as it stands at first access,
                // so a logger assigned afterwards is not passed to FileCodes.
                if (_codefile == null)
                    _codefile = new FileCodes("VIEW", _logger);
                return _codefile;
            }
            set
            {
                // Setting null here clears the cache, so the next get builds a fresh "VIEW" code
                // list.
                if (_codefile != null) _codefile = null;

                _codefile = value;
            }
        }

        /// <summary>
        /// Return the File Path as it would look once it has been deployed to a TM1 server
        /// For example, "Cube a}vues/ViewX.vue"
        /// </summary>
        /// <returns></returns>
        public override string GetFilePathForDeployment()
        {
            // The path has the form cube}vues/view.vue, for example "Sales}vues/Default.vue". It
            // throws if the view has no parent cube.
            return Parent.Name + "}vues/" + Name + ".vue";
        }

         #endregion

        #region Custom Data Attributes

        /// <summary>
        /// The TM1 file name that was used to create this object
        /// </summary>
        [NonSearchable()]
        [CoreDefault(IsComparable = false, IsSearchable = false)]
        public string SourceFile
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
        /// The size of the file
        /// </summary>
        [NonSearchable()]
        [CoreDefault(Order = 30, IsSearchable = false, IsComparable = false)]
        public string FileSize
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
        /// The last update date of the source file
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

        #endregion

        #region "IFileParsing Interface Implementations"

        /// <summary>
        /// IFileParsing forces the method ProcessFile to be implemented
        /// This method gets called from the FilePreProcessing object AFTER pre-processing has completed on the whole file.
        /// </summary>
        /// <param name="SourceFile"></param>
        void IFileParsing.ProcessFile(FileReader.IFileDetails SourceFile)
        {
            // The comparison ignores case. A file whose full name is exactly ALL.VUE is skipped
            // with no processing and no log entry.
            if (string.Compare(SourceFile.FullName, "ALL.VUE", true) != 0)
            {
                // Quotes are stripped from the name before it is used in UniqueName and in log
                // messages.
                Name = Name.Replace("\"", "");
                var uniDir = System.IO.Path.GetFullPath(SourceFile.Path).Replace(System.IO.Path.DirectorySeparatorChar, '\\');
                // The cube name comes from the last folder of the path, for example "Sales}vues"
                // gives "Sales". A '/' separator would not split this path.
                var strLevels = uniDir.Split('\\');
                var strDir = strLevels.Last().ToString();
                // The search is case-sensitive and uses the first occurrence of "}vues" in the
                // folder name.
                var mdelim = strDir.IndexOf("}vues");
                if (mdelim != -1)
                {
                    var model = strDir.Substring(0, mdelim);
                    if (_logger != null) _logger.Info("Processing View File " + model + " " + Name);
                    var cube = Context.GetObject<Cube>(model);
                    if (cube == null)
                    {
                        // The UniqueName is set before the placeholder cube exists, so it uses the
                        // folder text, not a cube UniqueName.
                        UniqueName = model + "@" + Name;
                        // The missing cube is created as an invalid placeholder so that the view
                        // keeps a parent and GetFilePathForDeployment still works.
                        cube = new Cube(Context) { Name = model, isInvalid = true };
                        Context.AddObject(cube);
                        if (_logger != null) _logger.Warn(string.Format("Cube views exist for a cube that does not exist ({0} found in folder {1})", model, SourceFile.FullName));
                    }
                    else
                    {
                        UniqueName = cube.UniqueName + "@" + Name;
                    }
                    // Linking happens before parsing so that parsed axes and titles can build
                    // names through Parent.
                    cube.AddRelationship(typeof(CubeView), this);
                    try
                    {
                        // An empty file leaves the view linked with its default properties, and
                        // only a warning is logged.
                        if (SourceFile.Lines != null && SourceFile.Lines.Count() > 0)
                        {
                            var blank = new Interpreter.ResultTree { TargetObject = this };
                            // Parsing starts at line 0 and depth 0 and uses the cached "VIEW" code
                            // list. The results are applied to this view through the ResultTree.
                            var resultTree = Interpreter.ParseFile(fCode, SourceFile.Lines, 0, blank, 0);
                            resultTree.Root.ProcessNode(this);
                        }
                        else
                        {
                            if (_logger != null) _logger.Warn("Unable to read file contents for Cube View " + Name);
                        }
                    }
                    catch (Exception)
                    {
                        if (_logger != null) _logger.Warn("Unable to read file contents for Cube View " + Name);
                    }
                }
                else
                {
                    // The ID prefix keeps the UniqueName distinct, because the view is removed
                    // right after and has no cube to qualify its name.
                    UniqueName = ID.ToString() + "@" + Name;
                    if (_logger != null) _logger.Warn(string.Format("View {0} has been skiped because it is located in a folder that is not a valid }}vue folder.", Name));
                    // The view removes itself from the context. Its cube relationship was never
                    // created on this path.
                    Context.RemoveObject(this);
                }
            }
        }

        #endregion
    }
}
