using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace RalroRex
{
    /// <summary>
    /// Finds classes by name among the loaded assemblies: the model's LogicalNames ("TM1.Cube",
    /// "EPM.PlanningDimension") are class full names, and files and tables name the class to create.
    /// </summary>
    public static class TypesFactory
    {
        private static readonly ConcurrentDictionary<string, Type> _cache = new ConcurrentDictionary<string, Type>(StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// The class whose full name (or assembly-qualified name) is typeName, ignoring case;
        /// the program's own assembly is searched first. Null when none is found or the name is
        /// blank.
        /// </summary>
        public static Type ResolveType(string typeName)
        {
            if (string.IsNullOrWhiteSpace(typeName)) return null;
            typeName = typeName.Trim();

            Type found;
            if (_cache.TryGetValue(typeName, out found)) return found;

            found = typeof(TypesFactory).Assembly.GetType(typeName, false, true)
                    ?? Type.GetType(typeName, false, true);
            if (found == null)
            {
                foreach (var asm in AppDomain.CurrentDomain.GetAssemblies())
                {
                    try
                    {
                        found = asm.GetType(typeName, false, true);
                    }
                    catch (Exception)
                    {
                        found = null;
                    }
                    if (found != null) break;
                }
            }

            // Misses are not kept: an assembly loaded later may still hold the type.
            if (found != null) _cache[typeName] = found;
            return found;
        }

        /// <summary>
        /// Every concrete class in the loaded assemblies that is baseType or derives from it.
        /// </summary>
        public static IEnumerable<Type> GetDerivedTypes(Type baseType)
        {
            if (baseType == null) return Enumerable.Empty<Type>();
            var result = new List<Type>();
            foreach (var asm in AppDomain.CurrentDomain.GetAssemblies())
            {
                if (asm.IsDynamic) continue;
                Type[] types;
                try
                {
                    types = asm.GetTypes();
                }
                catch (ReflectionTypeLoadException e)
                {
                    types = e.Types.Where(t => t != null).ToArray();
                }
                catch (Exception)
                {
                    continue;
                }
                result.AddRange(types.Where(t => t.IsClass && !t.IsAbstract && !t.ContainsGenericParameters && baseType.IsAssignableFrom(t)));
            }
            return result;
        }
    }
}
