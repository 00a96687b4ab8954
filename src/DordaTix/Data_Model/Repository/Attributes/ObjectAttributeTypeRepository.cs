/*
 * Reads ObjectAttributeType rows through BaseRepository.Query: either all of them, or those for
 * one attribute id, whose Guid is formatted into the stored query text. Each call opens a
 * connection, and errors are printed to the console and rethrown.
 */
using System;
using System.Collections.Generic;
using System.Data;
using RalroRex.Data_Model;
using RalroRex.Data_Model.Attributes;

namespace DordaTix.Data_Model.Repository.Attributes
{
	public class ObjectAttributeTypeRepository : SqlServerDataAccess.Repository.BaseRepository
	{
		public IEnumerable<ObjectAttributeType> GetObjectAttributeTypes()
		{
			try
			{
				using (IDbConnection conn = this.CreateConnection())
				{
					conn.Open();

					// string.Format with no arguments still parses the text, so any doubled braces
					// in the query come out as single ones.
					var queryString = string.Format(Queries.ALL_OBJECT_ATTRIBUTE_TYPES);
					return this.Query<ObjectAttributeType>(queryString);
				}
			}
			catch (Exception ex)
			{
				Console.WriteLine(ex);
				throw;
			}
		}

		public IEnumerable<ObjectAttributeType> GetObjectAttributeTypesForAttribute(Guid AttributeID)
		{
			try
			{
				using (IDbConnection conn = this.CreateConnection())
				{
					conn.Open();

					var queryString = string.Format(Queries.GET_OBJECT_ATTRIBUTE_TYPE_FOR_ATTRIBUTE, AttributeID);
					return this.Query<ObjectAttributeType>(queryString);
				}
			}
			catch (Exception ex)
			{
				Console.WriteLine(ex);
				throw;
			}
		}
	}
}
