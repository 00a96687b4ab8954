/*
 * Models the columnDetails XML, where dimension values name their dimension by a mapped alias, and
 * turns those aliases back into real dimension names. Item and value classes keep their fields
 * through ValueString and SetData, keyed by property name. ColumnDetails holds the dimMappings
 * table beside the plan type, and GetPlanType joins the two, so it gives resolved names only once
 * both have been deserialized.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Xml.Serialization;
using RalroRex;

namespace EPM
{
    [XmlRoot(ElementName = "columnDetailItem")]
    [CoreClassObject(IsComparable = true, IsSearchable = true)]
    public class ColumnDetailItem : IXmlObject
    {
        [XmlElement(ElementName = "value")]
        public string ItemValue
        {
            // Inside an accessor the current method is named get_ItemValue or set_ItemValue, so
            // dropping the first four characters gives the same key, ItemValue, to getter and
            // setter alike; the other properties follow this pattern.
            get => ValueString(MethodBase.GetCurrentMethod().Name.Remove(0, 4));
            set => SetData(MethodBase.GetCurrentMethod().Name.Remove(0, 4), value);
        }
        [XmlElement(ElementName = "position")]
        public string Position
        {
            get => ValueString(MethodBase.GetCurrentMethod().Name.Remove(0, 4));
            set => SetData(MethodBase.GetCurrentMethod().Name.Remove(0, 4), value);
        }
        [XmlElement(ElementName = "generation")]
        public string Generation
        {
            get => ValueString(MethodBase.GetCurrentMethod().Name.Remove(0, 4));
            set => SetData(MethodBase.GetCurrentMethod().Name.Remove(0, 4), value);
        }
        [XmlElement(ElementName = "operator")]
        public string Operator
        {
            get => ValueString(MethodBase.GetCurrentMethod().Name.Remove(0, 4));
            set => SetData(MethodBase.GetCurrentMethod().Name.Remove(0, 4), value);
        }
        [XmlElement(ElementName = "label")]
        public string Label
        {
            get => ValueString(MethodBase.GetCurrentMethod().Name.Remove(0, 4));
            set => SetData(MethodBase.GetCurrentMethod().Name.Remove(0, 4), value);
        }
    }

    public class SupportingDetailPlanTypeColumnDetailItem : xRelationship
    {
    }

    [XmlRoot(ElementName = "columnDetails")]
    public class ColumnDetails : IXmlObject
    {
        [XmlElement(ElementName = "dimMappings")]
        public DimMappings DimMappings { get; set; }

        [XmlElement(ElementName = "planType")]
        public SupportingDetailPlanType PlanType { get; set; }

        /// <summary>
        /// Rewrites each dimension value's Name in place and returns the same plan type object. For
        /// a mapping with dimName Entity and mappedAs Dim1, a value whose MappedName is Dim1 gets
        /// the Name Entity. First throws InvalidOperationException when no alias matches, and of
        /// duplicate aliases the earliest wins.
        /// </summary>
        public SupportingDetailPlanType GetPlanType()
        {
            if (PlanType != null && DimMappings != null)
                foreach (var col in PlanType.ColumnDetail)
                    col.DimensionDetailValue.ForEach(x => { x.Name = DimMappings.DimMapping.First(y => y.MappedAs == x.MappedName).DimName; });
            
            return PlanType;
        }
    }

    [CoreClassObject(IsComparable = true, IsSearchable = true)]
    public class DimensionDetailValue : IXmlObject
    {
        /// <summary>
        /// With no XmlElement attribute, XmlSerializer reads these as elements named MappedName and
        /// MappedValue.
        /// </summary>
        public string MappedName
        {
            get => ValueString(MethodBase.GetCurrentMethod().Name.Remove(0, 4));
            set => SetData(MethodBase.GetCurrentMethod().Name.Remove(0, 4), value);
        }

        public string MappedValue
        {
            get => ValueString(MethodBase.GetCurrentMethod().Name.Remove(0, 4));
            set => SetData(MethodBase.GetCurrentMethod().Name.Remove(0, 4), value);
        }
    }

    public class SupportingDetailPlanTypeDimensionDetailValue : xRelationship
    {
    }
}
