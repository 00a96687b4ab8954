/*
 * Internal contract for a reader's source file path and its character set.
 */
using System;
using System.Data;

namespace RalroRex
{
    internal interface IDataReader
    {
        String FilePath { get; set; }
        String Charset { get; set; }
    }
}
