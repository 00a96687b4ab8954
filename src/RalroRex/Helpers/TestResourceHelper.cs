using System;
using System.IO;
using System.Linq;
using System.Reflection;

namespace RalroRex.Helpers
{
    /// <summary>
    /// Helper class to find files in directories relative to a local project or the entire solution.
    /// </summary>
    public class TestResourceHelper
    {

        /// <summary>
        /// Find the fully qualified file path of a file within the project directory specified.
        /// </summary>
        /// <param name="projectFolderName">The name of the project folder</param>
        /// <param name="filePathFromProjectFolder">The path from the project folder (including the current executing folder itself (i.e. Debug\\)). This should always start with a leading `\\`</param>
        /// <param name="ignoreCase">Whether to ignore Case; default Case sensitive</param>
        /// <returns>Returns the fully qualified path.</returns>
        /// <exception cref="System.Exception">Something went wrong finding the file. You probably have not provided the correct project file name.</exception>
        public string GetFullResourceFilePath( string projectFolderName, string filePathFromProjectFolder, bool ignoreCase = false )
        {
            // Adds a leading backslash when it is missing, so plain concatenation with the
            // directory forms a valid path, e.g. "Data\\a.json" becomes "\\Data\\a.json".
            if( !filePathFromProjectFolder.StartsWith( "\\" ) )
            {
                filePathFromProjectFolder = "\\" + filePathFromProjectFolder;
            }
            var fileInfo = new FileInfo( Assembly.GetExecutingAssembly().Location );
            var executingDirectory = fileInfo.Directory;

            // Walks up from the executing assembly's folder to the first ancestor with the given
            // name, so the closest matching folder wins.
            while( executingDirectory != null && !executingDirectory.Name.Equals( projectFolderName, ignoreCase ? StringComparison.InvariantCultureIgnoreCase : StringComparison.InvariantCulture ) )
            {
                executingDirectory = executingDirectory.Parent;
            }

            if( executingDirectory == null )
                throw new Exception( "Something went wrong finding the file. You probably have not provided the correct project file name." );

            // The file's existence is never checked; only the path is built.
            return executingDirectory.FullName + filePathFromProjectFolder;
        }

    }
}
