/*
 * Thin wrappers over System.IO that the readers use to create, test and remove folders and to
 * unpack downloaded packages. Each method passes straight through to the framework call, except
 * UnzipPackage, which picks a route from the package extension.
 */
using System;
using System.IO;
using System.IO.Compression;
using RalroRex.Extensions;

namespace FileReader
{
    /// <summary>
    /// File system helpers shared by the readers.
    /// </summary>
    public static class Reader
    {
        public static void CreateDirectory(string path)
        {
            Directory.CreateDirectory(path);
        }

        public static bool FileExists(string path)
        {
            return File.Exists(path);
        }

        /// <summary>
        /// Unpacks a .zip package into the destination folder (existing files are replaced); any
        /// other package (QDPackage.7z) goes through 7-Zip.
        /// </summary>
        public static void UnzipPackage(string destinationFolder, string package)
        {
            // Creates the destination first, so both routes can write into it.
            Directory.CreateDirectory(destinationFolder);

            // The extension check ignores case, so "PKG.ZIP" takes the zip route.
            if (string.Equals(Path.GetExtension(package), ".zip", StringComparison.OrdinalIgnoreCase))
            {
                using (var archive = ZipFile.OpenRead(package))
                {
                    foreach (var entry in archive.Entries)
                    {
                        var target = Path.Combine(destinationFolder, entry.FullName);
                        // An entry with an empty Name is a folder entry, such as "cubes/". Only
                        // its folder is created, and nothing is extracted for it.
                        if (string.IsNullOrEmpty(entry.Name))
                        {
                            Directory.CreateDirectory(target);
                            continue;
                        }
                        // The parent folder is created first because entries can name nested paths
                        // whose folders have no entries of their own.
                        Directory.CreateDirectory(Path.GetDirectoryName(target));
                        entry.ExtractToFile(target, true);
                    }
                }
            }
            else
            {
                FileExtensions.ExtractFile(package, destinationFolder);
            }
        }

        public static void DeleteDirectory(string path, bool recursive)
        {
            // Deleting a folder that does not exist does nothing, with no exception.
            if (Directory.Exists(path))
                Directory.Delete(path, recursive);
        }
    }
}
