// Stand-in for FileOperations, a file helper library that is not served: the FileHandler members
// TM1Offline calls, over System.IO and System.IO.Compression.
using System.IO;
using System.IO.Compression;

namespace FileOperations
{
    public static class FileHandler
    {
        /// <summary>
        /// Creates the folder and any missing parents; an existing folder is left as it is.
        /// </summary>
        public static void CreateDirectory(string path)
        {
            Directory.CreateDirectory(path);
        }

        /// <summary>
        /// Copies source to target, replacing a target that exists.
        /// </summary>
        public static void CopyFile(string source, string target)
        {
            File.Copy(source, target, true);
        }

        /// <summary>
        /// Writes file into the zip archive at zipPath as entryName (under folder when entryName is
        /// empty), replacing an entry of that name.
        /// </summary>
        public static void AddFileToZip(string file, string folder, string zipPath, string entryName)
        {
            if (string.IsNullOrEmpty(entryName))
                entryName = folder.TrimEnd('/') + "/" + Path.GetFileName(file);
            using (var archive = ZipFile.Open(zipPath, ZipArchiveMode.Update))
            {
                archive.GetEntry(entryName)?.Delete();
                archive.CreateEntryFromFile(file, entryName);
            }
        }
    }
}
