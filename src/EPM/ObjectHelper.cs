using System;
using System.Linq;

using RalroRex;

namespace EPM
{
    /// <summary>
    /// Class ObjectHelper.
    /// </summary>
    public static class ObjectHelper
    {
        /// <summary>
        /// Adds the specified relationship from the current object to the other object.
        /// </summary>
        public static void Add(this xObject from, xRelationship relationship, xObject to)
        {
            relationship.Source = from;
            relationship.SourceID = from.ID;
            relationship.Target = to;
            relationship.TargetID = to.ID;
            // The target is added only when no object with its ID is in the context, so linking to
            // the same object again does not add it twice.
            if (from.Context.Objects.GetByID(to.ID) == null)
                from.Context.AddObject(to, false);
            from.Context.AddRelationship(relationship);
        }

        /// <summary>
        /// Gets the name of the property.
        /// </summary>
        /// <typeparam name="T">The target type</typeparam>
        /// <param name="propertyExpression">The property expression.</param>
        /// <returns>System.String.</returns>
        public static string GetPropertyName<T>(System.Linq.Expressions.Expression<System.Func<T>> propertyExpression)
        {
            // Only a member access body such as () => Foo works. Any other body makes the cast
            // null, and reading Member then throws.
            return (propertyExpression.Body as System.Linq.Expressions.MemberExpression).Member.Name;
        }
    }
}
