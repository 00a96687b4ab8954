/*
 * Builds a FinancialBook from a document rooted at common-container-with-external-metadata. Header
 * fields are read through fixed XPath paths, and each is null when its node is missing.
 * SetVersionFields chooses the version with the largest numeric version-number. It then fills the
 * book's last modifier, version name and file-system URL from that version.
 */
using System.Xml;
using EPM;
using Hyperion.Contracts;

namespace Hyperion.Mappers.Reporting_And_Analysis.Financial_Report
{
    public class EpmFinancialBookMapper : BaseMapper<XmlDocument, FinancialBook>
    {
        public EpmFinancialBookMapper(GenerationContext context) : base(context, null)
        {
        }

        public override FinancialBook Map(XmlDocument from)
        {
            // A missing element, or one without text, leaves its property null; it raises no
            // error.
            var book = new FinancialBook()
            {
                Name = from.SelectSingleNode("/common-container-with-external-metadata/name/text()")?.Value,
                Description = from.SelectSingleNode("/common-container-with-external-metadata/description/text()")?.Value,
                Author = from.SelectSingleNode("/common-container-with-external-metadata/author/name/text()")?.Value,
                CreationDate = from.SelectSingleNode("/common-container-with-external-metadata/creation-date/text()")?.Value,
                ParentFolderUUID = from.SelectSingleNode("/common-container-with-external-metadata/parent-folder-uuid/value/text()")?.Value,
                ResourceOwnerTypeUUID = from.SelectSingleNode("/common-container-with-external-metadata/resource-owner-type-uuid/text()")?.Value,
            };

            SetVersionFields(book, from);

            return book;
        }

        /// <summary>
        /// Values that are non-numeric, missing, zero or negative never raise maxVersion above 0.
        /// Versions 2 and 5 give 5.
        /// </summary>
        private void SetVersionFields(FinancialBook book, XmlDocument from)
        {
            var versionNodes = from.SelectNodes("/common-container-with-external-metadata/versions/value");
            var maxVersion = 0;
            foreach (var versionNode in versionNodes)
            {
                var node = (XmlElement) versionNode;
                var versionNumber = 0;
                var convertVersionNumber = int.TryParse(node.GetAttribute("version-number"), out versionNumber);
                if (versionNumber > maxVersion)
                {
                    maxVersion = versionNumber;
                }
            }

            // The lookup matches the attribute text exactly. A value written with a leading zero
            // or a plus sign parses, but it matches no node, so these fields stay null.
            book.LastModifiedBy = from.SelectSingleNode($"/common-container-with-external-metadata/versions/value[@version-number='{maxVersion}']/modified-by")?.InnerText;
            book.VersionName = from.SelectSingleNode($"/common-container-with-external-metadata/versions/value[@version-number='{maxVersion}']/version-name")?.InnerText;
            book.FileSystemUrl = from.SelectSingleNode($"/common-container-with-external-metadata/versions/value[@version-number='{maxVersion}']/file-system-url")?.InnerText;
            var allAttributeNodes = from.SelectNodes($"/common-container-with-external-metadata/versions/value[@version-number='{maxVersion}']/version-attributes");
        }
    }
}
