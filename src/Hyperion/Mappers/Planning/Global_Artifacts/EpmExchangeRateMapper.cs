/*
 * Turns each CSV file under Exchange Rates into an ExchangeRateFile named after the file. Each row
 * is read through CsvHelper using ExchangeRateClassMap and becomes one ExchangeRate. A rate's
 * unique name is the current name path, which ends with the file name, followed by its from
 * currency, to currency, year and period in brackets. The file name is pushed before the rows are
 * named and popped before the next file.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using CsvHelper;
using EPM;
using Hyperion.Contracts;
using Hyperion.Helpers.Files;
using RalroRex;

namespace Hyperion.Mappers.Planning.Global_Artifacts
{
    using Hyperion.Helpers.Files;
    public class EpmExchangeRateMapper : BaseMapper<FileReader, List<ExchangeRateFile>>
    {
        public EpmExchangeRateMapper(GenerationContext context) : base(context)
        {
        }

        public override List<ExchangeRateFile> Map(FileReader from)
        {
            var locationPath = Path.Combine(from.PathToProcess, "Exchange Rates");
            var exchangeRateFiles = new List<ExchangeRateFile>();

            if (Directory.Exists(locationPath))
            {
                var filePaths = from.GetFilePathsForDirectoryWithType(locationPath, "csv");

                foreach (var path in filePaths)
                {
                    using (var sr = new StreamReader(path))
                    using (var reader = new CsvReader(sr))
                    {
                        // Setting both handlers to null turns off header validation and
                        // missing-field errors, so rows lacking a mapped column still load and
                        // that property keeps its default.
                        reader.Configuration.HeaderValidated = null;
                        reader.Configuration.MissingFieldFound = null;
                        reader.Configuration.RegisterClassMap<ExchangeRateClassMap>();

                        var exchangeRates = reader.GetRecords<ExchangeRate>();
                        var result = new ExchangeRateFile {Name = Path.GetFileNameWithoutExtension(path)};
                        result.Context = Context.Model;
                        Context.UniqueName.Push(result.Name);
                        
                        // GetRecords reads lazily, and ToList pulls every row while the stream is
                        // still open.
                        foreach (var exchangeRate in exchangeRates.ToList())
                        {
                            // A row with EUR, USD, FY1 and P1 gives "[EUR].[USD].[FY1].[P1]",
                            // which is appended after a dot to the file-level unique name.
                            var uniqueNameTemplate = $"[{exchangeRate.FromCurrency}].[{exchangeRate.ToCurrency}].[{exchangeRate.Year}].[{exchangeRate.Period}]";
                            exchangeRate.UniqueName = $"{Context.UniqueName.GetUniqueName()}.{uniqueNameTemplate}";
                            result.Add(new ExchangeRateFileExchangeRate(), exchangeRate);
                        }

                        Context.UniqueName.Pop();

                        exchangeRateFiles.Add(result);
                    }

                  
                }
            }

            return exchangeRateFiles;
        }
    }
}
