/*
 * Tells CsvHelper which header name supplies each ExchangeRate property when exchange rate CSV
 * data is read.
 */
using System.Linq;

using CsvHelper.Configuration;
using EPM;

namespace EPM
{
    public sealed class ExchangeRateClassMap : ClassMap<ExchangeRate>
    {
        public ExchangeRateClassMap()
        {
            Map(m => m.Table, true).Name("Table");
            // Every header after Table begins with a space, as in a header line written "Table,
            // Description". The names must match exactly, and ExchangeRate's setters then trim the
            // values that follow.
            Map(m => m.Description, true).Name(" Description");
            Map(m => m.FromCurrency, true).Name(" From Currency");
            Map(m => m.ToCurrency, true).Name(" To Currency");
            Map(m => m.Method, true).Name(" Method");
            Map(m => m.Historical, true).Name(" Historical");
            Map(m => m.BegBalance, true).Name(" Beg Balance");
            Map(m => m.Year, true).Name(" Year");
            Map(m => m.Period, true).Name(" Period");
            Map(m => m.Average, true).Name(" Average");
            Map(m => m.Ending, true).Name(" Ending");
        }


    }

}
