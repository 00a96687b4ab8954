using System;
using System.ComponentModel;

namespace RALVIFEN.Search
{
    /// <summary>
    /// General purpose Extension methods.
    /// </summary>
    public static class IConvertibleExtensions
    {
        /// <summary>
        /// Converts the value of object to type <paramref name="T"/>. Supports nullable types. If object is not convertible (does not implement IConvertible) use obj as T.
        /// </summary>
        /// <typeparam name="T">The type to convert.</typeparam>
        /// <param name="obj">The object being converted.</param>
        /// <returns>If object type supports IConvertible return converted value, otherwise return obj as T.</returns>
        public static T To<T>(this IConvertible obj)
        {
            Type t = typeof(T);
            Type u = Nullable.GetUnderlyingType(t);

            if (u != null)
            {
                // A null input yields null only for a nullable target type; otherwise
                // Convert.ChangeType decides.
                return (obj == null) ? default(T) : (T)Convert.ChangeType(obj, u);
            }
            else
            {
                return (T)Convert.ChangeType(obj, t);
            }
        }

        public static Nullable<T> ToNullable<T>(this Object s) where T : struct
        {
            // Any conversion failure is swallowed and gives an empty nullable, so "abc" as int
            // returns null.
            Nullable<T> result = new Nullable<T>();
            try
            {
                if (s != null)
                {
                    TypeConverter conv = TypeDescriptor.GetConverter(typeof(T));
                    result = (s is T) ? (T)s : (T)conv.ConvertFrom(s);
                }
            }
            catch { }
            return result;
        }


    }
}
