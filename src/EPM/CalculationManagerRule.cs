/*
 * Maps the rule, variable, component and conditional-flow elements of a calculation-rule XML
 * document onto classes that XmlSerializer reads and writes, with nested elements held as typed
 * children and lists. Scalar attributes have no backing fields: each accessor passes its own
 * property name to ValueString or SetData, so values live in a store keyed by that name. Objects
 * with a Parent property find their owner at run time through Context.Relationships, where
 * member-less xRelationship subclasses serve as link types pairing a parent type with a child
 * type. CoreDefault orders and the IsSearchable and IsComparable flags mark the fields exposed for
 * searching and comparison.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;
using RalroRex;
using RalroRex.Hyperion;

namespace EPM
{
    /// <summary>
    /// Maps a &lt;rule&gt; element: id, name and product as attributes, plus one script, a property
    /// list, a statement list and one variable_references block as child elements; its owning
    /// business rule comes from a stored link, not from XML nesting.
    /// </summary>
    [XmlRoot(ElementName="rule")]
    [CoreClassObject(IsComparable = true, IsSearchable = true)]
    public class CalculationManagerRule : IXmlObject
    {
        /// <summary>
        /// Has no setter, so XmlSerializer skips it. Asks Context.Relationships for the first
        /// CalculationManagerBusinessRuleCalculationManagerRule link joining a
        /// CalculationManagerBusinessRule to this object's type and ID, and returns that link's
        /// Source.
        /// </summary>
        public CalculationManagerBusinessRule Parent
        {
            get
            {
                var relationship = Context.Relationships.GetFirstByTypes(typeof(CalculationManagerBusinessRule),
                                                                      typeof(CalculationManagerBusinessRuleCalculationManagerRule),
                                                                      GetType(), ID);
                // With no matching link the null-conditional gives null and the cast passes null
                // through, so callers must handle an unowned rule.
                return (CalculationManagerBusinessRule)relationship?.Source;
            }
        }

        /// <summary>
        /// Gives the same owner as Parent under another name, tagged NonSearchable with an empty
        /// argument; it repeats the lookup on every read rather than caching.
        /// </summary>
        [NonSearchable("")]
        public CalculationManagerBusinessRule Search { get { return Parent; } }


        /// <summary>
        /// Bound to the id attribute of the &lt;rule&gt; tag; Order 1 puts it first among this
        /// class's CoreDefault fields.
        /// </summary>
        [XmlAttribute(AttributeName="id")]
        [CoreDefault(Order = 1, IsSearchable = true, IsComparable = true)]
        public string CalculationManagerRuleId
        {
            get
            {
                // Accessors are methods named get_ or set_ plus the property name, so Remove(0, 4)
                // strips that four-character prefix: get_CalculationManagerRuleId becomes
                // CalculationManagerRuleId. Renaming the property therefore changes the key under
                // which its value is kept.
                return ValueString(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0,4)); 
            } 
            set
            {
                // The setter builds its key the same way from set_CalculationManagerRuleId, so
                // getter and setter address the same stored entry.
                SetData(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4), value);
            }
        }
        
        /// <summary>
        /// Same name-keyed storage as the id, under the key Name; Order 2 follows the id.
        /// </summary>
        [XmlAttribute(AttributeName="name")]
        [CoreDefault(Order = 2, IsSearchable = true, IsComparable = true)]
        public string Name
        {
            get
            {
                return ValueString(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0,4)); 
            } 
            set
            {
                SetData(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4), value);
            }
        }
        
        /// <summary>
        /// Stored under the key Product; Order 3 completes the rule's attribute fields.
        /// </summary>
        [XmlAttribute(AttributeName="product")]
        [CoreDefault(Order = 3, IsSearchable = true, IsComparable = true)]
        public string Product
        {
            get
            {
                return ValueString(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0,4)); 
            } 
            set
            {
                SetData(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4), value);
            }
        }
        
        /// <summary>
        /// Single &lt;script&gt; child; its FlattenXml setting uses Override where the lists below
        /// use Property.
        /// </summary>
        [FlattenXmlAttribute(Override="Script")]
        [XmlElement(ElementName="script")]
        public Script Script{get;set;}

        /// <summary>
        /// Zero or more &lt;property&gt; children; the FlattenXml Property value names the Name
        /// attribute declared on CalculationManagerRuleProperty.
        /// </summary>
        [FlattenXmlAttribute(Property="Name")]
        [XmlElement(ElementName="property")]
        public List<CalculationManagerRuleProperty> CalculationManagerRuleProperty{get;set;}

        /// <summary>
        /// Zero or more &lt;statement&gt; children, with Seq given as the FlattenXml Property
        /// value.
        /// </summary>
        [FlattenXmlAttribute(Property="Seq")]
        [XmlElement(ElementName="statement")]
        public List<Statement> Statement{get;set;}

        /// <summary>
        /// At most one &lt;variable_references&gt; child, which wraps the list of variable
        /// references.
        /// </summary>
        [FlattenXmlAttribute(true)]
        [XmlElement(ElementName="variable_references")]
        public CalculationManagerVariableReferences CalculationManagerVariableReferences{get;set;}
    }

    /// <summary>
    /// Member-less link type; CalculationManagerRuleProperty.Parent tries it last, joining a rule
    /// to one of its property entries.
    /// </summary>
    [CoreClassObject(IsComparable = true)]
    public class CalculationManagerRuleCalculationManagerRuleProperty : xRelationship
    {
    }

    /// <summary>
    /// Link type that CalculationManagerVariableReference.Parent looks up to reach its owning rule.
    /// </summary>
    [CoreClassObject(IsComparable = true)]
    public class CalculationManagerRuleCalculationManagerVariableReference : xRelationship
    {
    }

    /// <summary>
    /// Maps a &lt;property name="..."&gt;text&lt;/property&gt; pair. The same class appears under
    /// rules, variables, components and variable references, so its owner's type varies.
    /// </summary>
    [XmlRoot(ElementName = "property")]
    [CoreClassObject(IsComparable = true, IsSearchable = true)]
    public class CalculationManagerRuleProperty :  IXmlObject
    {
        /// <summary>
        /// Returns the general xObject because the owner can be any of five types. The ?? chain
        /// tries variable, Loop, Component, variable reference and rule in that order and stops at
        /// the first link found, so a property linked to both a Component and a rule reports the
        /// Component. Returns null when none of the five links exists.
        /// </summary>
        public xObject Parent
        {
            get
            {
                // Each probe is its own query against Context.Relationships; a property owned by a
                // rule runs all five before finding its owner.
                var relationship = Context.Relationships.GetFirstByTypes(typeof(CalculationManagerVariable),
                                                                      typeof(CalculationManagerVariableCalculationManagerRuleProperty),
                                                                      GetType(), ID) ??
                           Context.Relationships.GetFirstByTypes(typeof(Loop),
                                                                      typeof(LoopCalculationManagerRuleProperty),
                                                                      GetType(), ID) ??
                           Context.Relationships.GetFirstByTypes(typeof(Component),
                   typeof(ComponentCalculationManagerRuleProperty),
                   GetType(), ID) ??
                   Context.Relationships.GetFirstByTypes(typeof(CalculationManagerVariableReference),
                                                                      typeof(CalculationManagerVariableReferenceCalculationManagerRuleProperty),
                                                                      GetType(), ID) ??
                                                                      Context.Relationships.GetFirstByTypes(typeof(CalculationManagerRule),
                                                                      typeof(CalculationManagerRuleCalculationManagerRuleProperty),
                                                                      GetType(), ID); ;
                return relationship?.Source;
            }
        }

        /// <summary>
        /// Same owner as Parent, tagged NonSearchable; computed afresh on every read.
        /// </summary>
        [NonSearchable("")]
        public xObject Search { get { return Parent; } }

        /// <summary>
        /// Stored under the key Name; this is the member the owners' FlattenXml Property settings
        /// refer to by name.
        /// </summary>
        [XmlAttribute(AttributeName="name")]
        [CoreDefault(Order = 1, IsSearchable = true, IsComparable = true)]
        public string Name
        {
            get
            {
                return ValueString(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0,4)); 
            } 
            set
            {
                SetData(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4), value);
            }
        }
        
        /// <summary>
        /// XmlText binds the element's inner text rather than an attribute, so &lt;property
        /// name="a"&gt;5&lt;/property&gt; gives Name "a" and Text "5".
        /// </summary>
        [XmlText]
        [CoreDefault(Order = 2, IsSearchable = true, IsComparable = true)]
        public string Text
        {
            get
            {
                return ValueString(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0,4)); 
            } 
            set
            {
                SetData(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4), value);
            }
        }
    }

    /// <summary>
    /// Link type pairing a rule with a script.
    /// </summary>
    [CoreClassObject(IsComparable = true)]
    public class CalculationManagerRuleScript : xRelationship
    {
    }

    /// <summary>
    /// Link type pairing a rule with a statement.
    /// </summary>
    [CoreClassObject(IsComparable = true)]
    public class CalculationManagerRuleStatement : xRelationship
    {
    }

    /// <summary>
    /// Plain wrapper for a &lt;source&gt; element holding one slice; it does not implement
    /// IXmlObject and has no owner lookup.
    /// </summary>
    [XmlRoot(ElementName="source")]
    public class CalculationManagerSource
    {
        [FlattenXmlAttribute(true)]
        [XmlElement(ElementName="slice")]
        public Slice Slice{get;set;}
    }

    /// <summary>
    /// Maps a &lt;variable&gt; element: id, name, product, type and usage attributes, plus a
    /// property list, a limits block and a value child element.
    /// </summary>
    [XmlRoot(ElementName = "variable")]
    [CoreClassObject(IsComparable = true, IsSearchable = true)]
    public class CalculationManagerVariable :  IXmlObject
    {
        /// <summary>
        /// Resolved through a CalculationManagerBusinessRuleCalculationManagerVariable link; the
        /// link's Source is returned, or null when no link exists.
        /// </summary>
        public CalculationManagerBusinessRule Parent
        {
            get
            {
                var relationship = Context.Relationships.GetFirstByTypes(typeof(CalculationManagerBusinessRule),
                                                                      typeof(CalculationManagerBusinessRuleCalculationManagerVariable),
                                                                      GetType(), ID);
                return (CalculationManagerBusinessRule)relationship?.Source;
            }
        }

        /// <summary>
        /// Mirrors Parent under the name Search and is tagged NonSearchable.
        /// </summary>
        [NonSearchable("")]
        public CalculationManagerBusinessRule Search { get { return Parent; } }


        /// <summary>
        /// Bound to the variable's id attribute and stored under the key
        /// CalculationManagerVariableId; Order 1.
        /// </summary>
        [XmlAttribute(AttributeName="id")]
        [CoreDefault(Order = 1, IsSearchable = true, IsComparable = true)]
        public string CalculationManagerVariableId
        {
            get
            {
                return ValueString(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0,4)); 
            } 
            set
            {
                SetData(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4), value);
            }
        }
        
        [XmlAttribute(AttributeName="name")]
        [CoreDefault(Order = 2, IsSearchable = true, IsComparable = true)]
        public string Name
        {
            get
            {
                return ValueString(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0,4)); 
            } 
            set
            {
                SetData(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4), value);
            }
        }
        
        [XmlAttribute(AttributeName="product")]
        [CoreDefault(Order = 3, IsSearchable = true, IsComparable = true)]
        public string Product
        {
            get
            {
                return ValueString(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0,4)); 
            } 
            set
            {
                SetData(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4), value);
            }
        }
        
        /// <summary>
        /// These entries are the first kind CalculationManagerRuleProperty.Parent probes, through
        /// CalculationManagerVariableCalculationManagerRuleProperty links.
        /// </summary>
        [FlattenXmlAttribute(Property="Name")]
        [XmlElement(ElementName="property")]
        public List<CalculationManagerRuleProperty> CalculationManagerRuleProperty{get;set;}

        /// <summary>
        /// Declared after the property list, but XmlAttribute still places it on the
        /// &lt;variable&gt; tag; Order 4 continues the attribute sequence after product.
        /// </summary>
        [XmlAttribute(AttributeName="type")]
        [CoreDefault(Order = 4, IsSearchable = true, IsComparable = true)]
        public string CalculationManagerVariableType
        {
            get
            {
                return ValueString(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0,4)); 
            } 
            set
            {
                SetData(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4), value);
            }
        }
        
        /// <summary>
        /// Stored under the key Usage; Order 5.
        /// </summary>
        [XmlAttribute(AttributeName="usage")]
        [CoreDefault(Order = 5, IsSearchable = true, IsComparable = true)]
        public string Usage
        {
            get
            {
                return ValueString(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0,4)); 
            } 
            set
            {
                SetData(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4), value);
            }
        }
        
        /// <summary>
        /// At most one &lt;limits&gt; child; its FlattenXml settings pass false, null and "Limit".
        /// </summary>
        [FlattenXmlAttribute(false, null, "Limit")]
        [XmlElement(ElementName="limits")]
        public Limits Limits{get;set;}
        
        /// <summary>
        /// An XmlElement, not an attribute: read from the text of a &lt;value&gt; child, yet stored
        /// through the same SetData path under the key CalculationManagerVariableValue. Order 6 is
        /// last among the variable's CoreDefault fields.
        /// </summary>
        [XmlElement(ElementName="value")]
        [CoreDefault(Order = 6, IsSearchable = true, IsComparable = true)]
        public string CalculationManagerVariableValue
        {
            get
            {
                return ValueString(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0,4)); 
            } 
            set
            {
                SetData(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4), value);
            }
        }
    }
     
    /// <summary>
    /// Link type that CalculationManagerRuleProperty.Parent tries first, joining a variable to a
    /// property entry.
    /// </summary>
    [CoreClassObject(IsComparable = true)]
    public class CalculationManagerVariableCalculationManagerRuleProperty : xRelationship 
    {
    }
        
    /// <summary>
    /// Link type pairing a variable with its limits.
    /// </summary>
    [CoreClassObject(IsComparable = true)]
    public class CalculationManagerVariableLimits : xRelationship 
    {
    }

    /// <summary>
    /// Maps a &lt;variable_reference&gt; element with id and name attributes and a property list;
    /// its owning rule comes from a stored link.
    /// </summary>
    [XmlRoot(ElementName = "variable_reference")]
    [CoreClassObject(IsComparable = true, IsSearchable = true)]
    public class CalculationManagerVariableReference :  IXmlObject
    {
        /// <summary>
        /// Looks up a CalculationManagerRuleCalculationManagerVariableReference link to this object
        /// and returns its Source as a CalculationManagerRule, or null when absent.
        /// </summary>
        public CalculationManagerRule Parent
        {
            get
            {
                var relationship = Context.Relationships.GetFirstByTypes(typeof(CalculationManagerRule),
                                                                      typeof(CalculationManagerRuleCalculationManagerVariableReference),
                                                                      GetType(), ID);
                return (CalculationManagerRule)relationship?.Source;
            }
        }

        [NonSearchable("")]
        public CalculationManagerRule Search { get { return Parent; } }


        /// <summary>
        /// Order 2 here while Name below is Order 1, the reverse of the rule, variable and
        /// component classes, where the id comes first.
        /// </summary>
        [XmlAttribute(AttributeName="id")]
        [CoreDefault(Order = 2, IsSearchable = true, IsComparable = true)]
        public string CalculationManagerVariableReferenceId
        {
            get
            {
                return ValueString(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0,4)); 
            } 
            set
            {
                SetData(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4), value);
            }
        }
        
        [XmlAttribute(AttributeName="name")]
        [CoreDefault(Order = 1, IsSearchable = true, IsComparable = true)]
        public string Name
        {
            get
            {
                return ValueString(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0,4)); 
            } 
            set
            {
                SetData(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4), value);
            }
        }
        
        /// <summary>
        /// These entries are found by CalculationManagerRuleProperty.Parent on its fourth probe,
        /// through CalculationManagerVariableReferenceCalculationManagerRuleProperty links.
        /// </summary>
        [FlattenXmlAttribute(Property="Name")]
        [XmlElement(ElementName="property")]
        public List<CalculationManagerRuleProperty> CalculationManagerRuleProperty{get;set;}
    }

    /// <summary>
    /// Link type used as the fourth probe in CalculationManagerRuleProperty.Parent.
    /// </summary>
    [CoreClassObject(IsComparable = true)]
    public class CalculationManagerVariableReferenceCalculationManagerRuleProperty : xRelationship
    {
    }

    /// <summary>
    /// Plain wrapper for &lt;variable_references&gt;, holding the variable_reference list.
    /// </summary>
    [XmlRoot(ElementName="variable_references")]
    public class CalculationManagerVariableReferences
    {
        [FlattenXmlAttribute(Property="Name")]
        [XmlElement(ElementName="variable_reference")]
        public List<CalculationManagerVariableReference> CalculationManagerVariableReference{get;set;}
    }

    /// <summary>
    /// Plain wrapper for &lt;variables&gt;, holding the variable list with Name as the FlattenXml
    /// Property value.
    /// </summary>
    [XmlRoot(ElementName="variables")]
    public class CalculationManagerVariables
    {
        [FlattenXmlAttribute(Property="Name")]
        [XmlElement(ElementName="variable")]
        public List<CalculationManagerVariable> CalculationManagerVariable{get;set;}
    }

    /// <summary>
    /// Maps a &lt;component&gt; element: id, name, product and type attributes, plus formulae,
    /// properties, a script and an if block; properties and script can also be read from stored
    /// links.
    /// </summary>
    [XmlRoot(ElementName="component")]
    [CoreClassObject(IsComparable = true, IsSearchable = true)]
    public class Component :  IXmlObject
    {
        /// <summary>
        /// Resolved through a StatementComponent link; returns that link's Source cast to
        /// Statement, or null when no link exists.
        /// </summary>
        public Statement Parent
        {
            get
            {
                var relationship = Context.Relationships.GetFirstByTypes(typeof(Statement),
                                                                      typeof(StatementComponent),
                                                                      GetType(), ID);
                return (Statement)relationship?.Source;
            }
        }

        [NonSearchable("")]
        public Statement Search { get { return Parent; } }


        [XmlAttribute(AttributeName="id")]
        [CoreDefault(Order = 1, IsSearchable = true, IsComparable = true)]
        public string ComponentId
        {
            get
            {
                return ValueString(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0,4)); 
            } 
            set
            {
                SetData(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4), value);
            }
        }
        
        [XmlAttribute(AttributeName="name")]
        [CoreDefault(Order = 2, IsSearchable = true, IsComparable = true)]
        public string Name
        {
            get
            {
                return ValueString(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0,4)); 
            } 
            set
            {
                SetData(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4), value);
            }
        }
        
        [XmlAttribute(AttributeName="product")]
        [CoreDefault(Order = 3, IsSearchable = true, IsComparable = true)]
        public string Product
        {
            get
            {
                return ValueString(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0,4)); 
            } 
            set
            {
                SetData(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4), value);
            }
        }
        
        [FlattenXmlAttribute(true)]
        [XmlElement(ElementName="formulae")]
        public Formulae Formulae{get;set;}

        /// <summary>
        /// XML-bound list filled when the document is read, tagged NonSearchable; compare
        /// CalculationManagerRuleProperties below, which reads entries from stored links instead.
        /// </summary>
        [NonSearchable("")]
		[FlattenXmlAttribute(Property="Name")]
		[XmlElement(ElementName = "property")]
		public List<CalculationManagerRuleProperty> CalculationManagerRuleProperty { get; set; }

		/// <summary>
		/// Builds a new list on every read: fetches the ComponentCalculationManagerRuleProperty
		/// links for this component's type and ID with CalculationManagerRuleProperty as target
		/// type, takes each link's Target and casts it. With no links it returns an empty list, not
		/// null, and ToList means later link changes do not alter a list already returned.
		/// </summary>
		public IList<CalculationManagerRuleProperty> CalculationManagerRuleProperties
		{
			get
			{
				return Context.Relationships.GetByTypes(typeof(ComponentCalculationManagerRuleProperty), GetType(), typeof(CalculationManagerRuleProperty), ID).Select(x => x.Target).Cast<CalculationManagerRuleProperty>().ToList();
			}
		}


		/// <summary>
		/// XML-bound script child, tagged NonSearchable; ComponentScript below gives the link-based
		/// counterpart.
		/// </summary>
		[NonSearchable("")]
		[FlattenXmlAttribute(Override="Script")]
        [XmlElement(ElementName="script")]
        public Script Script{get;set;}
        
        /// <summary>
        /// At most one &lt;if&gt; child; its FlattenXml settings pass false, null and "If".
        /// </summary>
        [FlattenXmlAttribute(false, null, "If")]
        [XmlElement(ElementName="if")]
        public If If{get;set;}

        /// <summary>
        /// Takes the Target of the first ComponentScript link for this component; FirstOrDefault
        /// yields null when there is none.
        /// </summary>
        public Script ComponentScript
        {
	        get
	        {
		        return (Script) Context.Relationships.GetByTypes(typeof(ComponentScript), GetType(), typeof(Script), ID).Select(x => x.Target).Cast<Script>().FirstOrDefault();
	    }
        }

        /// <summary>
        /// Stored under the key ComponentType; Order 4 follows product.
        /// </summary>
        [XmlAttribute(AttributeName="type")]
        [CoreDefault(Order = 4, IsSearchable = true, IsComparable = true)]
        public string ComponentType
        {
            get
            {
                return ValueString(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0,4)); 
            } 
            set
            {
                SetData(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0,4), value);
            }
        }

    }

    /// <summary>
    /// Link type pairing a component with a formula.
    /// </summary>
    [CoreClassObject(IsComparable = true)]
    public class ComponentCalculationManagerFormula : xRelationship 
    {
    }
        
    /// <summary>
    /// Link type pairing a component with a destination.
    /// </summary>
    [CoreClassObject(IsComparable = true)]
    public class ComponentDestination : xRelationship 
    {
    }
        
    /// <summary>
    /// Link type pairing a component with an expression.
    /// </summary>
    [CoreClassObject(IsComparable = true)]
    public class ComponentExpression : xRelationship 
    {
    }

    /// <summary>
    /// Plain wrapper for &lt;components&gt;; here the FlattenXml Property value is ComponentId
    /// rather than Name.
    /// </summary>
    [XmlRoot(ElementName="components")]
    public class Components
    {
        [FlattenXmlAttribute(Property="ComponentId")]
        [XmlElement(ElementName="component")]
        public List<Component> Component{get;set;}
    }

    /// <summary>
    /// Link type that the Component.ComponentScript property queries.
    /// </summary>
    [CoreClassObject(IsComparable = true)]
    public class ComponentScript : xRelationship 
    {
    }
    
    /// <summary>
    /// Plain wrapper for a &lt;conditionblock&gt;: one property and a list of formulas.
    /// </summary>
    [XmlRoot(ElementName="conditionblock")]
    public class Conditionblock
    {
        [FlattenXmlAttribute(true)]
        [XmlElement(ElementName="property")]
        public CalculationManagerBusinessRuleProperty Property{get;set;}

        /// <summary>
        /// Formula list whose FlattenXml settings add Index = true to the false, null, "Formula"
        /// arguments.
        /// </summary>
        [FlattenXmlAttribute(false, null, "Formula", Index = true)]
        [XmlElement(ElementName="formula")]
        public List<CalculationManagerFormula> Formula{get;set;}
    }

    /// <summary>
    /// Link type pairing a condition block with a formula.
    /// </summary>
    [CoreClassObject(IsComparable = true)]
    public class ConditionblockCalculationManagerFormula : xRelationship 
    {
    }

    /// <summary>
    /// Maps a &lt;destination&gt; element whose only stored field is user_inp; its owner is a
    /// CalculationManagerFormula.
    /// </summary>
    [XmlRoot(ElementName = "destination")]
    [CoreClassObject(IsComparable = true, IsSearchable = true)]
    public class Destination : IXmlObject
    {
        /// <summary>
        /// Resolved through a CalculationManagerFormulaDestination link; returns null when absent.
        /// </summary>
        public CalculationManagerFormula Parent
        {
            get
            {
                var relationship = Context.Relationships.GetFirstByTypes(typeof(CalculationManagerFormula),
                                                                      typeof(CalculationManagerFormulaDestination),
                                                                      GetType(), ID);
                return (CalculationManagerFormula)relationship?.Source;
            }
        }

        /// <summary>
        /// Read from a &lt;user_inp&gt; child element and stored under the key UserInp; Order 10
        /// although it is the class's only CoreDefault field.
        /// </summary>
        [XmlElement(ElementName = "user_inp")]
        [CoreDefault(Order = 10, IsSearchable = true, IsComparable = true)]
        public string UserInp
        {
            get
            {
                return ValueString(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0,4)); 
            } 
            set
            {
                SetData(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4), value);
            }
        }
    }

    /// <summary>
    /// Holds the statements of an &lt;else&gt; branch; it implements IXmlObject but has no owner
    /// lookup.
    /// </summary>
    [XmlRoot(ElementName = "else")]
    public class Else : IXmlObject
    {
        [FlattenXmlAttribute(Property="Seq")]
        [XmlElement(ElementName="statement")]
        public List<Statement> Statement{get;set;}
    }

    /// <summary>
    /// Link type pairing an else branch with a statement.
    /// </summary>
    [CoreClassObject(IsComparable = true)]
    public class ElseStatement : xRelationship
    {
    }
    
    /// <summary>
    /// Maps an &lt;expression&gt; element: a user_inp child and an optional &lt;source&gt; holding
    /// a slice.
    /// </summary>
    [XmlRoot(ElementName = "expression")]
    [CoreClassObject(IsComparable = true, IsSearchable = true)]
    public class Expression : IXmlObject
    {
        /// <summary>
        /// Resolved through a CalculationManagerFormulaExpression link; returns null when absent.
        /// </summary>
        public CalculationManagerFormula Parent
        {
            get
            {
                var relationship = Context.Relationships.GetFirstByTypes(typeof(CalculationManagerFormula),
                                                                      typeof(CalculationManagerFormulaExpression),
                                                                      GetType(), ID);
                return (CalculationManagerFormula)relationship?.Source;
            }
        }

        /// <summary>
        /// Same UserInp key as Destination, but Order 1 here.
        /// </summary>
        [XmlElement(ElementName="user_inp")]
        [CoreDefault(Order = 1, IsSearchable = true, IsComparable = true)]
        public string UserInp
        {
            get
            {
                return ValueString(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0,4)); 
            } 
            set
            {
                SetData(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4), value);
            }
        }
        
        [FlattenXmlAttribute(true)]
        [XmlElement(ElementName="source")]
        public CalculationManagerSource Source{get;set;}
    }

    /// <summary>
    /// Link type pairing an expression with a dimension.
    /// </summary>
    [CoreClassObject(IsComparable = true)]
    public class ExpressionCalculationManagerDimension : xRelationship
    {
    }

    /// <summary>
    /// Plain wrapper for &lt;formulae&gt;, holding one condition block.
    /// </summary>
    [XmlRoot(ElementName="formulae")]
    public class Formulae
    {
        [FlattenXmlAttribute(true)]
        [XmlElement(ElementName="conditionblock")]
        public Conditionblock Conditionblock{get;set;}
    }

    /// <summary>
    /// Maps an &lt;if&gt; element: a property list, a test, then and else branches, and a product
    /// attribute.
    /// </summary>
    [XmlRoot(ElementName = "if")]
    public class If : IXmlObject
    {
        [FlattenXmlAttribute(Property="Name")]
        [XmlElement(ElementName="property")]
        public List<CalculationManagerBusinessRuleProperty> Property{get;set;}
        
        [FlattenXmlAttribute(true)]
        [XmlElement(ElementName="test")]
        public Test Test{get;set;}
        
        [FlattenXmlAttribute(Override="Then")]
        [XmlElement(ElementName="then")]
        public Then Then{get;set;}

        [FlattenXmlAttribute(Override = "Else")]
		[XmlElement(ElementName="else")]
        public Else Else{get;set;}

		/// <summary>
		/// Unlike the other product attributes in this file, this one carries no CoreDefault tag.
		/// </summary>
		[XmlAttribute(AttributeName="product")]
        public string Product
        {
            get
            {
                return ValueString(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0,4)); 
            } 
            set
            {
                SetData(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4), value);
            }
        }
    }


    /// <summary>
    /// Link type pairing an if block with a business-rule property.
    /// </summary>
    [CoreClassObject(IsComparable = true)]
    public class IfCalculationManagerBusinessRuleProperty : xRelationship
    {
    }
        
    /// <summary>
    /// Link type pairing an if block with its else branch.
    /// </summary>
    [CoreClassObject(IsComparable = true)]
    public class IfElse : xRelationship 
    {
    }
        
    /// <summary>
    /// Link type pairing an if block with an expression.
    /// </summary>
    [CoreClassObject(IsComparable = true)]
    public class IfExpression : xRelationship
    {
    }
        
    /// <summary>
    /// Link type pairing an if block with a statement.
    /// </summary>
    [CoreClassObject(IsComparable = true)]
    public class IfStatement : xRelationship
    {
    }
        
    /// <summary>
    /// Link type pairing an if block with its then branch.
    /// </summary>
    [CoreClassObject(IsComparable = true)]
    public class IfThen : xRelationship
    {
    }
    
    /// <summary>
    /// Maps a &lt;limits&gt; element; IsComparable is false here, while every other CoreClassObject
    /// tag in this file sets it to true.
    /// </summary>
    [CoreClassObject(IsComparable = false, IsSearchable = true)]
    [XmlRoot(ElementName = "limits")]
    public class Limits : IXmlObject
    {
        [FlattenXmlAttribute(Property="Name")]
        [XmlElement(ElementName="property")]
        public List<CalculationManagerBusinessRuleProperty> Property{get;set;}
        
        /// <summary>
        /// Stored under the key Type and, with no CoreDefault tag, not given a search or compare
        /// order.
        /// </summary>
        [XmlAttribute(AttributeName="type")]
        public string Type
        {
            get
            {
                return ValueString(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0,4)); 
            } 
            set
            {
                SetData(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4), value);
            }
        }
    }
    
    /// <summary>
    /// Link type pairing limits with a business-rule property.
    /// </summary>
    [CoreClassObject(IsComparable = true)]
    public class LimitsCalculationManagerBusinessRuleProperty : xRelationship 
    {
    }
}
