/*
 * Declares three enums: AccessFlag, whose Description attributes give display text such as
 * "Children Inclusive", AccessMode, and SecurityObjectType, whose Description attributes hold
 * dotted names such as "EPM.PlanningForm", in the same form EPMCompare matches against
 * LogicalName.
 */
using System;

namespace EPM
{
    /// <summary>
    /// Enum AccessFlag
    /// </summary>
    public enum AccessFlag
    {
        [System.ComponentModel.Description("Member")]
        MEMBER,

        [System.ComponentModel.Description("Children")]
        CHILDREN,

        /// <summary>
        /// Each I-prefixed value differs from the value before it only by the word Inclusive in its
        /// Description, as ICHILDREN pairs with CHILDREN.
        /// </summary>
        [System.ComponentModel.Description("Children Inclusive")]
        ICHILDREN,

        [System.ComponentModel.Description("Descendants")]
        DESCENDANTS,

        [System.ComponentModel.Description("Descendants Inclusive")]
        IDESCENDANTS,

        [System.ComponentModel.Description("Siblings")]
        SIBLINGS,

        [System.ComponentModel.Description("Siblings Inclusive")]
        ISIBLINGS,

        [System.ComponentModel.Description("Parent")]
        PARENT,

        [System.ComponentModel.Description("Parent Inclusive")]
        IPARENT,

        [System.ComponentModel.Description("Ancestors")]
        ANCESTORS,

        [System.ComponentModel.Description("Ancestors Inclusive")]
        IANCESTORS,

        /// <summary>
        /// Default is the only AccessFlag value without a Description attribute.
        /// </summary>
        Default
    }

    /// <summary>
    /// Enum AccessMode
    /// </summary>
    public enum AccessMode
    {
        /// <summary>
        /// NONE is the first member, so default(AccessMode) and zero both give NONE.
        /// </summary>
        NONE,

        WRITE,

        READ
    }

    /// <summary>
    /// Enum SecurityObjectType
    /// </summary>
    public enum SecurityObjectType
    {
        /// <summary>
        /// Unknown is the zero value, so default(SecurityObjectType) is Unknown.
        /// </summary>
        [System.ComponentModel.Description("Unknown")]
        Unknown,

        [System.ComponentModel.Description("EPM.StandardDimension")]
        SL_DIMENSION,

        [System.ComponentModel.Description("EPM.PlanningForm")]
        SL_FORM,

        /// <summary>
        /// SecurityObjectTypeUser is the only SecurityObjectType value without a Description
        /// attribute.
        /// </summary>
        SecurityObjectTypeUser
         
    }
}
