/*
 * Reads and writes rows of the attribute.ModelAttributes SQL Server table through connections from
 * BaseRepository. Each method opens its own connection. Every method catches any exception, writes
 * it to the console and rethrows it with "throw;", so callers still get the original error and
 * stack. Reads go through Query, with the connection id formatted into a stored query string.
 * Single inserts and updates use parameterized commands, and CreateModelAttributes sends a list as
 * multi-row inserts of at most 100 rows per command.
 */
using MoreLinq;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using RalroRex.Common;
using RalroRex.Data_Model;
using RalroRex.Data_Model.Attributes;

namespace DordaTix.Data_Model.Repository.Attributes
{
	public class ModelAttributeRepository : SqlServerDataAccess.Repository.BaseRepository
	{
		public IEnumerable<ModelAttribute> GetModelAttributes(Guid ConnectionID)
		{
			try
			{
				using (IDbConnection conn = this.CreateConnection())
				{
					conn.Open();

					// string.Format puts the Guid's text into the Queries.GET_MODEL_ATTRIBUTES
					// format string before it is run.
					var queryString = string.Format(Queries.GET_MODEL_ATTRIBUTES, ConnectionID);
					return this.Query<ModelAttribute>(queryString);
				}
			}
			catch (Exception ex)
			{
				Console.WriteLine(ex);
				throw;
			}
		}

		public ModelAttribute CreateModelAttribute(ModelAttribute modelAttribute)
		{
			// The new ID is set on the caller's object before the insert, so it is overwritten
			// even if the insert fails; the same object is returned carrying that ID.
			modelAttribute.ID = Guid.NewGuid();
			
			try
			{
				using (IDbConnection conn = this.CreateConnection())
				{
					conn.Open();
					List<SqlParameter> param = new List<SqlParameter>();
					string queryString = "INSERT INTO attribute.ModelAttributes (ID, UniqueName, Value, ObjectAttributeID, ConnectionID) VALUES (@ID, @UniqueName, @Value, @ObjectAttributeID, @ConnectionID)";


					param.Add(new SqlParameter("@ID", modelAttribute.ID));
					param.Add(new SqlParameter("@UniqueName", modelAttribute.UniqueName));
					param.Add(new SqlParameter("@Value", modelAttribute.Value));
					param.Add(new SqlParameter("@ObjectAttributeID", modelAttribute.ObjectAttributeID));
					param.Add(new SqlParameter("@ConnectionID", modelAttribute.ConnectionID));

					// The cast requires CreateConnection to return a SqlConnection; any other
					// IDbConnection type throws InvalidCastException here, and the same holds in
					// the other methods.
					using (SqlCommand command = new SqlCommand(queryString, (SqlConnection)conn))
					{
						command.Parameters.AddRange(param.ToArray());
						command.ExecuteNonQuery();
					}

					return modelAttribute;
				}
			}
			catch (Exception ex)
			{
				Console.WriteLine(ex);
				throw;
			}
		}

		/// <summary>
		/// Unlike CreateModelAttribute, rows are inserted with the IDs already on the objects. An
		/// empty list produces no batches and sends no command.
		/// </summary>
		public void CreateModelAttributes(List<ModelAttribute> modelAttributesTotal)
		{
			try
			{
				using (IDbConnection conn = this.CreateConnection())
				{
					conn.Open();
					List<SqlParameter> param = new List<SqlParameter>();
					// Batch(100) splits the list into chunks of at most 100 rows, so each command
					// carries at most 500 parameters. Example: 250 attributes give three commands
					// of 100, 100 and 50 rows.
					var batchedAttributes = modelAttributesTotal.Batch(100);
					foreach (var batch in batchedAttributes)
					{
						var modelAttributes = batch.ToList();
						string queryString = null;
						// Parameter names end with the row's index inside the batch, 0 to 99, so
						// they restart in every batch. The first row opens INSERT ... SELECT and
						// each later row appends a UNION SELECT, giving one statement that inserts
						// the whole batch.
						for (int i = 0; i < modelAttributes.Count(); i++)
						{
							if (String.IsNullOrEmpty(queryString))
							{
								queryString = $"INSERT INTO attribute.ModelAttributes (ID, UniqueName, Value, ObjectAttributeID, ConnectionID) SELECT {"@ModelAttributeID" + i.ToString()}, {"@UniqueName" + i.ToString()}, {"@Value" + i.ToString()}, {"@ObjectAttributeID" + i.ToString()}, {"@ConnectionID" + i.ToString()}";
							}
							else
							{
								queryString = queryString + $" UNION SELECT {"@ModelAttributeID" + i.ToString()}, {"@UniqueName" + i.ToString()}, {"@Value" + i.ToString()}, {"@ObjectAttributeID" + i.ToString()}, {"@ConnectionID" + i.ToString()}";
							}

							param.Add(new SqlParameter("@ModelAttributeID" + i.ToString(), modelAttributes[i].ID));
							param.Add(new SqlParameter("@UniqueName" + i.ToString(), modelAttributes[i].UniqueName));
							param.Add(new SqlParameter("@Value" + i.ToString(), modelAttributes[i].Value));
							param.Add(new SqlParameter("@ObjectAttributeID" + i.ToString(), modelAttributes[i].ObjectAttributeID));
							param.Add(new SqlParameter("@ConnectionID" + i.ToString(), modelAttributes[i].ConnectionID));

						}
						// Each batch runs as its own command with no shared transaction, so if a
						// later batch fails, the rows of earlier batches stay inserted.
						using (SqlCommand command = new SqlCommand(queryString, (SqlConnection)conn))
						{
							command.Parameters.AddRange(param.ToArray());
							command.ExecuteNonQuery();
						}
						// Clearing is needed because names restart at 0; without it the next
						// command would also get the previous batch's parameters under the same
						// names.
						param.Clear();
					}
				}
			}
			catch (Exception ex)
			{
				Console.WriteLine(ex);
				throw;
			}
		}

		public bool UpdateModelAttribute(ModelAttribute modelAttribute)
		{
			try
			{
				using (IDbConnection conn = this.CreateConnection())
				{
					conn.Open();
					List<SqlParameter> param = new List<SqlParameter>();
					string queryString = "UPDATE attribute.ModelAttributes SET Value = @Description WHERE ID = @ID";

					param.Add(new SqlParameter("@ID", modelAttribute.ID));
					param.Add(new SqlParameter("@Description", modelAttribute.Value));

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
			return true;
		}
	}
}
