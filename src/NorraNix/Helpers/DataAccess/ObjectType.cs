/*
 * Data-access item kinds, from records such as connections and snapshots to value kinds like
 * Boolean.
 */
using System;

namespace NorraNix.Helpers.DataAccess
{
    public enum ObjectType
    {
        Connection, DeploymentPlan,
        UserProfile, GroupProfile, ProfileSetting, Snapshot,
        OfflineSnapshot, Environment, EnvironmentMapping,
        String, Integer, Boolean, Float, Attribute
    }
}
