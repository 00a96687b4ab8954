/*
 * Says whether a filter setting applies to an object or to a flow.
 */
using System;

namespace DordaTix.Data_Model.Filters
{
    public enum FilterSettingType
    {
        Object, Flow
    }
}
