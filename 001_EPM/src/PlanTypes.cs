using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using RalroRex.Hyperion;

namespace EPM;

/// <summary>
/// Reads a flat list of prefixed elements and groups them into one PlanType per "ValidFor" element.
/// </summary>
[RalroRex.CoreClassObject(IsComparable = true, IsSearchable = true)]
[XmlRoot(ElementName = "PlanTypes")]
public class PlanTypes : System.Xml.Serialization.IXmlSerializable
{
    [FlattenXmlAttribute(false, null, null)]
    public List<PlanType> Plans { get; set; }

    public XmlSchema GetSchema()
    {
        return null;
    }

    public void ReadXml(XmlReader reader)
    {
        // The list is replaced on each read, so calling ReadXml again drops earlier plans.
        this.Plans = new List<PlanType>();
        PlanType _plan = null;

        var _node_name = String.Empty;
        var _node_data = String.Empty;

        // The subtree reader keeps the parse inside the PlanTypes element and leaves the outer
        // reader's position alone.
        var _tree_reader = reader.ReadSubtree();
        while (_tree_reader.Read())
        {
            if (_tree_reader.NodeType == XmlNodeType.Element &&
                _tree_reader.NodeType != XmlNodeType.EndElement)
            {
                // This walks to the element's end, remembering the last non-empty name and the
                // last non-empty text. Empty text keeps the previous value, so an empty element
                // takes on the text of the element before it.
                while (_tree_reader.NodeType != XmlNodeType.EndElement)
                {
                    if (!String.IsNullOrEmpty(_tree_reader.Name))
                        _node_name = _tree_reader.Name;

                    if (!String.IsNullOrEmpty(_tree_reader.Value))
                        _node_data = _tree_reader.Value;

                    _tree_reader.Read();
                }
            }

            // Stop on reaching the container's own closing tag or when no element has been seen.
            if (_node_name.Equals("PlanTypes") || _node_name == String.Empty)
                return;

            // "ValidForX" starts plan X, unless plan X is already the current one.
            if (_node_name.StartsWith("ValidFor") &&
                (_plan == null || _plan.Name != _node_name.Replace("ValidFor", "")))
            {
                _plan = new PlanType();
                _plan.Valid = _node_data;
                _plan.Name = _node_name.Replace("ValidFor", "");
                this.Plans.Add(_plan);

                continue;
            }

            // Only "{plan}Name" renames the plan, and the later suffix checks match against the
            // new name. If a "...Name" element comes before the other fields of its plan, they
            // stop matching.
            if (_node_name.Equals($"{_plan.Name}Name"))
            {
                _plan.Name = _node_data;
                continue;
            }

            if (_node_name.Equals($"{_plan.Name}Type"))
            {
                _plan.Type = _node_data;
                continue;
            }

            if (_node_name.Equals($"{_plan.Name}PlanType"))
            {
                _plan.PlanTypeNumber = _node_data;
                continue;
            }

            if (_node_name.Equals($"{_plan.Name}LocAlias"))
            {
                _plan.LocAlias = _node_data;
                continue;
            }

            if (_node_name.Equals($"{_plan.Name}CubeType"))
            {
                _plan.CubeType = _node_data;
                continue;
            }

            if (_node_name.Equals($"{_plan.Name}CubeName"))
            {
                _plan.CubeName = _node_data;
            }
        }
    }

    /// <summary>
    /// Writing is not supported; this type can only be read.
    /// </summary>
    public void WriteXml(XmlWriter writer)
    {
        throw new System.NotSupportedException();
    }
}
