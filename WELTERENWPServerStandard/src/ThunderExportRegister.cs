/*
 * Builds the register export for the configured POS from the ThunderRegisterVW view. The pending
 * POS updates decide which registers are included: either every register of the POS, or only those
 * flagged by a type 22 update. Each register is mapped to an ExportRegister with its receipt
 * templates. No rows, a missing view or an exception gives null.
 */
namespace WELTEREN.WPServer.Standard
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// Thunder Export Register Object
    /// </summary>
    public class ThunderExportRegister : ThunderExportBase
    {
        /// <summary>
        /// Gets or sets Register
        /// </summary>
        public List<ExportRegister> Registers;

        /// <summary>
        /// Initializes a new instance of the ThunderExportRegister class.
        /// </summary>
        /// <param name="config">Pos Config</param>
        public ThunderExportRegister(ThunderConfigPos config)
            : base(config)
        {
        }

        /// <summary>
        /// Gets the return data.
        /// </summary>
        /// <returns>Register Data</returns>
        public override object GetData()
        {
            try
            {
                using (var db = new WinPrismEntities(this.Config.Db, ThunderConnection.Server.Main))
                {
                    // A null view set returns null before any query is built.
                    if (db.ThunderRegisterVW == null)
                    {
                        return null;
                    }

                    IQueryable<ThunderRegisterVW> registers;
                    // When no pending update has type 100, 209 or 10000, only registers with a
                    // type 22 Pos_Update whose Code equals their RegisterID are exported.
                    // Otherwise every register of this POS is exported.
                    if (!this.Config.PosUpdatesWaiting.Any(posUpdateRow => posUpdateRow.Type == 100 || posUpdateRow.Type == 209 || posUpdateRow.Type == 10000))
                    {
                        registers = from registerRow in db.ThunderRegisterVW
                                    where registerRow.POSID == this.Config.PosId && registerRow.Pos_Update.Any(posUpdateRow => posUpdateRow.Type == 22 && posUpdateRow.Code == registerRow.RegisterID)
                                    select registerRow;
                    }
                    else
                    {
                        registers = from registerRow in db.ThunderRegisterVW
                                    where registerRow.POSID == this.Config.PosId
                                    select registerRow;
                    }

                    // Any() runs the query once, and the foreach below runs it again. No match
                    // returns null rather than an empty list.
                    if (!registers.Any())
                    {
                        return null;
                    }

                    var exportRegisters = new List<ExportRegister>();
                    foreach (var register in registers)
                    {
                        // A register is disabled when fActive is 0. Receipt templates become null
                        // when the template navigation is null, and an empty list when it has no
                        // rows.
                        exportRegisters.Add(new ExportRegister
                        {
                            Name = register.RegisterName,
                            FullName = register.RegisterDescr,
                            CreditCardTerminalId = register.TerminalId,
                            PosId = register.POSID,
                            UniqueId = register.UniqueId,
                            IsDisabled = register.fActive == 0,
                            ReceiptTemplates = register.ThunderRegisterTemplateVW != null ? register.ThunderRegisterTemplateVW.Select(template => new ExportRegisterReceiptTemplate { TemplateType = template.ReceiptTypeID, ReceiptUniqueId = template.ReceiptUniqueID }).ToList() : null
                        });
                    }

                    return exportRegisters;
                }
            }
            catch (Exception ex)
            {
                // Only the exception is logged here. The error count goes up and null is returned,
                // so the caller sees the same result as when there are no registers.
                this.Config.Log.LogError(ex);
                this.ErrorCount++;
                return null;
            }
        }
    }
}
