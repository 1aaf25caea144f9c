using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;

namespace WELTEREN.WPServer.Standard
{
    /// <summary>
    /// The queries of a WebPrism export: the Web_Element rows of the transfer type, in SortOrder,
    /// each naming a stored procedure that takes @TransferId and returns one XML document a row.
    /// </summary>
    internal class WebElementSqlCmdBuilder
    {
        internal class WebElement
        {
            public SqlCommand WebElementCommand { get; set; }
        }

        /// <summary>
        /// The commands come without a connection; the caller sets it and @TransferId.
        /// </summary>
        public IEnumerable<WebElement> GetSqlCommand(string connection, int transferTypeId)
        {
            var elements = new List<WebElement>();
            using (var conn = new SqlConnection(connection))
            {
                conn.Open();
                var cmd = new SqlCommand("select ProcName from Web_Element where transfer_type_id = @transfer_type_id order by SortOrder", conn);
                cmd.Parameters.AddWithValue("@transfer_type_id", transferTypeId);
                using (var rdr = cmd.ExecuteReader())
                {
                    while (rdr.Read())
                    {
                        var element = new WebElement { WebElementCommand = new SqlCommand(rdr.GetString(0)) { CommandType = CommandType.StoredProcedure } };
                        element.WebElementCommand.Parameters.Add("@TransferId", SqlDbType.Int);
                        elements.Add(element);
                    }
                }
            }
            return elements;
        }
    }
}
