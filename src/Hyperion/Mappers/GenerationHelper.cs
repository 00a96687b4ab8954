/*
 * Extension methods that attach a relationship to the model: they fill in both endpoint IDs, may
 * add the target object, and append the relationship to the model's relationships.
 */
using RalroRex;

namespace Hyperion.Mappers
{
    public static class GenerationHelper
    {
        public static void Add(this EPM.Model context, xRelationship relationship, xObject source, xObject target)
        {
            relationship.SourceID = source.ID;
            relationship.Source = source;

            relationship.TargetID = target.ID;
            relationship.Target = target;
            // The object overload also sets the Source and Target references, and adds the target
            // only when no object with its ID is there yet, so a shared target is stored once.
            if (context.Objects.GetByID(target.ID) == null)
                context.Objects.Add(target);

            context.Relationships.Add(relationship);
        }
        public static void Add(this EPM.Model context, xRelationship relationship, xContext source, xObject target)
        {
            relationship.SourceID = source.ID;
            relationship.TargetID = target.ID;
            // This overload sets only the IDs and adds the target without checking whether it is
            // already present.
            context.Objects.Add(target);
            context.Relationships.Add(relationship);
        }
    }
}
