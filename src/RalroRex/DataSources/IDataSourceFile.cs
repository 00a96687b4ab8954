/*
 * Describes a file read as a data source: its location, name, size and extension as strings,
 * optional UTC timestamps, author and raw content.
 */
using System;

namespace RalroRex.DataSources
{
    public interface IDataSourceFile
    {
        String FilePath { get; set; }
        String FileName { get; set; }
        DateTime? CreationDateUTC { get; set; }
        DateTime? LastModifiedDateUTC { get; set; }
        String FileSize { get; set; }
        String Extension { get; set; }
        String Author { get; set; }
        String RawContent { get; set; }
    }
}
