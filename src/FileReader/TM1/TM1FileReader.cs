using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;

namespace FileReader.TM1
{
    /// <summary>
    /// Lists the files of TM1 data folders: files whose name matches FileFilteringExpression are
    /// listed, and their contents are read when the name also matches FileDataFilteringExpression.
    /// Subfolders are entered when RecursiveFolders is set and their name matches
    /// FolderFilteringExpression (the "}subs" and "}vues" folders).
    /// </summary>
    public class TM1FileReader
    {
        public TM1FileReader()
        {
            RecursiveFolders = true;
            FilesProcessed = new List<IFileDetails>();
            Warnings = new List<string>();
        }

        public string[] RootFolder { get; set; }
        public string TempFolder { get; set; }
        public string FileFilteringExpression { get; set; }
        public string FileDataFilteringExpression { get; set; }
        public string FolderFilteringExpression { get; set; }
        public bool RecursiveFolders { get; set; }

        public List<IFileDetails> FilesProcessed { get; protected set; }
        public List<string> Warnings { get; protected set; }

        /// <summary>
        /// True when every root folder exists.
        /// </summary>
        public virtual bool Validate()
        {
            return RootFolder != null && RootFolder.All(Directory.Exists);
        }

        public virtual void ProcessDirectory()
        {
            foreach (var folder in RootFolder ?? new string[0])
            {
                if (!Directory.Exists(folder))
                {
                    Warnings.Add("Folder " + folder + " does not exist.");
                    continue;
                }

                ProcessFolder(folder);
            }
        }

        protected void ProcessFolder(string folder)
        {
            foreach (var file in Directory.GetFiles(folder))
            {
                if (!IsMatch(FileFilteringExpression, file)) continue;

                var details = new FileDetails(file);
                if (IsMatch(FileDataFilteringExpression, file))
                {
                    try
                    {
                        details.ReadContents();
                    }
                    catch (Exception e)
                    {
                        Warnings.Add("File " + file + " could not be read: " + e.Message);
                    }
                }

                FilesProcessed.Add(details);
            }

            if (!RecursiveFolders) return;

            foreach (var subFolder in Directory.GetDirectories(folder))
            {
                if (string.IsNullOrEmpty(FolderFilteringExpression) ||
                    Regex.IsMatch(Path.GetFileName(subFolder), FolderFilteringExpression, RegexOptions.IgnoreCase))
                    ProcessFolder(subFolder);
            }
        }

        protected static bool IsMatch(string expression, string file)
        {
            return !string.IsNullOrEmpty(expression) &&
                   Regex.IsMatch(Path.GetFileName(file), expression, RegexOptions.IgnoreCase);
        }

        /// <summary>
        /// Creates an empty placeholder for every file named in the list (one path a line,
        /// relative to the folder) that the package did not hold, such as cube files.
        /// </summary>
        public static void GenerateDummyFiles(string fileList, string folder)
        {
            foreach (var line in File.ReadAllLines(fileList))
            {
                var name = line.Trim();
                if (name.Length == 0) continue;

                var target = Path.Combine(folder, name.TrimStart('\\', '/'));
                if (File.Exists(target)) continue;

                Directory.CreateDirectory(Path.GetDirectoryName(target));
                File.WriteAllText(target, string.Empty);
            }
        }
    }
}
