/*
 * Extension helpers for sequences: running an action on each item, casting every item to xObject,
 * and copying a list into a DataTable with one column per property of T.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;

namespace RalroRex
{
	public static class ListExtensions
	{
		/// <summary>
		/// Runs action on each item, in order (List.ForEach for any sequence).
		/// </summary>
		public static void ForEach<T>(this IEnumerable<T> source, Action<T> action)
		{
			foreach (var item in source) action(item);
		}

		public static List<xObject> ToBaseClass<T>(this IEnumerable<T> Source)
		{
			// An item that is not an xObject makes the cast throw once ToList enumerates it.
			return Source.Cast<xObject>().ToList();
		}

		public static DataTable ConvertToDataTable<T>(this IList<T> data)
		{
			PropertyDescriptorCollection properties =
				TypeDescriptor.GetProperties(typeof(T));
			DataTable table = new DataTable();
			// Nullable property types use their underlying type, so an int? property becomes an
			// int column.
			foreach (PropertyDescriptor prop in properties)
				table.Columns.Add(prop.Name, Nullable.GetUnderlyingType(prop.PropertyType) ?? prop.PropertyType);
			foreach (T item in data)
			{
				DataRow row = table.NewRow();
				// Null property values are stored as DBNull.Value.
				foreach (PropertyDescriptor prop in properties)
					row[prop.Name] = prop.GetValue(item) ?? DBNull.Value;
				table.Rows.Add(row);
			}
			return table;
		}
	}
}
