/*
 * Declares five model types, Function, Job, Macro, Member and Outline, each an xObject whose
 * properties read values through ValueString, ValueBoolean or ValueInt and write them with SetData
 * under a string literal key. Function, Macro and Outline also find an owning object by asking
 * Context.Relationships for a relationship of a given link type that points at this object's
 * runtime type and ID, then returning that relationship's Source. Job and Member have no such
 * lookup. Enum-typed properties hand the enum to SetData and read it back through ValueInt with a
 * cast.
 */
using System;
using System.Collections.Generic;
using RalroRex;

namespace EPM
{
    /// <summary>
    /// Function is owned by a Server through a ServerFunction relationship and carries description,
    /// spec and comment text.
    /// </summary>
    [CoreClassObject(IsComparable = true, IsSearchable = true)]
    public class Function : xObject
    {
        public Server Parent
        {
            get
            {
                // Passes the owner type and the link type, then this object's runtime type and ID.
                // Because it uses GetType() rather than typeof(Function), a subclass instance is
                // looked up under its own type.
                xRelationship relationship = Context.Relationships.GetFirstByTypes(typeof(Server), typeof(ServerFunction), GetType(), ID);
                // When no relationship matches, the ?. operator yields null, so an unlinked
                // Function reports a null Parent instead of throwing.
                return (Server)relationship?.Source;
            }
        }
        /// <summary>
        /// Search returns the same Server as Parent and is flagged NonSearchable with an empty
        /// argument.
        /// </summary>
        [NonSearchable("")]
        public Server Search => Parent;
        public override string UniqueName
        {
            // The getter takes no key, while the setter names "UniqueName" explicitly. The
            // setter's literal is what SetData receives, and renaming the property leaves that
            // literal unchanged.
            get => ValueString();
            set => SetData("UniqueName", value);
        }
        /// <summary>
        /// Description, Spec and Comment all carry the same CoreDefaultAttribute settings: Order 1,
        /// searchable and comparable.
        /// </summary>
        [CoreDefaultAttribute(Order = 1, IsSearchable = true, IsComparable = true)]
        public string Description
        {
            get => ValueString();
            set => SetData("Description", value);
        }
        [CoreDefaultAttribute(Order = 1, IsSearchable = true, IsComparable = true)]
        public string Spec
        {
            get => ValueString();
            set => SetData("Spec", value);
        }
        [CoreDefaultAttribute(Order = 1, IsSearchable = true, IsComparable = true)]
        public string Comment
        {
            get => ValueString();
            set => SetData("Comment", value);
        }
        public override IList<xRelationship> GetRelationshipsWithCustomSerialisationRules() => throw new NotImplementedException();
    }

    /// <summary>
    /// Job holds only a unique name and has no parent lookup and no other stored fields.
    /// </summary>
    [CoreClassObject(IsComparable = true, IsSearchable = true)]
    public class Job : xObject
    {
        public override string UniqueName
        {
            get => ValueString();
            set => SetData("UniqueName", value);
        }

        public override IList<xRelationship> GetRelationshipsWithCustomSerialisationRules() => throw new NotImplementedException();
    }

    /// <summary>
    /// Macro is owned by a Server like Function, but through a ServerMacro link. Besides
    /// description, spec and comment, it adds signature, expansion and statement text.
    /// </summary>
    [CoreClassObject(IsComparable = true, IsSearchable = true)]
    public class Macro : xObject
    {
        public Server Parent
        {
            get
            {
                // Only a ServerMacro link counts here. A Macro tied to a Server by a relationship
                // of any other type, ServerFunction included, gets a null Parent.
                xRelationship relationship = Context.Relationships.GetFirstByTypes(typeof(Server), typeof(ServerMacro), GetType(), ID);
                return (Server)relationship?.Source;
            }
        }
        [NonSearchable("")]
        public Server Search => Parent;
        public override string UniqueName
        {
            get => ValueString();
            set => SetData("UniqueName", value);
        }
        [CoreDefaultAttribute(Order = 1, IsSearchable = true, IsComparable = true)]
        public string Description
        {
            get => ValueString();
            set => SetData("Description", value);
        }
        [CoreDefaultAttribute(Order = 1, IsSearchable = true, IsComparable = true)]
        public string Signature
        {
            // Signature, Expansion and Statement are plain strings. Nothing in this class parses
            // or checks them against each other.
            get => ValueString();
            set => SetData("Signature", value);
        }
        [CoreDefaultAttribute(Order = 1, IsSearchable = true, IsComparable = true)]
        public string Expansion
        {
            get => ValueString();
            set => SetData("Expansion", value);
        }
        [CoreDefaultAttribute(Order = 1, IsSearchable = true, IsComparable = true)]
        public string Spec
        {
            get => ValueString();
            set => SetData("Spec", value);
        }
        [CoreDefaultAttribute(Order = 1, IsSearchable = true, IsComparable = true)]
        public string Comment
        {
            get => ValueString();
            set => SetData("Comment", value);
        }
        [CoreDefaultAttribute(Order = 1, IsSearchable = true, IsComparable = true)]
        public string Statement
        {
            get => ValueString();
            set => SetData("Statement", value);
        }
        public override IList<xRelationship> GetRelationshipsWithCustomSerialisationRules() => throw new NotImplementedException();
    }

    /// <summary>
    /// Member is a flat record of flags, counts, enums and text. Unlike Function, Macro and
    /// Outline, it exposes no Parent.
    /// </summary>
    [CoreClassObject(IsComparable = true, IsSearchable = true)]
    public class Member : xObject
    {
        public override string UniqueName
        {
            get => ValueString();
            set => SetData("UniqueName", value);
        }
        public bool TwoPassCalculation
        {
            // Boolean flags go through ValueBoolean, and the bool itself is passed to SetData.
            get => ValueBoolean();
            set => SetData("TwoPassCalculation", value);
        }
        public bool ExpenseMember
        {
            get => ValueBoolean();
            set => SetData("ExpenseMember", value);
        }
        public EPM.Enums.MemberType Type
        {
            // The getter casts ValueInt() to MemberType. C# does not check this cast, so an
            // integer with no matching enum member comes back as an undefined MemberType value
            // rather than an error.
            get => (EPM.Enums.MemberType)ValueInt();
            // The setter passes the enum value itself to SetData, not an explicit int, so reading
            // it back depends on ValueInt returning its numeric value.
            set => SetData("Type", value);
        }
        public string TypeSelectTextList
        {
            get => ValueString();
            set => SetData("TypeSelectTextList", value);
        }
        public int LevelNumber
        {
            // LevelNumber, GenerationNumber and ChildCount are plain ints with no range checks
            // here, so negative or inconsistent values pass through untouched.
            get => ValueInt();
            set => SetData("LevelNumber", value);
        }
        public int GenerationNumber
        {
            get => ValueInt();
            set => SetData("GenerationNumber", value);
        }
        public int ChildCount
        {
            get => ValueInt();
            set => SetData("ChildCount", value);
        }
        public string CurrencyCategoryName
        {
            get => ValueString();
            set => SetData("CurrencyCategoryName", value);
        }
        public bool AttributesAssociated
        {
            get => ValueBoolean();
            set => SetData("AttributesAssociated", value);
        }
        public string AssociateFormatString
        {
            get => ValueString();
            set => SetData("AssociateFormatString", value);
        }
        public string Comment
        {
            get => ValueString();
            set => SetData("Comment", value);
        }
        public EPM.Enums.DimensionType DimensionType
        {
            // Same unchecked int-to-enum cast as Type: an out-of-range stored number becomes an
            // undefined DimensionType.
            get => (EPM.Enums.DimensionType)ValueInt();
            set => SetData("DimensionType", value);
        }
        public string DimensionTypeAttributeType
        {
            get => ValueString();
            set => SetData("DimensionTypeAttributeType", value);
        }
        public EPM.Enums.DataStorage DataStorage
        {
            // DataStorage and DimensionalStorage follow the same cast rule, each under its own
            // key.
            get => (EPM.Enums.DataStorage)ValueInt();
            set => SetData("DataStorage", value);
        }
        public EPM.Enums.DimensionalStorage DimensionalStorage
        {
            get => (EPM.Enums.DimensionalStorage)ValueInt();
            set => SetData("DimensionalStorage", value);
        }
        public string Formula
        {
            // Formula is the last Member field and is stored as a raw string with no validation
            // here.
            get => ValueString();
            set => SetData("Formula", value);
        }

        public override IList<xRelationship> GetRelationshipsWithCustomSerialisationRules() => throw new NotImplementedException();
    }

    /// <summary>
    /// Outline is owned by a Database through a DatabaseOutline link. It holds outline-wide flags,
    /// two enums and a set of AttributeSettings_ strings.
    /// </summary>
    [CoreClassObject(IsComparable = true, IsSearchable = true)]
    public class Outline : xObject
    {
        public Database Parent
        {
            get
            {
                // The lookup uses Database and DatabaseOutline. With no such link, Parent and
                // Search are both null.
                xRelationship relationship = Context.Relationships.GetFirstByTypes(typeof(Database), typeof(DatabaseOutline), GetType(), ID);
                return (Database)relationship?.Source;
            }
        }
        [NonSearchable("")]
        public Database Search => Parent;
        public override string UniqueName
        {
            get => ValueString();
            set => SetData("UniqueName", value);
        }
        public bool CaseSensitiveMembers
        {
            get => ValueBoolean();
            set => SetData("CaseSensitiveMembers", value);
        }
        public EPM.Enums.OutlineType OutlineType
        {
            // OutlineType uses the same unchecked cast from ValueInt, so an unknown stored number
            // is returned as-is, typed as OutlineType.
            get => (EPM.Enums.OutlineType)ValueInt();
            set => SetData("OutlineType", value);
        }
        public bool DuplicateMemberNamesAllowed
        {
            get => ValueBoolean();
            set => SetData("DuplicateMemberNamesAllowed", value);
        }
        public bool TypesMeasurersEnabled
        {
            get => ValueBoolean();
            set => SetData("TypesMeasurersEnabled", value);
        }
        public string DateFormat
        {
            get => ValueString();
            set => SetData("DateFormat", value);
        }
        public bool VaryingAttributesEnabled
        {
            get => ValueBoolean();
            set => SetData("VaryingAttributesEnabled", value);
        }
        public EPM.Enums.AttributeSettingsFormatValue AttributeSettings_Format_Value
        {
            // This is the second enum on Outline. The cast rule is the same as for OutlineType,
            // and the value is kept separately from the separator and prefix/suffix strings that
            // follow.
            get => (EPM.Enums.AttributeSettingsFormatValue)ValueInt();
            set => SetData("AttributeSettings_Format_Value", value);
        }
        public string AttributeSettings_Format_Separator
        {
            get => ValueString();
            // Each AttributeSettings_ key literal repeats its property name character for
            // character, underscores included, so a property rename must be matched by hand in the
            // literal.
            set => SetData("AttributeSettings_Format_Separator", value);
        }
        public string AttributeSettings_Format_PrefixSuffix
        {
            get => ValueString();
            set => SetData("AttributeSettings_Format_PrefixSuffix", value);
        }
        public string AttributeSettings_CalculateDimensionNames_DimensionName
        {
            get => ValueString();
            set => SetData("AttributeSettings_CalculateDimensionNames_DimensionName", value);
        }
        public string AttributeSettings_CalculateDimensionNames_SumMember
        {
            get => ValueString();
            set => SetData("AttributeSettings_CalculateDimensionNames_SumMember", value);
        }
        public string AttributeSettings_CalculateDimensionNames_CountMember
        {
            get => ValueString();
            set => SetData("AttributeSettings_CalculateDimensionNames_CountMember", value);
        }
        public string AttributeSettings_CalculateDimensionNames_MinimumMember
        {
            get => ValueString();
            set => SetData("AttributeSettings_CalculateDimensionNames_MinimumMember", value);
        }
        public string AttributeSettings_CalculateDimensionNames_MaximumMember
        {
            get => ValueString();
            set => SetData("AttributeSettings_CalculateDimensionNames_MaximumMember", value);
        }
        public string AttributeSettings_CalculateDimensionNames_AverageMember
        {
            get => ValueString();
            set => SetData("AttributeSettings_CalculateDimensionNames_AverageMember", value);
        }
        public string AttributeSettings_AttributeSettings_TrueMemberName
        {
            get => ValueString();
            // The doubled AttributeSettings_AttributeSettings_ prefix is part of both the property
            // name and the key literal. Shortening one without the other splits reads and writes.
            set => SetData("AttributeSettings_AttributeSettings_TrueMemberName", value);
        }
        public string AttributeSettings_AttributeSettings_FalseMemberName
        {
            get => ValueString();
            set => SetData("AttributeSettings_AttributeSettings_FalseMemberName", value);
        }
        public string AttributeSettings_AttributeSettings_DateMemberName
        {
            get => ValueString();
            set => SetData("AttributeSettings_AttributeSettings_DateMemberName", value);
        }
        public string AttributeSettings_AttributeSettings_NumericRangeRepresents
        {
            get => ValueString();
            set => SetData("AttributeSettings_AttributeSettings_NumericRangeRepresents", value);
        }
        public bool DataStorage_AutoConfigure
        {
            get => ValueBoolean();
            // DataStorage_AutoConfigure is a bool flag on Outline, stored under its own literal
            // key, separate from Member's DataStorage enum.
            set => SetData("DataStorage_AutoConfigure", value);
        }

        public override IList<xRelationship> GetRelationshipsWithCustomSerialisationRules() => throw new NotImplementedException();
    }
}
