/*
 * Keeps a definition file's path, size and last update time in the base object's keyed data, and
 * loads the file's content when called through IFileParsingFromFile.ProcessFile. Loading runs in
 * two steps: the file is read into a dynamic object, then Json.JsonImport writes that object into
 * this definition's Context, and each step maps its failures to its own failure code.
 */
using System;
using System.Collections.Generic;
using RalroRex;// as QD;
using Integration.Services.Api.FailureReasons;
using RalroRex.Common;

namespace TM1
{
    public class Definition : xObject, IFileParsingFromFile, ILogging
    {
        #region ILogging Members

        [NonSearchable("")]
        public IQDLogger _logger { get; set; }

        #endregion

        #region IFileParsingFromFile Members
        [NonSearchable("")]
        [CoreDefault(IsComparable = false)]
        public string SourceFile
        {
            get { return base.ValueString("SourceFile"); }
            set { SetData("SourceFile", value); }
        }
        [NonSearchable("")]
        [CoreDefault(IsComparable = false, Order = 30, IsSearchable = false)]
        public string FileSize
        {
            get { return base.ValueString("FileSize"); }
            set { SetData("FileSize", value); }
        }

        [CoreDefault(IsComparable = false)]
        public DateTime? LastUpdateFile
        {
            get { return base.ValueDate("LastUpdateFile"); }
            set { SetData("LastUpdateFile", value); }
        }

        /// <summary>
        /// This is an explicit interface implementation, so only an IFileParsingFromFile reference
        /// can call it; the parameter hides the SourceFile property and is not stored in it.
        /// </summary>
        void IFileParsingFromFile.ProcessFile(string SourceFile)
        {
            dynamic data = null;
            try
            {
                data = xTransport.FromQSonToObject(SourceFile, "$$#@@");
            }
            catch (Exception ex)
            {
                if (_logger != null) _logger.Warn(ex, $"Definition json file {SourceFile} has structural errors");
                // Every exception type from the read step ends here; it is logged only when a
                // logger is set, and the caller sees only the failure code.
                throw new FailureException(Failures.JSON_STRUCTURAL_ERRORS); //Will be picked up in MF2008Decoder for Validation.
            }

            try
            {
                List<Exception> parseExceptions = Json.JsonImport(data, this.Context, SourceFile);
                // Errors that the import collects are logged and not thrown, so a partly parsed
                // file still completes; other exceptions from the import, apart from
                // OutOfMemoryException, propagate unchanged.
                foreach(var ex in parseExceptions)
                    { if(_logger != null) _logger.Warn(ex, $"Definition json file {SourceFile} parsing error"); }
            }
            catch (OutOfMemoryException ex)
                {  throw new FailureException(Failures.JSON_OUT_OF_MEMORY); } //Will be picked up in MF2008Decoder for Validation.
        }
        #endregion
    }
}
