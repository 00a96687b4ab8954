/*
 * Reads a business-rule repository XML element (root HBRRepo) into an object tree and records
 * where each element sits in the document. ReadXml first recreates every order map and queue and
 * the four section objects. It then loads the rest of the reader into an XDocument and numbers
 * scripts, components, rulesets, variable references and variables by their 1-based document
 * position, keyed by id. Loops, ifs and statements are queued as bracketed ancestor paths built by
 * GetUniqueNameAfterRule. Last, the components, rules, rulesets and variables sections are
 * deserialized and assigned by property name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Serialization;
using System.Xml.Schema;
using EPM;
using RalroRex;
using System.Reflection;
using RalroRex.Hyperion.Extensions;
using RalroRex.Hyperion;
using EPM.Enums;

namespace EPM
{
    [CoreClassObject(IsComparable = true, IsSearchable = true)]
    [XmlRoot(ElementName = "HBRRepo")]
    public class CalculationManagerBusinessRule : IXmlObject, IXmlSerializable
    {
        /// <summary>
        /// Returns the Source of the first PlanTypeCalculationManagerBusinessRule relationship
        /// found for this object's type and ID, or null when there is none.
        /// </summary>
        public PlanType Parent
        {
            get
            {
                xRelationship relationship = Context.Relationships.GetFirstByTypes(typeof(PlanType), typeof(PlanTypeCalculationManagerBusinessRule), GetType(), ID);
                return (PlanType)relationship?.Source;
            }
        }

        [NonSearchable("")]
        public PlanType Search { get => Parent; }
        public string Name { get; set; }

        [FlattenXml(true)]
        [XmlElement(ElementName = "components")]
        public Components Components { get; set; }

        [FlattenXml(true)]
        [XmlElement(ElementName = "rules")]
        public Rules Rules { get; set; }

        [FlattenXml(true)]
        [XmlElement(ElementName = "rulesets")]
        public RuleSets RuleSets { get; set; }

        [FlattenXml(true)]
        [XmlElement(ElementName = "variables")]
        public CalculationManagerVariables CalculationManagerVariables { get; set; }

        /// <summary>
        /// The setter's key comes from the running accessor: the MethodBase name set_Version with
        /// its first four characters removed gives Version.
        /// </summary>
        [XmlAttribute(AttributeName = "version")]
        [CoreDefault(Order = 3, IsSearchable = true, IsComparable = true)]
        public string Version { get { return ValueString(); } set { SetData(MethodBase.GetCurrentMethod().Name.Remove(0, 4), value); } }

        /// <summary>
        /// Filled by ReadXml. Each dictionary maps an element id to that element's 1-based position
        /// among same-named elements in document order; ScriptOrderByParentId is keyed by the id of
        /// each script's parent element. The three queues hold paths from GetUniqueNameAfterRule,
        /// also in document order.
        /// </summary>
        public Dictionary<string, int> ScriptOrderByParentId { get; set; }
        public Dictionary<string, int> ComponentOrderById { get; set; }
        public Dictionary<string, int> RuleSetOrderById { get; set; }
        public Dictionary<string, int> CalculationManagerVariableReferenceOrderById { get; set; }
        public Dictionary<string, int> CalculationManagerVariableOrderById { get; set; }
        public Queue<string> LoopOrder { get; set; }
        public Queue<string> StatementOrder { get; set; }
        public Queue<string> IfOrder { get; set; }

        /// <summary>
        /// XmlSerializer expects GetSchema on an IXmlSerializable to return null.
        /// </summary>
        public XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            // Everything is recreated here, so calling ReadXml a second time does not mix entries
            // from two documents.
            ScriptOrderByParentId = new Dictionary<string, int>();
            RuleSetOrderById = new Dictionary<string, int>();
            ComponentOrderById = new Dictionary<string, int>();
            CalculationManagerVariableReferenceOrderById = new Dictionary<string, int>();
            CalculationManagerVariableOrderById = new Dictionary<string, int>();
            LoopOrder = new Queue<string>();
            StatementOrder = new Queue<string>();
            IfOrder = new Queue<string>();

            Components = new Components();
            RuleSets = new RuleSets();
            Rules = new Rules();
            CalculationManagerVariables = new CalculationManagerVariables();

            // Name takes the element name the reader is positioned on, and Version takes its
            // version attribute. Both are read before XDocument.Load consumes the element.
            Name = reader.Name;
            Version = reader.GetAttribute("version");
            // Each entry is the element name, the section type and the property name. They are
            // pushed in reverse, so the loop below pops components first, then rules, rulesets and
            // variables.
            Stack<Tuple<string, Type, string>> stack = new Stack<Tuple<string, Type, string>>();
            stack.Push(new Tuple<string, Type, string>("variables", typeof(CalculationManagerVariables), nameof(CalculationManagerVariables)));
            stack.Push(new Tuple<string, Type, string>("rulesets", typeof(RuleSets), nameof(RuleSets)));
            stack.Push(new Tuple<string, Type, string>("rules", typeof(Rules), nameof(Rules)));
            stack.Push(new Tuple<string, Type, string>("components", typeof(Components), nameof(Components)));

            XDocument doc = XDocument.Load(reader);
            // Descendants returns matches at any depth in document order, so each counter gives a
            // position across the whole document rather than per parent. Example: for the second
            // script found, whose parent has id P7, the map gets P7 → 2. Dictionary.Add throws
            // ArgumentException when a key repeats, such as two scripts under one parent. A
            // missing id attribute throws NullReferenceException at .Value.
            List<XElement> scripts = doc.Root.Descendants("script").ToList();
            var scriptIndex = 0;
            foreach (var script in scripts)
            {
                scriptIndex++;
                ScriptOrderByParentId.Add(script.Parent.Attribute("id").Value, scriptIndex);
            }
            var componentList = doc.Root.Descendants("component").ToList();
            var componentIndex = 0;
            foreach (var comp in componentList)
            {
                componentIndex++;
                ComponentOrderById.Add(comp.Attribute("id").Value, componentIndex);
            }
            // Each loop, if and statement is stored as its ancestor path, so consumers can dequeue
            // them in the same document order.
            List<XElement> loops = doc.Root.Descendants("loop").ToList();
            foreach (var loop in loops)
            {
                LoopOrder.Enqueue(GetUniqueNameAfterRule(loop));
            }
            List<XElement> ifs = doc.Root.Descendants("if").ToList();
            foreach (var ifElement in ifs)
            {
                IfOrder.Enqueue(GetUniqueNameAfterRule(ifElement));
            }
            List<XElement> statements = doc.Root.Descendants("statement").ToList();
            foreach (var statement in statements)
            {
                StatementOrder.Enqueue(GetUniqueNameAfterRule(statement));
            }
            List<XElement> rulesets = doc.Root.Descendants("ruleset").ToList();
            var ruleSetIndex = 0;
            foreach (var ruleSet in rulesets)
            {
                ruleSetIndex++;
                RuleSetOrderById.Add(ruleSet.Attribute("id").Value, ruleSetIndex);
            }
            List<XElement> variableReferences = doc.Root.Descendants("variable_reference").ToList();
            var variableReferenceIndex = 0;
            foreach (var variableReference in variableReferences)
            {
                variableReferenceIndex++;
                CalculationManagerVariableReferenceOrderById.Add(variableReference.Attribute("id").Value, variableReferenceIndex);
            }
            List<XElement> calcVars = doc.Root.Descendants("variable").ToList();
            var variableIndex = 0;
            foreach (var variable in calcVars)
            {
                variableIndex++;
                CalculationManagerVariableOrderById.Add(variable.Attribute("id").Value, variableIndex);
            }
            
            // An empty section element such as <rules/> sets the property to the type's default: a
            // new instance for value types, otherwise null.
            while (stack.Any())
            {
                Tuple<string, Type, string> x = stack.Pop();
                XElement element = doc.Root.Element(x.Item1);
                XmlSerializer serializer = new XmlSerializer(x.Item2);
                if (element.IsEmpty) this.InvokeMethodWithReflection<object>("RalroRex.Extensions.ObjectExtensions", "SetProperty", this, x.Item3, x.Item2.IsValueType ? Activator.CreateInstance(x.Item2) : null);
                else if (x.Item2.IsSubclassOf(typeof(IXmlSerializable)))
                {
                    this.GetProperty(x.Item3).InvokeMethodWithReflection<object>(x.Item2.FullName, "ReadXml", element.CreateReader());
                }
                else
                {
                    // A non-empty section is deserialized with an XmlSerializer for its type and
                    // assigned by property name through SetProperty, which is invoked by
                    // reflection on RalroRex.Extensions.ObjectExtensions.
                    this.InvokeMethodWithReflection<object>("RalroRex.Extensions.ObjectExtensions", "SetProperty", this, x.Item3, serializer.Deserialize(element.CreateReader()));
                }
            }
        }
        /// <summary>
        /// Builds a dotted path by walking from elem up to the document root, prepending one
        /// bracketed segment for each recognised element name; other names add nothing. Example: a
        /// statement with seq 2, inside a loop, inside a rule with id R1, gives [2], then
        /// [Loop].[2], then [R1].[Loop].[2].
        /// </summary>
        private string GetUniqueNameAfterRule(XElement elem)
        {
            string retVal = "";
            while (elem != null)
            {
                switch (elem.Name.LocalName)
                {
                    case "loop":
                        retVal = string.IsNullOrEmpty(retVal) ? "[Loop]" : "[Loop]." + retVal;
                        break;
                    case "statement":
                        // Statements are told apart by their seq attribute, and rules, rulesets
                        // and components by their id. A missing attribute throws at .Value.
                        retVal = string.IsNullOrEmpty(retVal) ? "[" + elem.Attribute("seq").Value + "]" : "[" + elem.Attribute("seq").Value + "]." + retVal;
                        break;
                    case "rule":
                    case "ruleset":
                    case "component":
                        retVal = string.IsNullOrEmpty(retVal) ? "[" + elem.Attribute("id").Value + "]" : "[" + elem.Attribute("id").Value + "]." + retVal;
                        break;
                    case "if":
                        retVal = string.IsNullOrEmpty(retVal) ? "[If]" : "[If]." + retVal;
                        break;
                    case "then":
                        retVal = string.IsNullOrEmpty(retVal) ? "[Then]" : "[Then]." + retVal;
                        break;
                    case "else":
                        retVal = string.IsNullOrEmpty(retVal) ? "[Else]" : "[Else]." + retVal;
                        break;
                    case "formula":
                        retVal = string.IsNullOrEmpty(retVal) ? "[Formula]" : "[Formula]." + retVal;
                        break;
                }

                // The walk ends after the root, whose Parent is null.
                elem = elem.Parent;
            }

            return retVal;
        }
        public void WriteXml(XmlWriter writer)
        {
            throw new NotImplementedException("Don't need or want this.");
        }
        public override IList<xRelationship> GetRelationshipsWithCustomSerialisationRules()
        {
            throw new NotImplementedException();
        }
    }
}
