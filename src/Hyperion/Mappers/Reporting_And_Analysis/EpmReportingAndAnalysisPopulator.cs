/*
 * Reads info/listing.xml under an export folder. For each resource element, it loads that
 * resource's XML file and, based on the element's type attribute, maps it to a financial batch,
 * book or report. Each mapped object is added straight to Context.Model; resources of other types
 * are loaded but not mapped. A resource whose file or folder is missing is skipped, while other
 * load errors propagate. The method always returns an empty list, so results reach callers only
 * through the model.
 */
using System.IO;
using System.Collections.Generic;
using System.Xml;
using Hyperion.Contracts;
using Hyperion.Mappers.Reporting_And_Analysis.Financial_Report;

namespace Hyperion.Mappers.Reporting_And_Analysis
{
    public class EpmReportingAndAnalysisPopulator
    {
        private readonly GenerationContext _context;
        private readonly string _pathToProcess;
        private readonly string _pathToListing;

        public EpmReportingAndAnalysisPopulator(GenerationContext context, string pathToProcess)
        {
            _context = context;
            _pathToProcess = pathToProcess;
            // With pathToProcess "X", the listing is X/info/listing.xml, with the platform's
            // separator.
            _pathToListing = Path.Combine(pathToProcess, "info", "listing.xml");
        }

        public List<RalroRex.xObject> Populate()
        {
            var doc = new XmlDocument();
            // This load sits outside the per-resource try block, so a missing listing stops
            // Populate with an exception.
            doc.Load(_pathToListing);

            var resourceNodes = doc.GetElementsByTagName("resource");
            foreach (var resourceNode in resourceNodes)
            {
                try
                {
                    var node = (XmlElement)resourceNode;

                    // With path "P", id "7" and name "Sales", the file is <root>/resource/P/7
                    // (Sales).xml, using the platform's separator.
                    var fullPath = Path.Combine(_pathToProcess, "resource") + Path.DirectorySeparatorChar + node.GetAttribute("path") + Path.DirectorySeparatorChar + node.GetAttribute("id") + " (" + node.GetAttribute("name") + ").xml";


                    var xmlDoc = new XmlDocument();
                    // The file is loaded before its type is checked, so a missing file is skipped
                    // even when its type would not be mapped.
                    xmlDoc.Load(fullPath);

                    switch (node.GetAttribute("type"))
                    {
                        case "application/hyperion-reports-batch":
                            var finBatchMapper = new EpmFinancialBatchMapper(_context);
                            var finBatch = finBatchMapper.Map(xmlDoc);
                            _context.Model.AddObject(finBatch);
                            break;

                        case "application/hyperion-reports-book":
                            var finBookMapper = new EpmFinancialBookMapper(_context);
                            var finBook = finBookMapper.Map(xmlDoc);
                            _context.Model.AddObject(finBook);
                            break;

                        case "application/hyperion-reports-report":
                            var finReportMapper = new EpmFinancialReportMapper(_context);
                            var finReport = finReportMapper.Map(xmlDoc);
                            _context.Model.AddObject(finReport);
                            break;
                    }
                }
                catch (System.IO.DirectoryNotFoundException)
                {
                    // One or more supporting resource files didn't exist.  Ignore
                }
                catch (System.IO.FileNotFoundException)
                {
                    // One or more supporting resource files didn't exist.  Ignore
                }
            }
            
            return new List<RalroRex.xObject>();
        }
    }
}
