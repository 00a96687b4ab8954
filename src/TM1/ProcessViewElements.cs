/*
 * Applies view-definition nodes to a NativeView, dispatched on the node's own code: an MDX node is
 * parsed into title, row and column dimensions, while title, row and column nodes are walked
 * recursively. In those walks a NAME child (code 7) adds a title, row or column for its value's
 * dimension to the view and becomes the target passed to deeper nodes. Subset, element count,
 * alias and expression codes set properties on the target of their level. Each level strips double
 * quotes from its target's name before doing anything else.
 */
using System;
using TM1;
using DordaTix.Interpreters;

namespace TM1
{
    public class ProcessViewElements : ICodeNodeProcess
    {
        public void ProcessNode(CodeNode Node, RalroRex.xObject Target)
        {
            switch (Node.Code)
            {
                case "391":
                    ProcessMdxQuery(Node, Target, 0);
                    break;
                case "374":
                    ProcessTitle(Node,Target,0);
                    break;
                case "371":
                    ProcessRow(Node, Target,0);
                    break;
                case "360":
                    ProcessColumn(Node, Target, 0);
                   break;


                // Nodes with any other code leave the target untouched.
                default:
                    break;
            }
        }

        /// <summary>
        /// Parses the MDX and adds a view title, row or column for each parsed term that has a
        /// dimension, then stores the MDX text as the view's "Mdx" data.
        /// </summary>
        private void ProcessMdxQuery(CodeNode Node, RalroRex.xObject Target, int level)
        {
            // clean the name of the CURRENT view, which is the target
            Target.Name = Target.Name.Replace("\"", "");

            // Doubled quotes become single ones, e.g. ""Year"" becomes "Year"; the node keeps this
            // changed value.
            Node.Value = Node.Value.Replace("\"\"", "\"");
            // Any exception from parsing or adding is swallowed; elements added before it stay,
            // and the MDX is stored after the catch either way.
            try
            {
                MdxQueryParser parser = new MdxQueryParser();
                MdxQuery parsedMDX = parser.ExtractTermsAndBuildQuery(Node.Value);
                // A target that is not a NativeView throws here and is swallowed by the catch like
                // a parse error.
                NativeView view = (NativeView)Target;

                foreach (var title in parsedMDX.Titles)
                {
                    // Terms without a dimension are skipped; the view's cleaned name is passed
                    // with each dimension.
                    if (!String.IsNullOrEmpty(title.Dimension))
                        {
                        var currTitle = view.AddTitle(Target.Name, @title.Dimension );
                        currTitle.SetDimension(title.Dimension);
                        view.AddRelationship(typeof(ViewTitleElement), currTitle);
                            }
                }

                foreach (var row in parsedMDX.Rows)
                {
                    if (!String.IsNullOrEmpty(row.Dimension))
                    {
                        var currRow = view.AddRow(Target.Name, @row.Dimension);
                        currRow.SetDimension(row.Dimension);
                        // Rows and columns below follow the same pattern with their own
                        // relationship types.
                        view.AddRelationship(typeof(ViewRowElement), currRow);
                    }
                }

                foreach (var col in parsedMDX.Columns)
                {
                    if (!String.IsNullOrEmpty(col.Dimension))
                    {
                        var currColumn = view.AddColumn(Target.Name, @col.Dimension);
                        currColumn.SetDimension(col.Dimension);
                        view.AddRelationship(typeof(ViewColumnElement), currColumn);
                    }
                }
                 
            }
            catch (Exception)
            {
                // invalid MDX is ignored
            }

            // set the properties
            Target.SetData("Mdx", Node.Value, null);
              
        }

        private void ProcessTitle(CodeNode Node, RalroRex.xObject Target, int level)
        {
            // clean the name of the CURRENT view, which is the target
            Target.Name = Target.Name.Replace("\"", "");
            // this needs to be recursive coz it 
            // there is no guarantee that we are on the first row
            var tCur = Target;

            //nested so switches trickle down
            for (int i = 0; i < Node.ChildNodes.Count; i++)
            {
                var item = Node.ChildNodes[i];


                // Codes other than 7 cast Target, the object given to this level, so they work
                // below a NAME node where it is a ViewTitle; at the level where it is the view,
                // the cast throws and the exception leaves this method.
                switch (item.Code)
                {
                    case "7": //NAME
                        // the value becomes the dimension of the title
                        var view = (NativeView)Target;
                        // AddTitle gets the view's cleaned name and the dimension taken from the
                        // NAME value.
                        var vtitle = view.AddTitle(Target.Name,item.Value);
                        vtitle.SetDimension(item.Value);
                        view.AddRelationship(typeof(ViewTitleElement),vtitle);
                        
                        tCur = vtitle;
                        break;
                    case "6":

                        var rowElems6 = (ViewTitle)Target;
                        rowElems6.SetSubset(item.Value);
                        tCur = rowElems6;
                        break;
                    case "270":
                        var rowElems270 = (ViewTitle)Target;
                        int elementCount = 0;
                        // A value that is not an integer leaves the count at 0, e.g. "12" gives 12
                        // and "all" gives 0.
                        int.TryParse(item.Value, out elementCount);
                        rowElems270.NumberOfElements = elementCount;
                        tCur = rowElems270;
                        break;
                    case "274":
                        var rowElems274 = (ViewTitle)Target;
                        rowElems274.SubsetAlias = item.Value;
                        tCur = rowElems274;
                        break;
                    case "275":
                        var rowElems275 = (ViewTitle)Target;
                        rowElems275.SubsetExpression = item.Value;
                        tCur = rowElems275;
                        break;
                    // A line-break node sets nothing; it only checks that the target is a
                    // ViewTitle and passes it down.
                    case "\r\n":
                        var rowElemsNewline = (ViewTitle)Target;
                        tCur = rowElemsNewline;
                        break;
                    default:
                        break;
                }

                // tCur is not reset between children, so once a NAME child has run, later siblings
                // with other codes are also walked with its title.
                ProcessTitle(item, tCur, level + 1);
            }
        }


        /// <summary>
        /// Same walk as ProcessTitle, adding rows with ViewRowElement relationships and casting
        /// deeper targets to ViewAxisSelection.
        /// </summary>
        private void ProcessRow(CodeNode Node, RalroRex.xObject Target, int level)
        {
            // clean the name of the CURRENT view, which is the target
            Target.Name = Target.Name.Replace("\"", "");
            // this needs to be recursive coz it 
            // there is no guarantee that we are on the first row
            var tCur = Target; 

            //nested so switches trickle down
            for (int i = 0; i < Node.ChildNodes.Count ; i++)
            {
                var item = Node.ChildNodes[i];
             

                switch (item.Code)
                {
                    case "7": //NAME
                        // the value becomes the dimension of the row
                        var view = (NativeView)Target;
                          
                        var viewRow = view.AddRow(Target.Name, item.Value);
                        viewRow.SetDimension(item.Value);
                        view.AddRelationship(typeof(ViewRowElement), viewRow);

                        tCur = viewRow;
                        break;
                    case "6":
                        // The cast throws if this level's target is the view rather than a row
                        // selection.
                        var rowElems6 = (ViewAxisSelection)Target;
                        rowElems6.SetSubset(item.Value);
                        tCur = rowElems6;
                        break;
                    case "270":
                        var rowElems270 = (ViewAxisSelection)Target;
                        int elementCount = 0;
                        int.TryParse(item.Value, out elementCount);
                        rowElems270.NumberOfElements = elementCount ;
                        tCur = rowElems270;
                        break;
                    case "274":
                        var rowElems274 = (ViewAxisSelection)Target;
                        rowElems274.SubsetAlias = item.Value;
                        tCur = rowElems274;
                        break;
                    case "275":
                        var rowElems275 = (ViewAxisSelection)Target;
                        rowElems275.SubsetExpression = item.Value;
                        tCur = rowElems275;
                        break;
                    // As with titles, a line-break node only passes this level's target down.
                    case "\r\n":
                        var rowElemsNewline = (ViewAxisSelection)Target;
                        tCur = rowElemsNewline;
                        break;
                    default:
                        break;
                }

                ProcessRow(item, tCur, level + 1);
            }
        }
        /// <summary>
        /// Same walk for columns. Unlike rows, codes 270, 274, 275 and line breaks use as with a
        /// null check, so a wrong target type skips the step instead of throwing, while code 6
        /// still casts.
        /// </summary>
        private void ProcessColumn(CodeNode Node, RalroRex.xObject Target, int level)
        {
            // clean the name of the CURRENT view, which is the target
            Target.Name = Target.Name.Replace("\"", "");
            // this needs to be recursive coz it 
            // there is no guarantee that we are on the first Column
            var tCur = Target;

            //nested so switches trickle down
            for (int i = 0; i < Node.ChildNodes.Count; i++)
            {
                var item = Node.ChildNodes[i];


                switch (item.Code)
                {
                    case "7": //NAME
                        // the value becomes the dimension of the Column
                        var view = (NativeView)Target;

                        var viewColumn = view.AddColumn(Target.Name, item.Value);
                        viewColumn.SetDimension(item.Value);
                        view.AddRelationship(typeof(ViewColumnElement), viewColumn);

                        // The new column becomes the target for this child's subtree and for any
                        // later siblings.
                        tCur = viewColumn;
                        break;
                    case "6":
                        var rowElems6 = (ViewAxisSelection)Target;
                        rowElems6.SetSubset(item.Value);
                        tCur = rowElems6;
                        break;
                    case "270":
                        var rowElems270 = Target as ViewAxisSelection;
                        if (rowElems270 != null)
                        {
                            int elementCount = 0;
                            int.TryParse(item.Value, out elementCount);
                            rowElems270.NumberOfElements = elementCount;
                            tCur = rowElems270;
                        }
                        break;
                    case "274":
                        var rowElems274 = Target as ViewAxisSelection;
                        if (rowElems274 != null)
                        {
                            rowElems274.SubsetAlias = item.Value;
                            tCur = rowElems274;
                        }
                        break;
                    case "275":
                        var rowElems275 = Target as ViewAxisSelection;
                        if (rowElems275 != null)
                        {
                            rowElems275.SubsetExpression = item.Value;
                            tCur = rowElems275;
                            ProcessColumn(Node.ChildNodes[i], rowElems275, level + 1);
                        }
                        break;
                    case "\r\n":
                        // null handling
                        var rowElemsNewline = Target as ViewAxisSelection;
                        if (rowElemsNewline != null)
                            tCur = rowElemsNewline;
                        break;
                    default:
                        break;
                }

                ProcessColumn(item, tCur, level + 1);
            }
        }
    }
}
