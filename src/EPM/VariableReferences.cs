/*
 * Container for a <variable_references> element, whose repeated <variable_reference> children
 * deserialize straight into one list.
 */
using System.Collections.Generic;
using RalroRex;
using RalroRex.Data_Model;
using RalroRex.Data_Model.Collections;
using System.Xml.Serialization;
using RalroRex.Hyperion;

namespace EPM
{
    [XmlRoot(ElementName="variable_references")]
    public class VariableReferences
    {
        [XmlElement(ElementName="variable_reference")]
        public List<EPM.VariableReference> VariableReference { get; set; }
    }
}
