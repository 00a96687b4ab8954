/*
 * Adds string helpers for wildcard matching, containment with a chosen comparison, counting
 * occurrences and checking for characters from a set.
 */
using System;
using System.Linq.Expressions;
using System.Text.RegularExpressions;

namespace RalroRex
{
    public static class StringExtensions
    {


        static string WildCardToRegularEx(this string WildCardStringSymbol)
        {
            // Only * is a wildcard, and every other character is escaped to match literally. For
            // example, "ab*" becomes "^ab.*$", which matches "abc" but not "xabc".
            return "^" + Regex.Escape(WildCardStringSymbol).Replace(@"\*", ".*") + "$";
        }

        public static bool MatchersWildCardToRegEx(this String ValueToMatch, string StringWithWildcards)
        {
            //non-wildcard chars in wildcardex are escaped for RegEx character escaping, wild card * symbol then replaced with .* RegEx equivalent
            string RegularExpression = "^" + Regex.Escape(StringWithWildcards).Replace(@"\*", ".*") + "$";

            return Regex.IsMatch(ValueToMatch, RegularExpression);
        }


        public static bool Contains(this string source, string toCheck, StringComparison comp)
        {
            // An empty toCheck returns true, because IndexOf finds it at position 0.
            return source.IndexOf(toCheck, comp) >= 0;
        }

        /// <summary>
        /// Counts matches that do not overlap, because the search resumes after each match. For
        /// example, "aaaa" with "aa" gives 2. A positive maxOccurrences stops the count at that
        /// cap.
        /// </summary>
        public static int CountOccurrences(this string SourceString, string MatchingPattern, int maxOccurrences = 0)
        {
            int count = 0, i = 0;

            if (maxOccurrences <= 0)
            {
                // An empty pattern never advances the index, so it is not counted here.
                while ((i = SourceString.IndexOf(MatchingPattern, i)) != -1 && MatchingPattern.Length > 0)
                {

                    i += MatchingPattern.Length;
                    count++;
                }
            }
            else
            {
                while((i = SourceString.IndexOf(MatchingPattern, i)) != -1 && count < maxOccurrences)
                {

                    i += MatchingPattern.Length;
                    count++;
                }
            }

            return count;
        }

        public static bool ValidateCharacters(this string source, char[] toCheck)
        {
            // Returns true when source contains at least one of the given characters.
            return source.IndexOfAny(toCheck) != -1;
        }
    }
}
