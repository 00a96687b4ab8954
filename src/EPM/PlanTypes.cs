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
        var _plan_key = String.Empty;

        var _node_name = String.Empty;
        var _node_data = String.Empty;

        // The subtree reader keeps the parse inside the PlanTypes element; the outer reader is
        // moved past the element once the parse is done.
        var _tree_reader = reader.ReadSubtree();
        while (_tree_reader.Read())
        {
            if (_tree_reader.NodeType == XmlNodeType.Element &&
                _tree_reader.NodeType != XmlNodeType.EndElement)
            {
                // This walks to the element's end, remembering the last non-empty name and the
                // last non-empty text. The text starts empty for each element.
                _node_data = String.Empty;
                while (_tree_reader.NodeType != XmlNodeType.EndElement && !_tree_reader.EOF)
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
                break;

            // "ValidForX" starts plan X, unless plan X is already the current one.
            if (_node_name.StartsWith("ValidFor") &&
                (_plan == null || _plan_key != _node_name.Replace("ValidFor", "")))
            {
                _plan = new PlanType();
                _plan.Valid = _node_data;
                _plan.Name = _node_name.Replace("ValidFor", "");
                _plan_key = _plan.Name;
                this.Plans.Add(_plan);

                continue;
            }

            // Only "{plan}Name" renames the plan; the suffix checks keep matching against the
            // name taken from its "ValidFor" element.
            if (_node_name.Equals($"{_plan_key}Name"))
            {
                _plan.Name = _node_data;
                continue;
            }

            if (_node_name.Equals($"{_plan_key}Type"))
            {
                _plan.Type = _node_data;
                continue;
            }

            if (_node_name.Equals($"{_plan_key}PlanType"))
            {
                _plan.PlanTypeNumber = _node_data;
                continue;
            }

            if (_node_name.Equals($"{_plan_key}LocAlias"))
            {
                _plan.LocAlias = _node_data;
                continue;
            }

            if (_node_name.Equals($"{_plan_key}CubeType"))
            {
                _plan.CubeType = _node_data;
                continue;
            }

            if (_node_name.Equals($"{_plan_key}CubeName"))
            {
                _plan.CubeName = _node_data;
            }
        }

        _tree_reader.Dispose();
        reader.Read();
    }

    /// <summary>
    /// Writing is not supported; this type can only be read.
    /// </summary>
    public void WriteXml(XmlWriter writer)
    {
        throw new System.NotSupportedException();
    }
}
