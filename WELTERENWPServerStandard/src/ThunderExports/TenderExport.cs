/*
 * Builds Tender export records for one POS from the Prism tender tables. It can produce either a
 * full list or only the changes flagged in Pos_Updates. Both paths open their own PrismDataContext
 * with tracking off and pass each Tender_Code row to Map, which runs further queries and fills the
 * Tender. Each path therefore materializes its results inside the using block, while the context
 * is still open.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WELTEREN.WPServer.Standard.ThunderExports.Dto;

namespace WELTEREN.WPServer.Standard.ThunderExports
{
    public class TenderExport
    {
        private readonly PosUpdateFilters _filters;
        /// <summary>
        /// Auth IDs that ExportAll keeps. Every entry except 1 has its own case in
        /// TranslateAuthType, and 1 falls to that method's default of 1.
        /// </summary>
        private readonly int[] _allowedAuthTypes = {1, 5, 14, 15, 16, 17, 19, 20, 21, 27, 28, 30, 38, 40, 41, 42, 43};

        public TenderExport(PosUpdateFilters filters)
        {
            _filters = filters;
        }

        /// <summary>
        /// Returns one Tender per joined code-and-location row for _filters.PosId, so a code with
        /// several qualifying location rows for that POS appears more than once.
        /// </summary>
        public List<Tender> ExportAll()
        {
            using (var context = new PrismDataContext(_filters.Connection))
            {
                context.ObjectTrackingEnabled = false;

                var dlo = new System.Data.Linq.DataLoadOptions();
                dlo.LoadWith<Tender_Code>(o => o.Tender_Codes_Locations);
                context.LoadOptions = dlo;

                var tenderCodes = context.Tender_Codes;
                var locations = context.Tender_Codes_Locations;

                // The first ToList runs the join and filters as one query. Map then runs per row
                // in memory, because it issues its own queries on this context. OrderBy compares
                // UniqueId as a string, so "10" sorts before "9".
                return tenderCodes.Join(locations, t => t.TenderCodeID, l => l.TenderCodeID,
                    (t, l) => new { t, l })
                    .Where(a => _allowedAuthTypes.Contains(a.l.TenderAuthID))
                    .Where(a => a.l.POSID == _filters.PosId)
                    .ToList()
                    .Select(a => Map(a.t, context))
                    .OrderBy(x => x.UniqueId)
                    .ToList();
            }
        }

        /// <summary>
        /// Reads tender-type Pos_Updates for this location whose Pos_Flag shares a bit with
        /// _filters.PosNum and for which Util.Compare(LastRecord, tmDate) is zero or more. Each
        /// update is left-joined to its Tender_Code, and the output keeps query order.
        /// </summary>
        public List<Tender> ExportChanges()
        {
            var tenders = new List<Tender>();
            using (var context = new PrismDataContext(_filters.Connection))
            {
                context.ObjectTrackingEnabled = false;

                //Pos_Update record type 20 is for Tender changes.
                var updates = context.Pos_Updates
                    .Where(u => u.LocationID == _filters.LocationId &&
                    (u.Pos_Flag & _filters.PosNum) > 0 &&
                    Util.Compare(_filters.LastRecord, u.tmDate) >= 0)
                    .Where(u => u.Type == (int)ThunderExportType.Tender)
                    .GroupJoin(context.Tender_Codes, u => u.Code, t => t.TenderCodeID,
                    (u, t) => new { u, t = t.FirstOrDefault() })
                    .ToList();

                foreach (var u in updates)
                {
                    // Delete rows need no Tender_Code, so they are emitted even when the code is
                    // gone. A non-delete row whose code is missing (t is null) is dropped.
                    if(u.u.fDelete == 1)
                    {
                        //This is a delete, set the basic stuff up and don't try anything else.
                        tenders.Add(new Tender() {
                            IsDelete = true,
                            UniqueId = u.u.DeleteKey,
                            Name = "",
                            PosTenderUniqueId = ""
                        });
                    }
                    else if (u.t != null)
                    {
                        tenders.Add(Map(u.t, context));
                    }
                }
            }
            return tenders;
        }

        /// <summary>
        /// Fills the code-level fields from tc, then the POS-specific ones from the first location
        /// row matching this code and _filters.PosId.
        /// </summary>
        private Tender Map(Tender_Code tc, PrismDataContext context)
        {
            var tenderCodeLocation = context.Tender_Codes_Locations.FirstOrDefault(a => a.TenderCodeID == tc.TenderCodeID && a.POSID == _filters.PosId);
            // First() throws when Rental_Setup_Pos has no rows.
            var rentalSetup = context.Rental_Setup_Pos.First();
            
            // Looks at this code's location rows for every POS, not just _filters.PosId. Because
            // && binds tighter than ||, the result is true if any row has auth ID 20 while
            // fAllowARTender is set, or auth ID 15 while fAllowCCTender is set.
            var allowAsGuarantee = context.Tender_Codes_Locations.Where(a => a.TenderCodeID == tc.TenderCodeID)
                .Any(tcl => tcl.TenderAuthID == 20 && rentalSetup.fAllowARTender > 0
                || tcl.TenderAuthID == 15 && rentalSetup.fAllowCCTender > 0);

            // Null Description and PosTendCode become empty strings. CashCheck 2 or 4 marks cash,
            // 3 marks check, and null length limits become 0.
            var tender = new Tender
                {
                    Name = (tc.Description ?? "").Trim(),
                    UniqueId = Convert.ToString(tc.TenderCodeID),
                    IsCash = (tc.CashCheck == 2 || tc.CashCheck == 4),
                    IsCheck = (tc.CashCheck == 3),
                    MinLength = tc.AcctMinLen ?? 0,
                    MaxLength = tc.AcctMaxLen ?? 0,
                    AllowAsGuarantee = allowAsGuarantee,
                    PosTenderCode = (tc.PosTendCode ?? "").Trim(),
                };

            // Without a location row for this POS, only PosId and an empty PosTenderUniqueId are
            // set; the other location-derived fields keep Tender's defaults.
            if (tenderCodeLocation != null)
            {
                tender.PosId = _filters.PosId;
                tender.TenderAuthTypeId = TranslateAuthType(tenderCodeLocation.TenderAuthID);
                tender.PosTenderUniqueId = Convert.ToString(tenderCodeLocation.TenderCodeLocID);
                tender.IsTaxed = (tenderCodeLocation.fTaxExempt == 0);
                tender.IsDisabled = (tenderCodeLocation.fDisable == 1);
                tender.RequiresDate = (tenderCodeLocation.TenderAuthID == 15);
                tender.RequiresCid = (tenderCodeLocation.TenderAuthID == 15);
                tender.RequiresAvs = (tenderCodeLocation.fAvs > 0);
                tender.RequiresSignature = (tenderCodeLocation.fSigCapture > 0);
                tender.RequiresAmountEntry = (tenderCodeLocation.fAmtRequired > 0);
                tender.OpensCashDrawer = (tenderCodeLocation.fOpenRegister > 0);
                tender.AllowChangeDue = (tenderCodeLocation.fChangeDue > 0);
                tender.MaxChangeDue = tenderCodeLocation.MaxChangeDue;
                tender.AuthorizationTimeout = tenderCodeLocation.AuthTimeout;
                tender.RequiresAccount = (tenderCodeLocation.fAcctRequired > 0);
                //from Tender_Code_Location
                tender.TenderInsertId = tenderCodeLocation.HalfReceiptTemplateID;
                //from Tender_Code_Location
                tender.CheckEndorseInsertId = tenderCodeLocation.ChkEndrsReceiptTemplateID;
            }
            else
            {
                tender.PosId = _filters.PosId;
                tender.PosTenderUniqueId = "";
            }
            
            return tender;
        }

        /// <summary>
        /// Any ID without a case, including 1, returns 1; for example, 38 returns 16.
        /// </summary>
        private int TranslateAuthType(int winAuthType)
        {
            var tenderType = 1;
            switch (winAuthType)
            {
                case 5: tenderType = 13; break;//Department Gift 
                case 14: tenderType = 4; break;//Food Stamps
                case 15: tenderType = 2; break;//CC
                case 16: tenderType = 3; break;//Credit Card
                case 20: tenderType = 5; break;//Charge A/R
                case 27: tenderType = 6; break;//EBT Coupon/Voucher
                case 30: tenderType = 7; break;//Exchange Rate
                case 17: tenderType = 8; break;//Gift Certificate
                case 40: tenderType = 9; break;//EBT Cash Benefit
                case 41: tenderType = 10; break;//Food Credit
                case 38: tenderType = 16; break;//Debit Card
                case 21: tenderType = 14; break;//VC Points
                case 42: tenderType = 15; break;//Local Check
                case 19: tenderType = 11; break;//Rental Share
                case 28: tenderType = 12; break;//Item Surcharge
                case 43: tenderType = 17; break;//Allow Split fs EBT
            }
            return tenderType;
        }
    }
}
