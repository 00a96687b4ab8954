/*
 * Compares in memory: it builds the pairings through xComparisonResult or xComparisonResultContext
 * and then sets each pair's status. Property pairs are classified by CompareObjectProperties. In a
 * context, each object and relationship pair is classified first by which sides exist. Each
 * two-sided, comparable pair gets its own xComparisonResult, whose property differences decide
 * between Changed and Equal. The whole call and each compared pair record their own elapsed time.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;


namespace RalroRex
{
    public class DefaultCompare : IXComparer
    {
        /// <summary>
        /// With either transport null, no columns are paired, so the result is empty and reports
        /// AreEqual true.
        /// </summary>
        public xComparisonResult Compare(xTransport SourceObject, xTransport TargetObject)
        {
            Stopwatch timer = new Stopwatch();
            timer.Start();
            xComparisonResult result = new xComparisonResult(SourceObject,TargetObject);
            // Statuses are written into the shared xComparisonProperty objects, so the boolean
            // return value isn't needed here.
            CompareObjectProperties(result.Properties);            
            timer.Stop();
            result.ElapsedMilliseconds = timer.Elapsed.TotalMilliseconds;
            return result;
        }

        public xComparisonResultContext Compare(xContext SourceContext, xContext TargetContext)
        {
            Stopwatch timer = new Stopwatch();
            timer.Start();

            xComparisonResultContext result = new xComparisonResultContext(SourceContext, TargetContext);

            // ToList copies the values, so the loop reads a snapshot while statuses are set on the
            // shared objects in place.
            foreach(var comparisonObj in result.Objects.Values.ToList())
            {
                // An object present only in the source context is marked Added, and one present
                // only in the target is marked Removed.
                if (comparisonObj.SourceObject != null && comparisonObj.TargetObject == null)
                {
                    comparisonObj.ComparisonStatus = xCompareStatusObject.Added;
                    result.AreEqual = false;
                }else if( comparisonObj.SourceObject == null && comparisonObj.TargetObject != null)
                {
                    comparisonObj.ComparisonStatus = xCompareStatusObject.Removed;
                    result.AreEqual = false;
                }
                else
                {
                    // Each entry was created from at least one side, so here both sides are
                    // present; if either side's metadata says not comparable, no property
                    // comparison runs and PropertyDifferences stays null.
                    if(!comparisonObj.SourceObject.MetaData.IsComparable ||
                            !comparisonObj.TargetObject.MetaData.IsComparable)
                        comparisonObj.ComparisonStatus = xCompareStatusObject.NotComparable;
                    else
                    {
                        Stopwatch objTimer = new Stopwatch();
                        objTimer.Start();

                        // The pair gets its own property-level result, nested under
                        // PropertyDifferences with its own timing.
                        xComparisonResult objResult = new xComparisonResult(comparisonObj.SourceObject,
                            comparisonObj.TargetObject);
                        comparisonObj.AreEqual = CompareObjectProperties(objResult.Properties);
                        comparisonObj.PropertyDifferences = objResult;

                        // Differences counts the same three statuses that make
                        // CompareObjectProperties return false, so comparisonObj.AreEqual and the
                        // Changed status agree.
                        if (objResult.Differences.Count() > 0) //Some property is actually different
                        {
                            result.AreEqual = false;
                            objResult.ComparisonStatus = xCompareStatusObject.Changed;
                            comparisonObj.ComparisonStatus = xCompareStatusObject.Changed;
                        }                            
                        else //All is the same, only location can change. Still the object can be considered equal
                        {
                            objResult.ComparisonStatus = xCompareStatusObject.Equal;
                            comparisonObj.ComparisonStatus = xCompareStatusObject.Equal;
                        }

                        objTimer.Stop();
                        objResult.ElapsedMilliseconds = objTimer.Elapsed.TotalMilliseconds;
                    }   
                }
            }


            // Relationship pairs follow the same rules as object pairs, including the
            // source-only-is-Added convention.
            foreach (var comparisonObj in result.Relationships.Values.ToList())
            {
                //A relationship will lack a target if it was renamed and could have different attributes under the same name
                if (comparisonObj.SourceRelationship != null && comparisonObj.TargetRelationship == null)
                {
                    comparisonObj.ComparisonStatus = xCompareStatusObject.Added;
                    result.AreEqual = false;
                }
                else if (comparisonObj.SourceRelationship == null && comparisonObj.TargetRelationship != null)
                {
                    comparisonObj.ComparisonStatus = xCompareStatusObject.Removed;
                    result.AreEqual = false;
                }
                else
                {
                    if (!comparisonObj.SourceRelationship.MetaData.IsComparable ||
                            !comparisonObj.TargetRelationship.MetaData.IsComparable)
                        comparisonObj.ComparisonStatus = xCompareStatusObject.NotComparable;
                    else
                    {
                        Stopwatch objTimer = new Stopwatch();
                        objTimer.Start();

                        xComparisonResult objResult = new xComparisonResult(comparisonObj.SourceRelationship,
                            comparisonObj.TargetRelationship);
                        comparisonObj.AreEqual = CompareObjectProperties(objResult.Properties);
                        comparisonObj.PropertyDifferences = objResult;

                        if (objResult.Differences.Count() > 0) //Some property is actually different
                        {
                            result.AreEqual = false;
                            objResult.ComparisonStatus = xCompareStatusObject.Changed;
                            comparisonObj.ComparisonStatus = xCompareStatusObject.Changed;
                        }
                        else //All is the same, only location can change. Still the object can be considered equal
                        {
                            objResult.ComparisonStatus = xCompareStatusObject.Equal;
                            comparisonObj.ComparisonStatus = xCompareStatusObject.Equal;
                        }

                        objTimer.Stop();
                        objResult.ElapsedMilliseconds = objTimer.Elapsed.TotalMilliseconds;
                    }
                }
            }
            timer.Stop();
            result.ElapsedMilliseconds = timer.Elapsed.TotalMilliseconds;
            return result;
        }

        /// <summary>
        /// Sets each property's status from which sides exist and whether the values are equal, and
        /// returns false if any property ends Added, Removed or ValueChanged; NotComparable
        /// properties don't affect the result.
        /// </summary>
        public bool CompareObjectProperties(Dictionary<string,xComparisonProperty> Properties)
        {
            bool AreEqual = true;

            //First make comparissons based on exact column name
            foreach(var prop in Properties.Values.ToList())
            {
                // A column present only in the source is Added, and one only in the target is
                // Removed, as for objects.
                if(prop.SourceProperty != null && prop.TargetProperty == null)
                {
                    prop.ComparisonStatus = xCompareStatus.Added;
                    AreEqual = false;
                }else if( prop.SourceProperty == null && prop.TargetProperty != null)
                {
                    prop.ComparisonStatus = xCompareStatus.Removed;
                    AreEqual = false;
                } else
                {
                    // Both sides exist past this point, because each entry was created from one of
                    // them.
                    if (!prop.SourceProperty.MetaData.IsComparable ||
                        !prop.TargetProperty.MetaData.IsComparable)
                        prop.ComparisonStatus = xCompareStatus.NotComparable;
                    else
                    {
                        // For entries paired by SetObjectPropertiesForComparison, both keys equal
                        // the dictionary key, so this test holds.
                        if (prop.SourceProperty.Data.Key == prop.TargetProperty.Data.Key)
                        {
                            // Nulls are handled before Equals: both null is Equal, and one null is
                            // a change, e.g. source null with target 5 gives ValueChanged and
                            // makes the method return false.
                            if (prop.SourceProperty.Data.Value == null && prop.TargetProperty.Data.Value == null)
                                prop.ComparisonStatus = xCompareStatus.Equal;
                            else if (prop.SourceProperty.Data.Value == null && prop.TargetProperty.Data.Value != null ||
                                        prop.SourceProperty.Data.Value != null && prop.TargetProperty.Data.Value == null)
                            {
                                prop.ComparisonStatus = xCompareStatus.ValueChanged;
                                AreEqual = false;
                            }else if (!prop.SourceProperty.Data.Value.Equals(prop.TargetProperty.Data.Value))
                            {
                                prop.ComparisonStatus = xCompareStatus.ValueChanged;
                                AreEqual = false;
                            }                            
                            else
                                prop.ComparisonStatus = xCompareStatus.Equal;
                        }
                        else if (prop.SourceProperty.Data.Key == prop.TargetProperty.Data.Key &&
                                    prop.SourceProperty.Data.Value.Equals(prop.TargetProperty.Data.Value))
                            prop.ComparisonStatus = xCompareStatus.Equal;
                    }
                }
                    
            }

            return AreEqual;
        }
    }

    
}
