/*
 * Describes one file on disk, or one whose contents were supplied directly, and splits its text
 * into lines on demand. The constructor fills the name, folder and extension from the path, and
 * the size and date only when the file exists. ReadContents or the RawFile setter supplies the
 * text. Lines is built from that text on first use and rebuilt after each new RawFile.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace FileReader
{
    public class FileDetails : IFileDetails
    {
        private PagedList<IFileLine> _lines;
        private string _rawFile;

        /// <summary>
        /// Takes name, folder, size and date from the file when it exists; an empty name gives
        /// empty details to be filled by the caller.
        /// </summary>
        public FileDetails(string fullName)
        {
            // Set before the empty check, so ToString still returns the given value (null or
            // empty) when nothing else is filled.
            FullName = fullName;

            if (string.IsNullOrEmpty(fullName)) return;

            Name = System.IO.Path.GetFileName(fullName);
            Extension = System.IO.Path.GetExtension(fullName);
            Path = System.IO.Path.GetDirectoryName(fullName);

            var info = new FileInfo(fullName);
            // For a missing file, FileSize stays 0 and LastModifiedDateUTC stays at DateTime's
            // default value.
            if (info.Exists)
            {
                FileSize = info.Length;
                LastModifiedDateUTC = info.LastWriteTimeUtc;
            }
        }

        public string Name { get; set; }
        public string FullName { get; set; }
        /// <summary>
        /// Defaults to empty rather than null, so an empty-name instance still has a usable
        /// extension.
        /// </summary>
        public string Extension { get; set; } = string.Empty;
        public string Path { get; set; }
        public long FileSize { get; set; }
        public DateTime LastModifiedDateUTC { get; set; }
        public bool IsApi { get; set; }

        public string RawFile
        {
            get { return _rawFile; }
            set
            {
                _rawFile = value;
                // Drops the cached lines so the next read of Lines splits the new text.
                _lines = null;
            }
        }

        public IEnumerable<IFileLine> Lines
        {
            get
            {
                if (_lines == null)
                {
                    _lines = new PagedList<IFileLine>();
                    // A null RawFile gives an empty list. Because "\r\n" is listed first, Windows
                    // endings leave no '\r' behind. For example, "a\r\nb\n" gives three lines:
                    // "a", "b" and "", the last one empty.
                    if (_rawFile != null)
                        foreach (var line in _rawFile.Split(new[] { "\r\n", "\n" }, StringSplitOptions.None))
                            _lines.Add(new FileLine(line));
                }

                return _lines;
            }
        }

        /// <summary>
        /// Reads the whole file into RawFile.
        /// </summary>
        public void ReadContents()
        {
            // This throws when the file cannot be read, and the caller decides what to do. Going
            // through the setter also clears any cached Lines.
            RawFile = File.ReadAllText(FullName);
        }

        public override string ToString()
        {
            return FullName;
        }
    }
}
