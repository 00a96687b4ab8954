/*
 * Mirrors TM1 folders from an FTP server into a local temporary folder and then runs the base
 * folder scan over that copy. Both the whole-tree route (ProcessDirectory) and the single-package
 * route (DownloadFile) end in ProcessFolder on TemporaryOutputFolder. That folder must therefore
 * be set before either is called. Every server call goes through List or Get with the stored
 * credential, and Url turns each root into a full address.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;

namespace FileReader.TM1.FTP
{
    /// <summary>
    /// Copies TM1 data files from an FTP server into TemporaryOutputFolder and reads them there.
    /// Root folders are ftp:// addresses or paths on the host. Entries whose name matches
    /// FolderFilteringExpression are entered as folders; files with an extension listed in
    /// CreateDummyFilesExtensions are created empty instead of being downloaded.
    /// </summary>
    public class TM1FtpFileReader : TM1FileReader
    {
        private readonly string _host;
        private readonly NetworkCredential _credential;

        public TM1FtpFileReader(string host, string username, string password, string directory)
        {
            _host = host;
            _credential = new NetworkCredential(username, password);
            // The FTP reader always has exactly one root, so the First() calls below always find
            // it.
            RootFolder = new[] { directory };
        }

        public string TemporaryOutputFolder { get; set; }
        public string CreateDummyFilesExtensions { get; set; }

        public override bool Validate()
        {
            try
            {
                // Any root whose listing fails makes the reader invalid. Only a WebException is
                // turned into a warning, and other exceptions propagate to the caller.
                foreach (var root in RootFolder) List(Url(root));
                return true;
            }
            catch (WebException e)
            {
                Warnings.Add(e.Message);
                return false;
            }
        }

        public override void ProcessDirectory()
        {
            Directory.CreateDirectory(TemporaryOutputFolder);

            foreach (var root in RootFolder)
                Download(Url(root), TemporaryOutputFolder);

            // The local scan filters the names a second time. FileDataFilteringExpression then
            // decides which downloaded files get their contents read.
            ProcessFolder(TemporaryOutputFolder);
        }

        /// <summary>
        /// The names out of the given list that lie in the first root folder.
        /// </summary>
        public IEnumerable<string> FoundPackages(List<string> packageNames)
        {
            var names = List(Url(RootFolder.First()));
            // The match is a whole-name comparison that ignores case, and the result keeps the
            // order of packageNames.
            return packageNames.Where(p => names.Any(n => string.Equals(n, p, StringComparison.OrdinalIgnoreCase)));
        }

        /// <summary>
        /// Downloads a package from the first root folder, unpacks it and reads its files.
        /// </summary>
        public void DownloadFile(string packageName)
        {
            Directory.CreateDirectory(TemporaryOutputFolder);
            var package = Path.Combine(TemporaryOutputFolder, packageName);
            Get(Url(RootFolder.First()) + "/" + packageName, package);

            // The package is unpacked into the same folder it was saved to. It is then deleted, so
            // the scan below does not list it.
            Reader.UnzipPackage(TemporaryOutputFolder, package);
            File.Delete(package);

            var fileList = Path.Combine(TemporaryOutputFolder, "QDFilelist.txt");
            // When the package carries the file list, empty placeholders are created for the names
            // it lists that were not unpacked.
            if (File.Exists(fileList)) GenerateDummyFiles(fileList, TemporaryOutputFolder);

            ProcessFolder(TemporaryOutputFolder);
        }

        public void deleteTempDirectory()
        {
            Reader.DeleteDirectory(TemporaryOutputFolder, true);
        }

        private string Url(string folder)
        {
            if (folder.StartsWith("ftp://", StringComparison.OrdinalIgnoreCase)) return folder.TrimEnd('/');
            return "ftp://" + _host + "/" + folder.Replace('\\', '/').Trim('/');
        }

        private void Download(string url, string localFolder)
        {
            foreach (var name in List(url))
            {
                // Any trailing slash is removed before taking the last segment, so a listing line
                // such as "sub/}vues/" gives "}vues".
                var entry = Path.GetFileName(name.TrimEnd('/'));

                // IsMatch is false for an empty expression. Here, unlike the base scan, an empty
                // FolderFilteringExpression means no folders are entered. An entry that matches
                // neither expression is skipped.
                if (RecursiveFolders && IsMatch(FolderFilteringExpression, entry))
                {
                    var subFolder = Path.Combine(localFolder, entry);
                    Directory.CreateDirectory(subFolder);
                    Download(url + "/" + entry, subFolder);
                }
                else if (IsMatch(FileFilteringExpression, entry))
                {
                    var target = Path.Combine(localFolder, entry);
                    var extension = Path.GetExtension(entry).TrimStart('.');

                    // The list may be split by '|' or ','. For example, with "cub|feeders",
                    // "sales.cub" has the extension "cub" and is written empty instead of being
                    // fetched.
                    if (!string.IsNullOrEmpty(CreateDummyFilesExtensions) &&
                        CreateDummyFilesExtensions.Split('|', ',').Any(e => string.Equals(e, extension, StringComparison.OrdinalIgnoreCase)))
                        File.WriteAllText(target, string.Empty);
                    else
                        Get(url + "/" + entry, target);
                }
            }
        }

        private List<string> List(string url)
        {
            var request = (FtpWebRequest)WebRequest.Create(url);
            request.Method = WebRequestMethods.Ftp.ListDirectory;
            request.Credentials = _credential;

            using (var response = request.GetResponse())
            using (var reader = new StreamReader(response.GetResponseStream()))
            {
                // Removing empty entries drops the blank line that a trailing newline would
                // otherwise add to the listing.
                return reader.ReadToEnd().Split(new[] { "\r\n", "\n" }, StringSplitOptions.RemoveEmptyEntries).ToList();
            }
        }

        private void Get(string url, string target)
        {
            var request = (FtpWebRequest)WebRequest.Create(url);
            request.Method = WebRequestMethods.Ftp.DownloadFile;
            request.Credentials = _credential;

            using (var response = request.GetResponse())
            using (var stream = response.GetResponseStream())
            using (var file = File.Create(target))
            {
                // File.Create replaces any existing local file, so a second download overwrites
                // the first copy.
                stream.CopyTo(file);
            }
        }
    }
}
