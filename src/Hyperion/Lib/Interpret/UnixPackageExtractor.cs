/*
 * Package extractor for Unix that rejects every extraction by throwing
 * PlatformNotSupportedException.
 */
using System;
using System.IO.Compression;

namespace Hyperion.Lib.Interpret
{
    public class UnixPackageExtractor : IPackageExtractor
    {
        public void ExtractToDirectory(string fileName, string outputDirectory)
        {
            throw new PlatformNotSupportedException();
        }
    }
}
