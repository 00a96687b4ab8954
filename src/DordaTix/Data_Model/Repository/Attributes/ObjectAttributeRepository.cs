/*
 * Manages rows of attribute.ObjectAttributes that belong to one attribute id.
 * UpdateObjectAttributes brings the stored set in line with a new list in three steps. It reads
 * the saved rows, deletes those whose ID is absent from the list, and inserts list entries whose
 * ID is still Guid.Empty through CreateObjectAttribute, which assigns their IDs. Each database
 * call opens its own connection, and exceptions are printed to the console and rethrown.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using RalroRex.Common;
using RalroRex.Data_Model.Attributes;

namespace DordaTix.Data_Model.Repository.Attributes
{
	public class ObjectAttributeRepository : SqlServerDataAccess.Repository.BaseRepository
	{
		public IEnumerable<ObjectAttribute> GetObjectAttributesForAttribute(Guid AttributeID)
		{
			try
			{
				using (IDbConnection conn = this.CreateConnection())
				{
					conn.Open();

					// The AttributeID Guid is substituted into the stored format string as text
					// before Query runs it.
					var queryString = string.Format(Queries.GET_OBJECT_ATTRIBUTE_FOR_ATTRIBUTE, AttributeID);
					return this.Query<ObjectAttribute>(queryString);
				}
			}
			catch (Exception ex)
			{
				Console.WriteLine(ex);
				throw;
			}
		}

		public ObjectAttribute CreateObjectAttribute(ObjectAttribute objectAttribute)
		{
			// The new ID replaces whatever the caller set and is visible on the returned object.
			objectAttribute.ID = Guid.NewGuid();

			try
			{
				using (IDbConnection conn = this.CreateConnection())
				{
					conn.Open();
					List<SqlParameter> param = new List<SqlParameter>();
					string queryString = "INSERT INTO attribute.ObjectAttributes (ID, ObjectAttributeTypeID, AttributeID) VALUES (@ID, @ObjectAttributeTypeID, @AttributeID)";

					param.Add(new SqlParameter("@ID", objectAttribute.ID));
					param.Add(new SqlParameter("@ObjectAttributeTypeID", objectAttribute.ObjectAttributeTypeID));
					param.Add(new SqlParameter("@AttributeID", objectAttribute.AttributeID));

					using (SqlCommand command = new SqlCommand(queryString, (SqlConnection)conn))
					{
						command.Parameters.AddRange(param.ToArray());
						command.ExecuteNonQuery();
					}

					return objectAttribute;
				}
			}
			catch (Exception ex)
			{
				Console.WriteLine(ex);
				throw;
			}
		}

		/// <summary>
		/// Entries whose non-empty ID is already saved are left as they are, and their other fields
		/// are not written; an empty list deletes every saved row. Example: saved {A, B} with
		/// incoming {B, new} deletes A, leaves B alone, and inserts the new entry with attributeID
		/// and a fresh ID. The steps share no transaction, so a failed insert leaves the earlier
		/// deletions in place.
		/// </summary>
		public bool UpdateObjectAttributes(Guid attributeID, IEnumerable<ObjectAttribute> objectAttributes)
		{
			try
			{
				var savedObjectAttributes = GetObjectAttributesForAttribute(attributeID);
				var removedObjectAttributes = savedObjectAttributes.Where(x => !objectAttributes.Any(y => y.ID == x.ID)).ToList();
				DeleteObjectAttributes(removedObjectAttributes);

				foreach (var objectAttribute in objectAttributes)
				{
					if (objectAttribute.ID == Guid.Empty)
					{
						objectAttribute.AttributeID = attributeID;
						CreateObjectAttribute(objectAttribute);
					}
				}
			}
			catch (Exception ex)
			{
				Console.WriteLine(ex);
				throw;
			}
			return true;
		}

		/// <summary>
		/// Deletes one row at a time, each on its own connection; an error stops the loop, and rows
		/// already removed stay removed.
		/// </summary>
		public void DeleteObjectAttributes(List<ObjectAttribute> objectAttributes)
		{
			foreach (var objectAttribute in objectAttributes)
			{
				DeleteObjectAttribute(objectAttribute.ID);
			}
		}

		public void DeleteObjectAttribute(Guid objectAttributeID)
		{
			try
			{
				using (IDbConnection conn = this.CreateConnection())
				{
					conn.Open();
					List<SqlParameter> param = new List<SqlParameter>();
					string queryString = "DELETE FROM attribute.ObjectAttributes WHERE ID = @ObjectAttributeID";

					param.Add(new SqlParameter("@ObjectAttributeID", objectAttributeID));

					using (SqlCommand command = new SqlCommand(queryString, (SqlConnection)conn))
					{
						command.Parameters.AddRange(param.ToArray());
						command.ExecuteNonQuery();
					}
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
