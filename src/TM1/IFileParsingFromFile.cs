/*
 * Parsing contract that takes a file as a plain string, with source path, size and update time.
 */
using System;


namespace TM1
{
    public interface IFileParsingFromFile
    {
        /// <summary>
        /// Unlike FileSize, SourceFile carries no NonSearchable attribute.
        /// </summary>
        [RalroRex.CoreDefaultAttribute(IsComparable = false)]
        string SourceFile { get; set; }
        [RalroRex.NonSearchable("")]
        [RalroRex.CoreDefaultAttribute(IsComparable = false, IsSearchable = false)]
        string FileSize { get; set; }
        [RalroRex.CoreDefaultAttribute(IsComparable = true)]
        DateTime? LastUpdateFile { get; set; }

        void ProcessFile(string File);
    }
}
