/*
 * Builds an outline from a service-side object identified by a Guid. It reads the object's
 * property-value pairs through the service helper and copies each onto the outline. It then
 * fetches the related dimensions, maps each one with the dimension mapper, numbers it and links
 * the outline to it in the model.
 */
using System;
using EPM;
using Essbase.Clients.Helpers;
using Essbase.Clients.Models;
using Hyperion.Contracts;
using Hyperion.Helpers.Helpers;
using Hyperion.Mappers.Dimension;
using RalroRex;

namespace Hyperion.Mappers.Outline
{
    public class EssOutlineMapper : BaseMapper<Guid, EPM.Outline>
    {
        public EssOutlineMapper(GenerationContext context) : base(context)
        {
        }

        public override EPM.Outline Map(Guid from)
        {
            var helper = new ValueHelper(Context.ServiceUrl);   
            var outline = new EPM.Outline();

            var propertyHelper = new PropertyHelper(helper);
            var pairs = propertyHelper.GetPropertyValuePairs(Context.SessionId, from);

            foreach (var pair in pairs)
            {
                PropertiesDictionary.MapToObject(outline, pair.Key, pair.Value);
            }


            var mapper = new EssDimensionMapper(Context);
            var dims = helper.GetRelatedObjects(Context.SessionId, from, "getDimensions");

            // Order follows the sequence the service returns, starting at 0, so the third
            // dimension gets Order 2.
            var i = 0;
            foreach (var dim in dims.Objects)
            {
                var dimension = mapper.Map(dim);
                dimension.Order = i;
                i++;
                // Only the relationship and the dimension go into the model here; the outline
                // itself is handed back to the caller.
                Context.Model.Add(new OutlineDimension(), outline, dimension);
            }

            return outline;
        }
    }
}
