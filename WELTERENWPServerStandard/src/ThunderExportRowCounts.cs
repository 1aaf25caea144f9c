/*
 * Fetches per-table row counts for the point of sale through the VerifyRowCounts export and turns
 * every returned row into an ExportRowCountDetails tagged with Config.PosId. The nested enum gives
 * the column positions read from each row. A missing table or any bad value makes the whole result
 * null.
 */
using System;
using System.Collections.Generic;
using System.Data;
using WELTEREN.IO;

namespace WELTEREN.WPServer.Standard
{
    class ThunderExportRowCounts : ThunderExportBase
    {
        #region Nested Types (1)

        /// <summary>
        /// Member order is the column order: Name is position 0 and is never read, Dcc is 1 and
        /// SalesEvent is 8.
        /// </summary>
        enum RowCountColumns
        {
            Name,
            Dcc,
            Item,
            Customer,
            Account,
            MembershipAccount,
            RentalItem,
            Register,
            SalesEvent
        }

        #endregion Nested Types
        #region Public Constructors (1)

        public ThunderExportRowCounts(ThunderConfigPos config) : base(config)
        {
        }

        #endregion Public Constructors

        #region Public Methods (1)

        /// <summary>
        /// GetData - Get the row counts from the winprism rds.
        /// </summary>
        /// <returns>
        /// list of row count details containing all rows
        /// </returns>
        public override object GetData()
        {
            // create a row count list and itterate through it and add a rowcount record for each one
            List<ExportRowCountDetails> returnList = new List<ExportRowCountDetails>();

            // Get the rowcount from the winprism rds.
            DataTable reply = GetWinPrismData(ThunderExportType.VerifyRowCounts);
            if (reply == null || reply.Rows.Count == 0)
            {
                return null;
            }
            try
            {
                // One details object is made per returned row, in row order.
                for (int i = 0; i < reply.Rows.Count; i++)
                {
                    // Each (int) cast unboxes the cell, so a DBNull or a non-int column type
                    // throws; the catch then discards rows already built and returns null.
                    returnList.Add(new ExportRowCountDetails
                    {
                        PosId = Config.PosId,
                        Dcc = (int) reply.Rows[i][(int)RowCountColumns.Dcc],
                        Item = (int)reply.Rows[i][(int)RowCountColumns.Item],
                        Customer = (int)reply.Rows[i][(int)RowCountColumns.Customer],
                        Account = (int)reply.Rows[i][(int)RowCountColumns.Account],
                        MembershipAccount = (int)reply.Rows[i][(int)RowCountColumns.MembershipAccount],
                        RentalItem = (int)reply.Rows[i][(int)RowCountColumns.RentalItem],
                        Register = (int)reply.Rows[i][(int)RowCountColumns.Register],
                        SalesEvent = (int)reply.Rows[i][(int)RowCountColumns.SalesEvent],

                    });
                }
            }
            catch (Exception e)
            {
                // Logs the error without raising ErrorCount.
                Config.Log.LogError(e);
                return null;
            }
            return returnList;
        }

        #endregion Public Methods

    }
}
