/*
 * Declares a mapper from a Guid to a PlanningApplication; its constructor only passes the context
 * to BaseMapper.
 */
using System;
using EPM;
using Hyperion.Contracts;
using Hyperion.Helpers.Files;

namespace Hyperion.Mappers.Planning.Plan_Type
{
    public class EpmPlanTypeMapper : BaseMapper<Guid, PlanningApplication>
    {
        public EpmPlanTypeMapper(GenerationContext context) : base(context)
        {
        }
    }
}
