/*
 * Imports one relationship from a JSON object into a context and returns any errors as a list
 * instead of throwing. It creates a relationship from LogicalName and copies every JSON property
 * into it as string data, picking out the source and target names on the way. It then looks up
 * both endpoints in the context. The relationship is added only when both endpoints are found.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

namespace RalroRex
{
  public static partial class Json
  {
    public static List<Exception> JsonImport_Relationships(dynamic rel, xContext context)
    {
      List<Exception> errors = new List<Exception>();
      xRelationship relationship = null;
      if (rel != null)
      {
        try
        {
          // If the JSON lacks one of these fields, it stays empty and the lookup uses the empty
          // name.
          string sourceName = ""; string sourceLogicalName = ""; string targetName = ""; string targetLogicalName = "";
          relationship = xRelationship.CreateClass<xRelationship>(rel["LogicalName"].ToString());

          if (relationship != null)
          {
            foreach (JProperty property in rel)
            {
              if (property.Name == "SourceName") sourceName = rel["SourceName"].ToString().Trim();
              if (property.Name == "SourceLogicalName") sourceLogicalName = rel["SourceLogicalName"].ToString().Trim();
              if (property.Name == "TargetName") targetName = rel["TargetName"].ToString().Trim();
              if (property.Name == "TargetLogicalName") targetLogicalName = rel["TargetLogicalName"].ToString().Trim();
              // Every property is stored as string data, including LogicalName and the four
              // endpoint fields.
              relationship.SetData(property.Name, property.Value.ToString(), null);
            }
            dynamic source = context.GetObject(sourceName, sourceLogicalName);
            dynamic target = context.GetObject(targetName, targetLogicalName);
            if (source != null && target != null)
            {
              relationship.Source = source;
              relationship.Target = target;
              context.AddRelationship(relationship);
            }
            else {
              errors.Add(new JsonImportException(String.Format("Relationship type {0} source {1}:{2} / target {3}:{4} object could not be found", rel["LogicalName"].ToString(), sourceLogicalName, sourceName, targetLogicalName, targetName)));
            }
          }
          else
          {
            errors.Add(new JsonImportException(String.Format("Relationship {0} could not be resolved", rel["LogicalName"].ToString())));
          }

        }
        catch (OutOfMemoryException)
        {
          // Out-of-memory is rethrown here because the general catch below would otherwise record
          // it as an ordinary error.
          throw;
        }
        catch (Exception ex)
        {
          errors.Add(ex);
        }
      }

      return errors;
    }
  }
}
