/*
 * Builds an application model object from a remote application object identified by a Guid,
 * reading each value through ValueHelper calls made with the context's session. The description,
 * name, storage type and a generic set of property pairs are filled in first. The application name
 * is then pushed on the shared unique-name stack. While it is there, each cube is mapped by
 * EssDatabaseMapper, numbered and linked to the application in the model.
 */
using Essbase.Clients.Helpers;
using Hyperion.Contracts;
using Hyperion.Helpers.Helpers;
using Hyperion.Mappers.Database;
using System;
using System.Linq;

namespace Hyperion.Mappers.Application
{
    public class EssApplicationMapper : BaseMapper<Guid, EPM.Application>
    {

        public EssApplicationMapper(GenerationContext context, PlanningConfiguration config) : base(context, config)
        {
        }

        public override EPM.Application Map(Guid from)
        {
            var valueHelper = new ValueHelper(Context.ServiceUrl);

            var application = new EPM.Application();
            application.Description = valueHelper.CallMethod(Context.SessionId, from, "getDescription").GetValue<string>();
            application.Name = valueHelper.CallMethod(Context.SessionId, from, "getName").GetValue<string>();
            var child = valueHelper.GetRelatedObjects(Context.SessionId, from, "getDataStorageType");
            // The storage type is the first related object's integer value cast straight to the
            // enum; First throws if getDataStorageType returns no object.
            application.StorageType = (EPM.Enums.StorageType)valueHelper.CallMethod(Context.SessionId, child.Objects.First(), "intValue").GetValue<int>();

            var propertyHelper = new PropertyHelper(valueHelper);
            var properties = propertyHelper.GetPropertyValuePairs(Context.SessionId, from);
            foreach (var kvp in properties)
            {
                PropertiesDictionary.MapToObject(application, kvp.Key, kvp.Value);
            }

            // This name must stay pushed while the databases are mapped and be popped afterwards,
            // or later siblings would be named under this application.
            Context.UniqueName.Push(application.Name);
            application.UniqueName = EPM.GenerationContectHelper.GetUniqueName(Context.UniqueName);
            var map = new EssDatabaseMapper(Context, Config);
            var childObjects = valueHelper.GetRelatedObjects(Context.SessionId, from, "getCubes");
            // Databases are numbered from 0 in the order getCubes returns them, so three cubes get
            // 0, 1 and 2.
            var order = 0;

            foreach (var o in childObjects.Objects)
            {
                EPM.Database database = map.Map(o);
                database.Order = order;
                GenerationHelper.Add(Context.Model, new EPM.ApplicationDatabase(), application, database);
                order = order + 1;
            }

            Context.UniqueName.Pop();

            return application;

        }


    }
}
