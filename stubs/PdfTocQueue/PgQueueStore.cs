// Stand-in: the DB queue's store on PostgreSQL (Npgsql), because SQL Server can't run here. Same table
// (tblPDFTocQueue.sql beside it) and the same claim rules as SqlQueueStore.
using System;
using System.Data;
using Npgsql;

namespace PDFTOCCore.Watcher
{
    public class PgQueueStore : IQueueStore
    {
        private readonly string _connectionString;

        public PgQueueStore(string connectionString)
        {
            _connectionString = connectionString;
        }

        /// <summary>
        /// Claims at most one row for this host and returns null when nothing qualifies: a new row
        /// older than minDirAgeSeconds, or a claim of another host older than maxDirAgeSeconds.
        /// "ID = (subquery)" runs the subquery once; "ID IN (subquery)" may rescan it and, skipping
        /// the row it has just claimed, claim a second one under the same ProcessID.
        /// </summary>
        public QueueItem GetQueueItem(bool mostRecentDirFirst, int minDirAgeSeconds, int maxDirAgeSeconds, string processHost)
        {
            var sql = @"
UPDATE tblPDFTocQueue
   SET ModifyDt=localtimestamp, Status=1, ProcessID=@pid, ProcessHost=@processHost
 WHERE ID = (SELECT ID FROM tblPDFTocQueue
               WHERE (COALESCE(Status, 0)=0 AND (@minage=0 OR (@minage>0 AND CreateDt + @minage * interval '1 second' < localtimestamp)))
                  OR (COALESCE(Status, 0)=1 AND (@maxage>0 AND ModifyDt + @maxage * interval '1 second' < localtimestamp) AND ProcessHost <> @processHost)
               ORDER BY CreateDt " + (mostRecentDirFirst ? "DESC" : "ASC") + @" LIMIT 1 FOR UPDATE SKIP LOCKED)
RETURNING ID, LibraryPath, ProcessID;";

            using (var conn = new NpgsqlConnection(_connectionString))
            {
                conn.Open();
                using (var cmd = new NpgsqlCommand(sql, conn))
                {
                    cmd.Parameters.AddWithValue("pid", Guid.NewGuid().ToString());
                    cmd.Parameters.AddWithValue("minage", minDirAgeSeconds);
                    cmd.Parameters.AddWithValue("maxage", maxDirAgeSeconds);
                    cmd.Parameters.AddWithValue("processHost", processHost);

                    using (var reader = cmd.ExecuteReader())
                    {
                        if (reader.Read())
                        {
                            return new QueueItem(reader["LibraryPath"] as string, (int) reader["ID"], reader["ProcessID"] as string);
                        }

                        return null;
                    }
                }
            }
        }

        public void DeleteQueueItem(QueueItem item)
        {
            Execute("delete from tblPDFTocQueue where ProcessID=@ProcessId", "ProcessId", item.ProcessId, null, null);
        }

        public void LogError(QueueItem item, string errorMessage)
        {
            Execute("update tblPDFTocQueue set Status = 3, ErrorMessage = @message where ID = @id", "id", item.RecordId, "message", errorMessage);
        }

        private void Execute(string sql, string name1, object value1, string name2, object value2)
        {
            using (var conn = new NpgsqlConnection(_connectionString))
            {
                conn.Open();
                using (var cmd = new NpgsqlCommand(sql, conn))
                {
                    cmd.Parameters.AddWithValue(name1, value1);
                    if (name2 != null)
                    {
                        cmd.Parameters.AddWithValue(name2, value2);
                    }
                    cmd.ExecuteNonQuery();
                }
            }
        }
    }
}
