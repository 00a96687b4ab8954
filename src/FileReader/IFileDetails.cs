using System;
using System.Collections.Generic;

namespace FileReader
{
    /// <summary>
    /// A file found by a reader: its name, place, size and date, and its contents when the reader
    /// was asked to read them (or when they came from the API rather than from disk).
    /// </summary>
    public interface IFileDetails
    {
        string Name { get; set; }
        string FullName { get; set; }
        /// <summary>
        /// With the dot, for example ".pro".
        /// </summary>
        string Extension { get; set; }
        /// <summary>
        /// The folder holding the file.
        /// </summary>
        string Path { get; set; }
        long FileSize { get; set; }
        DateTime LastModifiedDateUTC { get; set; }
        /// <summary>
        /// The lines of RawFile; empty when the contents were not read.
        /// </summary>
        IEnumerable<IFileLine> Lines { get; }
        string RawFile { get; set; }
        bool IsApi { get; set; }
    }
}
