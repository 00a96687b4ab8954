/*
 * Defines the model objects for analysing TM1 rule code, plus one flat mapping record that
 * round-trips through a one-row DataTable. The other types are xObjects in a shared xContext,
 * linked by typed relationships whose class (CubeProperty, DimensionHierarchy, HierarchySubset,
 * RuleLookup, CubeTM1Feeder and others) is the only thing the read-back properties filter on.
 * QDRule.BuildTM1Rules and TM1Region.BuildTM1Rules split raw source into statements running from
 * "[" to ";". Each statement becomes a TM1Rule, or a TM1RuleFeeder when a non-negative feeder line
 * is passed, and is registered in the context. Each statement is then scanned for DB( calls, and
 * the cubes they name are linked to it. Rule and feeder names come from cached regexes over the
 * statement's left-hand side.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Data;
using System.Dynamic;
using System.Linq;
using RalroRex;
using ralroRex;
using System.Xml.Serialization;
using System.Diagnostics;
using System.Text.RegularExpressions;
using System.Security.Cryptography;

namespace TM1
{
    #region "ralroRex-MappingRules"

    /// <summary>
    /// A plain record rather than an xObject, so it has no context or relationships. It pairs a
    /// variable name and a process-name filter with an object type and name under one connection,
    /// and moves in and out of storage as a single DataTable row.
    /// </summary>
    [CoreClassObject(IsComparable = false)]
    public class GlobalVarMappingRule : IDataTable
    {
        /// <summary>
        /// Guid.Empty means no ID has been assigned yet; ToDataTable replaces it with a fresh Guid
        /// the first time the record is exported.
        /// </summary>
        [Key]
        [Editable(false)]
        public Guid ID { get; set; } = Guid.Empty;
        public Guid ConnectionID { get; set; } = Guid.Empty;
        public string ProcessNameFilter { get; set; }
        public string VariableName { get; set; }
        public string ObjectToMapType { get; set; }
        public string ObjectMapName { get; set; }

        /// <summary>
        /// Neither ToDataTable nor FromDataRow touches these flags, so they are lost in a round
        /// trip through a DataRow.
        /// </summary>
        public bool ToAdd { get; set; } = false;
        public bool ToDelete { get; set; } = false;

        /// <summary>
        /// Builds a six-column schema named after the mapping table. With IncludeData false it
        /// returns that empty schema. Otherwise it adds one row holding this object's values.
        /// Exporting also writes a new ID back into the object when it is empty, so the call is not
        /// read-only.
        /// </summary>
        public DataTable ToDataTable(bool IncludeData = true)
        {
            DataTable dtMasterTable = new DataTable();
            dtMasterTable.TableName = "GlobalVarialbleMappings";
            DataColumn[] dcPrimaryKey = new DataColumn[2];


            DataColumn dcID = new DataColumn();
            // GetUnderlyingType returns null for the non-nullable Guid, so the fallback applies
            // and the column type is plain Guid; the same pattern with string also yields string.
            dcID.DataType = Nullable.GetUnderlyingType(typeof(Guid)) ?? typeof(Guid);
            dcID.ColumnName = "ID";
            dtMasterTable.Columns.Add(dcID);

            DataColumn dcConnectionID = new DataColumn();
            dcConnectionID.DataType = Nullable.GetUnderlyingType(typeof(Guid)) ?? typeof(Guid);
            dcConnectionID.ColumnName = "ConnectionID";
            dtMasterTable.Columns.Add(dcConnectionID);

            DataColumn dcProcessNameFilterID = new DataColumn();
            // The string columns cap values at 80 characters, so assigning a longer property value
            // into the row below makes the DataRow setter throw.
            dcProcessNameFilterID.MaxLength = 80;
            dcProcessNameFilterID.DataType = Nullable.GetUnderlyingType(typeof(string)) ?? typeof(string);
            dcProcessNameFilterID.ColumnName = "ProcessNameFilter";
            dtMasterTable.Columns.Add(dcProcessNameFilterID);

            DataColumn dcTM1Variable = new DataColumn();
            dcTM1Variable.MaxLength = 80;
            dcTM1Variable.DataType = Nullable.GetUnderlyingType(typeof(string)) ?? typeof(string);
            dcTM1Variable.ColumnName = "VariableName";
            dtMasterTable.Columns.Add(dcTM1Variable);

            DataColumn dcObjectToMap = new DataColumn();
            dcObjectToMap.MaxLength = 80;
            dcObjectToMap.DataType = Nullable.GetUnderlyingType(typeof(string)) ?? typeof(string);
            dcObjectToMap.ColumnName = "ObjectToMapType";
            dtMasterTable.Columns.Add(dcObjectToMap);

            DataColumn dcObjectToMapType = new DataColumn();
            dcObjectToMapType.MaxLength = 80;
            dcObjectToMapType.DataType = Nullable.GetUnderlyingType(typeof(string)) ?? typeof(string);
            dcObjectToMapType.ColumnName = "ObjectMapName";
            dtMasterTable.Columns.Add(dcObjectToMapType);

            if (IncludeData)
            {
                DataRow row = dtMasterTable.NewRow();
                // Fixing the ID here means repeated exports of the same object carry the same key
                // instead of a new Guid each time.
                if (this.ID == Guid.Empty)
                    this.ID = Guid.NewGuid();

                row["ID"] = this.ID;
                row["ConnectionID"] = this.ConnectionID;
                row["ProcessNameFilter"] = this.ProcessNameFilter;
                row["VariableName"] = this.VariableName;
                row["ObjectToMapType"] = this.ObjectToMapType;
                row["ObjectMapName"] = this.ObjectMapName;

                dtMasterTable.Rows.Add(row);
            }
            return dtMasterTable;
        }

        /// <summary>
        /// Rebuilds this object from a row and returns the same instance. ID and ConnectionID are
        /// required: Guid.Parse throws on text that is not a Guid, including the empty string a
        /// DBNull cell gives. The four string columns are optional; a missing column yields
        /// string.Empty, and a DBNull cell also becomes empty through ToString. ToAdd and ToDelete
        /// keep their current values.
        /// </summary>
        public object FromDataRow(DataRow row)
        {
            this.ID = Guid.Parse(row["ID"].ToString());
            this.ConnectionID = Guid.Parse(row["ConnectionID"].ToString());
            this.ProcessNameFilter = row.Table.Columns.Contains("ProcessNameFilter") ? row["ProcessNameFilter"].ToString() : string.Empty;
            this.VariableName = row.Table.Columns.Contains("VariableName") ? row["VariableName"].ToString() : string.Empty;
            this.ObjectToMapType = row.Table.Columns.Contains("ObjectToMapType") ? row["ObjectToMapType"].ToString() : string.Empty;
            this.ObjectMapName = row.Table.Columns.Contains("ObjectMapName") ? row["ObjectMapName"].ToString() : string.Empty;
            return this;
        }
    }



    /// <summary>
    /// A hierarchy node in the context graph. It is attached to one dimension through a
    /// DimensionHierarchy relationship and to its subsets through HierarchySubset relationships.
    /// Its scalar attributes live in the xObject data bag under string keys.
    /// </summary>
    [CoreClassObject(PersistObject = true, IsComparable = true, IsSearchable = true)]
    public class Hierarchy : xObject
    {
        public Hierarchy() { }
        public Hierarchy(xContext Model) : base(Model) { }

        /// <summary>
        /// Registers a DimensionHierarchy relationship with the dimension as source and this
        /// hierarchy as target. A null dimension leaves the hierarchy unattached.
        /// </summary>
        public Hierarchy(Dimension dimension)
        {
            if (dimension != null)
                dimension.AddRelationship(typeof(DimensionHierarchy), this);
        }

        public Dimension Parent
        {
            get
            {
                // Asks the context for DimensionHierarchy relationships between a Dimension and a
                // Hierarchy for this ID, and returns the source side of the first one, or null
                // when there is none.
                return this.Context.Relationships.GetByTypes(typeof(DimensionHierarchy), typeof(Dimension), typeof(Hierarchy), this.ID).Select(x => x.Source).Cast<Dimension>().FirstOrDefault();
            }
        }

        public List<Subset> Subsets
        {
            get
            {
                // The source type passed here is the runtime type of this object, not
                // typeof(Hierarchy), and the Subset target of each match is returned as a new
                // list.
                return this.Context.Relationships.GetByTypes(typeof(HierarchySubset), this.GetType(), typeof(Subset), this.ID).Select(x=>x.Target).Cast<Subset>().ToList();
            }
        }

        /// <summary>
        /// Cardinality, Structure and Visible are stored under their own names as keys through
        /// SetData and read back with the typed Value accessors.
        /// </summary>
        public int Cardinality
        {
            get { return this.ValueInt("Cardinality"); }
            set { this.SetData("Cardinality", value); }
        }

        public int Structure
        {
            get { return this.ValueInt("Structure"); }
            set { this.SetData("Structure", value); }
        }


        public bool Visible
        {
            get { return this.ValueBoolean("Visible"); }
            set { this.SetData("Visible", value); }
        }

        public override IList<xRelationship> GetRelationshipsWithCustomSerialisationRules()
        {
            throw new NotImplementedException();
        }

    }

    /// <summary>
    /// A cube property value. Its owning cube is found only through a CubeProperty relationship
    /// held in this object's own Relationships list.
    /// </summary>
    [CoreClassObject(PersistObject = true, IsComparable = true, IsSearchable = true)]
     public class Property : xObject
     {
        [CoreDefault(Order = 1,IsSearchable =true,IsComparable =true)]
        public string PropertyValue
        {
            get { return this.ValueString("PropertyValue"); }
            set { this.SetData("PropertyValue", value); }
        }
        [NonSearchable("")]
        public Cube Parent
        {
            get
            {
                // The match needs the relationship type to be exactly CubeProperty, this object to
                // be the target, and the source type to be exactly Cube. GetType equality means a
                // subclass of Cube on the source side is not matched.
                return this.Relationships
                    .Where(d => d.GetType() == typeof(CubeProperty)
                    && d.Target == (xObject)this &&
                    d.Source.GetType() == typeof(Cube))
                    .Select(d => d.Source).Cast<Cube>().FirstOrDefault();
            }
        }
        /// <summary>
        /// Overrides the base UniqueName so that it is excluded from search and from comparison
        /// between objects.
        /// </summary>
        [NonSearchable("")]
        [CoreDefault(IsComparable=false)]
        public override string UniqueName
        {
            get { return this.ValueString("UniqueName"); }
            set { this.SetData("UniqueName", value); }
        }
        public Property()
        {

        }

        public override IList<xRelationship> GetRelationshipsWithCustomSerialisationRules()
        {
            throw new NotImplementedException();
        }
    }



    /// <summary>
    /// Relationship type linking a Cube (source) to a Property (target). Both constructors set the
    /// display name to "Property"; only the second binds a context.
    /// </summary>
    [CoreClassObject(PersistObject = true, IsComparable = true, IsSearchable = true)]
    public class CubeProperty : xRelationship
    {
        public CubeProperty()
        {
            base.Name = "Property";
        }

        public CubeProperty(xContext model)
        {
            this.Context = model;
            base.Name = "Property";
        }
    }

    /// <summary>
    /// Relationship marker for Dimension to Hierarchy links, matched by type in Hierarchy.Parent.
    /// </summary>
    [CoreClassObject(PersistObject = true, IsComparable = true)]
    public class DimensionHierarchy : xRelationship
    {
        public DimensionHierarchy() { }
        public DimensionHierarchy(xContext Model)
        {
            this.Context = Model;
        }
    }

    /// <summary>
    /// Relationship marker for Hierarchy to Subset links, matched by type in Hierarchy.Subsets.
    /// </summary>
    [CoreClassObject(PersistObject = true, IsComparable = true)]
    public class HierarchySubset : xRelationship
    {
        public HierarchySubset() { }
        public HierarchySubset(xContext Model)
        {
            this.Context = Model;
        }
    }


    /// <summary>
    /// A named block of rule source code with author, date and description. BuildTM1Rules splits it
    /// into individual TM1Rule or TM1RuleFeeder objects and wires them to the cubes they reference.
    /// </summary>
    [Serializable]
    [CoreClassObject(IsComparable =false, IsSearchable =true)]
    public class QDRule : xObject
    {
        

        public QDRule() { }

        public QDRule(xContext Model) : base(Model) { }

        /// <summary>
        /// UniqueName joins the object's ID and the name with a hyphen, so two blocks with the same
        /// name still get different unique names as long as their IDs differ.
        /// </summary>
        public QDRule(string Name = "", string Description = "", string ModificationDate = "", string Author = "", string SourceCode = "")
        {
            this.Name = Name;
            this.UniqueName = this.ID.ToString() + "-" + Name;
            this.Description = Description;
            this.ModificationDate = ModificationDate;
            this.Author = Author;
            this.SourceCode = SourceCode;
        }

        public Cube Parent
        {
            get
            {
                // The owning cube is the source of a CubeQDRule relationship whose target is this
                // block, and the search covers this object's own relationship list only.
                return this.Relationships
                    .Where(d => d.Source.GetType() == typeof(Cube) 
                    && d.GetType() == typeof(CubeQDRule) && d.Target==(xObject)this)
                    .Select(d => d.Source).Cast<Cube>().FirstOrDefault();
            }
        }
        [NonSearchable("")]
        public List<TM1Rule> TM1Rules
        {
            get
            {
                // Returns the TM1Rule targets of RuleLookup relationships from this block, which
                // are the links that addTM1RuleRuleLookup creates during BuildTM1Rules.
                return this.Context.Relationships.GetByTypes(typeof(RuleLookup),typeof(QDRule),typeof(TM1Rule),this.ID)
                    .Select(x => x.Target).Cast<TM1Rule>().ToList();
            }
        }
        [CoreDefault]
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

        [NonSearchable("")]
        [CoreDefault]
        public string UniqueName 
        {
            get { return this.ValueString("UniqueName"); }
            set { this.SetData("UniqueName", value); }
        }

        [CoreDefault]
        public string Description
        {
            get { return this.ValueString("Description"); }
            set { this.SetData("Description", value); }
        }

        /// <summary>
        /// The value is kept under the data key "RuleDate", not "ModificationDate", so code that
        /// reads the data bag directly must use that key.
        /// </summary>
        [CoreDefault]
        public string ModificationDate
        {
            get { return this.ValueString("RuleDate"); }
            set { this.SetData("RuleDate", value); }
        }

        [CoreDefault]
        public string Author
        {
            get { return this.ValueString("Author"); }
            set { this.SetData("Author", value); }
        }

        [CoreDefault]
        public string SourceCode
        {
            get { return this.ValueString("SourceCode"); }
            set { this.SetData("SourceCode", value); }
        }

        public int DisplayOrder
        {
            get { return this.ValueInt("DisplayOrder"); }
            set { this.SetData("DisplayOrder", value); }
        }

        /// <summary>
        /// Parses SourceCode into statements and creates one object per statement. It makes TM1Rule
        /// objects when FeederLine is negative and TM1RuleFeeder objects otherwise; only the sign
        /// of FeederLine is used. Every created object is added to the context and linked to this
        /// block. When ParentCube is given, each object is also linked to ParentCube along with the
        /// cubes its DB( calls name.
        /// </summary>
        public void BuildTM1Rules(Cube ParentCube = null, int FeederLine = -1)
        {
            try
            {
                // Lines whose trimmed text starts with "#" are dropped before the statements are
                // split, so commented-out code never produces rules.
                var lines = SourceCode.Split(new[] { Environment.NewLine }, StringSplitOptions.None)
                    .Where(x => !x.Trim().StartsWith("#"));
                string sourceCode = string.Join(Environment.NewLine, lines);

                // All line breaks are removed before the "[" to ";" extraction, so a statement
                // spread over several lines becomes one string with its lines joined directly.
                // Each extracted substring is treated as one rule.
                List<string> rules = sourceCode.Replace(Environment.NewLine, "").GetSubStrings("[", ";").ToList();
                foreach (string rule in rules)
                {
                    TM1Rule _rule = null;
                    TM1RuleFeeder _ruleFeeder = null;

                    if (FeederLine < 0)
                    {
                        _rule = new TM1Rule(rule);
                        this.Context.AddObject(_rule);
                    }
                    else
                    {
                        _ruleFeeder = new TM1RuleFeeder(rule);
                        this.Context.AddObject(_ruleFeeder);
                    }

                    int startFinder = 0;
                    // The search is case-insensitive. startFinder is advanced past the match
                    // before slicing, so the next search starts after this DB( and every call in
                    // the statement is visited once.
                    while ((startFinder = rule.IndexOf("DB(", startFinder, StringComparison.InvariantCultureIgnoreCase)) != -1)
                    {
                        startFinder++;
                        // For the rule ['x']=N:DB('Sales',!a,'b'); the slice is
                        // B('Sales',!a,'b');. Splitting it on parentheses gives B, then
                        // 'Sales',!a,'b', then ;. Element 1 split on commas gives 'Sales', which
                        // becomes Sales once trimmed and stripped of quotes.
                        string semiCleanedSourceCode = rule.Substring(startFinder);
                        var _TM1Rulesplitted = semiCleanedSourceCode.Split(new char[] { '(', ')' });
                        var sourceCubeString = _TM1Rulesplitted[1].Split(new char[] { ',' });
                        string cubeName = sourceCubeString[0];

                        Cube _cube = this.Context.GetObject<Cube>(cubeName.Trim().Replace("'", string.Empty));
                        // For a name that resolves, the rule is linked to the existing cube. When
                        // ParentCube is set, a rule adds the cube to ParentCube as both source and
                        // target, while a feeder adds it only as a target feeder cube.
                        if (_cube != null)
                        {
                            if (FeederLine < 0)
                                _cube.addRuleLookupTM1Rule(_rule);
                            else
                                _ruleFeeder.addRuleLookUp(_cube);
                            if (ParentCube != null)
                            {
                                if (FeederLine < 0)
                                {
                                    ParentCube.addSourceCube(_cube);
                                    ParentCube.addTargetCube(_cube);
                                }
                                else
                                {
                                    ParentCube.addTargetFeederCube(_cube);
                                }

                            }
                        }
                        else
                        {
                            // A name with no cube in the context still gets recorded: a
                            // placeholder Cube with that name and isInvalid set is added to the
                            // context and linked exactly as a found cube would be.
                            Cube _invalidCube = new Cube() { Name = cubeName.Trim().Replace("'", string.Empty), isInvalid=true };
                            this.Context.AddObject(_invalidCube);
                            if (FeederLine < 0)
                                _invalidCube.addRuleLookupTM1Rule(_rule);
                            else
                                _ruleFeeder.addRuleLookUp(_invalidCube);
                            if (ParentCube != null)
                            {
                                if (FeederLine < 0)
                                {
                                    ParentCube.addSourceCube(_invalidCube);
                                    ParentCube.addTargetCube(_invalidCube);
                                }
                                else
                                {
                                    ParentCube.addTargetFeederCube(_invalidCube);
                                }

                            }
                        }
                    }


                    // Only after every DB( reference is linked is the new object tied to this
                    // block and, if present, to ParentCube. Rules use RuleLookup and
                    // addCubeTM1Rule; feeders use CubeTM1Feeder and addCubeTM1Feeder.
                    if (FeederLine < 0)
                    {
                        if (_rule != null)
                            addTM1RuleRuleLookup(_rule);
                        if (ParentCube != null)
                            ParentCube.addCubeTM1Rule(_rule);
                    }
                    else
                    {
                        if (_ruleFeeder != null)
                           addTM1RuleFeeder(_ruleFeeder);
                        if (ParentCube != null)
                            ParentCube.addCubeTM1Feeder(_ruleFeeder);
                    }

                }
            }
            catch (Exception) { throw; }
        }

        /// <summary>
        /// Links a feeder to this block with CubeTM1Feeder, the same relationship type TM1Region
        /// uses for its feeders.
        /// </summary>
        public void addTM1RuleFeeder(TM1RuleFeeder TM1Rulefeeder)
        {
            this.AddRelationship(typeof(CubeTM1Feeder), TM1Rulefeeder);
        }


        /// <summary>
        /// Links a rule to this block with RuleLookup, which is what the TM1Rules property reads
        /// back.
        /// </summary>
        public void addTM1RuleRuleLookup(TM1Rule TM1rule)
        {
            this.AddRelationship(typeof(RuleLookup), TM1rule);
        }

        public override string ToString()
        {
            return this.Name;
        }

        public override IList<xRelationship> GetRelationshipsWithCustomSerialisationRules()
        {
            throw new NotImplementedException();
        }
    }

    /// <summary>
    /// A region of rule source, not searchable or comparable. Unlike QDRule it splits its source
    /// line by line, and it ignores DB( references to cubes that are not in the context.
    /// </summary>
    [CoreClassObject(PersistObject = true, IsComparable = false, IsSearchable = false)]
    public class TM1Region : xObject
    {
        public TM1Region()
        {
        }
        public TM1Region(string Name = "")
        {
            this.Name = Name;
            this.UniqueName = this.ID.ToString() + "-" + Name;
        }

        public List<TM1Rule> TM1Rules
        {
            get
            {
                // Any RuleLookup in this region's relationship list with a TM1Rule target counts;
                // the source side is not checked.
                return this.Relationships
                    .Where(d => d.Target.GetType() == typeof(TM1Rule)
                    && d.GetType() == typeof(RuleLookup))
                    .Select(d => d.Target).Cast<TM1Rule>().ToList();
            }
        }

        public List<TM1RuleFeeder> TM1RuleFeeders
        {
            get
            {
                return this.Relationships.Where(d => d.Target.GetType() == typeof(TM1RuleFeeder)
                    && d.GetType() == typeof(CubeTM1Feeder))
                    .Select(d => d.Target).Cast<TM1RuleFeeder>().ToList();
            }
        }

        [CoreDefault(Order = 2)]
        public string Autogenerated
        {
            get { return this.ValueString("Autogenerated"); }
            set { this.SetData("Autogenerated", value); }
        }

        [CoreDefault(Order = 3)]
        public string SourceCode
        {
            get { return this.ValueString("SourceCode"); }
            set { this.SetData("SourceCode", value); }
        }

        public string SourceCube
        {
            get { return this.ValueString("SourceCube"); }
            set { this.SetData("SourceCube", value); }
        }

        public string TargetCube
        {
            get { return this.ValueString("TargetCube"); }
            set { this.SetData("TargetCube", value); }
        }

        [NonSearchable("")]
        public string UniqueName
        {
            get { return this.ValueString("UniqueName"); }
            set { this.SetData("UniqueName", value); }
        }

        /// <summary>
        /// A null rule is ignored; otherwise the region becomes the source of a RuleLookup to it.
        /// AddRuleFeeder follows the same pattern with CubeTM1Feeder.
        /// </summary>
        public void AddRule(TM1Rule Rule)
        {
            if (Rule != null)
            {
                this.AddRelationship(typeof(RuleLookup), Rule);
            }
        }

        public void AddRuleFeeder(TM1RuleFeeder RuleFeeder)
        {
            if(RuleFeeder != null)
            {
                this.AddRelationship(typeof(CubeTM1Feeder), RuleFeeder);
            }
        }

        /// <summary>
        /// Builds statements from SourceCode line by line. A non-blank line starting with "[" in
        /// its first column starts recording. While recording, every non-blank line is trimmed and
        /// appended with no separator. A line whose last character is ";" ends the statement. For
        /// example, ['A'] = N: followed by "  DB('Sales', !x);" becomes ['A'] = N:DB('Sales', !x);.
        /// Blank lines are skipped but do not end a statement.
        /// </summary>
        public void BuildTM1Rules(int FeederFoundLine = -1)
        {
            try
            {
                bool _recordingRule = false;
                string _ruleTm1 = string.Empty;
                string[] lines = this.SourceCode.Split(new[] { Environment.NewLine }, StringSplitOptions.None);
                TM1RuleFeeder _ruleFeederOBJ = null;
                TM1Rule _ruleOBJ = null;
                int _lineIndex = 0;

                foreach (var _ruleTm1Str in lines)
                {
                    if (!String.IsNullOrWhiteSpace(_ruleTm1Str))
                    {

                        if (_ruleTm1Str.StartsWith("[") | _recordingRule)
                        {
                            _recordingRule = true;
                            _ruleTm1 += _ruleTm1Str.Trim();
                        }

                        if (_ruleTm1Str.EndsWith(";") && _recordingRule)
                        {
                            _recordingRule = false;

                            //Identify the Target Cube
                            var targetCubeAndConditions = _ruleTm1.Split(new char[] { ':' });


                            // A non-negative FeederFoundLine makes every statement a feeder linked
                            // by CubeTM1Feeder; otherwise each becomes a rule linked by
                            // RuleLookup.
                            if(FeederFoundLine > -1)
                            {
                                _ruleFeederOBJ = new TM1RuleFeeder(_ruleTm1);
                                Context.AddObject(_ruleFeederOBJ);
                                AddRelationship(typeof(CubeTM1Feeder),_ruleFeederOBJ);
                            }
                            else
                            {
                                _ruleOBJ = new TM1Rule(_ruleTm1);
                                Context.AddObject(_ruleOBJ);
                                AddRelationship(typeof(RuleLookup),_ruleOBJ);
                            }
                            
                            int StartFinder = 0;
                            // Here StartFinder points at the D of DB(, so splitting the slice on
                            // parentheses gives DB first and the call's arguments at index 1. The
                            // first comma-separated argument, stripped of quotes and spaces, is
                            // the cube name. StartFinder moves forward by one after each match.
                            while ((StartFinder = _ruleTm1.ToUpper().IndexOf("DB(", StartFinder)) != -1)
                            {
                                // Find sourceCubes
                                var semiCleanedSourceCode = _ruleTm1.Substring(StartFinder);
                                var _TM1Rulesplitted = semiCleanedSourceCode.Split(new char[] { '(', ')' });
                                var sourceCubeString = _TM1Rulesplitted[1].Split(new char[] { ',' });
                                string cubeName = sourceCubeString[0];

                                Cube cube = Context.GetObject<Cube>(cubeName.Trim().Replace("'", string.Empty));
                                // Unresolved cube names are skipped here, with no placeholder. A
                                // feeder becomes the source of a RuleLookup to the cube. For a
                                // rule the cube is the source, and RelationshipExists stops a rule
                                // that cites the same cube twice from getting a second link.
                                if(cube != null)
                                {
                                    if (FeederFoundLine > -1)
                                    {
                                        if (_ruleFeederOBJ != null && cube != null)
                                        {
                                            _ruleFeederOBJ.AddRelationship(typeof(RuleLookup), cube);
                                        }
                                    }
                                    else
                                    {
                                        if(!cube.RelationshipExists(typeof(RuleLookup),_ruleOBJ))
                                            cube.AddRelationship(typeof(RuleLookup),_ruleOBJ);
                                    }

                                }
                                StartFinder++;
                            }

                            // Clearing the per-statement state ensures the next statement's DB(
                            // links attach only to its own object.
                            _ruleFeederOBJ = null;
                            _ruleOBJ = null;
                            _ruleTm1 = string.Empty;
                        }
                    }
                    _lineIndex++;
                }
            }
            catch (Exception) { throw; }
        }

        public override IList<xRelationship> GetRelationshipsWithCustomSerialisationRules()
        {
            throw new NotImplementedException();
        }

        public override string ToString()
        {
            return base.Name;
        }
    }

    [Serializable]
    [CoreClassObject(PersistObject = true, IsComparable = false)]
    public class TM1Rule : xObject
    {
        private Stopwatch Timer = new Stopwatch();

        public TM1Rule() { }

        public TM1Rule(xContext Model) : base(Model) { }

        

        /// <summary>
        /// UniqueName is the ID, a hyphen and the full statement text. Name is the left-hand side
        /// that SetTM1RuleName extracts.
        /// </summary>
        public TM1Rule(string SourceCode)
        {
            Timer.Start();

            this.SourceCode = SourceCode;
            this.UniqueName = this.ID.ToString() + "-" + SourceCode;
            this.Name = SetTM1RuleName(SourceCode);
        }

        /// <summary>
        /// Both regexes are built once, compiled and fetched by key from the shared cache. The
        /// area-plus-qualifier form is tried first. For ['A'] = N: DB(...) it matches ['A'] = N:,
        /// and the text before the last colon, trimmed, is ['A'] = N. Otherwise the plain form on
        /// ['A'] = 5; matches ['A'] =, and removing "=" and trailing spaces gives ['A']. Text
        /// matching neither form is returned whole as the name.
        /// </summary>
        public static string SetTM1RuleName(string SourceCode)
        {
            Regex tm1RuleNameRegex = RalroRex.Cache.CacheExtensions.GetFromCache("TM1RuleEqualSplitRule",
                () => new System.Text.RegularExpressions.Regex(@"^\[(.*?)\]\s*=", RegexOptions.IgnoreCase | RegexOptions.Compiled | RegexOptions.CultureInvariant));

            Regex tm1RuleNameSemiColumnRegex = RalroRex.Cache.CacheExtensions.GetFromCache("TM1RuleSemiColonSplitRule",
                () => new System.Text.RegularExpressions.Regex(@"^\[(.*?)\]\s*=\s*\w\s*:", RegexOptions.IgnoreCase | RegexOptions.Compiled | RegexOptions.CultureInvariant));
            //cache those regexes

            string tm1Rule = SourceCode; 
            Match matchEqual = tm1RuleNameRegex.Match(tm1Rule);
            Match matchSemiColon = tm1RuleNameSemiColumnRegex.Match(tm1Rule);



            if (matchSemiColon.Success)
            {
                int lastPos = matchSemiColon.Value.LastIndexOf(':');
                return matchSemiColon.Value.Substring(0, lastPos).TrimEnd();
            }
            else if (matchEqual.Success)
            {
                return matchEqual.Value.Replace("=", "").TrimEnd();
            }
            else
            {
                return SourceCode;
            }
        }

        public Cube Parent
        {
            get
            {
                return this.Relationships
                    .Where(d => d.Source.GetType() == typeof(Cube) 
                    && d.GetType() == typeof(CubeTM1Rule) && d.Target == (xObject)this)
                    .Select(d => d.Source).Cast<Cube>().FirstOrDefault();
            }
        }
        /// <summary>
        /// Reads RuleLookup relationships with a Cube source and this rule as target, which is the
        /// direction TM1Region.BuildTM1Rules creates. The property is excluded from XML
        /// serialization.
        /// </summary>
        [XmlIgnore]
        public List<Cube> SourceCubes
        {
            get
            {
                return this.Relationships
                    .Where(d => d.Source.GetType() == typeof(Cube) 
                    && d.GetType() == typeof(RuleLookup) && d.Target==(xObject)this) 
                    .Select(d => d.Source).Cast<Cube>().ToList();
            }
        }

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

        [NonSearchable("")]
        public string UniqueName
        {
            get { return this.ValueString("UniqueName"); }
            set { this.SetData("UniqueName", value); }
        }

        public string SourceCode { get { return this.ValueString("SourceCode"); } set { this.SetData("SourceCode", value); } }

        public override string ToString()
        {
            return this.SourceCode;
        }

        public override IList<xRelationship> GetRelationshipsWithCustomSerialisationRules()
        {
            throw new NotImplementedException();
        }
    }

    [Serializable]
    [CoreClassObject(PersistObject =true, IsComparable =false)]
    public class TM1RuleFeeder : xObject
    {
        public TM1RuleFeeder() { }
        public TM1RuleFeeder(xContext Model) : base(Model) { }

        /// <summary>
        /// Name and UniqueName are derived in the same way as for TM1Rule, using the feeder arrow
        /// pattern instead.
        /// </summary>
        public TM1RuleFeeder(string SourceCode)
        {
            this.SourceCode = SourceCode;
            this.Name = SetTM1RuleFeederName(SourceCode);
            this.UniqueName = this.ID.ToString() + "-" + SourceCode;
        }

        /// <summary>
        /// For ['A'] =&gt; ['B']; the cached regex matches ['A'] =&gt;, and removing "=&gt;" and
        /// trailing spaces gives ['A']. Text that does not match is returned whole.
        /// </summary>
        public static string SetTM1RuleFeederName(string SourceCode)
        {
            Regex tm1RuleFeederNameRegex = RalroRex.Cache.CacheExtensions.GetFromCache("TM1RuleFeederEqualSplitRule",
                () => new System.Text.RegularExpressions.Regex(@"^\[(.*?)\]\s*=>", RegexOptions.IgnoreCase | RegexOptions.Compiled | RegexOptions.CultureInvariant));
            string tm1RuleFeeder = SourceCode;
            Match matchEqual = tm1RuleFeederNameRegex.Match(tm1RuleFeeder);
            if (matchEqual.Success)
            {
                return matchEqual.Value.Replace("=>", "").TrimEnd();
            }
            else
            {
                return SourceCode;
            }
        }

        /// <summary>
        /// The feeder is the source and the cube the target, the opposite direction to
        /// TM1Rule.SourceCubes; TargetCubes reads this shape back.
        /// </summary>
        public void addRuleLookUp(Cube TargetCube)
        {
            this.AddRelationship(typeof(RuleLookup), TargetCube);
        }

        public Cube Parent
        {
            get
            {
                return this.Relationships
                    .Where(d => d.Source.GetType() == typeof(Cube)
                    && d.GetType() == typeof(CubeTM1Feeder) && d.Target == (xObject)this)
                    .Select(d => d.Source).Cast<Cube>().FirstOrDefault();
            }
        }

        [XmlIgnore]
        public List<Cube> TargetCubes
        {
            get
            {
                // Any RuleLookup in this feeder's list with a Cube target counts, whoever the
                // source is.
                return this.Relationships
                    .Where(d => d.Target.GetType() == typeof(Cube)
                    && d.GetType() == typeof(RuleLookup))
                    .Select(d => d.Target).Cast<Cube>().ToList();
            }
        }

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

        [NonSearchable("")]
        public string UniqueName
        {
            get { return this.ValueString("UniqueName"); }
            set { this.SetData("UniqueName", value); }
        }

        [CoreDefault(Order = 2)]
        public string SourceCode { get { return this.ValueString("SourceCode"); } set { this.SetData("SourceCode", value); } }

        public override string ToString()
        {
            return this.SourceCode;
        }

        public override IList<xRelationship> GetRelationshipsWithCustomSerialisationRules()
        {
            throw new NotImplementedException();
        }
    }

    #endregion



}
