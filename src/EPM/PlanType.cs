/*
 * Holds one plan type of a PlanningApplication, keeping its validity, type, number, alias and cube
 * details as text in the base object's keyed store. PlanTypes fills these objects while it reads
 * the PlanTypes element. Parent finds the owning application through the
 * PlanningApplicationPlanType relationship.
 */
using System.Collections.Generic;
using RalroRex;

namespace EPM;

[RalroRex.CoreClassObject(IsComparable = true, IsSearchable = true)]
public class PlanType : RalroRex.IXmlObject
{
    /// <summary>
    /// Writes false into the store, so IsInvalid reads false on a new object before any XML values
    /// are applied.
    /// </summary>
    public PlanType()
    {
        this.IsInvalid = false;
    }

    public PlanningApplication Parent =>
        this.Context
            .Relationships
            .GetFirstByTypes(typeof(PlanningApplication), typeof(PlanningApplicationPlanType), this.GetType(), this.ID)?
            .Source as PlanningApplication;

    [RalroRex.NonSearchable("")]
    public PlanningApplication Search => this.Parent;

    /// <summary>
    /// Uses the lowercase key "isInvalid", unlike the other fields, whose keys equal their property
    /// names.
    /// </summary>
    [RalroRex.CoreDefaultAttribute(Order = 1, IsSearchable = true, IsComparable = true)]
    public bool IsInvalid
    {
        get
        {
            return ValueBoolean("isInvalid");
        }
        set
        {
            SetData("isInvalid", value, null);
        }
    }

    /// <summary>
    /// The key is the accessor name without its first four characters: get_Valid and set_Valid both
    /// give "Valid", so getter and setter share one entry.
    /// </summary>
    [RalroRex.CoreDefaultAttribute(Order = 2, IsSearchable = true, IsComparable = true)]
    public string Valid
    {
        get
        {
            return ValueString(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4));
        }
        set
        {
            SetData(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4), value, null);
        }
    }

    [RalroRex.CoreDefaultAttribute(Order = 3, IsSearchable = true, IsComparable = true)]
    public string Type
    {
        get
        {
            return ValueString(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4));
        }
        set
        {
            SetData(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4), value, null);
        }
    }

    /// <summary>
    /// Unlike its neighbours, it has no CoreDefaultAttribute; PlanTypes sets it from the
    /// {key}PlanType element.
    /// </summary>
    public string PlanTypeNumber
    {
        get
        {
            return ValueString(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4));
        }
        set
        {
            SetData(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4), value, null);
        }
    }

    [RalroRex.CoreDefaultAttribute(Order = 4, IsSearchable = true, IsComparable = true)]
    public string LocAlias
    {
        get
        {
            return ValueString(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4));
        }
        set
        {
            SetData(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4), value, null);
        }
    }

    /// <summary>
    /// Uses the same accessor-name scheme: get_CubeType becomes CubeType, so renaming the property
    /// also renames its stored key.
    /// </summary>
    [RalroRex.CoreDefaultAttribute(Order = 5, IsSearchable = true, IsComparable = true)]
    public string CubeType
    {
        get
        {
            return ValueString(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4));
        }
        set
        {
            SetData(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4), value, null);
        }
    }

    [RalroRex.CoreDefaultAttribute(Order = 6, IsSearchable = true, IsComparable = true)]
    public string CubeName
    {
        get
        {
            return ValueString(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4));
        }
        set
        {
            SetData(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4), value, null);
        }
    }

    /// <summary>
    /// Throws NotSupportedException on every call.
    /// </summary>
    public override IList<xRelationship> GetRelationshipsWithCustomSerialisationRules()
    {
        throw new System.NotSupportedException();
    }
}
