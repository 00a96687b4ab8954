/*
 * Builds one column detail from XML. ReadXml parses the element into two ordered lists:
 * columnDetailItem children become ColumnDetailItem entries, and every other child becomes a
 * name/value DimensionDetailValue. Each list numbers its own entries from zero in document order,
 * so an Order value gives a position among entries of the same kind, not among all children.
 */
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;
using System.Xml.Linq;
using System.Xml.Schema;
using RalroRex;
using EPM.Enums;

namespace EPM
{
    [XmlRoot(ElementName = "columnDetail")]
    [CoreClassObject(IsSearchable = true, IsComparable = true)]
    public class ColumnDetail : IXmlObject, IXmlSerializable
    {
        /// <summary>
        /// Both lists are created here so that ReadXml can append to them without null checks.
        /// </summary>
        public ColumnDetail() 
        {
            DimensionDetailValue = new List<DimensionDetailValue>();
            ColumnDetailItem = new List<ColumnDetailItem>();
        }

        [RalroRex.Hyperion.FlattenXmlAttribute(false, (string)null, (string)null, Property = "MappedName")]
        public List<DimensionDetailValue> DimensionDetailValue { get; set; }
        
        [RalroRex.Hyperion.FlattenXmlAttribute(false, (string)null, (string)null)]
        [XmlElement(ElementName = "columnDetailItem")]
        public List<ColumnDetailItem> ColumnDetailItem { get; set; }

        public XmlSchema GetSchema()
        {
            // IXmlSerializable expects GetSchema to return null.
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            // ReadOuterXml consumes the whole element and leaves the reader after it. Only
            // children of a root named columnDetail with no namespace are read; any other root
            // leaves both lists empty.
            XDocument document = XDocument.Parse(reader.ReadOuterXml());
            int colOrder = 0;
            int dimOrder = 0;

            foreach (var e in document.Elements("columnDetail").Elements())
            {
                if (e.Name == "columnDetailItem")
                {
                    // A missing child element converts to null, so an absent field stays null
                    // instead of throwing.
                    var x = new ColumnDetailItem
                    {
                        ItemValue = (string)e.Element("value"),
                        Position = (string)e.Element("position"),
                        Generation = (string)e.Element("generation"),
                        Operator = (string)e.Element("operator"),
                        Label = (string)e.Element("label"),
                        Order = colOrder,
                    };
                    ColumnDetailItem.Add(x);
                    colOrder++;
                }
                else
                {
                    // Example: <columnDetailItem/><Entity>E1</Entity><columnDetailItem/> gives two
                    // items with Order 0 and 1, and one dimension value Entity = E1 with Order 0.
                    // Value joins all descendant text of the element.
                    DimensionDetailValue.Add(new DimensionDetailValue
                    {
                        MappedName = e.Name.LocalName,
                        MappedValue = e.Value,
                        Order = dimOrder
                    });
                    dimOrder++;
                }
            }
        }

        public void WriteXml(XmlWriter writer)
        {
        }
    }
}
