/*
 * Collects a deduplicated array of types: the target's generic arguments when the target is a
 * Type, then every non-generic type in the assembly declaring KnownTypesProvider.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace RalroRex
{
    public class KnownTypesProvider
    {
        private static Type[] GetKnownTypes(ICustomAttributeProvider knownTypeAttributeTarget)
        {
            List<Type> types = new List<Type>();
            // Any other provider, such as a MethodInfo, or a non-generic type adds nothing here;
            // List<Foo> would add Foo.
            var type = knownTypeAttributeTarget as Type;
            if (null != type)
            {
                var genericArgs = type.GetGenericArguments().ToList();
                if(genericArgs.Any())
                {
                    types.AddRange(genericArgs);
                }
            }
            var currentAssembly = Assembly.GetAssembly(typeof(KnownTypesProvider));
            var currentAssemblyTypes =
                currentAssembly.GetTypes().Where(currType => !currType.IsGenericType).ToList();
            types.AddRange(currentAssemblyTypes);
            return types.Distinct().ToArray();
        }
    }
}
