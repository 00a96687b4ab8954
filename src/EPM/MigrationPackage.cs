/*
 * Declares plain XmlSerializer shapes for three documents. A migration Package holds a locale, a
 * user and tasks, each task with a source, a target and artifact patterns. An artifactListing
 * holds resources and folders, and a sourceInfo block holds application details. Every value is
 * kept as a string with no parsing, so sizes, flags and timestamps round-trip as written. These
 * classes use only auto-properties, apart from PlanningServer, the empty object type that other
 * classes' Parent lookups return.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using RalroRex;
using RalroRex.Hyperion;

namespace EPM
{
    /// <summary>
    /// The C# name differs from the XML name. XmlRoot gives User when this is the document root,
    /// and Package's XmlElement gives the same name when it is nested.
    /// </summary>
    [XmlRoot(ElementName = "User")]
    public class FormUser
    {
        [XmlAttribute(AttributeName = "password")]
        public string Password { get; set; }

        [XmlAttribute(AttributeName = "name")]
        public string Name { get; set; }
    }

    [XmlRoot(ElementName = "Source")]
    public class Source
    {
        [XmlAttribute(AttributeName = "application")]
        public string Application { get; set; }

        [XmlAttribute(AttributeName = "project")]
        public string Project { get; set; }

        [XmlAttribute(AttributeName = "product")]
        public string Product { get; set; }

        [XmlAttribute(AttributeName = "type")]
        public string Type { get; set; }
    }

    [XmlRoot(ElementName = "Target")]
    public class Target
    {
        [XmlAttribute(AttributeName = "type")]
        public string Type { get; set; }

        [XmlAttribute(AttributeName = "filePath")]
        public string FilePath { get; set; }
    }

    [XmlRoot(ElementName = "Artifact")]
    public class Artifact
    {
        [XmlAttribute(AttributeName = "pattern")]
        public string Pattern { get; set; }

        [XmlAttribute(AttributeName = "parentPath")]
        public string ParentPath { get; set; }

        /// <summary>
        /// Held as text, so a value such as true is neither checked nor converted.
        /// </summary>
        [XmlAttribute(AttributeName = "recursive")]
        public string Recursive { get; set; }
    }

    [XmlRoot(ElementName = "Task")]
    public class FormTask
    {
        [XmlElement(ElementName = "Source")] public Source Source { get; set; }

        [XmlElement(ElementName = "Target")] public Target Target { get; set; }

        [XmlElement(ElementName = "Artifact")] public List<Artifact> Artifact { get; set; }
    }

    [XmlRoot(ElementName = "Package")]
    public class Package
    {
        [XmlElement(ElementName = "LOCALE")] public string LOCALE { get; set; }

        [XmlElement(ElementName = "User")] public FormUser User { get; set; }

        /// <summary>
        /// Each Task element appears directly under Package, with no wrapper element; the same
        /// holds for Artifact elements inside a task.
        /// </summary>
        [XmlElement(ElementName = "Task")] public List<FormTask> Task { get; set; }
    }

    [XmlRoot(ElementName = "artifactListing")]
    public class ArtifactListing
    {
        /// <summary>
        /// Resources and folders go into separate lists, so the way they interleave in the source
        /// is lost. When writing, XmlSerializer follows declaration order and emits all resource
        /// elements before all folder elements.
        /// </summary>
        [XmlElement(ElementName = "resource")] public List<Resource> Resource { get; set; }

        [XmlElement(ElementName = "folder")]
        public List<Folder> Folder { get; set; }

        [XmlAttribute(AttributeName = "xsi", Namespace = "http://www.w3.org/2000/xmlns/")]
        public string Xsi { get; set; }
    }

    [XmlRoot(ElementName = "resource")]
    public class Resource
    {
        [XmlAttribute(AttributeName = "size")] public string Size { get; set; }

        [XmlAttribute(AttributeName = "lastUpdated")]
        public string LastUpdated { get; set; }

        [XmlAttribute(AttributeName = "type")] public string Type { get; set; }

        [XmlAttribute(AttributeName = "description")]
        public string Description { get; set; }

        [XmlAttribute(AttributeName = "path")] public string Path { get; set; }

        [XmlAttribute(AttributeName = "name")] public string Name { get; set; }

        [XmlAttribute(AttributeName = "id")] public string Id { get; set; }
    }

    [XmlRoot(ElementName = "folder")]
    public class Folder
    {
        [XmlAttribute(AttributeName = "description")]
        public string Description { get; set; }

        [XmlAttribute(AttributeName = "path")] public string Path { get; set; }

        [XmlAttribute(AttributeName = "name")] public string Name { get; set; }

        [XmlAttribute(AttributeName = "id")] public string Id { get; set; }
    }

    [XmlRoot(ElementName = "sourceInfo")]
    public class SourceInfo
    {
        /// <summary>
        /// These are child elements, not attributes, and XML names are case-sensitive, so
        /// Application must match its exact casing while usesFriendlyNames starts in lower case.
        /// </summary>
        [XmlElement(ElementName = "Application")]
        public string Application { get; set; }

        [XmlElement(ElementName = "Product")] public string Product { get; set; }

        [XmlElement(ElementName = "ProductVersion")]
        public string ProductVersion { get; set; }

        [XmlElement(ElementName = "Project")] public string Project { get; set; }

        [XmlElement(ElementName = "usesFriendlyNames")]
        public string UsesFriendlyNames { get; set; }

        [XmlElement(ElementName = "metadataFileSupported")]
        public string MetadataFileSupported { get; set; }

        [XmlElement(ElementName = "groupingSupported")]
        public string GroupingSupported { get; set; }

        [XmlElement(ElementName = "LCMVersion")]
        public string LCMVersion { get; set; }
    }

    /// <summary>
    /// Declares no members of its own; it is the type that the Parent lookups of exchange rates,
    /// menus and substitution variables cast their relationship source to.
    /// </summary>
    [CoreClassObject(IsComparable = true)]
    public class PlanningServer : xObject
    {
    }
}
