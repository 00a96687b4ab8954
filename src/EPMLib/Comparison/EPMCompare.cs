using System;
using System.Collections.Generic;
using System.Linq;

using EPM;

using RalroRex;
using RalroRex.Hyperion;

namespace EPMLib.Comparison
{
    public class EPMCompare : xCompare
    {
        /// <summary>
        /// Compares the specified baseline.
        /// </summary>
        /// <param name="baseline">The baseline.</param>
        /// <param name="revised">The revised.</param>
        /// <returns>ComparisonResult.</returns>
        public ComparisonResult Compare(xObject baseline, xObject revised)
        {
            // Every listed logical name goes through Compare<PlanningForm>. Any other name returns
            // the default value, with Properties and Children unset.
            switch (baseline.LogicalName)
            {
                case "EPM.PlanningDimension":
                case "EPM.CompositeForm":
                case "EPM.PlanningForm":
                case "EPM.CalculationManagerRule":
                case "EPM.PlanningApplication":
                case "EPM.PlanningServer":
                case "EPM.PlanType":
                case "EPM.Calculation":
                case "EPM.Report":
                case "EPM.Dimension":
                    return Compare<PlanningForm>(baseline, revised);
                default:
                    return default(ComparisonResult);
            }
        }

        /// <summary>
        /// The compare method.
        /// </summary>
        /// <param name="baseline">The baseline.</param>
        /// <param name="revised">The revised.</param>
        /// <param name="visited">The visited.</param>
        /// <param name="excludeObjects">The exclude Objects.</param>
        /// <typeparam name="T">The 1st type parameter.</typeparam>
        /// <returns>The <see cref="ComparisonResult"/>.</returns>
        public ComparisonResult Compare<T>(xObject baseline, xObject revised, HashSet<Guid> visited = null, bool excludeObjects = false) where T : xObject
        {
            var result = default(ComparisonResult);

            // One set is shared through the whole recursion, so each object ID is compared at most
            // once and cycles end.
            if (visited == null)
                visited = new HashSet<Guid>();

            result.Properties = base.Compare(baseline, revised);
            result.AreEqual = result.Properties.AreEqual;
            result.Children = new Dictionary<string, List<ComparisonResult>>();

            // Both IDs are recorded before the children are walked, so a relationship leading back
            // to either object is skipped.
            if (baseline != null)
                visited.Add(baseline.ID);

            if (revised != null)
                visited.Add(revised.ID);
            
            if (baseline != null && revised != null)
            {
                // Only comparable relationship types whose source has the baseline's logical name
                // count. Distinct leaves one entry per type.
                var baseProps = baseline.Relationships.Where(x => x.Source.LogicalName == baseline.LogicalName && x.MetaData.IsComparable).Select(x => x.LogicalName).Distinct();
                var revProps = revised.Relationships.Where(x => x.Source.LogicalName == baseline.LogicalName && x.MetaData.IsComparable).Select(x => x.LogicalName).Distinct();

                // Union of existing object types
                var unionProps = baseProps.Union(revProps);

                foreach (var property in unionProps)
                {
                    // This should have the objects
                    var baselineChildren = baseline.Relationships.Where(x => x.LogicalName == property).Select(x => x.Target).Where(x => !visited.Contains(x.ID));
                    // This should have the objects
                    var revisedChildren = revised.Relationships.Where(x => x.LogicalName == property).Select(x => x.Target).Where(x => !visited.Contains(x.ID));
                    
                    // Children are paired by UniqueName. A missing side in a pair is null.
                    var zippedChildren = Zip(baselineChildren, revisedChildren);

                    // We start off with the expectation that they match and we can change it in the recursceive function
                    result.Children[property] = new List<ComparisonResult>();
                    foreach (var child in zippedChildren)
                    {
                        // The recursion passes the same visited set, so a child reached under an
                        // earlier type is not compared again.
                        var currentResult = Compare<xObject>(child.Item1, child.Item2, visited, true);

                        if (result.AreEqual && !currentResult.AreEqual)
                            result.AreEqual = false;

                        // Only differing children are kept. An empty list under a type means every
                        // child there matched.
                        if (!currentResult.AreEqual)
                            result.Children[property].Add(currentResult);
                    }
                }
            }
            else if (baseline != null)
            {
                // Only the baseline exists, so the revised side removed it. The object is kept as
                // the source and the result is marked unequal.
                result.AreEqual = false;
                result.Properties.SourceObject = baseline;
                result.Properties.ComparisonStatus = xCompareStatusObject.Removed;
            }
            else if (revised != null)
            {
                // Only the revised object exists, so it was added. It is kept as the target and
                // the result is marked unequal.
                result.AreEqual = false;
                result.Properties.TargetObject = revised;
                result.Properties.ComparisonStatus = xCompareStatusObject.Added;
            }

            return result;
        }

        /// <summary>
        /// Zips the specified base objects.
        /// </summary>
        /// <param name="baseObjects">The base objects.</param>
        /// <param name="revisedObjects">The revised objects.</param>
        /// <returns>List&lt;Tuple&lt;xObject, xObject&gt;&gt;.</returns>
        public List<Tuple<xObject, xObject>> Zip(IEnumerable<xObject> baseObjects, IEnumerable<xObject> revisedObjects)
        {
            // Revised-only objects come first, then every baseline object with its match or null.
            // For example, base [A, B] and revised [B, C] give (null, C), (A, null), (B, B).
            var returnValue = new List<Tuple<xObject, xObject>>();

            // Add any new children from revised
            returnValue.AddRange(
                revisedObjects
                    .Where(revisedObject => !baseObjects.Select(y => y.UniqueName).Contains(revisedObject.UniqueName))
                    .Select(revisedObject => new Tuple<xObject, xObject>(null, revisedObject))
                );

            // Add any objects intersected or removed
            returnValue.AddRange(
                baseObjects
                .Select(baseObject => new Tuple<xObject, xObject>(baseObject, revisedObjects.FirstOrDefault(x => x.UniqueName == baseObject.UniqueName)))
                );

            return returnValue;
        }

        /// <summary>
        /// Only exact equality with an interface in GetInterfaces counts as a match.
        /// </summary>
        public static bool ImplementsInterface(Type type, Type ifaceType)
        {
            Type[] interfaces = type.GetInterfaces();

            for (int i = 0; i < interfaces.Length; i++)
            {
                if (interfaces[i] == ifaceType)
                {
                    return true;
                }

            }
            return false;
        }
    }
}
