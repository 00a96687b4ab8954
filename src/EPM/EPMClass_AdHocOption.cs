/*
 * Defines four option types, each tied to an AdHocOption through its own relationship type and
 * mapped to an XML element by XmlRoot and XmlElement. Every stored property is a string whose data
 * key comes from reflection. Inside an accessor, MethodBase.GetCurrentMethod().Name is that
 * accessor's method name, such as get_MissingRows or set_MissingRows, and Remove(0, 4) strips the
 * four-character get_ or set_ prefix to leave MissingRows, so getter and setter share one key. The
 * XML element names are separate literals, so renaming a property changes its data key but not its
 * XML name.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Xml.Serialization;
using RalroRex;

namespace EPM
{
    /// <summary>
    /// MemberInclusion serialises as the MemberInclusion element and holds three string settings
    /// after a fixed display Name.
    /// </summary>
    [CoreClassObject(IsComparable = true, IsSearchable = false)]
    [XmlRoot(ElementName = "MemberInclusion")]
    public class MemberInclusion : IXmlObject
    {
        [CoreDefaultAttribute(Order = 1, IsSearchable = false, IsComparable = false)]
        public string Name => "Member Inclusion";
        public AdHocOption Parent
        {
            get
            {
                // Uses the AdHocOptionMemberInclusion link type and returns null when no such link
                // points at this object.
                xRelationship relationship = Context.Relationships.GetFirstByTypes(typeof(AdHocOption), typeof(AdHocOptionMemberInclusion), GetType(), ID);
                return (AdHocOption)relationship?.Source;
            }
        }
        [NonSearchable("")]
        public AdHocOption Search => Parent;
        [XmlElement(ElementName = "IncludeSelection")]
        [CoreDefaultAttribute(Order = 2, IsSearchable = false, IsComparable = true)]
        public string IncludeSelection
        {
            // Traced: the getter's method name is get_IncludeSelection, and removing four
            // characters gives IncludeSelection. The setter's set_IncludeSelection reduces to the
            // same key.
            get => ValueString(MethodBase.GetCurrentMethod().Name.Remove(0, 4));
            set => SetData(MethodBase.GetCurrentMethod().Name.Remove(0, 4), value);
        }
        [XmlElement(ElementName = "WithinSelectedGroup")]
        [CoreDefaultAttribute(Order = 3, IsSearchable = false, IsComparable = true)]
        public string WithinSelectedGroup
        {
            get => ValueString(MethodBase.GetCurrentMethod().Name.Remove(0, 4));
            set => SetData(MethodBase.GetCurrentMethod().Name.Remove(0, 4), value);
        }
        [XmlElement(ElementName = "RemoveUnselectedGroup")]
        [CoreDefaultAttribute(Order = 4, IsSearchable = false, IsComparable = true)]
        public string RemoveUnselectedGroup
        {
            get => ValueString(MethodBase.GetCurrentMethod().Name.Remove(0, 4));
            set => SetData(MethodBase.GetCurrentMethod().Name.Remove(0, 4), value);
        }
        public override IList<xRelationship> GetRelationshipsWithCustomSerialisationRules() => throw new NotImplementedException();
    }

    /// <summary>
    /// SuppressOptions serialises as the SuppressOptions element and holds six string settings at
    /// Orders 2 through 7, after Name at Order 1.
    /// </summary>
    [CoreClassObject(IsComparable = true, IsSearchable = false)]
    [XmlRoot(ElementName = "SuppressOptions")]
    public class SuppressOptions : IXmlObject
    {
        [CoreDefaultAttribute(Order = 1, IsSearchable = false, IsComparable = false)]
        public string Name => "Suppress Options";
        public AdHocOption Parent
        {
            get
            {
                // Only an AdHocOptionSuppressOptions link resolves here. An object attached under
                // another option's link type gets a null Parent.
                xRelationship relationship = Context.Relationships.GetFirstByTypes(typeof(AdHocOption), typeof(AdHocOptionSuppressOptions), GetType(), ID);
                return (AdHocOption)relationship?.Source;
            }
        }
        [NonSearchable("")]
        public AdHocOption Search => Parent;
        [XmlElement(ElementName = "MissingRows")]
        [CoreDefaultAttribute(Order = 2, IsSearchable = false, IsComparable = true)]
        public string MissingRows
        {
            get => ValueString(MethodBase.GetCurrentMethod().Name.Remove(0, 4));
            set => SetData(MethodBase.GetCurrentMethod().Name.Remove(0, 4), value);
        }
        [XmlElement(ElementName = "MissingColumns")]
        [CoreDefaultAttribute(Order = 3, IsSearchable = false, IsComparable = true)]
        public string MissingColumns
        {
            get => ValueString(MethodBase.GetCurrentMethod().Name.Remove(0, 4));
            set => SetData(MethodBase.GetCurrentMethod().Name.Remove(0, 4), value);
        }
        [XmlElement(ElementName = "ZeroRows")]
        [CoreDefaultAttribute(Order = 4, IsSearchable = false, IsComparable = true)]
        public string ZeroRows
        {
            get => ValueString(MethodBase.GetCurrentMethod().Name.Remove(0, 4));
            set => SetData(MethodBase.GetCurrentMethod().Name.Remove(0, 4), value);
        }
        [XmlElement(ElementName = "ZeroColumns")]
        [CoreDefaultAttribute(Order = 5, IsSearchable = false, IsComparable = true)]
        public string ZeroColumns
        {
            get => ValueString(MethodBase.GetCurrentMethod().Name.Remove(0, 4));
            set => SetData(MethodBase.GetCurrentMethod().Name.Remove(0, 4), value);
        }
        [XmlElement(ElementName = "RepeatMembers")]
        [CoreDefaultAttribute(Order = 6, IsSearchable = false, IsComparable = true)]
        public string RepeatMembers
        {
            get => ValueString(MethodBase.GetCurrentMethod().Name.Remove(0, 4));
            set => SetData(MethodBase.GetCurrentMethod().Name.Remove(0, 4), value);
        }
        [XmlElement(ElementName = "MissingBlocks")]
        [CoreDefaultAttribute(Order = 7, IsSearchable = false, IsComparable = true)]
        public string MissingBlocks
        {
            // Traced: get_MissingBlocks becomes the key MissingBlocks. Its XML element name is the
            // separate literal on the attribute above.
            get => ValueString(MethodBase.GetCurrentMethod().Name.Remove(0, 4));
            set => SetData(MethodBase.GetCurrentMethod().Name.Remove(0, 4), value);
        }
        public override IList<xRelationship> GetRelationshipsWithCustomSerialisationRules() => throw new NotImplementedException();
    }

    /// <summary>
    /// The class name AdhocPrecision, the XML root Precision and the display Name "Adhoc Precision"
    /// are three different strings. Only XmlRoot decides the element name XmlSerializer uses.
    /// </summary>
    [CoreClassObject(IsComparable = true, IsSearchable = false)]
    [XmlRoot(ElementName = "Precision")]
    public class AdhocPrecision : IXmlObject
    {
        [CoreDefaultAttribute(Order = 1, IsSearchable = false, IsComparable = false)]
        public string Name => "Adhoc Precision";
        public AdHocOption Parent
        {
            get
            {
                // Resolved through the AdHocOptionAdhocPrecision link type, yielding null when
                // unlinked.
                xRelationship relationship = Context.Relationships.GetFirstByTypes(typeof(AdHocOption), typeof(AdHocOptionAdhocPrecision), GetType(), ID);
                return (AdHocOption)relationship?.Source;
            }
        }
        [NonSearchable("")]
        public AdHocOption Search => Parent;
        [XmlElement(ElementName = "CurrencyMinVal")]
        [CoreDefaultAttribute(Order = 2, IsSearchable = false, IsComparable = true)]
        public string CurrencyMinVal
        {
            // The minimum and maximum pairs are kept as strings. Nothing here parses them or
            // checks that a minimum does not exceed its maximum.
            get => ValueString(MethodBase.GetCurrentMethod().Name.Remove(0, 4));
            set => SetData(MethodBase.GetCurrentMethod().Name.Remove(0, 4), value);
        }
        [XmlElement(ElementName = "CurrencyMaxVal")]
        [CoreDefaultAttribute(Order = 3, IsSearchable = false, IsComparable = true)]
        public string CurrencyMaxVal
        {
            get => ValueString(MethodBase.GetCurrentMethod().Name.Remove(0, 4));
            set => SetData(MethodBase.GetCurrentMethod().Name.Remove(0, 4), value);
        }
        [XmlElement(ElementName = "NonCurrencyMinVal")]
        [CoreDefaultAttribute(Order = 4, IsSearchable = false, IsComparable = true)]
        public string NonCurrencyMinVal
        {
            get => ValueString(MethodBase.GetCurrentMethod().Name.Remove(0, 4));
            set => SetData(MethodBase.GetCurrentMethod().Name.Remove(0, 4), value);
        }
        [XmlElement(ElementName = "NonCurrencyMaxVal")]
        [CoreDefaultAttribute(Order = 5, IsSearchable = false, IsComparable = true)]
        public string NonCurrencyMaxVal
        {
            get => ValueString(MethodBase.GetCurrentMethod().Name.Remove(0, 4));
            set => SetData(MethodBase.GetCurrentMethod().Name.Remove(0, 4), value);
        }
        [XmlElement(ElementName = "PercentageMinVal")]
        [CoreDefaultAttribute(Order = 6, IsSearchable = false, IsComparable = true)]
        public string PercentageMinVal
        {
            get => ValueString(MethodBase.GetCurrentMethod().Name.Remove(0, 4));
            set => SetData(MethodBase.GetCurrentMethod().Name.Remove(0, 4), value);
        }
        [XmlElement(ElementName = "PercentageMaxVal")]
        [CoreDefaultAttribute(Order = 7, IsSearchable = false, IsComparable = true)]
        public string PercentageMaxVal
        {
            get => ValueString(MethodBase.GetCurrentMethod().Name.Remove(0, 4));
            set => SetData(MethodBase.GetCurrentMethod().Name.Remove(0, 4), value);
        }
        public override IList<xRelationship> GetRelationshipsWithCustomSerialisationRules() => throw new NotImplementedException();
    }

    /// <summary>
    /// Replacement has no fixed label. Its Name returns UniqueName, and its stored settings are
    /// marked searchable, unlike those of the other three option types.
    /// </summary>
    [CoreClassObject(IsComparable = true, IsSearchable = false)]
    [XmlRoot(ElementName = "Replacement")]
    public class Replacement : IXmlObject
    {
        public AdHocOption Parent
        {
            get
            {
                // Uses the AdHocOptionReplacement link type. As with its siblings, there is no
                // fallback when no link exists.
                xRelationship relationship = Context.Relationships.GetFirstByTypes(typeof(AdHocOption), typeof(AdHocOptionReplacement), GetType(), ID);
                return (AdHocOption)relationship?.Source;
            }
        }
        [NonSearchable("")]
        public AdHocOption Search => Parent;
        [CoreDefaultAttribute(Order = 1, IsSearchable = false, IsComparable = false)]
        public string Name => UniqueName;
        [XmlElement(ElementName = "MissingLabel")]
        [CoreDefaultAttribute(Order = 1, IsSearchable = true, IsComparable = true)]
        public string MissingLabel
        {
            get => ValueString(MethodBase.GetCurrentMethod().Name.Remove(0, 4));
            set => SetData(MethodBase.GetCurrentMethod().Name.Remove(0, 4), value);
        }
        [XmlElement(ElementName = "NoAccessLabel")]
        [CoreDefaultAttribute(Order = 2, IsSearchable = true, IsComparable = true)]
        public string NoAccessLabel
        {
            get => ValueString(MethodBase.GetCurrentMethod().Name.Remove(0, 4));
            set => SetData(MethodBase.GetCurrentMethod().Name.Remove(0, 4), value);
        }
        [XmlElement(ElementName = "SubmitZeros")]
        [CoreDefaultAttribute(Order = 3, IsSearchable = true, IsComparable = true)]
        public string SubmitZeros
        {
            // Traced: get_SubmitZeros and set_SubmitZeros both reduce to the key SubmitZeros, and
            // the value is kept as a string rather than a bool.
            get => ValueString(MethodBase.GetCurrentMethod().Name.Remove(0, 4));
            set => SetData(MethodBase.GetCurrentMethod().Name.Remove(0, 4), value);
        }

        public override IList<xRelationship> GetRelationshipsWithCustomSerialisationRules() => throw new NotImplementedException();
    }
}
