/*
 * Converts enum values to and from text.
 */
namespace RalroRex.Extensions.RalroRex.Extensions;
using System;
using System.ComponentModel;
using System.Reflection;

public static class EnumExtensions
{
    /// <summary>
    /// Finds the enum field whose name matches the value's ToString and returns its first
    /// DescriptionAttribute text; with no attribute, it returns the name itself.
    /// </summary>
    public static string ToDescription<T>(this T source)
    {
        FieldInfo fi = source.GetType().GetField(source.ToString());
        DescriptionAttribute[] attributes = (DescriptionAttribute[])fi.GetCustomAttributes(typeof(DescriptionAttribute), false);
        return attributes.Length > 0 ? attributes[0].Description : source.ToString();
    }

    /// <summary>
    /// Parsing ignores case, and Enum.Parse also accepts numeric text. Exceptions for null or
    /// unknown names are rethrown unchanged.
    /// </summary>
    public static T ParseEnum<T>(string value)
    {
        try
        {
            return (T)Enum.Parse(typeof(T), value, true);
        }
        catch (Exception)
        {
            throw;
        }
    }
}
