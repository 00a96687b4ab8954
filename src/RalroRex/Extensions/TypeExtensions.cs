using System;
using System.Reflection;

namespace RalroRex.Extensions
{
    /// <summary>
    /// Provides extension methods for the Type which allow property checks.
    /// </summary>
    public static class TypeExtensions
    {

        /// <summary>
        /// Runs a property check on the type passed in to see if the specified property exists.
        /// </summary>
        /// <param name="type">The external type</param>
        /// <param name="propertyName">The name of the property</param>
        /// <returns>bool indicating whether the property exists.</returns>
        public static bool HasProperty(this Type type, string propertyName)
        {
            return type.GetProperty(propertyName) != null;
        }

        /// <summary>
        /// Runs a property check over the type using the bindingflags specified.
        /// </summary>
        /// <param name="type">The external type</param>
        /// <param name="propertyName">The name of the property</param>
        /// <param name="bindingFlags">The BindingFlags</param>
        /// <returns>bool indicating whether the property exists.</returns>
        public static bool HasProperty(this Type type, string propertyName, BindingFlags bindingFlags)
        {
            return type.GetProperty(propertyName, bindingFlags) != null;
        }

        /// <summary>
        /// True for a type holding a collection of items (any IEnumerable except string).
        /// </summary>
        public static bool IsCollectionType(this Type type)
        {
            return type != typeof(string) && typeof(System.Collections.IEnumerable).IsAssignableFrom(type);
        }

    }
}
