/*
 * Lists a directory's files filtered by extension and reads a whole file into one string; each
 * method takes its own path argument instead of PathToProcess.
 */
using System.IO;
using System.Linq;
using System.Text;

namespace Hyperion.Helpers.Files
{
    public class FileReader
    {
        public string PathToProcess { get; set; }

        public FileReader(string pathToProcess)
        {
            PathToProcess = pathToProcess;
        }

        /// <summary>
        /// Only top-level files are listed. The extension is given without its dot and compared
        /// case-insensitively, so "txt" drops both a.txt and B.TXT.
        /// </summary>
        public string[] GetFilePathsForDirectoryExceptType(string path, string extension)
        {
            string[] result = Directory.GetFiles(path);
            return result.Where(x => !x.ToLower().EndsWith("." + extension.ToLower())).ToArray();
        }

        public string[] GetFilePathsForDirectoryWithType(string path, string extension, bool includeSubDirectories = false)
        {
            if (includeSubDirectories)
            {
                // The "*.ext" search pattern is matched by the file system API, not by the
                // lowercase suffix test that the top-level branch below uses.
                return Directory.EnumerateFiles(path, "*." + extension, SearchOption.AllDirectories).ToArray();
            }

            string[] result = Directory.GetFiles(path);
            return result.Where(x => x.ToLower().EndsWith("." + extension.ToLower())).ToArray();
        }

        public string GetFileContentsAsString(string path)
        {
            StringBuilder stringBuilder = new StringBuilder();
            // FileShare.ReadWrite lets the read succeed while another process still holds the file
            // open for writing. AppendLine ends every line, including the last, with
            // Environment.NewLine.
            using (FileStream fileStream = File.Open(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            using (BufferedStream bufferedStream = new BufferedStream(fileStream))
            using (StreamReader streamReader = new StreamReader(bufferedStream))
            {
                string line;
                while ((line = streamReader.ReadLine()) != null)
                {
                    stringBuilder.AppendLine(line);
                }
            }

            return stringBuilder.ToString();
        }
    }
}
