/*
 * Builds a dimension model object from a remote dimension object identified by a Guid. Generic
 * property pairs are applied first, then the name-uniqueness flag and three enum values, each read
 * as a string from a related object. With the dimension name on the shared name stack, each root
 * member is mapped by EssMemberMapper and linked to the dimension in the model.
 */
using Essbase.Clients.Helpers;
using EPM.Enums;
using Hyperion.Contracts;
using Hyperion.Helpers.Helpers;
using Hyperion.Mappers.Member;
using System;
using System.Linq;

namespace Hyperion.Mappers.Dimension
{
    public class EssDimensionMapper : BaseMapper<Guid, EPM.Dimension>
    {

        public EssDimensionMapper(GenerationContext context) : base(context, null)
        {
        }

        public override EPM.Dimension Map(Guid from)
        {
            var valueHelper = new ValueHelper(Context.ServiceUrl);
            var dimension = new EPM.Dimension();
            var propertyHelper = new PropertyHelper(valueHelper);

            var properties = propertyHelper.GetPropertyValuePairs(Context.SessionId, from);
            foreach (var kvp in properties)
            {
                PropertiesDictionary.MapToObject(dimension, kvp.Key, kvp.Value);
            }

            dimension.DimensionNameUniqueness = valueHelper.CallMethod(Context.SessionId, from, "getDimensionNameUniqueness").GetValue<bool>();

            var attributeDimensionType = valueHelper.GetRelatedObjects(Context.SessionId, from, "getAttributeDimensionDataType");
            // Each enum is parsed from the related object's string value, upper-cased with spaces
            // turned into underscores, so "two words" is parsed as TWO_WORDS. Enum.Parse throws
            // when no member matches, and First throws when no related object is returned.
            dimension.AttributeDimensionType = (AttributeDimensionType)Enum.Parse(typeof(AttributeDimensionType), valueHelper.CallMethod(Context.SessionId, attributeDimensionType.Objects.First(), "stringValue").GetValue<string>().ToUpper().Replace(' ', '_'));

            var dimensionCategory = valueHelper.GetRelatedObjects(Context.SessionId, from, "getCategory");
            dimension.Category = (DimensionCategory)Enum.Parse(typeof(DimensionCategory), valueHelper.CallMethod(Context.SessionId, dimensionCategory.Objects.First(), "stringValue").GetValue<string>().ToUpper().Replace(' ', '_'));

            var storageType = valueHelper.GetRelatedObjects(Context.SessionId, from, "getStorageType");
            dimension.StorageType = (StorageType)Enum.Parse(typeof(StorageType), valueHelper.CallMethod(Context.SessionId, storageType.Objects.First(), "stringValue").GetValue<string>().ToUpper().Replace(' ', '_'));
            // This method sets dimension.Name only through the property pairs above, so the pushed
            // name and the unique name depend on those pairs supplying it.
            Context.UniqueName.Push(dimension.Name);
            dimension.UniqueName = EPM.GenerationContectHelper.GetUniqueName(Context.UniqueName);

            var map = new EssMemberMapper(Context);
            var rootMemberObjects = valueHelper.GetRelatedObjects(Context.SessionId, from, "getDimensionRootMember");
            // Only the objects returned by getDimensionRootMember are mapped; EssMemberMapper
            // reads no child members, so deeper members are not walked on this path.
            foreach (var child in rootMemberObjects.Objects)
            {
                EPM.Member member = map.Map(child);
                GenerationHelper.Add(Context.Model, new EPM.DimensionMember(), dimension, member);
            }

            Context.UniqueName.Pop();

            return dimension;
        }


    }
}
