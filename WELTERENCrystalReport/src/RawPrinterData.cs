/*
 * The caller sets the connection values, the stored procedure and its parameters first. GetData
 * then opens its own connection, runs the procedure once and returns the collected text.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Text;
using System.Text.RegularExpressions;
using SelvaNix;

namespace WELTEREN.CrystalReport
{
    /// <summary>
    /// What a raw-print report sends to the printer as it is: the rows its stored procedure returns,
    /// each row's columns one after another, a line per row.
    /// </summary>
    class RawPrinterData
    {
        private readonly List<SqlParameter> _params = new List<SqlParameter>();

        public string StoredProc { get; set; }
        public string Database { get; set; }
        public string Server { get; set; }
        public bool IntegratedSecurity { get; set; }
        public string UserName { get; set; }
        public string Password { get; set; }

        public void AddParam(string name, object value)
        {
            // A null value is replaced by DBNull.Value, so the procedure receives a SQL NULL.
            _params.Add(new SqlParameter(name, value ?? DBNull.Value));
        }

        public string GetData()
        {
            // The table location reads "Proc(dbo.Name;1)".
            string proc = Regex.Replace(StoredProc, @"^Proc\((.*?)(;\d+)?\)$", "$1", RegexOptions.IgnoreCase);
            StringBuilder data = new StringBuilder();
            using (SqlConnection conn = new SqlConnection(GlobalFunctions.GetConnectionString(Server, Database, IntegratedSecurity, UserName, Password)))
            {
                conn.Open();
                // The regex strips the table-location wrapper, so "Proc(dbo.Name;1)" runs as
                // "dbo.Name". A name not in that form passes through unchanged.
                SqlCommand cmd = new SqlCommand(proc, conn) { CommandType = CommandType.StoredProcedure };
                cmd.Parameters.AddRange(_params.ToArray());
                using (SqlDataReader reader = cmd.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        // Columns are joined with no separator. A DBNull column adds nothing,
                        // because DBNull.ToString() is empty.
                        for (int i = 0; i < reader.FieldCount; i++)
                            data.Append(reader[i]);
                        data.AppendLine();
                    }
                }
            }
            return data.ToString();
        }
    }
}
