/*
 * Returns an enum value's Description attribute text, or its plain name when the field has none.
 */
using System.ComponentModel;
using System.Reflection;

namespace RalroRex.Extensions
{
    public static class EnumExtensions
    {
        public static string ToDescription<T>(this T source)
        {
            // A value with no field of that name, such as a combination of flags, leaves _fInfo
            // null, and the next call throws.
            FieldInfo _fInfo = source.GetType().GetField(source.ToString());

            DescriptionAttribute[] _attributes = (DescriptionAttribute[])_fInfo.GetCustomAttributes(
                typeof(DescriptionAttribute), false);

            if (_attributes != null && _attributes.Length > 0)
                return _attributes[0].Description;
            else
                return source.ToString();
        }
    }
}
