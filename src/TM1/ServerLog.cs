/*
 * Turns a server log file into model objects. When ProcessFile is called through IFileParsing, it
 * splits every line into fields and adds a new ServerLog per line to the same context. The
 * receiving instance only drives the parse and is not itself filled from the file. All values, the
 * date included, are kept as strings, and SourceFile, FileSize and LastUpdateFile are flagged as
 * not comparable.
 */
using FileReader;
using System;
using System.Collections.Generic;
using RalroRex;

namespace TM1
{
    [CoreClassObject(IsSearchable = false)]
    [Serializable]
    public class ServerLog : xObject, IFileParsing
    {
        public string Code
        {
            get { return ValueString(); }
            set { SetData("Code", value); }
        }

        public string Index
        {
            get { return ValueString(); }
            set { SetData("Index", value); }
        }

        public string LogType
        {
            get { return ValueString(); }
            set { SetData("LogType", value); }
        }

        public string LogDateTime
        {
            get { return ValueString(); }
            set { SetData("LogDateTime", value); }
        }

        public string ObjectLogicalName
        {
            get { return ValueString(); }
            set { SetData("ObjectLogicalName", value); }
        }

        public string LogMessage
        {
            get { return ValueString(); }
            set { SetData("LogMessage", value); }
        }


        public override IList<xRelationship> GetRelationshipsWithCustomSerialisationRules()
        {
            throw new NotImplementedException();
        }

        public override string ToString()
        {
            // Formats as "LogType: LogDateTime ObjectLogicalName". For example, LogType "Info",
            // LogDateTime "T1" and ObjectLogicalName "Sales" give "Info: T1 Sales".
            return LogType + ": " + LogDateTime + " " + ObjectLogicalName;
        }

        [CoreDefaultAttribute(IsComparable = false)]
        public string SourceFile
        {
            get { return ValueString(); }
            set { SetData("SourceFile", value); }
        }

        [CoreDefaultAttribute(IsComparable = false)]
        public string FileSize
        {
            get { return ValueString(); }
            set { SetData("FileSize", value); }
        }

        [CoreDefaultAttribute(IsComparable = false)]
        public DateTime? LastUpdateFile
        {
            get { return ValueDate(); }
            set { SetData("LastUpdateFile", value); }
        }

        void IFileParsing.ProcessFile(IFileDetails SourceFile)
        {
            foreach (FileLine FileLine in SourceFile.Lines)
            {
                // Fields are separated by exactly three spaces. For example, "A   B   C" gives
                // Code "A", Index "B" and LogType "C", and leaves the later fields unset. Split
                // always returns at least one item, so every line, even a blank one, produces an
                // object.
                string[] LineItems = FileLine.ToString().Split(new string[] { "   " }, StringSplitOptions.None);

                xObject LogObject = null;

                if (LineItems.Length > 0)
                {
                    LogObject = xObject.CreateClass("TM1.ServerLog");
                    LogObject.SetData("Code", LineItems[0].Trim());
                }

                if (LineItems.Length > 1) LogObject.SetData("Index", LineItems[1].Trim());

                if (LineItems.Length > 2) LogObject.SetData("LogType", LineItems[2].Trim());

                if (LineItems.Length > 3) LogObject.SetData("LogDateTime", LineItems[3].Trim());

                if (LineItems.Length > 4) LogObject.SetData("ObjectLogicalName", LineItems[4].Trim());

                // Pieces after the sixth are dropped, so a message that itself contains three
                // spaces keeps only its first part.
                if (LineItems.Length > 5) LogObject.SetData("LogMessage", LineItems[5].Trim());

                if (LogObject != null)
                {
                    this.Context.AddObject(LogObject);
                }
            }
        }
    }
}
