using System;
using System.Collections.Generic;
using System.Data.SqlClient;

namespace WELTEREN.WPServer.Common
{
    /// <summary>
    /// One routing as its server object sees it: the transfer type of its Web_Routing row, its
    /// parameters and its current transfer (the newest Web_Transfer row, 0 when it has none).
    /// The parameters are the "Name=Value" lines of the routing's command lines (Web_CommandLine,
    /// edited in WPServerUtil's command line dialog); names ignore case, the first one wins.
    /// </summary>
    public class RoutingData
    {
        private readonly Dictionary<string, string> _params = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        internal RoutingData(SqlConnection conn, int nRoutingId)
        {
            RoutingId = nRoutingId;
            TransferTypeId = Convert.ToInt32(Scalar(conn, "select transfer_type_id from Web_Routing where routing_id = @routing_id") ?? 0);
            TransferId = Convert.ToInt32(Scalar(conn, "select max(WebTransferId) from Web_Transfer where routing_id = @routing_id") ?? 0);

            var cmd = new SqlCommand("select CommandLine from Web_CommandLine where routing_id = @routing_id order by Type", conn);
            cmd.Parameters.AddWithValue("@routing_id", nRoutingId);
            using (var rdr = cmd.ExecuteReader())
            {
                while (rdr.Read())
                {
                    foreach (var line in rdr[0].ToString().Split('\r', '\n'))
                    {
                        int n = line.IndexOf('=');
                        if (n > 0 && !_params.ContainsKey(line.Substring(0, n).Trim()))
                            _params.Add(line.Substring(0, n).Trim(), line.Substring(n + 1).Trim());
                    }
                }
            }
        }

        internal int RoutingId { get; private set; }

        public int TransferTypeId { get; private set; }

        public int TransferId { get; internal set; }

        /// <summary>
        /// 0 when the parameter is missing or empty.
        /// </summary>
        public int GetParamInt(string strName)
        {
            string value = GetParamString(strName);
            return value.Length == 0 ? 0 : Convert.ToInt32(value);
        }

        /// <summary>
        /// "" when the parameter is missing.
        /// </summary>
        public string GetParamString(string strName)
        {
            string value;
            return _params.TryGetValue(strName, out value) ? value : "";
        }

        private object Scalar(SqlConnection conn, string strSql)
        {
            var cmd = new SqlCommand(strSql, conn);
            cmd.Parameters.AddWithValue("@routing_id", RoutingId);
            object value = cmd.ExecuteScalar();
            return value == DBNull.Value ? null : value;
        }
    }
}
