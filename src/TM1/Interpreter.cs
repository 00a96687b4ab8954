/*
 * Builds a Model from a set of model files in two passes, and parses comma-separated code,value
 * lines against a FileCodes template tree. Build first creates and registers one object per file
 * with a recognised extension. It then hands each parsable file, in a fixed extension order, to
 * its object's ProcessFile. ParseFile walks one file's lines, matches each code through
 * FileCodes.Find and copies hits into a ResultTree, using each template's deepness to move a
 * cursor up and down the branch; the tree's root carries ProcessRoot as its strategy.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using FileReader;
using RalroRex;
using RalroRex.Common;

namespace TM1
{
    public class Interpreter : IInterpreter, IDisposable
    {
        /// <summary>
        /// Handed to every created object that implements ILogging; may be null.
        /// </summary>
        private IQDLogger _logger;

        /// <summary>
        /// Holds the parsed tree plus a cursor: new entries attach under CurrentNode, CurrentBranch
        /// keeps the ancestors to climb back to, and Depth counts how far the cursor sits below
        /// Root.
        /// </summary>
        public class ResultTree
        {
            public ResultTree()
            {
                // Root's strategy is ProcessRoot, which walks the tree and has each node below the
                // root process itself.
                Root = new CodeNode("Root", string.Empty, string.Empty, typeof (string), string.Empty, new ProcessRoot(),
                    null, 0, 0);
                CurrentNode = Root;
                CurrentParent = null;
                CurrentBranch = new ConcurrentStack<CodeNode>();
                // Root is pushed here and again by the first AddChildNode, so climbing back to
                // Depth 0 leaves Root as CurrentNode and CurrentParent.
                CurrentBranch.Push(Root);
                Depth = 0;
                TargetObject = null;
            }

            private ConcurrentStack<CodeNode> CurrentBranch { get; set; }

            public CodeNode Root { get; set; }
            public CodeNode CurrentNode { get; set; }
            public CodeNode CurrentParent { get; set; }
            public int Depth { get; set; }
            public xObject TargetObject { get; set; }

            /// <summary>
            /// Appends Node under CurrentNode and descends into it: the old CurrentNode is pushed,
            /// becomes CurrentParent, and Depth rises by one. An entry already present by Contains
            /// is removed first, so it ends up last instead of twice.
            /// </summary>
            public CodeNode AddChildNode(CodeNode Node)
            {
                // Remove from list if already exists
                if (CurrentNode.ChildNodes.Contains(Node)) CurrentNode.ChildNodes.Remove(Node);

                if (Node != null) CurrentNode.ChildNodes.Add(Node);

                CurrentBranch.Push(CurrentNode);
                CurrentParent = CurrentNode;

                CurrentNode = Node;
                Depth += 1;

                return Node;
            }

            /// <summary>
            /// Appends under CurrentNode without moving the cursor; Depth and CurrentBranch stay as
            /// they are.
            /// </summary>
            public CodeNode AddLeafNode(CodeNode Node)
            {
                // Remove from list if already exists
                if (CurrentNode.ChildNodes.Contains(Node)) CurrentNode.ChildNodes.Remove(Node);

                if (Node != null) CurrentNode.ChildNodes.Add(Node);

                return Node;
            }

            /// <summary>
            /// Climbs DepthLevel steps; each pops the branch top into CurrentNode and peeks the
            /// next entry as CurrentParent. Steps taken once the branch is empty change nothing.
            /// </summary>
            public CodeNode DecreaseDepth(int DepthLevel = 1)
            {
                for (var i = 1; i <= DepthLevel; i++)
                {
                    if (CurrentBranch.Count > 0)
                    {
                        CodeNode TempNode = null;

                        CurrentBranch.TryPop(out TempNode);
                        CurrentNode = TempNode;

                        CodeNode ParentNode = null;
                        CurrentBranch.TryPeek(out ParentNode);

                        CurrentParent = ParentNode;

                        Depth -= 1;
                    }
                }

                return CurrentNode;
            }

            public override string ToString()
            {
                return CurrentNode.Code + " ChildrenCode: " + CurrentNode.ChildrenCode + " Depth: " + Depth;
            }
        }


        /// <summary>
        /// Maps an upper-case extension, dot included, to the class name created in Build's first
        /// pass.
        /// </summary>
        protected Dictionary<string, string> FileClassMap;
        /// <summary>
        /// Parse order for Build's second pass; it must contain every key of FileParsingClassMap,
        /// because the sort indexes it directly.
        /// </summary>
        protected Dictionary<string, int> FileSortingMap;
        /// <summary>
        /// Extensions parsed in the second pass; .CUB and .DIM are absent, so cube and dimension
        /// objects are created and registered but not parsed here.
        /// </summary>
        protected Dictionary<string, string> FileParsingClassMap;

        /// <summary>
        /// Handed by reference to each Model that Build returns.
        /// </summary>
        protected IList<GlobalVarMappingRule> UserDefinedVariablesRules = new List<GlobalVarMappingRule>();

        public Interpreter(IQDLogger pLogger = null)
        {
            _logger = pLogger;

            FileClassMap = new Dictionary<string, string>()
            {
                {".CUB", "TM1.Cube"},
                {".DIM", "TM1.Dimension"},
                {".SUB", "TM1.Subset"},
                {".VUE", "TM1.NativeView"},
                {".XBV", "TM1.NativeView"},
                {".PRO", "TM1.Process"},
                {".CHO", "TM1.Chore"},
                {".RUX", "TM1.Rule"},
                {".APP", "TM1.Application"},
                {".QSON", "TM1.Definition"},
                {".CFG", "TM1.Configuration"},
                {".LOG", "TM1.ServerLog"}
            };

            FileSortingMap = new Dictionary<string, int>()
            {
                {".CUB", 1},
                {".DIM", 2},
                {".SUB", 3},
                {".VUE", 4},
                {".XBV", 5},
                {".RUX", 6},
                {".PRO", 7},
                {".CHO", 8},
                {".APP", 9},
                {".QSON", 10},
                {".CFG", 11},
                {".LOG", 12}
            };

            FileParsingClassMap = new Dictionary<string, string>()
            {
                {".SUB", "TM1.Subset"},
                {".VUE", "TM1.NativeView"},
                {".XBV", "TM1.NativeView"},
                {".PRO", "TM1.Process"},
                {".RUX", "TM1.Rule"},
                {".CHO", "TM1.Chore"},
                {".APP", "TM1.Application"},
                {".QSON", "TM1.Definition"},
                {".CFG", "TM1.Configuration"},
                {".LOG", "TM1.ServerLog"}
            };
        }


        /// <summary>
        /// Files whose extension is in neither map are ignored. A null or empty id lets the Model
        /// use its parameterless constructor.
        /// </summary>
        public Model Build(IList<IFileDetails> Files, bool pIncludeUserDefinedVariables = false, Guid? id = null)
        {
            Stopwatch stopWatch = new Stopwatch();
            stopWatch.Start();

            //Read the model
            Model Model = id == null || id == Guid.Empty ? new Model() : new Model(id.Value);

            Model.UserDefinedVariables = UserDefinedVariablesRules;
            Model.IncludeUserDefinedVariables = pIncludeUserDefinedVariables;

            IFileDetails File;

            for (int i = 0; i < Files.Count; i++)
            {
                File = (IFileDetails) Files[i];

                if (FileClassMap.ContainsKey(File.Extension.ToUpper()))
                {
                    // The object's class is created from its name string, and the object is named
                    // after the file without its extension: "Sales.cub" gives "Sales".
                    var NewObj = xObject.CreateClass(FileClassMap[File.Extension.ToUpper()]);
                    NewObj.Name = Path.GetFileNameWithoutExtension(File.Name);

                    if (NewObj is ILogging) ((ILogging) NewObj)._logger = _logger;

                    if (NewObj is IFileParsing)
                    {
                        var NewObjFP = (IFileParsing) NewObj;

                        NewObjFP.SourceFile = File.FullName;
                        NewObjFP.FileSize = File.FileSize.ToString();
                        NewObjFP.LastUpdateFile = File.LastModifiedDateUTC;
                    }
                    else if (NewObj is IFileParsingFromFile)
                    {
                        var NewObjFP = (IFileParsingFromFile) NewObj;

                        NewObjFP.SourceFile = File.FullName;
                        NewObjFP.FileSize = File.FileSize.ToString();
                        NewObjFP.LastUpdateFile = File.LastModifiedDateUTC;
                    }

                    // The second argument tells the model whether the object implements one of the
                    // two file-parsing interfaces.
                    Model.AddObject(NewObj, NewObj is IFileParsing || NewObj is IFileParsingFromFile);
                }
            }

            // OrderBy is stable, so files sharing an extension keep their input order; subsets (3)
            // come before views (4, 5), rules (6), processes (7) and chores (8), then the rest.
            var ProcessFiles =
                Files.Where(f => FileParsingClassMap.ContainsKey(f.Extension.ToUpper()))
                    .OrderBy(o => FileSortingMap[o.Extension.ToUpper()])
                    .ToList();

            Files = null;

            for (int i = 0; i < ProcessFiles.Count; i++)
            {
                File = ProcessFiles.ElementAt(i);

                if (FileParsingClassMap.ContainsKey(File.Extension.ToUpper()))
                {
                    // Found by full path; an object that is missing or implements neither parsing
                    // interface is skipped.
                    xObject CurrentModelObject = Model.GetObject(File.FullName);

                    if (CurrentModelObject is IFileParsing)
                    {
                        var TargetObjectFP = (IFileParsing) CurrentModelObject;

                        TargetObjectFP.SourceFile = File.FullName;
                        TargetObjectFP.FileSize = File.FileSize.ToString();
                        TargetObjectFP.LastUpdateFile = File.LastModifiedDateUTC;

                        // IFileParsing receives the file details, while IFileParsingFromFile below
                        // receives only the path.
                        TargetObjectFP.ProcessFile(File);
                    }
                    else if (CurrentModelObject is IFileParsingFromFile)
                    {
                        var TargetObjectFP = (IFileParsingFromFile) CurrentModelObject;

                        TargetObjectFP.SourceFile = File.FullName;
                        TargetObjectFP.FileSize = File.FileSize.ToString();
                        TargetObjectFP.LastUpdateFile = File.LastModifiedDateUTC;

                        TargetObjectFP.ProcessFile(File.FullName);
                    }
                }
            }


            // Counts are taken after parsing, so they reflect any objects that parsing added. Views
            // were indexed by name before parsing gave them cube@view, so the index is rebuilt first.
            Model.Objects.RebuildIndex<NativeView>();
            Model.CubeCount = Model.Cubes.Count();
            Model.DimensionCount = Model.Dimensions.Count();
            Model.ChoreCount = Model.Chores.Count();
            Model.ProcessCount = Model.Processes.Count();
            Model.ViewCount = Model.NativeViews.Count();


            stopWatch.Stop();
            Console.Write("Build Model Timing: " + string.Format("{0:0.##}", stopWatch.Elapsed.TotalMinutes) + " mins.");

            return Model;
        }


        /// <summary>
        /// Matches each comma line's code through fCode and copies hits into Result, which is
        /// returned. Result must be supplied whenever a line can match, since it is dereferenced;
        /// with no match the null default comes back unchanged.
        /// </summary>
        public static ResultTree ParseFile(FileCodes fCode,
            IEnumerable<IFileLine> eLines,
            int startLineNumber = 0,
            ResultTree Result = null,
            int ChildrenCount = 0)
        {
            try
            {
                var count = 0;

                var FileLines = eLines.ToDictionary(kvp => count++, kvp => kvp);

                // Keeps the template matched on the previous line, so its counted children can be
                // read at the start of the next iteration.
                CodeNode CurrentNode = null;

                var iTotalLines = FileLines.Count();

                for (var LineNumber = 0; LineNumber <= iTotalLines - 1; LineNumber++)
                {
                    // Example: after "590,2" the template's Value is "2", so the two lines
                    // starting here become leaves under the copy just attached.
                    if (CurrentNode != null)
                    {
                        //Process Children
                        if (CurrentNode.ChildrenCode == Environment.NewLine)
                        {
                            short NumberOfChildren;

                            // A value that does not parse as short gives 0, so no lines are taken
                            // or skipped.
                            short.TryParse(CurrentNode.Value, out NumberOfChildren);

                            if (CurrentNode.ProcessChildren)
                            {
                                for (var j = 1; j <= NumberOfChildren; j++)
                                {
                                    // Reading stops at the file's last line, which is left for the
                                    // code parse below.
                                    if (LineNumber >= iTotalLines - 1) break;

                                    var ChildNode = new CodeNode(Environment.NewLine, FileLines[LineNumber].Data,
                                        string.Empty, typeof (string),
                                        string.Empty, null,
                                        Result.CurrentParent, 4, 0);

                                    // Leaves go under Result.CurrentNode, which is the counted
                                    // node's copy when its template has children and AddChildNode
                                    // descended into it.
                                    Result.AddLeafNode(ChildNode);

                                    // After N children LineNumber already points at the next line
                                    // to parse, because the outer loop's increment was spent
                                    // reaching the first child.
                                    LineNumber++;
                                }
                            }
                            else
                            {
                                // With ProcessChildren false the counted lines are skipped
                                // instead: a value of 3 jumps past three lines to the one after
                                // them.
                                LineNumber = LineNumber + NumberOfChildren;
                            }
                        }
                    }

                    if (LineNumber <= iTotalLines - 1)
                    {
                        // Only the first two comma fields are used: "572,3" gives code "572" and
                        // value "3", and anything after a second comma is dropped. A line without
                        // a comma matches nothing and is ignored.
                        var Values = FileLines[LineNumber].Data.Split(',');
                        var vValue = Values.Length > 1 ? Values[1] : Values[0];

                        //The code is found in the list of codes

                        if (FileLines[LineNumber].Data.IndexOf(",") != -1)
                            CurrentNode = fCode.Find(Values[0]);
                        else
                            CurrentNode = null;

                        if (CurrentNode != null && CurrentNode.ValidateCurrentNode(Values.Length))
                        {
                            if (CurrentNode.Multiline)
                            {
                                // Multiline support
                                var vMultiLine = string.Empty;

                                // Line-counted: "572,3" appends the next three lines, each
                                // followed by Environment.NewLine; ContainsKey lets a count that
                                // runs past the end stop short.
                                if (CurrentNode.MultilineByCharacters == false)
                                {
                                    short NumberOfChildren;
                                    short.TryParse(vValue, out NumberOfChildren);

                                    for (var j = 1; j <= NumberOfChildren; j++)
                                    {
                                        LineNumber++;
                                        if (FileLines.ContainsKey(LineNumber))
                                            vMultiLine = vMultiLine + FileLines[LineNumber].Data + Environment.NewLine;
                                    }
                                }
                                else
                                {
                                    // Character-counted: the count only decides whether to read,
                                    // and a positive count takes the one next line, trimmed,
                                    // whatever its length. If that line does not exist, the
                                    // indexer throws KeyNotFoundException, which is rethrown.
                                    short NumberOfCharacters;
                                    short.TryParse(vValue, out NumberOfCharacters);


                                    if (NumberOfCharacters > 0)
                                    {
                                        LineNumber++;
                                        vMultiLine += FileLines[LineNumber].Data.Trim();
                                    }
                                }

                                vValue = vMultiLine;
                            }

                            // The copy takes its code and value from the line and everything else
                            // from the template, including ProcessChildren.
                            var NewNode = new CodeNode(Values[0], vValue, CurrentNode.MappedProperty,
                                CurrentNode.TargetDataType,
                                CurrentNode.ChildrenCode,
                                CurrentNode.ProcessingStrategy,
                                Result.CurrentParent, CurrentNode.Deepness, 0)
                            {ProcessChildren = CurrentNode.ProcessChildren};

                            // Written back into the shared template so the next iteration can read
                            // its child count; the FileCodes instance keeps the last value seen
                            // for each code.
                            CurrentNode.Value = vValue;

                            // Climbs to the new node's parent level. Example: at Depth 2 a
                            // deepness-1 node pops (2 - 1) + 1 = 2 levels, reaching Depth 0 with
                            // Root as CurrentNode.
                            if (Result.Depth > NewNode.Deepness)
                                Result.DecreaseDepth((Result.Depth - NewNode.Deepness) + 1);

                            // At the cursor's own level one pop reaches the shared parent: a
                            // second deepness-2 sibling climbs from the first sibling to their
                            // deepness-1 parent.
                            if (Result.Depth == NewNode.Deepness) Result.DecreaseDepth();

                            // Templates whose HasChildren is true become the new cursor so deeper
                            // lines attach below them; the rest are appended where the cursor is.
                            if (!CurrentNode.HasChildren)
                            {
                                Result.AddLeafNode(NewNode);
                            }
                            else
                            {
                                //I don't add the leaf node, I use it to attach the childrens
                                Result.AddChildNode(NewNode);
                            }
                        }

                    }
                }

                return Result;
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// A null list becomes an empty one, so Build never hands the Model null rules.
        /// </summary>
        public void AddUserDefinedMappingRules(IList<GlobalVarMappingRule> mappingRules)
        {
            if (mappingRules == null)
                UserDefinedVariablesRules = new List<GlobalVarMappingRule>();
            else
                UserDefinedVariablesRules = mappingRules;
        }

        /// <summary>
        /// Build reads these maps, so it must not run after Dispose.
        /// </summary>
        public void Dispose()
        {
            FileClassMap = null;
            FileSortingMap = null;
            FileParsingClassMap = null;
            _logger = null;
        }
    }
}
