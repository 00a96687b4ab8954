/*
 * Base for every mapper here: it holds the shared generation context and an optional planning
 * configuration, and declares a single Map step that turns a T into a U.
 */
using Hyperion.Contracts;

namespace Hyperion.Mappers
{
    public abstract class BaseMapper<T, U>
    {
        protected readonly GenerationContext Context;
        /// <summary>
        /// Null unless a subclass passes one; none of the mappers here passes it.
        /// </summary>
        protected readonly PlanningConfiguration Config;

        protected BaseMapper(GenerationContext context, PlanningConfiguration config = null)
        {
            Context = context;
            Config = config;
        }

        public abstract U Map(T from);
    }
}
