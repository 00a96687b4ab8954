using System;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

namespace RalroRex
{
  public static partial class Json
  {
    /// <summary>
    /// Imports one relationship record and returns every failure as a list instead of throwing; a
    /// null record gives an empty list. OutOfMemoryException is the only exception rethrown.
    /// </summary>
    public static List<Exception> JsonImport_Relationships(dynamic rel, xContext context)
    {
      List<Exception> ret = new List<Exception>();
      xRelationship itm = null;
      if (rel != null)
      {
        try
        {
          string sourceName = ""; string sourceLogicalName = ""; string targetName = ""; string targetLogicalName = "";
          itm = xRelationship.CreateClass<xRelationship>(rel["LogicalName"].ToString());

          if (itm != null)
          {
            foreach (JProperty itm2 in rel)
            {
              // Endpoint names are trimmed before lookup, but SetData below still receives every
              // property's untrimmed text, including these four.
              if (itm2.Name == "SourceName") sourceName = rel["SourceName"].ToString().Trim();
              if (itm2.Name == "SourceLogicalName") sourceLogicalName = rel["SourceLogicalName"].ToString().Trim();
              if (itm2.Name == "TargetName") targetName = rel["TargetName"].ToString().Trim();
              if (itm2.Name == "TargetLogicalName") targetLogicalName = rel["TargetLogicalName"].ToString().Trim();
              itm.SetData(itm2.Name, itm2.Value.ToString(), null);
            }
            // Endpoint keys missing from the record stay empty strings, and the lookup still runs
            // with them.
            dynamic source = context.GetObject(sourceName, sourceLogicalName);
            dynamic target = context.GetObject(targetName, targetLogicalName);
            // The relationship is added to the context only when both endpoints resolve; otherwise
            // one error names all four keys.
            if (source != null && target != null)
            {
              itm.Source = source;
              itm.Target = target;
              context.AddRelationship(itm);
            }
            else {
              ret.Add(new JsonImportException(String.Format("Relationship type {0} source {1}:{2} / target {3}:{4} object could not be found", rel["LogicalName"].ToString(), sourceLogicalName, sourceName, targetLogicalName, targetName)));
            }
          }
          else
          {
            ret.Add(new JsonImportException(String.Format("Relationship {0} could not be resolved", rel["LogicalName"].ToString())));
          }

        }
        catch (OutOfMemoryException)
        {
          throw;
        }
        catch (Exception ex)
        {
          ret.Add(ex);
        }
      }

      return ret;
    }
  }
}
