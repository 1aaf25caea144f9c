/*
 * Builds one list of agreement records from two database views, warranty agreements and digital
 * instructions, and maps both into the same ExportAgreement shape. GetData opens an entity context
 * on the main server. For each view it decides whether to export every row or only the rows that
 * have a matching pending update in Config.PosUpdatesWaiting. Warranties are added first, then
 * instructions. Any exception is logged and counted in ErrorCount, and the result becomes null.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using WELTEREN.WPServer.Common;
using SelvaNix;
using WELTEREN.Utility;
using System.Data;

namespace WELTEREN.WPServer.Standard
{
    class ThunderExportAgreement : ThunderExportBase
    {
        public ThunderExportAgreement(ThunderConfigPos config) : base(config) { }

        #region GetData

        public override object GetData()
        {
            try
            {
                #region LINQ Objects

                // The context is disposed when this block ends, so both queries are enumerated and
                // copied into the list inside it, before the return.
                using (WinPrismEntities context = new WinPrismEntities(Config.Db, ThunderConnection.Server.Main))
                {
                    var agreementExportDataList = new List<ExportAgreement>();

                    // Warranty Agreements
                    if (context.ThunderAgreementWarrantyVW != null)
                    {
                        // If any waiting update has type 100, 204 or 10000, the whole view is
                        // exported. Otherwise a warranty is kept only when one of its own
                        // Pos_Update rows has the Warranty type and a Code equal to its
                        // WarrantyID.
                        var thunderWarrantyTable = (Config.PosUpdatesWaiting.Any(posUpdateRow => (posUpdateRow.Type == 100 || posUpdateRow.Type == 204 || posUpdateRow.Type == 10000))
                            ? context.ThunderAgreementWarrantyVW
                            : context.ThunderAgreementWarrantyVW.Where(warrantyRow => warrantyRow.Pos_Update.Any(posUpdateRow =>
                            posUpdateRow.Type == (int)ThunderPosUpdateType.Warranty
                             && posUpdateRow.Code == warrantyRow.WarrantyID)));


                        foreach (var warranty in thunderWarrantyTable)
                        {
                            // A null name or text becomes an empty string, and Convert.ToDateTime
                            // turns a null date into DateTime.MinValue. IsDelete is true only for
                            // the value 1, so 0 or any other value gives a live record.
                            agreementExportDataList.Add(new ExportAgreement
                                                       {
                                                           Name = warranty.Name ?? "",
                                                           Text = warranty.Text ?? "",
                                                           CreateDate = Convert.ToDateTime(warranty.CreateDate),
                                                           ModifyDate = Convert.ToDateTime(warranty.ModifyDate),
                                                           Type = warranty.Type,
                                                           UniqueId = warranty.UniqueId,
                                                           ManufacturerId = warranty.ManufacturerId,
                                                           IsDelete = warranty.IsDelete == 1
                                                       });
                        }
                    }


                    // Digital Instructions
                    if (context.ThunderAgreementDigitalInstructionsVW != null)
                    {
                        // Same choice as for warranties, with type 219 in place of 204 and the
                        // DigitalInstruction update type matched against DigitalInstrId.
                        var thunderInstructionsTable = (Config.PosUpdatesWaiting.Any(posUpdateRow => (posUpdateRow.Type == 100 || posUpdateRow.Type == 219 || posUpdateRow.Type == 10000))
                            ? context.ThunderAgreementDigitalInstructionsVW
                            : context.ThunderAgreementDigitalInstructionsVW.Where(instructionRow => instructionRow.Pos_Update.Any(posUpdateRow =>
                            posUpdateRow.Type == (int)ThunderPosUpdateType.DigitalInstruction
                             && posUpdateRow.Code == instructionRow.DigitalInstrId)));


                        foreach (var instruction in thunderInstructionsTable)
                        {
                            agreementExportDataList.Add(new ExportAgreement
                            {
                                Name = instruction.Name ?? "",
                                Text = instruction.Text ?? "",
                                CreateDate = Convert.ToDateTime(instruction.CreateDate),
                                ModifyDate = Convert.ToDateTime(instruction.ModifyDate),
                                Type = instruction.Type,
                                UniqueId = instruction.UniqueId,
                                ManufacturerId = instruction.ManufacturerId,
                                IsDelete = instruction.IsDelete == 1
                            });
                        }
                    }


                    // When neither view yields rows the result is an empty list, not null, so a
                    // caller can tell no data from a failure.
                    return agreementExportDataList;
                }

                #endregion
            }
            catch (Exception ex)
            {
                // Any rows gathered before the exception are discarded; null with ErrorCount
                // raised marks the failed read.
                Config.Log.LogError("ThunderExportAgreement Exception in GetData()");
                Config.Log.LogError(ex);
                ErrorCount++;
                
                return null;
            }

        }

        #endregion


    }
}
