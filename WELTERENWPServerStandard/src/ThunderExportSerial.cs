/*
 * Turns the flat SerialDetail result into a tree of serials, each holding its locations, each
 * holding its customer entries. Ids are compared only with the previous row, so the procedure's
 * row order decides the grouping. The tree is kept in the public Serials field and also returned.
 * Null comes back when no rows arrive or a row fails to convert.
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace WELTEREN.WPServer.Standard
{
    public class ThunderExportSerial : ThunderExportBase
    {
        #region Nested Types

        /// <summary>
        /// Member order gives the column positions, from SerialId at 0 through IsDelete at 10.
        /// </summary>
        private enum ColumnSerial
        {
            SerialId,
            Description,
            AgreementUniqueId,
            Sku,
            LocationId,
            SerialDId,
            CustomerNumber,
            MfgXRef,
            XRef,
            IsAvailable,
            IsDelete
        };

        #endregion

        #region Fields

        /// <summary>
        /// Replaced with a new list on each call that gets rows; a failed conversion leaves the
        /// partly built list here.
        /// </summary>
        public List<ExportSerial> Serials;

        #endregion
        #region Public Constructors (1)

        public ThunderExportSerial(ThunderConfigPos config)
            : base(config)
        {
        }

        #endregion Public Constructors
        #region Public Methods (1)

        /// <summary>
        /// Get serial data
        /// </summary>
        /// <returns>list of all serials with their locations and customers</returns>
        public override object GetData()
        {
            DataTable rawData = GetWinPrismData(ThunderExportType.SerialDetail);
            if (rawData == null || rawData.Rows.Count == 0)
            {
                return null;
            }
            Serials = new List<ExportSerial>();
            // Starting at -1 makes the first row open a new group at each level unless its ids are
            // themselves -1.
            int lastSerialId = -1;
            int serialIndex = -1;
            int lastSerialLocationId = -1;
            int serialLocationIndex = -1;
            int lastSerialCustomerId = -1;
            try
            {
                for (int i = 0; i < rawData.Rows.Count; i++)
                {
                    // Rows (S1,L1,D1), (S1,L1,D2), (S1,L2,D1), (S2,L1,D1) give S1 with L1 holding
                    // D1 and D2 and L2 holding D1, then S2 with L1 holding D1; an id that recurs
                    // after a different one starts a second group.
                    int serialId = Convert.ToInt32(rawData.Rows[i][(int)ColumnSerial.SerialId].ToString());
                    if (serialId != lastSerialId)
                    {
                        Serials.Add(new ExportSerial
                        {
                            Description = rawData.Rows[i][(int)ColumnSerial.Description].ToString(),
                            AgreementUniqueId = rawData.Rows[i][(int)ColumnSerial.AgreementUniqueId].ToString(),
                            Sku = Convert.ToInt32(rawData.Rows[i][(int) ColumnSerial.Sku].ToString())
                        });
                        lastSerialId = serialId;
                        ++serialIndex;
                        // Resetting the location id and index means the same location id under the
                        // next serial still opens a new location entry.
                        lastSerialLocationId = -1;
                        serialLocationIndex = -1;
                    }
                    int serialLocationId = Convert.ToInt32(rawData.Rows[i][(int)ColumnSerial.LocationId].ToString());
                    if (serialLocationId != lastSerialLocationId)
                    {
                        Serials[serialIndex].SerialLocations.Add(new ExportSerialLocation
                        {
                            LocationId = serialLocationId
                        });
                        lastSerialLocationId = serialLocationId;
                        ++serialLocationIndex;
                        // Resetting the customer id lets the next location start its own customer
                        // list even with a repeated SerialDId.
                        lastSerialCustomerId = -1;
                    }
                
                    int serialCustomerId = Convert.ToInt32(rawData.Rows[i][(int) ColumnSerial.SerialDId].ToString());
                    if (serialCustomerId != lastSerialCustomerId)
                    {
                        Serials[serialIndex].SerialLocations[serialLocationIndex].SerialCustomers.Add(new ExportSerialCustomer
                        {
                            CustomerNumber = rawData.Rows[i][(int)ColumnSerial.CustomerNumber].ToString(),
                            MfgXref = rawData.Rows[i][(int)ColumnSerial.MfgXRef].ToString(),
                            Xref = rawData.Rows[i][(int)ColumnSerial.XRef].ToString(),
                            IsAvailable = Convert.ToInt32(rawData.Rows[i][(int)ColumnSerial.IsAvailable].ToString()) == 1,
                            IsDelete = Convert.ToInt32(rawData.Rows[i][(int)ColumnSerial.IsDelete].ToString()) == 1

                        });
                        lastSerialCustomerId = serialCustomerId;
                    }
                }
            
                return Serials;
            }
            catch (Exception e)
            {
                Config.Log.LogError("ThunderExportSerial Exception in GetPosUpdateData()");
                Config.Log.LogError(e);
                ErrorCount++;
                return null;
            }
        }
        #endregion Public Methods
    }
}
