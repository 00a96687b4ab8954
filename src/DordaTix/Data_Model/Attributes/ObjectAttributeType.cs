/*
 * Describes a selectable object attribute type and the product group it belongs to, with the
 * group's display text read from the enum's Description attributes.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using RalroRex.Extensions;

namespace DordaTix.Data_Model.Attributes
{
    public class ObjectAttributeType
    {
        [Key]
        public Guid ID { get; set; }
        public string LogicalName { get; set; }
        [MaxLength(80)]
        [MinLength(1)]
        public string DisplayName { get; set; }
        public bool Selected { get; set; }
        public bool Selectable { get; set; }
        public ObjectAttributeTypeGroup GroupID { get; set; }
        /// <summary>
        /// Computed on each read from GroupID through the ToDescription extension; nothing is
        /// stored and there is no setter.
        /// </summary>
        public string GroupName => GroupID.ToDescription();
    }

    /// <summary>
    /// Each Description attribute holds the group's display text. The numbers run from 0 to 6 with
    /// no gaps.
    /// </summary>
    public enum ObjectAttributeTypeGroup
    {
        [Description("None")]
        None = 0,
        [Description("Hyperion Planning")]
        HyperionPlanning = 1,
        [Description("Essbase")]
        Essbase = 2,
        [Description("Calculation Manager")]
        CalculationManager = 3,
        [Description("Financial Reports")]
        FinancialReports = 4,
        [Description("Forms")]
        Forms = 5,
        [Description("Shared Services")]
        SharedServices = 6
    }
}
