using System.Data;
using System.Data.SqlClient;
using SelvaNix;

namespace WELTEREN.CrystalReport
{
    /// <summary>
    /// Keeps a generator definition's query in the user list it feeds (the header's EQListId).
    /// </summary>
    class ReportGenUserList
    {
        public void SaveQuery(int rghid, int eqListId, string connection)
        {
            string query = GetQuery(rghid, connection);
            using (SqlConnection conn = new SqlConnection(connection))
            {
                conn.Open();
                SqlCommand cmd = new SqlCommand("P_ReportGenUserListSave", conn) { CommandType = CommandType.StoredProcedure };
                cmd.Parameters.Add(new SqlParameter("@EQListId", eqListId));
                cmd.Parameters.Add(new SqlParameter("@Query", query));
                cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Makes a user list from the definition's query, links the header to it and returns its id.
        /// </summary>
        public int AddQuery(int rghid, string connection)
        {
            string query = GetQuery(rghid, connection);
            using (SqlConnection conn = new SqlConnection(connection))
            {
                conn.Open();
                SqlCommand cmd = new SqlCommand("P_ReportGenUserListAdd", conn) { CommandType = CommandType.StoredProcedure };
                cmd.Parameters.Add(new SqlParameter("@RGHID", rghid));
                cmd.Parameters.Add(new SqlParameter("@Query", query));
                return GlobalFunctions.GetSqlQueryInt(cmd);
            }
        }

        private string GetQuery(int rghid, string connection)
        {
            return new ReportGenerator { Connection = connection }.GetUserListQuery(rghid);
        }
    }
}
