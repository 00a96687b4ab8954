/*
 * Represents a dimension subset and builds it from a subset file. ProcessFile parses the file's
 * lines into this object with the shared FileCodes instance. It then derives the owning dimension
 * from the folder name, sets the name, unique name and type, and links the subset under that
 * dimension with a DimensionSubset relationship. Parent, Search and GetFilePathForDeployment all
 * depend on that link, so they only give useful results after it exists. Elements are attached
 * separately through AddElement.
 */
using System;
using FileReader;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using RalroRex;

namespace TM1
{
    [CoreClassObject(PersistObject = true, IsComparable = true)]
    public class Subset : xObject, IObjectInvalid, IFileParsing
    {
        public Subset()
            : base()
        {
            this.isInvalid = false;
        }

        public Subset(string Name, string SubsetAlias = "", string SubsetExpression = "", string SubsetExpandAbove = "")
            : base()
        {
            this.Name = Name;
            this.SubsetAlias = SubsetAlias;
            this.SubsetExpression = SubsetExpression;
            this.SubsetExpandAbove = SubsetExpandAbove;
            this.isInvalid = false;
        }

        /// <summary>
        /// Scans this object's own relationships for a DimensionSubset whose target is this subset
        /// and whose source is a Dimension. Returns null when no dimension is linked.
        /// </summary>
        public Dimension Parent
        {
            get
            {
                return (from d in Relationships where d.Source.GetType() == typeof(Dimension) && d.GetType() == typeof(DimensionSubset) && (d.Target == this) select d.Source).Cast<Dimension>().FirstOrDefault();
            }
        }

        [NonSearchable]
        public Dimension Search
        {
            get
            {
                // Gives the same answer as Parent, but finds it through the context-wide
                // relationship store by type and this ID instead of the local relationship list.
                xRelationship xRelationship = Context.Relationships.GetFirstByTypes(typeof(Dimension), typeof(DimensionSubset), typeof(Subset), ID);
                return xRelationship == null ? null : (Dimension)xRelationship.Source;
            }
        }


        public override string GetFilePathForDeployment()
        {
            // Needs a parent dimension, since Parent.Name is read directly. For dimension "Region"
            // and subset "Europe" the path is "Region}subs/Europe.sub".
            return Parent.Name + @"}subs/" + Name + ".sub";
        }


        [NonSearchable]
        public List<Element> Elements
        {
            get
            {
                return (from d in Relationships where d.Target.GetType() == typeof(Element) && d.GetType() == typeof(Relationship) select d.Target).Cast<Element>().ToList();
            }
        }

        [CoreDefaultAttribute(IsComparable = true)]
        public string Name
        {
            get { return ValueString(); }
            set { SetData("Name", value); }
        }

        [NonSearchable]
        [CoreDefaultAttribute(IsComparable = false)]
        public string UniqueName
        {
            get { return ValueString(); }
            set { SetData("UniqueName", value); }
        }

        [CoreDefaultAttribute(IsComparable = true)]
        public string SubsetAlias
        {
            get { return ValueString(); }
            set { SetData("SubsetAlias", value); }
        }

        [CoreDefaultAttribute(IsComparable = true)]
        public string SubsetExpression
        {
            get { return ValueString(); }
            set { SetData("SubsetExpression", value); }
        }

        [CoreDefaultAttribute(IsComparable = true)]
        public string SubsetExpandAbove
        {
            get { return ValueString(); }
            set { SetData("SubsetExpandAbove", value); }
        }

        [CoreDefaultAttribute(IsComparable = true)]
        public int NumberOfElements
        {
            get { return ValueInt(); }
            set { SetData("NumberOfElements", value); }
        }

        [CoreDefaultAttribute]
        public string SubsetDate
        {
            get { return ValueString(); }
            set { SetData("SubsetDate", value); }
        }

        [CoreDefaultAttribute(IsComparable = true)]
        public string SubsetType
        {
            get { return ValueString(); }
            set { SetData("SubsetType", value); }
        }

        [System.ComponentModel.DefaultValue(false)]
        [CoreDefaultAttribute(Order = 12, IsSearchable = true, IsComparable = true)]
        public bool isInvalid
        {
            get { return this.ValueBoolean(); }
            set { this.SetData("isInvalid", value); }
        }

        /// <summary>
        /// Blank or whitespace names return null and change nothing. Otherwise a new Element is
        /// created and linked by a plain Relationship, which is the type Elements reads back.
        /// </summary>
        public Element AddElement(string ElementName)
        {
            if (!string.IsNullOrWhiteSpace(ElementName))
            {
                Element Element = new Element(ElementName);
                this.AddRelationship(typeof(Relationship), Element);
                return Element;
            }

            return null;
        }

        public override string ToString()
        {
            return Name;
        }

        [NonSearchable]
        public RalroRex.Common.IQDLogger _logger { get; set; }

        [XmlIgnore]
        [NonSearchable]
        public FileCodes fCode
        {
            get
            {
                // Created on first read and held in a static field, so every Subset shares one
                // FileCodes, built with the logger of whichever instance reads it first. Setting
                // it replaces it for all instances.
                if (_codefile == null)
                    _codefile = new FileCodes("SUBSET", _logger);
                return _codefile;
            }
            set
            {
                _codefile = null;
                _codefile = value;
            }
        }

        [XmlIgnore]
        protected static FileCodes _codefile = null;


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
            Interpreter.ResultTree rt = new Interpreter.ResultTree()
            {
                TargetObject = this
            };
            Interpreter.ResultTree Tree = Interpreter.ParseFile(fCode, SourceFile.Lines, 0, rt);
            Tree.Root.ProcessNode(this);

            // Separators are normalized to backslashes before splitting, and only the last segment
            // of SourceFile.Path is examined. That segment must contain "}subs"; for example,
            // "Region}subs" yields dimension "Region".
            string _Dirs = System.IO.Path.GetFullPath(SourceFile.Path).Replace(System.IO.Path.DirectorySeparatorChar, '\\');

            string[] _folders = (_Dirs.Split('\\'));

            string _LastFolder = _folders.Last().ToString();

            int pos = _LastFolder.IndexOf("}subs");

            // Outside a }subs folder, the subset still gets a unique name of ID@Name, is removed
            // from the context, and processing stops. No dimension link is made and SubsetCount is
            // not changed.
            if (pos == -1)
            {
                this.UniqueName = this.ID.ToString() + '@' + this.Name;

                if (_logger != null)
                    _logger.Warn(string.Format("Subset {0} has been skiped because it is located in a folder that is not a valid }}sub folder.", this.Name));
                this.Context.RemoveObject(this);
                return;
            }

            string _LastFolderDimension = _LastFolder.Substring(0, pos);
            if (_logger != null)
                _logger.Info("Processing Dimension File " + this.Name);

            Dimension dimension = Context.GetObject<Dimension>(_LastFolderDimension);

            // An unknown dimension name gets a placeholder Dimension that is marked invalid and
            // added to the context. This subset is marked invalid too, but it is still linked
            // rather than dropped.
            if (dimension == null)
            {
                dimension = new Dimension()
                {
                    isInvalid = true,
                    Description = string.Format("Dimension '{0}' does not exist. Error while creating subsets associated with dimension '{1}'", _LastFolderDimension, _LastFolderDimension),
                    Name = _LastFolderDimension
                };

                this.Context.AddObject(dimension);
                isInvalid = true;
            }

            // The file name without its extension replaces any name set earlier. The unique name
            // joins dimension and subset, for example "Region@Europe".
            string SubsetName = System.IO.Path.GetFileNameWithoutExtension(SourceFile.FullName);

            this.Name = SubsetName;
            this.UniqueName = _LastFolderDimension + '@' + SubsetName;

            // A non-blank expression makes the subset Dynamic. Otherwise a positive element count
            // makes it Static, and a count of zero or less makes it All.
            if (!string.IsNullOrWhiteSpace(SubsetExpression))
                this.SetData("SubsetType", "Dynamic");
            else if (this.NumberOfElements > 0)
                this.SetData("SubsetType", "Static");
            else
                this.SetData("SubsetType", "All");


            dimension.AddRelationship(typeof(DimensionSubset), this);

            // Keeps a context-wide running total of subsets; only those that reach this point are
            // counted.
            int i = this.Context.GetData("SubsetCount").ValueInt();
            Context.SetData("SubsetCount", i + 1);
        }

        public override IList<xRelationship> GetRelationshipsWithCustomSerialisationRules()
        {
            throw new NotImplementedException();
        }
    }
}
