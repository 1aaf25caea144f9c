/*
 * Creates a database user from within the SQL CLR, sending the CREATE USER through the SqlContext
 * pipe. AddUser first checks sys.database_principals for a principal of type 'U' with that name.
 * It returns false without creating anything when one exists or when the count cannot be read.
 */
using System;
using System.Data.SqlClient;
using Microsoft.SqlServer.Server;

namespace WELTEREN.SqlExtendedStoredProc
{
    class CreateUser
    {
        public bool AddUser(string strUserName, SqlConnection conn)
        {
            if (IsUserInDb(conn, strUserName))
                return false;

            SqlCommand cmd = new SqlCommand();
            cmd.Connection = conn;
            // Doubling every ']' keeps the whole name inside one bracketed identifier. A null name
            // becomes empty text.
            cmd.CommandText = String.Format("Create User [{0}]", (strUserName ?? String.Empty).Replace("]", "]]"));
            SqlContext.Pipe.ExecuteAndSend(cmd);
            return true;
        }

        private static bool IsUserInDb(SqlConnection conn, string strUserName)
        {
            SqlCommand cmd = new SqlCommand(
                "select count(name) from sys.database_principals where type = 'U' and name like @UserName", conn);
            cmd.Parameters.AddWithValue("@UserName", (object)strUserName ?? DBNull.Value);

            object result = cmd.ExecuteScalar();
            int count;
            // A null or non-numeric count is treated as "user exists", so AddUser declines to
            // create.
            if (result == null || !Int32.TryParse(result.ToString(), out count))
                return true;

            return count != 0;
        }
    }
}
