/*
 * Defines the settings objects for ad hoc grid options, application properties and the application
 * preference groups: system, email, display alias, member selection, PU, out-of-office, number,
 * page and other options. Each IXmlObject class keeps its scalar string values in a keyed store
 * through ValueString and SetData, and nested option groups sit in ordinary auto-properties.
 * Parent looks in the context's relationship list for the object that owns this one, and Search
 * returns that same owner. Attributes set the XML element and attribute names used by
 * XmlSerializer, and CoreDefaultAttribute gives each scalar comparable and searchable flags and an
 * order number.
 */
using System;
using System.Collections.Generic;


using System.Reflection;
using System.Xml.Serialization;

using RalroRex;


namespace EPM
{
    using Hyperion = RalroRex.Hyperion;
    /// <summary>
    /// The CA1822 suppression stops code analysis from asking that members be made static. It is
    /// repeated on each class here because several getters, such as the constant Name properties
    /// further down, read no instance data.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
	
	[CoreClassObject(IsSearchable = false, IsComparable = true)]
    [System.Xml.Serialization.XmlRootAttribute(ElementName = "AdHocOption")]
    public class AdHocOption : IXmlObject
    {
        /// <summary>
        /// Returns the first relationship whose source type is PlanningServer and whose
        /// relationship type is PlanningServerAdhocOption, matched against this object's type and
        /// ID. It returns null when no such link exists, so callers must handle an option that is
        /// not attached to a server.
        /// </summary>
        public EPM.PlanningServer Parent
        {
            get
            {
                // Passing this.GetType() rather than typeof(AdHocOption) means an instance of a
                // derived type is matched under its own runtime type, not under AdHocOption.
                xRelationship tmpRelationship = this.Context.Relationships.GetFirstByTypes(typeof(EPM.PlanningServer), typeof(EPM.PlanningServerAdhocOption), this.GetType(), this.ID);

                if (tmpRelationship == null)
                {
                    return null;
                }

                // The explicit cast relies on the relationship's Source being a PlanningServer.
                // Any other source type makes the cast throw instead of returning null.
                return (EPM.PlanningServer)tmpRelationship.Source;
            }
        }
		    /// <summary>
		    /// Search yields the same owner as Parent but carries the NonSearchable marker. Each
		    /// read repeats the full relationship lookup, because nothing is cached.
		    /// </summary>
		    [NonSearchable]
    public EPM.PlanningServer Search
    {
        get { return this.Parent; }
    }

        /// <summary>
        /// Name has no setter and no storage of its own; it reads AdHocDisplay on every call, so
        /// changing AdHocDisplay also changes Name. Name has IsComparable and IsSearchable set to
        /// false, while AdHocDisplay carries both as true.
        /// </summary>
        [CoreDefaultAttribute(IsComparable = false, IsSearchable = false, Order = 1)]
        public string Name
        {
            get { return this.AdHocDisplay; }
        }
    
        /// <summary>
        /// Nested objects such as MemberInclusion live in plain auto-properties, not in the
        /// ValueString/SetData store. IsNullable = false makes XmlSerializer leave the element out
        /// when the value is null instead of writing an xsi:nil element.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(ElementName = "MemberInclusion", IsNullable = false)]
        [Hyperion.FlattenXmlAttribute(Override = "MemberInclusion")]
        public EPM.MemberInclusion MemberInclusion { get; set; }
        
        [System.Xml.Serialization.XmlElementAttribute(ElementName = "AdHocDisplay", IsNullable = false)]
		[CoreDefaultAttribute(IsComparable = true, IsSearchable = true, Order = 1)]

		
		public string AdHocDisplay
        {
            // GetCurrentMethod here returns the accessor method, named get_AdHocDisplay, and
            // Remove(0, 4) strips the four-character get_ prefix to give the key AdHocDisplay. The
            // setter's name, set_AdHocDisplay, gives the same key, so both accessors share one
            // stored entry. Renaming the property therefore also renames the key under which its
            // value is kept.
            get { return this.ValueString(MethodBase.GetCurrentMethod().Name.Remove(0, 4)); }
            set { this.SetData(MethodBase.GetCurrentMethod().Name.Remove(0, 4), value); }
        }
        
        /// <summary>
        /// ZoomInLevels is held as a string like every scalar in this class. These accessors do no
        /// parsing or range checking; whatever text is passed to the setter goes straight to
        /// SetData.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(ElementName = "ZoomInLevels", IsNullable = false)]
		[CoreDefaultAttribute(IsComparable = true, IsSearchable = true, Order = 2)]

		
		public string ZoomInLevels
        {
            get { return this.ValueString(MethodBase.GetCurrentMethod().Name.Remove(0, 4)); }
            set { this.SetData(MethodBase.GetCurrentMethod().Name.Remove(0, 4), value); }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(ElementName = "Indentation", IsNullable = false)]
		[CoreDefaultAttribute(IsComparable = true, IsSearchable = true, Order = 3)]

		
		public string Indentation
        {
            get { return this.ValueString(MethodBase.GetCurrentMethod().Name.Remove(0, 4)); }
            set { this.SetData(MethodBase.GetCurrentMethod().Name.Remove(0, 4), value); }
        }
        
        /// <summary>
        /// AncestorPosition follows the same accessor pattern. Its key is AncestorPosition, and its
        /// Order value of 4 places it between Indentation (3) and NavigateWithData (5).
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(ElementName = "AncestorPosition", IsNullable = false)]
		[CoreDefaultAttribute(IsComparable = true, IsSearchable = true, Order = 4)]

		
		public string AncestorPosition
        {
            get { return this.ValueString(MethodBase.GetCurrentMethod().Name.Remove(0, 4)); }
            set { this.SetData(MethodBase.GetCurrentMethod().Name.Remove(0, 4), value); }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(ElementName = "NavigateWithData", IsNullable = false)]
		[CoreDefaultAttribute(IsComparable = true, IsSearchable = true, Order = 5)]

		
		public string NavigateWithData
        {
            get { return this.ValueString(MethodBase.GetCurrentMethod().Name.Remove(0, 4)); }
            set { this.SetData(MethodBase.GetCurrentMethod().Name.Remove(0, 4), value); }
        }
        
        /// <summary>
        /// FlattenXmlAttribute is given Override set to the element's own name, the same form used
        /// for MemberInclusion, Precision and Replacement. The object-valued properties carry no
        /// CoreDefaultAttribute.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(ElementName = "SuppressOptions", IsNullable = false)]
        [Hyperion.FlattenXmlAttribute(Override = "SuppressOptions")]
        public EPM.SuppressOptions SuppressOptions { get; set; }
        
        [System.Xml.Serialization.XmlElementAttribute(ElementName = "Precision", IsNullable = false)]
        [Hyperion.FlattenXmlAttribute(Override = "Precision")]
        public EPM.AdhocPrecision Precision { get; set; }
        
        [System.Xml.Serialization.XmlElementAttribute(ElementName = "Replacement", IsNullable = false)]
        [Hyperion.FlattenXmlAttribute(Override = "Replacement")]
        public EPM.Replacement Replacement { get; set; }
        
        /// <summary>
        /// Type is written as the lowercase XML attribute type on the AdHocOption element, not as a
        /// child element. Its store key is still Type, taken from get_Type. Its Order of 6 follows
        /// the five string elements above it.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName = "type")]
		[CoreDefaultAttribute(IsComparable = true, IsSearchable = true, Order = 6)]

		
		public string Type
        {
            get { return this.ValueString(MethodBase.GetCurrentMethod().Name.Remove(0, 4)); }
            set { this.SetData(MethodBase.GetCurrentMethod().Name.Remove(0, 4), value); }
        }
	}
	
	
	
    /// <summary>
    /// Declares no members beyond those inherited from xRelationship, so only its type
    /// distinguishes it from other relationship kinds.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
	
	public class AdHocOptionsAdHocOptions : xRelationship
	{
		    }

	
	
    /// <summary>
    /// Acts as the AdHocOptions XML root holding a single AdHocOption. It does not implement
    /// IXmlObject, so its one child is an ordinary property with no keyed store, Parent or Search.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
    [System.Xml.Serialization.XmlRootAttribute(ElementName = "AdHocOptions")]
    public class AdHocOptions
    {
        [System.Xml.Serialization.XmlElementAttribute(ElementName = "AdHocOption", IsNullable = false)]
        public EPM.AdHocOption AdHocOption { get; set; }
    }
	
	
    /// <summary>
    /// Another xRelationship subclass with no members of its own; its type alone identifies this
    /// kind of relationship.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
	
	public class PlanningApplicationPlanType : xRelationship
	{
		    }

	
	
    /// <summary>
    /// Property is the one class here whose Parent can come from two owner types. Unlike the fixed
    /// labels on the settings groups, its Name is a stored, settable value.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
	
	
	[CoreClassObject(IsSearchable = true, IsComparable = true)]
    [System.Xml.Serialization.XmlRootAttribute(ElementName = "Property")]
    public class Property : IXmlObject
    {
		/// <summary>
		/// Name is stored under the reflected key Name (get_Name minus the get_ prefix) and written
		/// as the Name XML attribute. ApplicationProperties names this member in the
		/// FlattenXmlAttribute on its list.
		/// </summary>
		[System.Xml.Serialization.XmlAttributeAttribute(AttributeName = "Name")]
        public string Name
        {
            get { return this.ValueString(MethodBase.GetCurrentMethod().Name.Remove(0, 4)); }
            set { this.SetData(MethodBase.GetCurrentMethod().Name.Remove(0, 4), value); }
        }
		
        /// <summary>
        /// Returns xObject rather than a concrete type because the owner may be either an
        /// ApplicationPreferences or a VariableReference.
        /// </summary>
        public xObject Parent
        {
            get
            {
                // The ?? operator runs the VariableReference lookup only when no
                // ApplicationPreferences relationship is found. If both kinds point at this
                // Property, the ApplicationPreferences owner is returned, and swapping the two
                // calls would change which owner wins.
                xRelationship tmpRelationship = this.Context.Relationships.GetFirstByTypes(typeof(EPM.ApplicationPreferences), typeof(EPM.ApplicationPreferencesProperty), this.GetType(), this.ID)??
												this.Context.Relationships.GetFirstByTypes(typeof(EPM.VariableReference), typeof(EPM.VariableReferenceProperty), this.GetType(), this.ID);

                if (tmpRelationship == null)
                {
                    return null;
                }

                // Source is returned uncast, so callers must check its type before using members
                // that belong to only one of the two owner classes.
                return tmpRelationship.Source;
            }
        }
		    /// <summary>
		    /// Search returns the same untyped owner as Parent and repeats both lookups on each
		    /// read.
		    /// </summary>
		    [NonSearchable]
    public xObject Search
    {
        get { return this.Parent; }
    }
    
        
        /// <summary>
        /// PropertyValue is stored under the literal key Value, which matches its XML attribute
        /// name. The reflected form used elsewhere would have produced the key PropertyValue, so
        /// here the store key and the property name differ.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName = "Value")]
		[CoreDefaultAttribute(IsComparable = true, IsSearchable = true, Order = 1)]

		
		public string PropertyValue
        {
            // The getter and setter must keep the same literal. If one of them changed, reads
            // would miss the values written by the other.
            get { return this.ValueString("Value"); }
            set { this.SetData("Value", value); }
        }
	}
	
	
    /// <summary>
    /// Wraps the list of Property entries under the ApplicationProperties root, and each entry is
    /// written as a repeated Property element. The auto-property has no initializer, so the list is
    /// null until it is assigned.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
    [System.Xml.Serialization.XmlRootAttribute(ElementName = "ApplicationProperties")]
    public class ApplicationProperties
    {
        /// <summary>
        /// FlattenXmlAttribute here is given Property = "Name", naming a member of each entry. The
        /// nested option groups use the Override form instead.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(ElementName = "Property", IsNullable = false)]
        [Hyperion.FlattenXmlAttribute(Property = "Name")]
        public List<EPM.Property> Property { get; set; }
    }
	
	
    /// <summary>
    /// EmailOptions can be referenced from both SystemSettings and ApplicationSettings, but its
    /// Parent lookup follows only a SystemSettings relationship.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
	
	[CoreClassObject(IsSearchable = true, IsComparable = true)]
    [System.Xml.Serialization.XmlRootAttribute(ElementName = "EmailOptions")]
    public class EmailOptions : IXmlObject
    {
        /// <summary>
        /// Name returns the same fixed label for every instance, so it cannot tell two EmailOptions
        /// objects apart. The same fixed-label pattern repeats in each settings group below.
        /// </summary>
        [CoreDefaultAttribute(IsComparable = false, IsSearchable = false, Order = 1)]
        public string Name
        {
            get { return "Email Options"; }
        }
        /// <summary>
        /// Only a SystemSettings source linked through a SystemSettingsEmailOptions relationship is
        /// looked up. An ApplicationSettings that holds this object in its EmailOptions property is
        /// not consulted, so without that relationship the result is null.
        /// </summary>
        public EPM.SystemSettings Parent
        {
            get
            {
                xRelationship tmpRelationship = this.Context.Relationships.GetFirstByTypes(typeof(EPM.SystemSettings), typeof(EPM.SystemSettingsEmailOptions), this.GetType(), this.ID);

                if (tmpRelationship == null)
                {
                    return null;
                }

                return (EPM.SystemSettings)tmpRelationship.Source;
            }
        }
		    /// <summary>
		    /// Search returns the SystemSettings owner found by Parent, or null when Parent finds
		    /// none.
		    /// </summary>
		    [NonSearchable]
    public EPM.SystemSettings Search
    {
        get { return this.Parent; }
    }
    
        
        /// <summary>
        /// EmailCharacterSet and EmailServer are serialized as attributes of the EmailOptions
        /// element, while the remaining values are child elements. In both cases the store keys
        /// come from the property names.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName = "EmailCharacterSet")]
		[CoreDefaultAttribute(IsComparable = true, IsSearchable = true, Order = 1)]

		
		public string EmailCharacterSet
        {
            get { return this.ValueString(MethodBase.GetCurrentMethod().Name.Remove(0, 4)); }
            set { this.SetData(MethodBase.GetCurrentMethod().Name.Remove(0, 4), value); }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName = "EmailServer")]
		[CoreDefaultAttribute(IsComparable = true, IsSearchable = true, Order = 2)]

		
		public string EmailServer
        {
            get { return this.ValueString(MethodBase.GetCurrentMethod().Name.Remove(0, 4)); }
            set { this.SetData(MethodBase.GetCurrentMethod().Name.Remove(0, 4), value); }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(ElementName = "EnableEmail", IsNullable = false)]
		[CoreDefaultAttribute(IsComparable = true, IsSearchable = true, Order = 3)]

		
		public string EnableEmail
        {
            get { return this.ValueString(MethodBase.GetCurrentMethod().Name.Remove(0, 4)); }
            set { this.SetData(MethodBase.GetCurrentMethod().Name.Remove(0, 4), value); }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(ElementName = "PMNotification", IsNullable = false)]
		[CoreDefaultAttribute(IsComparable = true, IsSearchable = true, Order = 4)]

		
		public string PMNotification
        {
            get { return this.ValueString(MethodBase.GetCurrentMethod().Name.Remove(0, 4)); }
            set { this.SetData(MethodBase.GetCurrentMethod().Name.Remove(0, 4), value); }
        }
        
        /// <summary>
        /// EmailId is the only value in this class marked IsSearchable false while still
        /// comparable. SystemSettings and ApplicationSettings both pass this member's name to
        /// FlattenXmlAttribute for their EmailOptions child, so renaming it means updating those
        /// strings too.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(ElementName = "EmailId", IsNullable = false)]
		[CoreDefaultAttribute(IsComparable = true, IsSearchable = false, Order = 5)]

		
		public string EmailId
        {
            get { return this.ValueString(MethodBase.GetCurrentMethod().Name.Remove(0, 4)); }
            set { this.SetData(MethodBase.GetCurrentMethod().Name.Remove(0, 4), value); }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(ElementName = "CopyAppOwner", IsNullable = false)]
		[CoreDefaultAttribute(IsComparable = true, IsSearchable = true, Order = 6)]

		
		public string CopyAppOwner
        {
            get { return this.ValueString(MethodBase.GetCurrentMethod().Name.Remove(0, 4)); }
            set { this.SetData(MethodBase.GetCurrentMethod().Name.Remove(0, 4), value); }
        }
        
        /// <summary>
        /// NotifyJobStatusChange carries the highest Order in this class, 7, placing it after
        /// CopyAppOwner at 6.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(ElementName = "NotifyJobStatusChange", IsNullable = false)]
		[CoreDefaultAttribute(IsComparable = true, IsSearchable = true, Order = 7)]

		
		public string NotifyJobStatusChange
        {
            get { return this.ValueString(MethodBase.GetCurrentMethod().Name.Remove(0, 4)); }
            set { this.SetData(MethodBase.GetCurrentMethod().Name.Remove(0, 4), value); }
        }
	}
	
	
	
    /// <summary>
    /// Groups system-level values owned by ApplicationPreferences. It holds an EmailOptions child
    /// object alongside six string settings.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
	
	[CoreClassObject(IsSearchable = true, IsComparable = true)]
    [System.Xml.Serialization.XmlRootAttribute(ElementName = "SystemSettings")]
    public class SystemSettings : IXmlObject
    {
        [CoreDefaultAttribute(IsComparable = false, IsSearchable = false, Order = 1)]
        public string Name
        {
            get { return "System Settings"; }
        }
        /// <summary>
        /// Looks up the ApplicationPreferencesSystemSettings relationship. ApplicationSettings,
        /// NumberFormat, PageOptions and OtherOptions use the same ApplicationPreferences source
        /// type, each with its own relationship type.
        /// </summary>
        public EPM.ApplicationPreferences Parent
        {
            get
            {
                xRelationship tmpRelationship = this.Context.Relationships.GetFirstByTypes(typeof(EPM.ApplicationPreferences), typeof(EPM.ApplicationPreferencesSystemSettings), this.GetType(), this.ID);

                if (tmpRelationship == null)
                {
                    return null;
                }

                return (EPM.ApplicationPreferences)tmpRelationship.Source;
            }
        }
		    [NonSearchable]
    public EPM.ApplicationPreferences Search
    {
        get { return this.Parent; }
    }
    
        
        /// <summary>
        /// Held as an ordinary reference, so assigning it here does not by itself create the
        /// SystemSettingsEmailOptions relationship that EmailOptions.Parent reads.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(ElementName = "EmailOptions", IsNullable = false)]
        [Hyperion.FlattenXmlAttribute(Property = "EmailId")]
        public EPM.EmailOptions EmailOptions { get; set; }
        
        /// <summary>
        /// DisplayFullName carries Order 1, the same order value as Name above. It is stored under
        /// the key DisplayFullName.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(ElementName = "DisplayFullName", IsNullable = false)]
		[CoreDefaultAttribute(IsComparable = true, IsSearchable = true, Order = 1)]

		
		public string DisplayFullName
        {
            get { return this.ValueString(MethodBase.GetCurrentMethod().Name.Remove(0, 4)); }
            set { this.SetData(MethodBase.GetCurrentMethod().Name.Remove(0, 4), value); }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(ElementName = "LoginLevel", IsNullable = false)]
		[CoreDefaultAttribute(IsComparable = true, IsSearchable = true, Order = 2)]

		
		public string LoginLevel
        {
            get { return this.ValueString(MethodBase.GetCurrentMethod().Name.Remove(0, 4)); }
            set { this.SetData(MethodBase.GetCurrentMethod().Name.Remove(0, 4), value); }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(ElementName = "SharedMemberSecurity", IsNullable = false)]
		[CoreDefaultAttribute(IsComparable = true, IsSearchable = true, Order = 3)]

		
		public string SharedMemberSecurity
        {
            get { return this.ValueString(MethodBase.GetCurrentMethod().Name.Remove(0, 4)); }
            set { this.SetData(MethodBase.GetCurrentMethod().Name.Remove(0, 4), value); }
        }
        
        /// <summary>
        /// The XML element is supportedModules with a lowercase first letter, but the store key
        /// comes from get_SupportedModules and is therefore SupportedModules. The two names differ
        /// only in case, so use the right one when looking values up by key rather than by element.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(ElementName = "supportedModules", IsNullable = false)]
		[CoreDefaultAttribute(IsComparable = true, IsSearchable = true, Order = 4)]

		
		public string SupportedModules
        {
            get { return this.ValueString(MethodBase.GetCurrentMethod().Name.Remove(0, 4)); }
            set { this.SetData(MethodBase.GetCurrentMethod().Name.Remove(0, 4), value); }
        }
        
        /// <summary>
        /// The same split applies here: the XML element is enabledModules, while the store key is
        /// EnabledModules.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(ElementName = "enabledModules", IsNullable = false)]
		[CoreDefaultAttribute(IsComparable = true, IsSearchable = true, Order = 5)]

		
		public string EnabledModules
        {
            get { return this.ValueString(MethodBase.GetCurrentMethod().Name.Remove(0, 4)); }
            set { this.SetData(MethodBase.GetCurrentMethod().Name.Remove(0, 4), value); }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(ElementName = "AttributeDimDateFormat", IsNullable = false)]
		[CoreDefaultAttribute(IsComparable = true, IsSearchable = true, Order = 6)]

		
		public string AttributeDimDateFormat
        {
            get { return this.ValueString(MethodBase.GetCurrentMethod().Name.Remove(0, 4)); }
            set { this.SetData(MethodBase.GetCurrentMethod().Name.Remove(0, 4), value); }
        }
	}
	
	
    /// <summary>
    /// Holds only the AliasTable attribute, with a fixed Name and an owner found through
    /// ApplicationSettings.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
	
	[CoreClassObject(IsSearchable = true, IsComparable = true)]
    [System.Xml.Serialization.XmlRootAttribute(ElementName = "DisplayAlias")]
    public class DisplayAlias : IXmlObject
    {
        [CoreDefaultAttribute(IsComparable = false, IsSearchable = false, Order = 1)]
        public string Name
        {
            get { return "Display Alias"; }
        }
        public EPM.ApplicationSettings Parent
        {
            get
            {
                // Searches for an ApplicationSettings source through the
                // ApplicationSettingsDisplayAlias relationship. As with the sibling groups, an
                // unlinked instance yields null.
                xRelationship tmpRelationship = this.Context.Relationships.GetFirstByTypes(typeof(EPM.ApplicationSettings), typeof(EPM.ApplicationSettingsDisplayAlias), this.GetType(), this.ID);

                if (tmpRelationship == null)
                {
                    return null;
                }

                return (EPM.ApplicationSettings)tmpRelationship.Source;
            }
        }
		    [NonSearchable]
    public EPM.ApplicationSettings Search
    {
        get { return this.Parent; }
    }
    
        
        /// <summary>
        /// AliasTable is the member that ApplicationSettings names in the FlattenXmlAttribute on
        /// its DisplayAlias child, so keep the two in step when renaming.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName = "AliasTable")]
		[CoreDefaultAttribute(IsComparable = true, IsSearchable = true, Order = 2)]

		
		public string AliasTable
        {
            get { return this.ValueString(MethodBase.GetCurrentMethod().Name.Remove(0, 4)); }
            set { this.SetData(MethodBase.GetCurrentMethod().Name.Remove(0, 4), value); }
        }
	}
	
	
	
    /// <summary>
    /// Two attribute values owned by ApplicationSettings, labelled with a fixed Name.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
	
	[CoreClassObject(IsSearchable = true, IsComparable = true)]
    [System.Xml.Serialization.XmlRootAttribute(ElementName = "MemberSelectionOptions")]
    public class MemberSelectionOptions : IXmlObject
    {
        [CoreDefaultAttribute(IsComparable = false, IsSearchable = false, Order = 1)]
        public string Name
        {
            get { return "Member Selection Options"; }
        }
        public EPM.ApplicationSettings Parent
        {
            get
            {
                // Uses the ApplicationSettingsMemberSelectionOptions relationship type, so it
                // finds only an owner linked by that kind of relationship.
                xRelationship tmpRelationship = this.Context.Relationships.GetFirstByTypes(typeof(EPM.ApplicationSettings), typeof(EPM.ApplicationSettingsMemberSelectionOptions), this.GetType(), this.ID);

                if (tmpRelationship == null)
                {
                    return null;
                }

                return (EPM.ApplicationSettings)tmpRelationship.Source;
            }
        }
		    [NonSearchable]
    public EPM.ApplicationSettings Search
    {
        get { return this.Parent; }
    }
    
        
        /// <summary>
        /// ShowMemberDesc and ShowMemberAlias are XML attributes on MemberSelectionOptions. Their
        /// keys equal their property names, and their Order values 2 and 3 follow Name.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName = "ShowMemberDesc")]
		[CoreDefaultAttribute(IsComparable = true, IsSearchable = true, Order = 2)]

		
		public string ShowMemberDesc
        {
            get { return this.ValueString(MethodBase.GetCurrentMethod().Name.Remove(0, 4)); }
            set { this.SetData(MethodBase.GetCurrentMethod().Name.Remove(0, 4), value); }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName = "ShowMemberAlias")]
		[CoreDefaultAttribute(IsComparable = true, IsSearchable = true, Order = 3)]

		
		public string ShowMemberAlias
        {
            get { return this.ValueString(MethodBase.GetCurrentMethod().Name.Remove(0, 4)); }
            set { this.SetData(MethodBase.GetCurrentMethod().Name.Remove(0, 4), value); }
        }
	}
	
	
	
    /// <summary>
    /// Two attribute values owned by ApplicationSettings through the ApplicationSettingsPUOptions
    /// relationship.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
	
	[CoreClassObject(IsSearchable = true, IsComparable = true)]
    [System.Xml.Serialization.XmlRootAttribute(ElementName = "PUOptions")]
    public class PUOptions : IXmlObject
    {
        [CoreDefaultAttribute(IsComparable = false, IsSearchable = false, Order = 1)]
        public string Name
        {
            get { return "PU Options"; }
        }
        public EPM.ApplicationSettings Parent
        {
            get
            {
                xRelationship tmpRelationship = this.Context.Relationships.GetFirstByTypes(typeof(EPM.ApplicationSettings), typeof(EPM.ApplicationSettingsPUOptions), this.GetType(), this.ID);

                if (tmpRelationship == null)
                {
                    return null;
                }

                return (EPM.ApplicationSettings)tmpRelationship.Source;
            }
        }
		    [NonSearchable]
    public EPM.ApplicationSettings Search
    {
        get { return this.Parent; }
    }
    
        
        /// <summary>
        /// DisplayPUNotStarted and DisplayPUAlias are stored as strings under their own property
        /// names. These accessors do not check that a value is one of a fixed set.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName = "DisplayPUNotStarted")]
		[CoreDefaultAttribute(IsComparable = true, IsSearchable = true, Order = 2)]

		
		public string DisplayPUNotStarted
        {
            get { return this.ValueString(MethodBase.GetCurrentMethod().Name.Remove(0, 4)); }
            set { this.SetData(MethodBase.GetCurrentMethod().Name.Remove(0, 4), value); }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName = "DisplayPUAlias")]
		[CoreDefaultAttribute(IsComparable = true, IsSearchable = true, Order = 3)]

		
		public string DisplayPUAlias
        {
            get { return this.ValueString(MethodBase.GetCurrentMethod().Name.Remove(0, 4)); }
            set { this.SetData(MethodBase.GetCurrentMethod().Name.Remove(0, 4), value); }
        }
	}
	
	
	
    /// <summary>
    /// Holds one value, owned by ApplicationSettings through the
    /// ApplicationSettingsOutOfOfficeOptions relationship.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
	
	[CoreClassObject(IsSearchable = true, IsComparable = true)]
    [System.Xml.Serialization.XmlRootAttribute(ElementName = "OutOfOfficeOptions")]
    public class OutOfOfficeOptions : IXmlObject
    {
        [CoreDefaultAttribute(IsComparable = false, IsSearchable = false, Order = 1)]
        public string Name
        {
            get { return "Out Of Office Options"; }
        }
        public EPM.ApplicationSettings Parent
        {
            get
            {
                xRelationship tmpRelationship = this.Context.Relationships.GetFirstByTypes(typeof(EPM.ApplicationSettings), typeof(EPM.ApplicationSettingsOutOfOfficeOptions), this.GetType(), this.ID);

                if (tmpRelationship == null)
                {
                    return null;
                }

                return (EPM.ApplicationSettings)tmpRelationship.Source;
            }
        }
		    [NonSearchable]
    public EPM.ApplicationSettings Search
    {
        get { return this.Parent; }
    }
    
        
        /// <summary>
        /// EnableOutOfOffice is a child element rather than an attribute, unlike the values in the
        /// three preceding option groups. It is stored under the key EnableOutOfOffice.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(ElementName = "EnableOutOfOffice", IsNullable = false)]
		[CoreDefaultAttribute(IsComparable = true, IsSearchable = true, Order = 2)]

		
		public string EnableOutOfOffice
        {
            get { return this.ValueString(MethodBase.GetCurrentMethod().Name.Remove(0, 4)); }
            set { this.SetData(MethodBase.GetCurrentMethod().Name.Remove(0, 4), value); }
        }
	}
	
	
	
    /// <summary>
    /// Nests five option objects (EmailOptions, DisplayAlias, MemberSelectionOptions, PUOptions and
    /// OutOfOfficeOptions) and stores one scalar of its own. Its owner is an
    /// ApplicationPreferences.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
	
	[CoreClassObject(IsSearchable = true, IsComparable = true)]
    [System.Xml.Serialization.XmlRootAttribute(ElementName = "ApplicationSettings")]
    public class ApplicationSettings : IXmlObject
    {
        [CoreDefaultAttribute(IsComparable = false, IsSearchable = false, Order = 1)]
        public string Name
        {
            get { return "Application Settings"; }
        }
        public EPM.ApplicationPreferences Parent
        {
            get
            {
                xRelationship tmpRelationship = this.Context.Relationships.GetFirstByTypes(typeof(EPM.ApplicationPreferences), typeof(EPM.ApplicationPreferencesApplicationSettings), this.GetType(), this.ID);

                if (tmpRelationship == null)
                {
                    return null;
                }

                return (EPM.ApplicationPreferences)tmpRelationship.Source;
            }
        }
		    [NonSearchable]
    public EPM.ApplicationPreferences Search
    {
        get { return this.Parent; }
    }
    
        
        /// <summary>
        /// This reference is separate from SystemSettings.EmailOptions. EmailOptions.Parent asks
        /// only for a SystemSettings source, so its lookup does not go through this property.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(ElementName = "EmailOptions", IsNullable = false)]
        [Hyperion.FlattenXmlAttribute(Property = "EmailId")]
        public EPM.EmailOptions EmailOptions { get; set; }
        
        /// <summary>
        /// DisplayAlias is flattened with Property set to AliasTable, matching the one value that
        /// class stores.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(ElementName = "DisplayAlias", IsNullable = false)]
        [Hyperion.FlattenXmlAttribute(Property = "AliasTable")]
        public EPM.DisplayAlias DisplayAlias { get; set; }
        
        /// <summary>
        /// MemberNameAliasDisplay is the only scalar stored directly on ApplicationSettings, under
        /// the key MemberNameAliasDisplay. Its Order of 2 follows Name's Order of 1.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(ElementName = "MemberNameAliasDisplay", IsNullable = false)]
		[CoreDefaultAttribute(IsComparable = true, IsSearchable = true, Order = 2)]

		
		public string MemberNameAliasDisplay
        {
            get { return this.ValueString(MethodBase.GetCurrentMethod().Name.Remove(0, 4)); }
            set { this.SetData(MethodBase.GetCurrentMethod().Name.Remove(0, 4), value); }
        }
        
        /// <summary>
        /// MemberSelectionOptions, PUOptions and OutOfOfficeOptions use the Override form, each
        /// passing its own element name.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(ElementName = "MemberSelectionOptions", IsNullable = false)]
        [Hyperion.FlattenXmlAttribute(Override = "MemberSelectionOptions")]
        public EPM.MemberSelectionOptions MemberSelectionOptions { get; set; }
        
        [System.Xml.Serialization.XmlElementAttribute(ElementName = "PUOptions", IsNullable = false)]
        [Hyperion.FlattenXmlAttribute(Override = "PUOptions")]
        public EPM.PUOptions PUOptions { get; set; }
        
        [System.Xml.Serialization.XmlElementAttribute(ElementName = "OutOfOfficeOptions", IsNullable = false)]
        [Hyperion.FlattenXmlAttribute(Override = "OutOfOfficeOptions")]
        public EPM.OutOfOfficeOptions OutOfOfficeOptions { get; set; }
	}
	
	
    /// <summary>
    /// Four display values for numbers, owned by ApplicationPreferences through the
    /// ApplicationPreferencesNumberFormat relationship.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
	
	[CoreClassObject(IsSearchable = true, IsComparable = true)]
    [System.Xml.Serialization.XmlRootAttribute(ElementName = "NumberFormat")]
    public class NumberFormat : IXmlObject
    {
        [CoreDefaultAttribute(IsComparable = false, IsSearchable = false, Order = 1)]
        public string Name
        {
            get { return "Number Format"; }
        }
        public EPM.ApplicationPreferences Parent
        {
            get
            {
                xRelationship tmpRelationship = this.Context.Relationships.GetFirstByTypes(typeof(EPM.ApplicationPreferences), typeof(EPM.ApplicationPreferencesNumberFormat), this.GetType(), this.ID);

                if (tmpRelationship == null)
                {
                    return null;
                }

                return (EPM.ApplicationPreferences)tmpRelationship.Source;
            }
        }
		    [NonSearchable]
    public EPM.ApplicationPreferences Search
    {
        get { return this.Parent; }
    }
    
        
        /// <summary>
        /// Separators are kept as strings, so a comma or a space is stored as text. Nothing here
        /// checks the value's length or that the separators differ from one another.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(ElementName = "ThousandSeparator", IsNullable = false)]
		[CoreDefaultAttribute(IsComparable = true, IsSearchable = true, Order = 2)]

		
		public string ThousandSeparator
        {
            get { return this.ValueString(MethodBase.GetCurrentMethod().Name.Remove(0, 4)); }
            set { this.SetData(MethodBase.GetCurrentMethod().Name.Remove(0, 4), value); }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(ElementName = "DecimalSeparator", IsNullable = false)]
		[CoreDefaultAttribute(IsComparable = true, IsSearchable = true, Order = 3)]

		
		public string DecimalSeparator
        {
            get { return this.ValueString(MethodBase.GetCurrentMethod().Name.Remove(0, 4)); }
            set { this.SetData(MethodBase.GetCurrentMethod().Name.Remove(0, 4), value); }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(ElementName = "NegativeSeparator", IsNullable = false)]
		[CoreDefaultAttribute(IsComparable = true, IsSearchable = true, Order = 4)]

		
		public string NegativeSeparator
        {
            get { return this.ValueString(MethodBase.GetCurrentMethod().Name.Remove(0, 4)); }
            set { this.SetData(MethodBase.GetCurrentMethod().Name.Remove(0, 4), value); }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(ElementName = "NegativeColor", IsNullable = false)]
		[CoreDefaultAttribute(IsComparable = true, IsSearchable = true, Order = 5)]

		
		public string NegativeColor
        {
            get { return this.ValueString(MethodBase.GetCurrentMethod().Name.Remove(0, 4)); }
            set { this.SetData(MethodBase.GetCurrentMethod().Name.Remove(0, 4), value); }
        }
	}
	
	
    /// <summary>
    /// Three attribute values about pages, owned by ApplicationPreferences through the
    /// ApplicationPreferencesPageOptions relationship.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
	
	[CoreClassObject(IsSearchable = true, IsComparable = true)]
    [System.Xml.Serialization.XmlRootAttribute(ElementName = "PageOptions")]
    public class PageOptions : IXmlObject
    {
        [CoreDefaultAttribute(IsComparable = false, IsSearchable = false, Order = 1)]
        public string Name
        {
            get { return "Page Options"; }
        }
        public EPM.ApplicationPreferences Parent
        {
            get
            {
                xRelationship tmpRelationship = this.Context.Relationships.GetFirstByTypes(typeof(EPM.ApplicationPreferences), typeof(EPM.ApplicationPreferencesPageOptions), this.GetType(), this.ID);

                if (tmpRelationship == null)
                {
                    return null;
                }

                return (EPM.ApplicationPreferences)tmpRelationship.Source;
            }
        }
		    [NonSearchable]
    public EPM.ApplicationPreferences Search
    {
        get { return this.Parent; }
    }
    
        
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName = "PageDisplay")]
		[CoreDefaultAttribute(IsComparable = true, IsSearchable = true, Order = 2)]

		
		public string PageDisplay
        {
            get { return this.ValueString(MethodBase.GetCurrentMethod().Name.Remove(0, 4)); }
            set { this.SetData(MethodBase.GetCurrentMethod().Name.Remove(0, 4), value); }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName = "EnableMRU")]
		[CoreDefaultAttribute(IsComparable = true, IsSearchable = true, Order = 3)]

		
		public string EnableMRU
        {
            get { return this.ValueString(MethodBase.GetCurrentMethod().Name.Remove(0, 4)); }
            set { this.SetData(MethodBase.GetCurrentMethod().Name.Remove(0, 4), value); }
        }
        
        /// <summary>
        /// The XML attribute, the property and the store key are all spelled AllowPageSerach, so
        /// XML read or written elsewhere must use that exact spelling.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName = "AllowPageSerach")]
		[CoreDefaultAttribute(IsComparable = true, IsSearchable = true, Order = 4)]

		
		public string AllowPageSerach
        {
            get { return this.ValueString(MethodBase.GetCurrentMethod().Name.Remove(0, 4)); }
            set { this.SetData(MethodBase.GetCurrentMethod().Name.Remove(0, 4), value); }
        }
	}
	
	
	
    /// <summary>
    /// Seven miscellaneous values owned by ApplicationPreferences through the
    /// ApplicationPreferencesOtherOptions relationship.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
	
	[CoreClassObject(IsSearchable = true, IsComparable = true)]
    [System.Xml.Serialization.XmlRootAttribute(ElementName = "OtherOptions")]
    public class OtherOptions : IXmlObject
    {
        [CoreDefaultAttribute(IsComparable = false, IsSearchable = false, Order = 1)]
        public string Name
        {
            get { return "Other Options"; }
        }
        public EPM.ApplicationPreferences Parent
        {
            get
            {
                xRelationship tmpRelationship = this.Context.Relationships.GetFirstByTypes(typeof(EPM.ApplicationPreferences), typeof(EPM.ApplicationPreferencesOtherOptions), this.GetType(), this.ID);

                if (tmpRelationship == null)
                {
                    return null;
                }

                return (EPM.ApplicationPreferences)tmpRelationship.Source;
            }
        }
		    [NonSearchable]
    public EPM.ApplicationPreferences Search
    {
        get { return this.Parent; }
    }
    
        
        [System.Xml.Serialization.XmlElementAttribute(ElementName = "EnableMRUScreen", IsNullable = false)]
		[CoreDefaultAttribute(IsComparable = true, IsSearchable = true, Order = 2)]

		
		public string EnableMRUScreen
        {
            get { return this.ValueString(MethodBase.GetCurrentMethod().Name.Remove(0, 4)); }
            set { this.SetData(MethodBase.GetCurrentMethod().Name.Remove(0, 4), value); }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(ElementName = "FormWarning", IsNullable = false)]
		[CoreDefaultAttribute(IsComparable = true, IsSearchable = true, Order = 3)]

		
		public string FormWarning
        {
            get { return this.ValueString(MethodBase.GetCurrentMethod().Name.Remove(0, 4)); }
            set { this.SetData(MethodBase.GetCurrentMethod().Name.Remove(0, 4), value); }
        }
        
        /// <summary>
        /// PartialGridFetchSize, PageSize and AccessControlPageSize are sizes held as strings.
        /// Nothing in these accessors converts them to numbers, so an empty or non-numeric value is
        /// accepted by the setter without any check.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(ElementName = "PartialGridFetchSize", IsNullable = false)]
		[CoreDefaultAttribute(IsComparable = true, IsSearchable = true, Order = 4)]

		
		public string PartialGridFetchSize
        {
            get { return this.ValueString(MethodBase.GetCurrentMethod().Name.Remove(0, 4)); }
            set { this.SetData(MethodBase.GetCurrentMethod().Name.Remove(0, 4), value); }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(ElementName = "PageSize", IsNullable = false)]
		[CoreDefaultAttribute(IsComparable = true, IsSearchable = true, Order = 5)]

		
		public string PageSize
        {
            get { return this.ValueString(MethodBase.GetCurrentMethod().Name.Remove(0, 4)); }
            set { this.SetData(MethodBase.GetCurrentMethod().Name.Remove(0, 4), value); }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(ElementName = "AccessControlPageSize", IsNullable = false)]
		[CoreDefaultAttribute(IsComparable = true, IsSearchable = true, Order = 6)]

		
		public string AccessControlPageSize
        {
            get { return this.ValueString(MethodBase.GetCurrentMethod().Name.Remove(0, 4)); }
            set { this.SetData(MethodBase.GetCurrentMethod().Name.Remove(0, 4), value); }
        }
        
        /// <summary>
        /// The XML element is showConsolidationOperators with a lowercase first letter, while the
        /// store key taken from get_ShowConsolidationOperators is ShowConsolidationOperators.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(ElementName = "showConsolidationOperators", IsNullable = false)]
		[CoreDefaultAttribute(IsComparable = true, IsSearchable = true, Order = 7)]

		
		public string ShowConsolidationOperators
        {
            get { return this.ValueString(MethodBase.GetCurrentMethod().Name.Remove(0, 4)); }
            set { this.SetData(MethodBase.GetCurrentMethod().Name.Remove(0, 4), value); }
        }
        
        /// <summary>
        /// DateFormat is distinct from SystemSettings.AttributeDimDateFormat; each is kept under
        /// its own key in its own object.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(ElementName = "DateFormat", IsNullable = false)]
		[CoreDefaultAttribute(IsComparable = true, IsSearchable = true, Order = 8)]

		
		public string DateFormat
        {
            get { return this.ValueString(MethodBase.GetCurrentMethod().Name.Remove(0, 4)); }
            set { this.SetData(MethodBase.GetCurrentMethod().Name.Remove(0, 4), value); }
        }
	}
}
