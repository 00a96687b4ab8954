using System.ComponentModel;

namespace Integration.Services.Api.Helpers
{
    /// <summary>
    /// Extension methods for enums
    /// </summary>
    public static class Enums
    {
        /// <summary>
        /// Returns the enum's Description attribute text, such as "$top" for ODataParameter.Top, or
        /// falls back to ToString.
        /// </summary>
        public static string ToDescription<T>(this T source)
        {
            // Reflection looks up the field named by ToString, so a combined flags value or an
            // undefined value finds no field and GetField returns null.
            DescriptionAttribute[] attributes = (DescriptionAttribute[])source.GetType().GetField(source.ToString()).GetCustomAttributes(typeof(DescriptionAttribute), false);
            // Members without a Description attribute use their own name.
            if (attributes.Length == 0) return source.ToString();
            // Only the first attribute is used; inherit is false, so base-class attributes are not
            // considered.
            // The text given in the attribute is returned exactly as written.
            return attributes[0].Description;
        }
    }
}
