/*
 * Builds a database model object from a remote cube object identified by a Guid. It reads the cube
 * type, name, description and a set of property pairs through remote calls. The database name is
 * then pushed on the shared name stack, so that a Statistics object and each outline get unique
 * names under it. Each outline is opened before EssOutlineMapper maps it and closed afterwards,
 * and once all outlines are done the cube receives a clearActive call.
 */
using Essbase.Clients.Helpers;
using EPM;
using Hyperion.Contracts;
using Hyperion.Helpers.Helpers;
using Hyperion.Mappers.Outline;
using System;
using System.Linq;

namespace Hyperion.Mappers.Database
{
    public class EssDatabaseMapper : BaseMapper<Guid, EPM.Database>
    {
        public EssDatabaseMapper(GenerationContext context, PlanningConfiguration config) : base(context, config) { }

        public override EPM.Database Map(Guid from)
        {
            var valueHelper = new ValueHelper(Context.ServiceUrl);
            var database = new EPM.Database();

            var cubeType = valueHelper.GetRelatedObjects(Context.SessionId, from, "getCubeType");
            // The cube type is the text of the first related object; First throws if getCubeType
            // returns none.
            database.CubeType = valueHelper.CallMethod(Context.SessionId, cubeType.Objects.First(), "toString").GetValue<string>();

            database.Name = valueHelper.CallMethod(Context.SessionId, from, "getName").GetValue<string>();
            database.Description = valueHelper.CallMethod(Context.SessionId, from, "getDescription").GetValue<string>();

            var propertyHelper = new PropertyHelper(valueHelper);
            var properties = propertyHelper.GetPropertyValuePairs(Context.SessionId, from);
            foreach (var kvp in properties)
            {
                PropertiesDictionary.MapToObject(database, kvp.Key, kvp.Value);
            }

            Context.UniqueName.Push(database.Name);
            database.UniqueName = EPM.GenerationContectHelper.GetUniqueName(Context.UniqueName);

            // The same property pairs fill both the database and a separate Statistic object. The
            // Statistic's unique name is taken with "Statistics" on top of the database name, and
            // "Statistics" is popped before any outline is mapped.
            Context.UniqueName.Push("Statistics");
            var statistic = new Statistic();
            foreach (var kvp in properties)
            {
                PropertiesDictionary.MapToObject(statistic, kvp.Key, kvp.Value);
            }
            statistic.UniqueName = EPM.GenerationContectHelper.GetUniqueName(Context.UniqueName);
            GenerationHelper.Add(Context.Model, new EPM.DatabaseStatistics(), database, statistic);
            Context.UniqueName.Pop();

            var application = valueHelper.CallMethod(Context.SessionId, from, "getApplicationName").GetValue<string>();
            var outlineRelatedBjects = valueHelper.GetRelatedObjects(Context.SessionId, from, "getOutline");
            var map = new EssOutlineMapper(Context);
            foreach (var child in outlineRelatedBjects.Objects)
            {
                // Each outline gets open before Map and close after it, so the outline is only
                // read while it is open.
                valueHelper.CallMethod(Context.SessionId, child, "open");
                EPM.Outline outline = map.Map(child);
                GenerationHelper.Add(Context.Model, new EPM.DatabaseOutline(), database, outline);
                valueHelper.CallMethod(Context.SessionId, child, "close");
            }
            valueHelper.CallMethod(Context.SessionId, from, "clearActive");

            // This pops the database name pushed earlier, which restores the stack the caller
            // passed in.
            Context.UniqueName.Pop();

            return database;
        }


    }
}
