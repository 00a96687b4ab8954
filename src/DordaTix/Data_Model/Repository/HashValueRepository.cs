/*
 * Reads a snapshot's hash code version and writes recomputed hash values back to the database.
 * UpdateHashValuesForModel does this in order. It stages object hashes in dbo.HashCodeMigrations
 * through batched inserts, then copies them into each object table by joining on context and
 * object ID. It then updates the model row and finally clears the staged rows for that context.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Net.Mime;
using System.Linq;
using SqlServerDataAccess.Repository;
using TM1;
using Dapper;
using RalroRex;

namespace DordaTix.Data_Model.Repository
{
    public class HashValueRepository: BaseRepository
    {
        public int GetHashValueVersionForSnapshot(Guid id)
        {
            // First throws when no model row has this ContextId.
            var hashVersion = Query<string>($"SELECT HashCodeVersion FROM context.TM1_Model WHERE ContextId = '{id}'").First();
            // A NULL or empty stored version is treated as version 0. Any other non-numeric text
            // makes Int32.Parse throw.
            if (string.IsNullOrEmpty(hashVersion))
                return 0;
            return Int32.Parse(hashVersion);
        }

        /// <summary>
        /// Row shape for the dbo.HashCodeMigrations staging table.
        /// </summary>
        public class HashCodeMigrations
        {
            public Guid ContextId { get; set; }
            public Guid ObjectId { get; set; }
            public ulong HashValue { get; set; }
            public ulong RelHashValue { get; set; }
        }

        private IEnumerable<string> GetBatchesForInsert(IEnumerable<HashCodeMigrations> hashValues)
        {
            string header = "INSERT INTO [HashCodeMigrations] (ContextID, ObjectID, HashValue, RelHashValue) VALUES ";
            string valuesSql = "('{0}', '{1}','{2}','{3}')";
            // SQL Server accepts at most 1000 rows in one INSERT VALUES list, so rows are split
            // into chunks of that size.
            int batchSize = 1000;
            List<string> batches = new List<string>();
            // Example: 2500 rows gives Ceiling(2.5) = 3 batches of 1000, 1000 and 500. An empty
            // input gives 0 batches and no statements.
            int batchCount = (int)Math.Ceiling((double) hashValues.Count() / batchSize);
            for (int i = 0; i < batchCount; ++i)
            {
                // Skip and Take re-enumerate the source sequence for every batch.
                var batch = hashValues.Skip(i * batchSize).Take(batchSize);
                var values = batch.Select(u => string.Format(valuesSql, u.ContextId, u.ObjectId, u.HashValue, u.RelHashValue));
                batches.Add(header + string.Join(",", values));
            }

            return batches;
        }

        public void UpdateHashValuesForModel(Model model, int hashCodeVersion)
        {
            // Objects with a zero hash are left out, so their rows are not touched by the join
            // update below.
            var hashValues = (model.Objects.ToList())
                .Where(x => x.HashValue != 0)
                .Select(x => new HashCodeMigrations
                {
                    ContextId = model.ContextID,
                    ObjectId = x.ID,
                    HashValue = x.HashValue,
                    RelHashValue = x.RelHashValue
                });
            hashValues.Append(new HashCodeMigrations
            {
                ContextId = model.ContextID,
                ObjectId = model.ID,
                HashValue = model.HashValue
            });

            var batches = GetBatchesForInsert(hashValues);
            foreach (var batch in batches)
            {
                Execute(batch);
            }

            //Update model now with the value stored in dbo.HashCodeMigrations
            var tableNames = model.Objects.Select(x => x.LogicalName.Replace('.', '_')).Distinct();
            var executes = tableNames.Select(x =>
                $"update o set o.HashValue = m.HashValue, o.RelHashValue = m.RelHashValue from object.{x} o " +
                $"inner join dbo.HashCodeMigrations m on o.ContextID = m.ContextID and o.ID = m.ObjectID ");
            foreach (var execute in executes)
            {
                Execute(execute);
            }

            // This writes model.HashCodeVersion, the version carried on the model itself.
            Execute($"update context.TM1_Model set HashValue = '{model.HashValue}', " +
                    $"HashCodeVersion = {model.HashCodeVersion} " +
                    $"where ContextID = '{model.ContextID}'");
            // The staged rows are deleted only after the join updates have read them.
            Execute($"delete from dbo.HashCodeMigrations where ContextID = '{model.ContextID}'");
        }
    }
}
