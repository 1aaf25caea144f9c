/*
 * Base class for deleting temporary selection rows. Create maps a CleanupType to a subclass
 * holding an id, or returns null for an unmatched type. Cleanup opens a SqlConnection from the
 * given string and runs the subclass's delete statement once. The using block disposes the
 * connection even when the command fails, and exceptions propagate to the caller.
 */
using System;
using System.Data.SqlClient;

namespace WELTEREN.CrystalReport
{
    public abstract class ReportDataCleanup
    {
        protected int Id { get; set; }

        public static ReportDataCleanup Create(CleanupType type, Int32 id)
        {
            switch (type)
            {
                case CleanupType.Dcc:
                    return new ReportDataCleanupDCC(id);
                case CleanupType.Course:
                    return new ReportDataCleanupCourse(id);
                case CleanupType.Location:
                    return new ReportDataCleanupLocation(id);
                case CleanupType.Generic:
                    return new ReportDataCleanupGeneric(id);
                default:
                    return null;
            }
        }

        public virtual void Cleanup(String Connection)
        {
            using (var conn = new SqlConnection(Connection))
            {
                conn.Open();

                var query = new SqlCommand(GetDeleteQuery(), conn);

                query.ExecuteNonQuery();   
            }
        }

        protected ReportDataCleanup(Int32 id)
        {
            Id = id;
        }

        protected abstract String GetDeleteQuery();
    }
}
