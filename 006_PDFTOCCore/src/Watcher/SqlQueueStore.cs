/*
 * Reads and updates the tblPDFTocQueue table over SQL Server, opening a new connection from the
 * configured connection string on each call. GetQueueItem claims one row by stamping it with
 * status 1, a fresh process GUID and the calling host, and returns it as a QueueItem;
 * DeleteQueueItem later removes the row matching that process ID, while LogError marks the row
 * with the given record ID as status 3 with a message. A caller therefore has to keep the
 * QueueItem returned by the claim so it can close the row afterwards.
 */
using System;
using System.Data;
using System.Data.SqlClient;

using PDFTOCCore.Configuration;
using PDFTOCCore.Watcher;

namespace PDFTOCCore.Watcher
{
    public class SqlQueueStore : IQueueStore
    {
        public QueueItem GetQueueItem(bool mostRecentDirFirst, int minDirAgeSeconds, int maxDirAgeSeconds, string processHost)
        {
            // A new GUID per call identifies this single claim, so DeleteQueueItem removes only
            // the row that this claim stamped.
            var processId = Guid.NewGuid();
            // The UPDATE selects and stamps the chosen row in one statement and writes its values
            // to @temp through OUTPUT. A row qualifies when it is unclaimed (Status 0 or NULL)
            // and, if @minage is above zero, older than @minage seconds; or when it is claimed
            // (Status 1), was last modified more than @maxage seconds ago, and belongs to another
            // host. For example, with @minage 60 a row created at 10:00:00 becomes eligible after
            // 10:01:00, and with @maxage 0 stale claims are never taken over. Only the ASC or DESC
            // keyword is spliced into the text; every value goes in as a parameter.
            var sql = @"
DECLARE @temp TABLE (ID int, LibraryPath nvarchar(256) NULL, ProcessID nvarchar(max) NULL);  
UPDATE tblPDFTocQueue
   SET [ModifyDt]=GETDATE(),
       [Status]=1,
       [ProcessID]=@pid,
       [ProcessHost]=@processHost
OUTPUT inserted.ID, inserted.LibraryPath, inserted.ProcessID INTO @temp  
 WHERE [ID] IN (SELECT TOP 1 [ID] FROM tblPDFTocQueue
                 WHERE (ISNULL([Status], 0)=0 AND (@minage=0 OR (@minage>0 AND DATEADD(SECOND, @minage, CreateDt)<GETDATE()) ) )
                    OR (ISNULL([Status], 0)=1 AND (@maxage>0 AND DATEADD(SECOND, @maxage, ModifyDt)<GETDATE()) AND [ProcessHost] != @processHost) 
              ORDER BY [CreateDt] " + (mostRecentDirFirst ? "DESC" : "ASC") + @");
SELECT top 1 * FROM @temp;";

            using (IDbConnection conn = new SqlConnection(TOCExtractorConfiguration.GetConfig().ConnectionString))
            {
                conn.Open();
                using (var cmd = conn.CreateCommand())
                {
                    cmd.CommandText = sql;
                    cmd.CommandType = CommandType.Text;
                    cmd.Parameters.Add(new SqlParameter("@pid", processId));
                    cmd.Parameters.Add(new SqlParameter("@minage", minDirAgeSeconds));
                    cmd.Parameters.Add(new SqlParameter("@maxage", maxDirAgeSeconds));
                    cmd.Parameters.Add(new SqlParameter("@processHost", processHost));

                    using (var reader = cmd.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            var folder = reader["LibraryPath"] as string;
                            var id = (int) reader["ID"];
                            var processidString = reader["ProcessID"] as string;
                            // The method returns on the first row read; when the UPDATE matched
                            // nothing, @temp is empty and the method returns null.
                            return new QueueItem(folder, id, processidString);
                        }

                        return null;
                    }
                }
            }
        }

        public void DeleteQueueItem(QueueItem item)
        {
            // Deletes by ProcessID rather than by ID, so it removes only the row that this claim
            // stamped.
            var sql = @"delete from tblPDFTocQueue where ProcessID=@ProcessId";

            using (IDbConnection conn = new SqlConnection(TOCExtractorConfiguration.GetConfig().ConnectionString))
            {
                conn.Open();
                using (var cmd = conn.CreateCommand())
                {
                    cmd.CommandText = sql;
                    cmd.CommandType = CommandType.Text;
                    cmd.Parameters.Add(new SqlParameter("@ProcessId", item.ProcessId));
                    cmd.ExecuteNonQuery();
                }
            }
        }

        public void LogError(QueueItem item, string errorMessage)
        {
            // Status 3 marks a failed row, and the claim query only picks rows with status 0, NULL
            // or 1, so this row is not claimed again.
            var sql = @"update tblPDFTocQueue set Status = 3, ErrorMessage = @message where ID = @Id";

            using (IDbConnection conn = new SqlConnection(TOCExtractorConfiguration.GetConfig().ConnectionString))
            {
                conn.Open();
                using (var cmd = conn.CreateCommand())
                {
                    cmd.CommandText = sql;
                    cmd.CommandType = CommandType.Text;
                    cmd.Parameters.Add(new SqlParameter("@id", item.RecordId));
                    cmd.Parameters.Add(new SqlParameter("@message", errorMessage));
                    cmd.ExecuteNonQuery();
                }
            }
        }
    }
}
