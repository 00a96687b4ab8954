/*
 * Wraps the diff_match_patch library to compare two strings. It either returns the raw list of
 * Diff operations or renders them as HTML with diff_prettyHtml. Each call creates a new
 * diff_match_patch with default settings. A null input gives null from the list method and an
 * empty string from the HTML methods.
 */
using DiffMatchPatch;

using System;
using System.Collections.Generic;

using DordaTix.Deployment.Comparison.Algorithms;



namespace DordaTix.Deployment.Comparison.Algorithms
{
    public static class StringDifferences
    {
        /// <summary>
        /// The result is null, not an empty list, when either string is null. Identical non-empty
        /// strings give a single equal Diff.
        /// </summary>
        public static List<Diff> CalculateStringDifferences(string SourceString, string TargetString)
        {
            List<Diff> HTMLToDisplay = null;
            if (SourceString != null && TargetString != null)
            {
                diff_match_patch diffs = new diff_match_patch();
                HTMLToDisplay = diffs.diff_main(SourceString, TargetString);
            }

            return HTMLToDisplay;
        }
        /// <summary>
        /// Computes and renders in one step, discarding the Diff list once the HTML is built.
        /// </summary>
        public static string CalculateStringDifferencesHTML(string SourceString, string TargetString)
        {
            string HTMLToDisplay = string.Empty;
            List<Diff> Difs = null;
            if (SourceString != null && TargetString != null)
            {
                diff_match_patch diffs = new diff_match_patch();
                Difs = diffs.diff_main(SourceString, TargetString);
                HTMLToDisplay = diffs.diff_prettyHtml(Difs);
            }

            return HTMLToDisplay;
        }
        /// <summary>
        /// Renders a list already produced by CalculateStringDifferences, so the diff does not have
        /// to be computed again.
        /// </summary>
        public static string CalculateStringDifferencesHTML(List<Diff> DiffLst)
        {
            string HTMLToDisplay = string.Empty;
            if (DiffLst != null)
            {
                diff_match_patch diffs = new diff_match_patch();
                HTMLToDisplay = diffs.diff_prettyHtml(DiffLst);
            }

            return HTMLToDisplay;
        }
    }
}
