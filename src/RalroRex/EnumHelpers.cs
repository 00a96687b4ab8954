/*
 * Parses a string into enum type T, ignoring case, either as a static call or as an extension
 * method; text that matches no member throws.
 */
using System;
using System.Linq.Expressions;

namespace RalroRex
{
    public static class EnumHelpers
    {
        public static T ParseEnum<T>(string value)
        {
            return (T)Enum.Parse(typeof(T), value, true);
        }

        public static T ToEnum<T>(this string value)
        {
            return (T)Enum.Parse(typeof(T), value, true);
        }
    }
}
