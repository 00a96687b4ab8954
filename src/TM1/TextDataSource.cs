/*
 * Describes a text file used as a process data source, persisted as an xObject. Its file path,
 * full path, type, source query and user name are kept in the object's key-value data through
 * ValueString and SetData. The CoreDefault attributes give these five properties Order values from
 * 2 to 6.
 */
using FileReader;
using Integration.Services.Api;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using RalroRex;

namespace TM1
{
    [CoreClassObject(PersistObject = true, IsSearchable = false)]
    public class TextDataSource : xObject, IProcessDataSource
    {
        public TextDataSource()
        {
        }
        /// <summary>
        /// Passes the given context to the base xObject, which the parameterless constructor does
        /// not do.
        /// </summary>
        public TextDataSource(xContext Model)
            :base(Model)
        {
        }

        /// <summary>
        /// Reads and writes base.Name directly, rather than the key-value data used by the
        /// properties below.
        /// </summary>
        public string Name
        {
            get { return base.Name; }
            set { base.Name = value; }
        }

        [CoreDefault(Order = 2)]
        public string FilePath
        {
            get { return this.ValueString("FilePath"); }
            set { this.SetData("FilePath", value); }
        }

        [CoreDefault(Order = 3)]
        public string FileFullPath
        {
            get { return this.ValueString("FileFullPath"); }
            set { this.SetData("FileFullPath", value); }
        }

        [CoreDefault(Order = 4)]
        public string Type
        {
            get { return this.ValueString("Type"); }
            set { this.SetData("Type", value); }
        }

        [CoreDefault(Order = 5)]
        public string SourceQuery
        {
            get { return this.ValueString("SourceQuery"); }
            set { this.SetData("SourceQuery", value); }
        }

        [CoreDefault(Order = 6)]
        public string Username
        {
            get { return this.ValueString("Username"); }
            set { this.SetData("Username", value); }
        }

        public override IList<xRelationship> GetRelationshipsWithCustomSerialisationRules()
        {
            throw new NotImplementedException();
        }
    }
}
