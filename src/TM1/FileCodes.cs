/*
 * Builds a fixed tree of template nodes for one object type. The tree tells the parser which line
 * codes to recognise, which property each maps to, what type its value converts to and how entries
 * nest. The constructor picks one builder by type name and keeps its tree in RootNode, and Find
 * searches that tree depth-first for a code. Interpreter.ParseFile calls Find for each
 * "code,value" line, copies the matching template into its result tree and writes the value back
 * into the template. One FileCodes instance therefore carries state from line to line while a file
 * is parsed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RalroRex.Common;

namespace TM1
{
    public class FileCodes
    {
        /// <summary>
        /// Only the two view zero-suppression strategies receive it; it may be null.
        /// </summary>
        private IQDLogger _logger;
        /// <summary>
        /// Top of the template tree; it stays null after the parameterless constructor or when Type
        /// matches no case.
        /// </summary>
        public CodeNode RootNode;

        public FileCodes()
        {
        }

        public FileCodes(string Type, IQDLogger pLogger = null)
        {
            // Stored before the switch because BuildCodeMapViews passes it to ProcessValue
            // strategies while it builds.
            _logger = pLogger;

            // Matching is exact and case-sensitive, so "view" or a null Type selects nothing and
            // leaves RootNode null.
            switch (Type)
            {
                case "VIEW":
                    RootNode = BuildCodeMapViews();
                    break;

                case "SUBSET":
                    RootNode = BuildCodeMapSubset();
                    break;

                case "PROCESS":
                    RootNode = BuildCodeMapProcess();
                    break;

                case "RULE":
                    RootNode = BuildCodeMapProcess();
                    break;

                case "CHORE":
                    RootNode = BuildCodeMapChore();
                    break;

                case "APPLICATION":
                    RootNode = BuildCodeMapApplications();
                    break;
            }
        }

        /// <summary>
        /// Level-1 codes 530, 531, 533 and 532 sit under the root; 532 nests code 6 at level 2,
        /// which nests codes 13 and 560 at level 3, and 560 nests one level-4 node.
        /// </summary>
        protected CodeNode BuildCodeMapChore()
        {
            // Arguments follow the order ParseFile uses when copying a template: code, value,
            // mapped property, target type, children code, processing strategy, parent, then
            // deepness. The root has code "Root" and deepness 0.
            var Root = new CodeNode("Root", "", "", typeof (string), "", null, null, 0, 0);

            // ParseFile compares deepness with the result tree's depth, so a line with a
            // deepness-1 code moves the cursor back to the root level before it is attached.
            var ChoreDateNode = new CodeNode("530", "", "ChoreDate", typeof (string), "", new ProcessValue(), Root, 1, 0);
            var ChoreFrequencyNode = new CodeNode("531", "", "Frequency", typeof (string), "", new ProcessValue(), Root, 1, 0);
            // Typed bool, so ProcessValue accepts only the integers 0 and 1 as its value.
            var ChoreActiveNode = new CodeNode("533", "", "ChoreActive", typeof (bool), "", new ProcessValue(), Root, 1, 0);
            // Its children code "6" is not Environment.NewLine, so ParseFile does not read its
            // value as a line count; lines with code 6 nest under it through their deepness of 2.
            var ProcessParametersNode = new CodeNode("532", "", "", typeof (int), "6", new ProcessParametersChore(),
                Root, 1, 0);
            // The nested templates pass no strategy and no parent; their place in the map comes
            // from the AddChildNode calls below and from their deepness.
            var ProcessNameNode = new CodeNode("6", "", "ProcessName", typeof (string), "", null, null, 2, 0);
            var ProcessParameterTypeNode = new CodeNode("13", "", "", typeof (string), "", null, null, 3, 0);
            // Environment.NewLine as children code marks a counted entry: once this code is
            // matched, ParseFile reads its value on the next iteration as the number of following
            // lines to attach as unnamed leaves.
            var ProcessParameterDefaultValueNode = new CodeNode("560", "", "NumberParameterDefaultValues", typeof (int),
                Environment.NewLine,
                null, null, 3, 0);
            var ProcessParameterDefaultValueCntNode = new CodeNode(Environment.NewLine, "", "", typeof (string), "",
                null, null, 4, 0);


            Root.AddChildNode(ChoreDateNode);
            Root.AddChildNode(ChoreActiveNode);
            Root.AddChildNode(ChoreFrequencyNode);
            Root.AddChildNode(ProcessParametersNode);

            ProcessParametersNode.AddChildNode(ProcessNameNode);

            ProcessNameNode.AddChildNode(ProcessParameterTypeNode);
            ProcessNameNode.AddChildNode(ProcessParameterDefaultValueNode);

            ProcessParameterDefaultValueNode.AddChildNode(ProcessParameterDefaultValueCntNode);

            return Root;
        }

        /// <summary>
        /// Maps four flag codes, each a level-1 bool entry under the root; SKIPCHECK has no
        /// processing strategy while the other three use ProcessValue.
        /// </summary>
        protected CodeNode BuildCodeMapRule()
        {
            var Root = new CodeNode("Root", "", "", typeof (string), "", null, null, 0, 0);
            var SkipCheckNode = new CodeNode("SKIPCHECK", "", "SkipCheck", typeof (bool), "", null, null, 1, 0);
            var UndefValsNode = new CodeNode("UNDEFVALS", "", "Undefvals", typeof (bool), "", new ProcessValue(), null, 1, 0);

            var FeedStringsNode = new CodeNode("FEEDSTRINGS", "", "FeedStrings", typeof (bool), "", new ProcessValue(),
                null, 1, 0);
            var FeedersNode = new CodeNode("FEEDERS", "", "Feeders", typeof (bool), "", new ProcessValue(), null, 1, 0);


            Root.AddChildNode(SkipCheckNode);
            Root.AddChildNode(UndefValsNode);
            Root.AddChildNode(FeedStringsNode);
            Root.AddChildNode(FeedersNode);

            return Root;
        }

        /// <summary>
        /// Every code here is a level-1 child of the root; only the three counted codes 590, 577
        /// and 578 get a nested child.
        /// </summary>
        protected CodeNode BuildCodeMapProcess()
        {
            var Root = new CodeNode("Root", "", "", typeof (string), "", null, null, 0, 0);

            var ProcessParameterNameNode = new CodeNode("602", "", "Name", typeof (int), "", null, null, 1, 0);
            // Multiline without MultilineByCharacters: ParseFile reads the value as a line count
            // and joins that many following lines, each followed by Environment.NewLine. Example:
            // "572,2" followed by lines A and B gives A, newline, B, newline.
            var PrologProcedureNode = new CodeNode("572", "", "PrologProcedure", typeof (string), "",
                new ProcessValue(), null, 1, 0) {Multiline = true};
            var MetadataProcedureNode = new CodeNode("573", "", "MetadataProcedure", typeof (string), "",
                new ProcessValue(), null, 1, 0) {Multiline = true};
            var DataProcedureNode = new CodeNode("574", "", "DataProcedure", typeof (string), "", new ProcessValue(),
                null, 1, 0) {Multiline = true};
            var EpilogProcedureNode = new CodeNode("575", "", "EpilogProcedure", typeof (string), "", new ProcessValue(),
                null, 1, 0) {Multiline = true};

            var DataSourceTypeNode = new CodeNode("562", "", "DataSourceType", typeof (string), "", new ProcessValue(),
                null, 1, 0);
            var DataSourceUsernameNode = new CodeNode("564", "", "DataSourceUsername", typeof (string), "",
                new ProcessValue(),
                null, 1, 0);
            var DataSourceQueryNode = new CodeNode("566", "", "DataSourceQuery", typeof (string), "", new ProcessValue(),
                null, 1, 0) {Multiline = true};

            // Codes 570 and 571 both map to DataSourceName through DataSourceLocationProcessing,
            // so either code in a file fills that property.
            var DataSourceNameNode = new CodeNode("570", "", "DataSourceName", typeof (string), "",
                new DataSourceLocationProcessing(), null, 1, 0);
            var DataNode = new CodeNode("571", "", "DataSourceName", typeof (string), "", new DataSourceLocationProcessing(),
                null, 1, 0);

            var DataSourceName2Node = new CodeNode("586", "", "DataSourceLocation", typeof (string), "",
                new ProcessValue(), null, 1, 0);
            // Counted entry: after "590,2", ParseFile attaches the next two lines as leaves under
            // this node's copy instead of matching them as codes.
            var NumberOfParametersNode = new CodeNode("590", "", "NumberOfParameters", typeof (string), Environment.NewLine,
                new ProcessParameters(),
                null, 1, 0);
            var NumberOfVariablesNode = new CodeNode("577", "", "NumberOfVariables", typeof (string), Environment.NewLine,
                new ProcessVariables(),
                null, 1, 0);
            var VariableTypesListNode = new CodeNode("578", "", "VariableTypesList", typeof (string), Environment.NewLine,
                new ProcessVariables(),
                null, 1, 0);

            Root.AddChildNode(DataSourceQueryNode);
            Root.AddChildNode(ProcessParameterNameNode);
            Root.AddChildNode(DataNode);
            Root.AddChildNode(PrologProcedureNode);
            Root.AddChildNode(MetadataProcedureNode);
            Root.AddChildNode(DataProcedureNode);
            Root.AddChildNode(EpilogProcedureNode);
            Root.AddChildNode(DataSourceTypeNode);
            Root.AddChildNode(DataSourceUsernameNode);
            Root.AddChildNode(DataSourceQueryNode);
            Root.AddChildNode(DataSourceNameNode);
            Root.AddChildNode(DataSourceName2Node);
            Root.AddChildNode(NumberOfParametersNode);
            Root.AddChildNode(NumberOfVariablesNode);
            Root.AddChildNode(VariableTypesListNode);


            // A single instance is attached under all three counted nodes, giving each a child at
            // deepness 2.
            var ChildNode = new CodeNode(Environment.NewLine, "", "", typeof (string), "", null, null, 2, 0);

            NumberOfParametersNode.AddChildNode(ChildNode);
            NumberOfVariablesNode.AddChildNode(ChildNode);
            VariableTypesListNode.AddChildNode(ChildNode);


            return Root;
        }

        /// <summary>
        /// Codes 360, 371 and 374 each nest a template for code 7, whose per-dimension codes sit at
        /// deepness 3; the other view settings are level-1 entries.
        /// </summary>
        protected CodeNode BuildCodeMapViews()
        {
            var Root = new CodeNode("Root", "", "", typeof (string), "", null, null, 0, 0);

            // Going by the mapped properties, code 360 fills ColumnDimensions and 371 fills
            // RowDimensions, whatever the variable names say.
            var RowDimensionsNode = new CodeNode("360", "", "ColumnDimensions", typeof (int), "7",
                new ProcessViewElements(),
                Root, 1, 0);
            var ColumnDimensionsNode = new CodeNode("371", "", "RowDimensions", typeof (int), "7",
                new ProcessViewElements(),
                Root, 1, 0);
            var TitleDimensionsNode = new CodeNode("374", "", "TitleDimensions", typeof (int), "7",
                new ProcessViewElements(),
                Root, 1, 0);
            // Code 373 is counted by its value but has ProcessChildren false, so ParseFile skips
            // that many following lines instead of keeping them; for example "373,4" skips four
            // lines.
            var TitleDimensions2Node = new CodeNode("373", "", "TitleDimensions", typeof (int), Environment.NewLine,
                null,
                Root, 1, 0) {ProcessChildren = false};

            Root.AddChildNode(RowDimensionsNode);
            Root.AddChildNode(ColumnDimensionsNode);
            Root.AddChildNode(TitleDimensionsNode);
            Root.AddChildNode(TitleDimensions2Node);

            var FormatStringNode = new CodeNode("375", "", "FormatString", typeof (string), "", new ProcessValue(), null, 1, 0);

            var DisplayRepresentations = new CodeNode("376", "", "ViewShowAutomatically", typeof (bool), "",
                new ProcessValue(), null, 1, 0);
            // The zero-suppression flags get the logger, so a value other than 0 or 1 is reported
            // as a warning rather than passing silently.
            var SuppressRows = new CodeNode("384", "", "ViewRowSuppressZeroes", typeof (bool), "", new ProcessValue(true, _logger), null, 1, 0);

            var SuppressCols = new CodeNode("385", "", "ViewColumnSuppressZeroes", typeof (bool), "", new ProcessValue(true, _logger), null, 1, 0);

            var Unused = new CodeNode("379", "", "", typeof (int), "", new ProcessValue(), null, 1, 0);

            // MultilineByCharacters makes ParseFile read the value as a character count and, when
            // it is positive, take only the single next line, trimmed, as the value.
            var ViewFilter = new CodeNode("380", "", "ViewFilter", typeof (string), "", new ProcessValue(), null, 1, 0)
            {
                Multiline = true,
                MultilineByCharacters = true
            };

            var Name = new CodeNode("390", "", "Name", typeof (string), "", new ProcessValue(), null, 1, 0);

            // Read the same way as ViewFilter but handed to ProcessViewElements instead of
            // ProcessValue.
            var Mdx = new CodeNode("391", "", "Mdx", typeof (string), "", new ProcessViewElements(), null, 1, 2)
                {Multiline = true, MultilineByCharacters = true};


            Root.AddChildNode(Mdx);


            Root.AddChildNode(FormatStringNode);
            Root.AddChildNode(DisplayRepresentations);
            Root.AddChildNode(SuppressRows);
            Root.AddChildNode(SuppressCols);
            Root.AddChildNode(Unused);
            Root.AddChildNode(ViewFilter);
            Root.AddChildNode(Name);


            // Template for one dimension entry, code 7 at deepness 2; its per-dimension codes sit
            // at deepness 3 and carry no strategies.
            var ColumnDimensionsElements = new CodeNode("7", "", "", typeof (string), "", null, null, 2, 0);
            var ColumnDimensionsName = new CodeNode("6", "", "UniqueName", typeof (string), "", null, null, 3, 0);
            // Its value counts lines that ParseFile skips, because ProcessChildren is false.
            var ColumnElementsCount = new CodeNode("270", "", "NumberOfElements", typeof (int), Environment.NewLine, null,
                null, 3, 2) {ProcessChildren = false};
            var ElementName = new CodeNode("274", "", "SubsetAlias", typeof (string), "", null, null, 3, 2);
            var Expression = new CodeNode("275", "", "SubsetExpression", typeof (string), "", null, null, 3, 2);
            var ElementsToExpand = new CodeNode("281", "", "SubsetExpandAbove", typeof (string), "", null, null, 3, 2);
            var ElementType = new CodeNode("282", "", "", typeof (string), "", null, null, 3, 2);

            RowDimensionsNode.AddChildNode(ColumnDimensionsElements.Clone());

            ColumnDimensionsElements.AddChildNode(ColumnDimensionsName.Clone());
            ColumnDimensionsElements.AddChildNode(ColumnElementsCount.Clone());
            ColumnDimensionsElements.AddChildNode(ElementName.Clone());
            ColumnDimensionsElements.AddChildNode(Expression.Clone());
            ColumnDimensionsElements.AddChildNode(ElementsToExpand.Clone());
            ColumnDimensionsElements.AddChildNode(ElementType.Clone());


            ColumnDimensionsNode.AddChildNode(ColumnDimensionsElements.Clone());
            TitleDimensionsNode.AddChildNode(ColumnDimensionsElements.Clone());


            return Root;
        }

        /// <summary>
        /// All subset codes are level-1 entries under the root with ProcessValue and no nested
        /// templates.
        /// </summary>
        protected CodeNode BuildCodeMapSubset()
        {
            var Root = new CodeNode("Root", "", "", typeof (string), "", null, null, 0, 0);

            // Counted with ProcessChildren false: "270,3" makes ParseFile skip the next three
            // lines rather than match them as codes.
            var SubsetElementCount = new CodeNode("270", "", "NumberOfElements", typeof (int), Environment.NewLine,
                new ProcessValue(),
                null, 1, 2) {ProcessChildren = false};

            var Alias = new CodeNode("274", "", "SubsetAlias", typeof (string), "", new ProcessValue(), null, 1, 2);

            // Read by character count: a positive value makes ParseFile take the next line,
            // trimmed, as the expression.
            var Expression = new CodeNode("275", "", "SubsetExpression", typeof (string), "", new ProcessValue(), null, 1, 2)
            {
                Multiline = true,
                MultilineByCharacters = true
            };

            // Codes 278 and 282 have an empty mapped property, so ProcessValue writes nothing for
            // them even though they are parsed.
            var SubsetElementType = new CodeNode("278", "", "", typeof (string), "", new ProcessValue(), null, 1, 2);

            var ElementToExpandAbovePre = new CodeNode("281", "", "SubsetExpandAbove", typeof (string), "",
                new ProcessValue(), null, 1, 2);
            var ElementToExpandAbovePost = new CodeNode("282", "", "", typeof (string), "", new ProcessValue(), null, 1, 2);

            // Code 11 carries "SubsetDate" as its template value and an empty mapped property;
            // ParseFile overwrites the value, and ProcessValue writes nothing because the property
            // is blank.
            var SubsetDrivenTagCod = new CodeNode("11", "SubsetDate", "", typeof (string), "", new ProcessValue(), null, 1, 2);


            Root.AddChildNode(SubsetElementCount);
            Root.AddChildNode(Alias);
            Root.AddChildNode(Expression);
            Root.AddChildNode(SubsetElementType);
            Root.AddChildNode(ElementToExpandAbovePre);
            Root.AddChildNode(ElementToExpandAbovePost);
            Root.AddChildNode(SubsetDrivenTagCod);

            return Root;
        }

        /// <summary>
        /// Five levels: 3000 at level 1, its settings at 2, the cube and group names at 3, group
        /// contents at 4 and item fields at 5. Parents are passed to each constructor as well as
        /// being linked with AddChildNode.
        /// </summary>
        protected CodeNode BuildCodeMapApplications()
        {
            var FolderRootNode = new CodeNode("Root", "", "", typeof (string), "", null, null, 0, 0);

            CodeNode FolderNode = new CodeNode("3000", "", "ApplicationName", typeof (string), "", new ProcessValue()
                , FolderRootNode, 1, 0);

            FolderRootNode.AddChildNode(FolderNode);

            var FolderDescriptionNode = new CodeNode("3001", "", "Description", typeof (string), "", new ProcessValue(),
                FolderNode, 2, 0);
            var FolderOwnerNode = new CodeNode("3002", "", "Owner", typeof (string), "", new ProcessValue(), FolderNode, 2, 0);
            var FolderUserGroupNode = new CodeNode("3003", "", "UserGroup", typeof (string), "", new ProcessValue(), FolderNode
                , 2, 0);
            var FolderDocumentNode = new CodeNode("3004", "", "Document", typeof (string), "", new ProcessValue(), FolderNode
                , 2, 0);
            var FolderDocLinkNode = new CodeNode("3005", "", "DocLink", typeof (string), "", new ProcessValue(), FolderNode
                , 2, 0);
            // Children codes "7" and "3011" name the code nested under each list; these list nodes
            // use ProcessApplications instead of ProcessValue.
            var CubeCount = new CodeNode("3006", "", "ApplicationCubes", typeof (string), "7", new ProcessApplications(),
                FolderNode, 2, 0);
            var GroupCount = new CodeNode("3010", "", "ApplicationGroups", typeof (string), "3011",
                new ProcessApplications(), FolderNode, 2, 0);

            FolderNode.AddChildNode(FolderDescriptionNode);
            FolderNode.AddChildNode(FolderOwnerNode);
            FolderNode.AddChildNode(FolderUserGroupNode);
            FolderNode.AddChildNode(FolderDocumentNode);
            FolderNode.AddChildNode(FolderDocLinkNode);
            FolderNode.AddChildNode(CubeCount);
            FolderNode.AddChildNode(GroupCount);

            var CubeCountName = new CodeNode("7", "", "CubeName", typeof (string), "", null, CubeCount, 3, 0);
            CubeCount.AddChildNode(CubeCountName);

            var GroupName = new CodeNode("3011", "", "ApplicationGroupName", typeof (string), "", null, GroupCount, 3, 0);
            GroupCount.AddChildNode(GroupName);

            var GroupItemDescription = new CodeNode("3012", "", "ApplicationGroupDescription", typeof (string), "", null,
                GroupName, 4, 0);
            // Deepness 4 places each 4000 line beside the group description, and the 4001 to 4006
            // fields at deepness 5 attach under the most recent 4000 copy.
            var GroupItem = new CodeNode("4000", "", "ApplicationItemName", typeof (string), "", null, GroupName, 4, 0);

            GroupName.AddChildNode(GroupItemDescription);
            GroupName.AddChildNode(GroupItem);

            var GroupItemOrder = new CodeNode("4001", "", "ItemOrder", typeof (string), "", null, GroupItem, 5, 0);
            var GroupItemDocDescription = new CodeNode("4002", "", "Description", typeof (string), "", null, GroupItem, 5, 0)
                ;
            var GroupItemDocName = new CodeNode("4003", "", "DocumentName", typeof (string), "", null, GroupItem, 5, 0);
            var GroupItemLink = new CodeNode("4004", "", "Link", typeof (string), "", null, GroupItem, 5, 0);
            var GroupItemLinkName = new CodeNode("4005", "", "LinkName", typeof (string), "", null, GroupItem, 5, 0);
            var GroupItemDocLink = new CodeNode("4006", "", "ApplicationDocumentLink", typeof (string), "", null, GroupItem
                , 5, 0);


            GroupItem.AddChildNode(GroupItemOrder);
            GroupItem.AddChildNode(GroupItemDocDescription);
            GroupItem.AddChildNode(GroupItemDocName);
            GroupItem.AddChildNode(GroupItemLink);
            GroupItem.AddChildNode(GroupItemLinkName);
            GroupItem.AddChildNode(GroupItemDocLink);

            return FolderRootNode;
        }

        /// <summary>
        /// Depth-first search with an explicit stack. Children are pushed in order and popped last
        /// first, so among siblings the later one is checked first, and for a code present more
        /// than once the first copy reached in that order is returned. A blank code or no match
        /// returns null.
        /// </summary>
        public CodeNode Find(string TM1Code)
        {
            if (!string.IsNullOrWhiteSpace(TM1Code))
            {
                var PendingNodes = new Stack<CodeNode>();
                // RootNode must be set here, because the popped node's Code is read without a null
                // check.
                PendingNodes.Push(RootNode);

                while (PendingNodes.Any())
                {
                    var Node = PendingNodes.Pop();

                    if (Node.Code == TM1Code) return Node;

                    foreach (var Child in Node.ChildNodes)
                        PendingNodes.Push(Child);
                }
            }

            return null;
        }
    }
}
