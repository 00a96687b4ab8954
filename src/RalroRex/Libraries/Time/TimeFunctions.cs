using System;

namespace RalroRex.Libraries.Time
{
    /// <summary>
    /// #NoCodeCoverage
    /// </summary>
    public static class TimeFunctions
    {
        /// <summary>
        /// Get a formatted timestamp string of the DateTime value.
        /// </summary>
        public static string GetTimestamp( DateTime value )
        {
            // Four fraction digits give 18 characters, sortable as text. For example, 2020-01-02
            // 03:04:05.1234 formats as "202001020304051234".
            return value.ToString( "yyyyMMddHHmmssffff" );
        }

    }
}
