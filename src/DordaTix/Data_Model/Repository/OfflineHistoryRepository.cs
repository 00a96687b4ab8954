/*
 * Lists offline history entries and rewrites an entry's download date through a formatted query.
 * Any exception is written to the console and rethrown.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using SqlServerDataAccess.Repository;
using Fenletia.Offline;

namespace DordaTix.Data_Model.Repository
{
    public class OfflineHistoryRepository: BaseRepository
    {
        public IEnumerable<OfflineHistory> GetAll()
        {
            return Query<OfflineHistory>(Queries.ALL_OFFLINE_HISTORY);
        }

        public void Update(OfflineHistory offlineHistory)
        {
            try
            {
                using (var conn = CreateConnection())
                {
                    conn.Open();
                    // The invariant culture keeps the three-letter month name in English whatever
                    // the machine's culture, so the formatted date text does not vary between
                    // servers.
                    string query = string.Format(Queries.UPDATE_DOWNLOAD_DATE_TO_UTC_FOR_OFFLINE_HISTORY,
                        offlineHistory.DownloadDate.ToString("yyyy-MMM-dd HH:mm:ss", CultureInfo.InvariantCulture), offlineHistory.ID);

                    // Runs the update through Query and ignores the returned rows.
                    Query<OfflineHistory>(query);
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
                throw;
            }
        }
    }
}
