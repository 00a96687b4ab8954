using System;
using System.Reflection;

namespace RalroRex.Hyperion.Extensions
{
    /// <summary>
    /// These are the Type counterparts of the object HasProperty helpers, for when there is no
    /// instance.
    /// </summary>
    public static class TypeExtensions
    {
        /// <summary>
        /// Returns true if an objec has a property with the name provided
        /// </summary>
        public static bool HasProperty(this Type type, string propertyName)
        {
            // We can also check the propertyName here if required
            return type.GetProperty(propertyName) != null;
        }

        /// <summary>
        /// Returns true if an objec has a property with the name provided
        /// </summary>
        public static bool HasProperty(this Type type, string propertyName, BindingFlags bindingFlags)
        {
            // With explicit flags, Instance or Static must be included, or no property is found.
            return type.GetProperty(propertyName, bindingFlags) != null;
        }
    }
}
