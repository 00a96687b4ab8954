/*
 * Builds an absolute path to a test resource. It walks up from the executing assembly's folder to
 * the nearest folder named projectFolderName and appends the relative path to it.
 */
using System;
using System.IO;
using System.Reflection;

namespace RalroRex.Hyperion.Helpers
{
    public class TestResourceHelper
    {
        public string GetFullResourceFilePath(string projectFolderName, string filePathFromProjectFolder, bool ignoreCase = false)
        {
            // Adds a single leading backslash so plain concatenation works, e.g. "Proj" folder
            // plus "data\a.json" ends in "Proj\data\a.json".
            if (!filePathFromProjectFolder.StartsWith("\\"))
            {
                filePathFromProjectFolder = "\\" + filePathFromProjectFolder;
            }
            
            var myFile = new FileInfo(Assembly.GetExecutingAssembly().Location);
            DirectoryInfo directory = myFile.Directory;
            // The search starts at the assembly's own folder, which can itself match. Reaching the
            // root without a match leaves null, which throws below.
            while (directory != null && !directory.Name.Equals(projectFolderName, ignoreCase ? StringComparison.InvariantCultureIgnoreCase : StringComparison.InvariantCulture))
            {
                directory = directory.Parent;
            }

            if (directory == null)
                throw new Exception("Something went wrong finding the file. You probably have not provided the correct project file name.");
            return directory.FullName + filePathFromProjectFolder;
        }
    }
}
