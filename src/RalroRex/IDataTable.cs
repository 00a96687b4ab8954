/*
 * The same pattern for one table: conversion to a DataTable, and back from a single DataRow.
 */
using System;
using System.Data;

namespace RalroRex
{
    public interface IDataTable
    {
        DataTable ToDataTable(Boolean IncludeData = true);
        Object FromDataRow(DataRow row);
    }
}
