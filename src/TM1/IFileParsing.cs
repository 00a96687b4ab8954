/*
 * Contract for objects built from file details, exposing source file, size and last update time.
 */
using System;


namespace TM1
{
    public interface IFileParsing
    {
        [RalroRex.NonSearchable("")]
        [RalroRex.CoreDefaultAttribute(IsComparable = false, IsSearchable = false)]
        string SourceFile { get; set; }
        [RalroRex.NonSearchable("")]
        [RalroRex.CoreDefaultAttribute(IsComparable = false, IsSearchable = false)]
        string FileSize { get; set; }
        /// <summary>
        /// Only the last update time is marked comparable; path and size are marked neither
        /// comparable nor searchable.
        /// </summary>
        [RalroRex.CoreDefaultAttribute(IsComparable = true)]
        DateTime? LastUpdateFile { get; set; }

        void ProcessFile(FileReader.IFileDetails File);
    }
}
