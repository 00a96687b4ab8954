/*
 * Contract for types that convert themselves to a DataSet and rebuild from one.
 */
using System;
using System.Data;

namespace RalroRex
{
    public interface IDataSet
    {
        DataSet ToDataSet(Boolean IncludeData = true);
        Object FromDataSet(DataSet DataSet);
    }
}
