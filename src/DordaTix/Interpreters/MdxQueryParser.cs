/*
 * Pulls a rough structure out of MDX SELECT text. The text is split into top-level terms at spaces
 * and at *, +, - and ^ outside braces, parentheses and square-bracket names. Each term is then
 * classified by its first character. Brace sets become column axes until a term starting with ON
 * appears, and after that they become row axes. A bracketed term becomes the cube name, and a
 * parenthesised term becomes the title dimensions.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace DordaTix.Interpreters
{
    public class MdxQueryParser
    {
        public MdxQuery ExtractTermsAndBuildQuery(string mdxQuery)
        {
            int brackets = 0;
            var inName = false;
            var terms = new List<string>();
            var sb = new StringBuilder();

            foreach (var ch in mdxQuery.ToArray())
            {
                if ((ch == ' ' || ch == '*' || ch == '+' || ch == '-' || ch == '^') && brackets == 0 && !inName)
                {
                    // Consecutive separators add empty terms, so "a  b" gives "a", "", "b". Empty
                    // terms match no prefix later and are ignored.
                    terms.Add(sb.ToString());
                    sb.Clear();
                    continue;
                }

                // Depth rises for '{' and '(' and falls for '}' and ')', and the bracket itself is
                // kept in the term. Unbalanced input can leave depth nonzero, so everything after
                // it joins one term. A name in square brackets is not split either; it is a flag,
                // not depth, and each ']' turns it over, so an escaped "]]" keeps the name open.
                if (ch == '{' || ch == '(') brackets++;

                if (ch == '}' || ch == ')') brackets--;

                if (ch == '[') inName = true;

                if (ch == ']') inName = !inName;

                sb.Append(ch);
            }

            if (sb.Length > 0) terms.Add(sb.ToString());
            return ExtractQueryFromTerms(terms);
        }

        public MdxQuery ExtractQueryFromTerms(List<string> terms)
        {
            var mdxQuery = new MdxQuery();
            var isRows = false;
            foreach (var item in terms)
            {
                if (item.StartsWith("{"))
                {
                    if (isRows) mdxQuery.Rows.Add(FindDimension(item));
                    else mdxQuery.Columns.Add(FindDimension(item));
                    continue;
                }

                if (item.StartsWith("["))
                {
                    // The first and last characters are dropped, so "[Sales]" gives "Sales".
                    mdxQuery.Cube = item.Substring(1, item.Length - 2);
                    continue;
                }

                if (item.StartsWith("("))
                {
                    mdxQuery.Titles = FindTitleDimensions(item);
                    continue;
                }

                // Any term starting with ON, in any case, switches later brace sets to rows. The
                // set before "ON COLUMNS" is read first, so it becomes a column axis.
                if (item.ToUpperInvariant().StartsWith("ON"))
                {
                    isRows = true;
                    continue;
                }
            }
            return mdxQuery;
        }

        public MdxQueryAxis FindDimension(string axis)
        {
            var query = new StringBuilder();
            var ax = new MdxQueryAxis();
            var found = false;

            foreach (var ch in axis)
            {
                // Copies the text between the first '[' and the next ']', so "{[Region].[All]}"
                // gives "Region". With no '[' the result is empty.
                if (ch == ']' && found) break;
                if (found) query.Append(ch);
                if (ch == '[') found = true;
            }
            ax.Dimension = query.ToString();
            return ax;
        }

        public List<MdxQueryAxis> FindTitleDimensions(string axis)
        {
            // Each comma piece yields its own dimension, so "([Year].[2020],[Version].[Actual])"
            // gives Year and Version.
            var array = axis.Split(',');
            return array.Select(x => FindDimension(x)).ToList();
        }
    }

    public class MdxQuery
    {
        public MdxQuery()
        {
            Rows = new List<MdxQueryAxis>();
            Columns = new List<MdxQueryAxis>();
            Titles = new List<MdxQueryAxis>();
        }

        public string Cube { get; set; }
        public List<MdxQueryAxis> Rows { get; set; }
        public List<MdxQueryAxis> Columns { get; set; }
        public List<MdxQueryAxis> Titles { get; set; }
    }

    public class MdxQueryAxis
    {
        public string Dimension { get; set; }
        public string Subset { get; set; }
        public int ElementCount { get; set; }
    }
}
