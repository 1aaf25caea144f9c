/*
 * Builds Agreement records from two source tables, warranties and digital instruction texts.
 * ExportAll maps every row of both tables and sorts the combined list by UniqueId. ExportChanges
 * reads Pos_Updates rows that match the filters' location and POS bit and pass Util.Compare
 * against LastRecord. It joins each row by Code to its source row and emits either a delete marker
 * or the mapped record. Each export opens its own PrismDataContext from the filters' connection,
 * with object tracking off because the rows are only read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WELTEREN.WPServer.Standard.ThunderExports.Dto;

namespace WELTEREN.WPServer.Standard.ThunderExports
{

    public class AgreementExport
    {
        /// <summary>
        /// Supplies the connection, location, POS bit mask and LastRecord used by both exports.
        /// </summary>
        private readonly PosUpdateFilters _filters;

        public AgreementExport(PosUpdateFilters filters)
        {
            _filters = filters;
        }

        public List<Agreement> ExportAll()
        {
            using (var data = new PrismDataContext(_filters.Connection))
            {
                data.ObjectTrackingEnabled = false;
                // ToList loads the rows first, so Map runs in memory on each row instead of being
                // sent to the query provider.
                var warranties = data.Warranties.ToList().Select(Map);
 
                var digitalTxtInstructions = data.DigitalTxtInstructions.ToList().Select(Map);

                // Union drops entries that Agreement's own equality treats as duplicates before
                // the list is sorted.
                return warranties.Union(digitalTxtInstructions)
                    .OrderBy(a => a.UniqueId)
                    .ToList();
            }
        }


        public List<Agreement> ExportChanges()
        {
            using (var data = new PrismDataContext(_filters.Connection))
            {
                data.ObjectTrackingEnabled = false;
                // The bitwise AND keeps an update only if it shares at least one bit with PosNum;
                // for example, flag 6 and PosNum 2 pass.
                var query = from u in data.Pos_Updates
                            where u.LocationID == (decimal)_filters.LocationId
                               && (u.Pos_Flag & _filters.PosNum) > 0
                               && Util.Compare(_filters.LastRecord, u.tmDate) >= 0
                            select u;
                
                var query3 = query.Where(u => u.Type == (int)PosUpdateFilters.UpdateType.WarrantyText);

                // GroupJoin with FirstOrDefault acts as a left join, so an update whose warranty
                // row no longer exists still appears, with w null.
                var warrantyQuery = query3.GroupJoin(data.Warranties, u => u.Code, w => w.WarrantyID, (u, w) => new { u, w = w.FirstOrDefault() });

                var query2 = from u in data.Pos_Updates
                             where u.LocationID == (decimal)_filters.LocationId
                                && (u.Pos_Flag & _filters.PosNum) > 0
                                && Util.Compare(_filters.LastRecord, u.tmDate) >= 0
                             select u;
                var query5 = query2.Where(u => u.Type == (int)PosUpdateFilters.UpdateType.DigitalInstructionText);
                var digitalInstructionQuery = query5.GroupJoin(data.DigitalTxtInstructions, u => u.Code, w => w.DigitalInstrID, (u, w) => new { u, w = w.FirstOrDefault() });
                var result = new List<Agreement>();
                
                // Results are not sorted here: all warranty entries come before all instruction
                // entries.
                foreach (var u in warrantyQuery.ToList())
                {
                    if (u.u.fDelete == 1)
                    {
                        // The delete marker's UniqueId is the bare Code, so Code 42 gives "42" and
                        // not the prefixed "R42" or "S42" that Map builds.
                        result.Add(new Agreement
                        {
                            IsDelete = true,
                            Name = u.u.DeleteKey,
                            UniqueId = u.u.Code.ToString(),
                        });
                    }
                    else if(u.w!=null)
                    {
                        // Update rows that are not deletes and have no matching source row add
                        // nothing.
                        result.Add(Map(u.w));
                    }
                }

                foreach (var u in digitalInstructionQuery.ToList())
                {
                    if (u.u.fDelete == 1)
                    {
                        result.Add(new Agreement
                        {
                            IsDelete = true,
                            Name = u.u.DeleteKey,
                            UniqueId = u.u.Code.ToString(),
                        });
                    }
                    else if (u.w != null)
                    {
                        result.Add(Map(u.w));
                    }
                }

                return result;
            }
        }

        public Agreement Map(Warranty w)
        {
            // A null CreateDate or ModifyDate passed to Convert.ToDateTime yields
            // DateTime.MinValue, and a null MfgID becomes 0 rather than null.
            var result = new Agreement
                {
                    Name = (w.WarName ?? "").Trim(),
                    Text = (w.WarText ?? "").Trim(),
                    CreateDate = Convert.ToDateTime(w.CreateDate),
                    ModifyDate = Convert.ToDateTime(w.ModifyDate),
                    ManufacturerId = (int?)(w.MfgID ?? 0)
                };
            // Only IsRental equal to 1 selects the Warranty type, so WarrantyID 7 gives "R7". Any
            // other value, null included, gives the Pdw type and "S7".
            if (w.IsRental == 1)
            {
                result.AgreementType = (int)Agreement.AgreementTypes.Warranty;
                result.UniqueId = "R" + w.WarrantyID;
            }
            else
            {
                result.AgreementType = (int)Agreement.AgreementTypes.Pdw;
                result.UniqueId = "S" + w.WarrantyID;
            }
            return result;
        }

        public Agreement Map(DigitalTxtInstruction w)
        {
            // The "J" prefix keeps instruction ids apart from warranty ids with the same number,
            // and ManufacturerId is always null for this source.
            return new Agreement
                {
                    Name = (w.Name ?? "").Trim(),
                    Text = (w.Text ?? "").Trim(),
                    CreateDate = Convert.ToDateTime(w.CreateDate),
                    ModifyDate = Convert.ToDateTime(w.ModifyDate),
                    ManufacturerId = null,
                    AgreementType = (int)Agreement.AgreementTypes.DigitalInstructionText,
                    UniqueId = "J" + w.DigitalInstrID
                };
        }
    }
}
