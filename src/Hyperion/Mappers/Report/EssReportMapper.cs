/*
 * Turns the files found in the "Report scripts" subfolder, requested with "xml" as the excluded
 * type, into reports. Each report holds the file name without its extension and the file's full
 * text. It returns an empty list when the subfolder is missing.
 */
using System.Collections.Generic;
using System.IO;
using EPM;
using Hyperion.Contracts;
using Hyperion.Helpers.Files;

namespace Hyperion.Mappers.Report
{
    using Hyperion.Helpers.Files;
    public class EssReportMapper : BaseMapper<FileReader, List<EPM.Report>>
    {
        public EssReportMapper(GenerationContext context) : base(context, null)
        {
        }

        public override List<EPM.Report> Map(FileReader from)
        {
            var reports = new List<EPM.Report>();
            if (Directory.Exists(Path.Combine(from.PathToProcess, "Report scripts")))
            {
                var filePaths = from.GetFilePathsForDirectoryExceptType(Path.Combine(from.PathToProcess, "Report scripts"), "xml");

                foreach (var filePath in filePaths)
                {
                    var report = new EPM.Report();
                    // Because the extension is dropped, "a.txt" and "a.rep" both become "a" and
                    // get the same unique name.
                    report.Name = Path.GetFileNameWithoutExtension(filePath);
                    report.Contents = from.GetFileContentsAsString(filePath);

                    // The push and pop happen around each report, so the stack is unchanged before
                    // the next file.
                    Context.UniqueName.Push(report.Name);
                    report.UniqueName = GenerationContectHelper.GetUniqueName(Context.UniqueName);
                    Context.UniqueName.Pop();

                    reports.Add(report);
                }
            }

            return reports;
        }
    }
}
