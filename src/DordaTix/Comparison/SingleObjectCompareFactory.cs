/*
 * Chooses the comparer for a single model object by looking it up by id and matching its exact
 * runtime type. Cubes, dimensions, processes, chores and native views each get their own comparer,
 * built with the factory's logger and credentials, and any other type yields null.
 */
using System;
using TM1;
using RalroRex;
using RalroRex.Common;
using RalroRex.Encryption;

namespace DordaTix.Comparison
{
    public class SingleObjectCompareFactory
    {     
        private readonly IQDLogger _logger;
        private readonly GlobalCredentials _globalCredentials;

        public SingleObjectCompareFactory(IQDLogger logger, GlobalCredentials globalCredentials)
        {
            _logger = logger;
            _globalCredentials = globalCredentials;
        }
   
        public ISingleObjectCompare GetComparisonService(Guid objectId, xContext model)
        {
            var type = model.GetObject(objectId);

            // The checks use exact type equality, so a subclass of one of these types falls
            // through to null.
            if (type.GetType() == typeof(Cube))
                return new TM1CubeCompare(_logger, _globalCredentials);

            if (type.GetType() == typeof(Dimension))
                return new TM1DimensionCompare(_logger, _globalCredentials);

            if (type.GetType() == typeof(Process))
                return new TM1ProcessCompare(_logger, _globalCredentials);

            if (type.GetType() == typeof(Chore))
                return new TM1ChoreCompare(_logger, _globalCredentials);

            if (type.GetType() == typeof(NativeView))
                return new TM1NativeViewCompare(_logger, _globalCredentials);

            return null;
        }
    }
}
