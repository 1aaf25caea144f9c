/*
 * Builds Discount DTOs from the discount tables for one POS, either as a full set or as a set of
 * changes. ExportAll joins discount codes to their location rows for the filter's PosId, maps each
 * match and sorts the result. ExportChanges reads the discount rows of Pos_Updates for this
 * location and POS bit mask, and turns each one into a delete marker or a freshly mapped discount.
 * Both use a read-only context with eager load options, and the Map calls must run before the
 * context is disposed because Map queries it again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WELTEREN.WPServer.Standard.ThunderExports.Dto;
using WELTEREN.Utility.BusinessObject;
using System.Data.Linq;

namespace WELTEREN.WPServer.Standard.ThunderExports
{
    public class DiscountExport
    {
        /// <summary>
        /// Supplies the connection, PosId, LocationId, PosNum bit mask and LastRecord used by every
        /// query here.
        /// </summary>
        private readonly PosUpdateFilters _filters;

        public DiscountExport(PosUpdateFilters filters)
        {
            _filters = filters;
        }

        public List<Discount> ExportAll()
        {
            using (var context = new PrismDataContext(_filters.Connection))
            {
                // read only, no change tracking needed
                context.ObjectTrackingEnabled = false;
                // load the children of the collections consumers, to avoid the n+1 queries
                var options = new DataLoadOptions();
                options.LoadWith<Discount_Code>(o => o.Discount_Codes_Locations);
                options.LoadWith<Discount_Code>(o => o.Discount_Codes_Type);
                options.LoadWith<Discount_Code>(o => o.DiscountPlanDetails);
                context.LoadOptions = options;

                // A code appears once for each location row it has for this POS.
                var dccFirst = (from t in context.Discount_Codes
                           join l in context.Discount_Codes_Locations on t.DiscID equals l.DiscID
                           select new { t, l })
                    .Where(a => a.l.POSID == _filters.PosId)
                    .Where(a => a.t.DiscTypeID != 9 // we do not export transaction stack points
                                || (a.t.DiscTypeID == 9 && a.t.fTranDisc == 1)) // or export red sct for validation even if they are transaction level
                    .ToList()
                    .Select(a => Map(a.t, context))
                    .OrderBy(d => d.UniqueId).ToList();

                return dccFirst;
            }
        }

        public List<Discount> ExportChanges()
        {
            using (var context = new PrismDataContext(_filters.Connection))
            {
                // read only, no change tracking needed
                context.ObjectTrackingEnabled = false;
                // load the children of the collections consumers, to avoid the n+1 queries
                var options = new DataLoadOptions();
                options.LoadWith<Discount_Code>(o => o.Discount_Codes_Locations);
                options.LoadWith<Discount_Code>(o => o.Discount_Codes_Type);
                options.LoadWith<Discount_Code>(o => o.DiscountPlanDetails);
                context.LoadOptions = options;
                // PosNum works as a bit mask: Pos_Flag 5 with PosNum 4 gives 4 and matches, while
                // PosNum 2 gives 0 and the row is skipped.
                var changes = (from u in context.Pos_Updates
                               where u.LocationID == _filters.LocationId && (u.Pos_Flag & _filters.PosNum) > 0
                                     && Util.Compare(_filters.LastRecord, u.tmDate) >= 0
                               select u)
                    .Where(u => u.Type == (int)ThunderExportType.Discount);


                // The group join with FirstOrDefault acts as a left join, so a is null when no
                // discount code has the update's Code.
                var dccs = (from u in changes
                    join dcc in context.Discount_Codes on u.Code equals dcc.DiscID into cur
                    select new {u = u, a = cur.FirstOrDefault()}).ToList();

                var dList = new List<Discount>();
                foreach (var e in dccs)
                {
                    // The delete flag wins over any existing code, and the marker carries only the
                    // UniqueId.
                    if (e.u.fDelete == 1)
                    {
                        dList.Add(new Discount() {IsDelete = true, UniqueId = Convert.ToString(e.u.Code)});
                    }
                    else if (e.a != null)
                    {
                        dList.Add(Map(e.a, context));
                    }
                }
                return dList;
            }
        }

        public Discount Map(Discount_Code dc, PrismDataContext context)
        {
            // No location row for this POS means the discount is exported as disabled.
            var locationDcc = context.Discount_Codes_Locations.FirstOrDefault(a => a.DiscID == dc.DiscID && a.POSID == _filters.PosId);
            var dcctype = context.Discount_Codes_Types.FirstOrDefault(a => a.DiscTypeID == dc.DiscTypeID);
            if (dcctype == null)
            {
                // The fallback type counts as fixed and percent, so IsEditable is false,
                // FixedChange is 0, and its DiscTypeID of 0 takes the default PercentOff branch.
                dcctype = new Discount_Codes_Type
                    { fIsFixed = 1, fIsPercent = 1 };
            }
            Discount d = new Discount();
            d.Name = dc.Description.Trim();
            d.IsItemLevel = dc.fTranDisc == 0;
            d.IsEditable = dcctype.fIsFixed == 0;
            d.CanUseSalePrice = dc.SaleMethodID == 4;
            d.MinSaleTotalRequired = dc.MinAmt ?? 0.00M;
            d.BuyQty = dc.BuyNum ?? 0;
            d.GetQty = dc.GetNum ?? 0;
            d.UniqueId = Convert.ToString(dc.DiscID);
            d.IsAboveCost = dc.CostMethodID == 2;
            // CostMethodID 2 gives +1; every other value, null included, gives -1.
            d.ChangeDirection = dc.CostMethodID == 2 ? 1 : -1;
            // Percent types carry no fixed amount; a non-percent type with a null DiscAmt also
            // gives 0.
            d.FixedChange = dcctype.fIsPercent == 1 ? 00.0M : (dc.DiscAmt ?? 00.00M);
            // The switch reads the type row's id, so types 3, 4 and 8 get 0, type 2 gets 0.01, and
            // all others use PercentOff or 0.
            switch (dcctype.DiscTypeID)
            {
                case 3: //employee discount
                    d.PercentChange = 00.00M;
                    break;
                case 2: // charity
                    d.PercentChange = 00.01M;
                    break;
                case 4: // membership
                    d.PercentChange = 00.00M;
                    break;
                case 8: //item sub
                    d.PercentChange = 00.00M;
                    break;
                default:
                    d.PercentChange = dc.PercentOff ?? 00.00M;
                    break;
            }
            if (locationDcc != null)
            {
                d.PosId = locationDcc.POSID ?? 1; // in case posid is null
                // Either stacking flag being set is enough.
                d.CanStack = locationDcc.fStack == 1 || locationDcc.fTransStack == 1;
                d.RequiresSignature = locationDcc.fSignatureLine == 1;
                d.IsDisabled = false;
                // Dccs are filled only for enabled discounts, sorted by DccId.
                d.Dccs = dc.DiscountPlanDetails.Select(Map).OrderBy(dcc => dcc.DccId).ToList();
            }
            else
            {
                d.PosId = _filters.PosId; 
                d.IsDisabled = true;
            }
           
            return d;
        }

        public DiscountPlanDcc Map(DiscountPlanDetail d)
        {
            // A null DCCMask falls back to 0xFF0000, a null Discount to 0, and every detail is
            // marked active.
            return new DiscountPlanDcc()
            {
                UniqueId = Convert.ToString(d.DiscID),
                DccId = d.DCCID,
                Filter = d.DCCMask ?? 0xFF0000,
                IsPercent = d.DiscTypeID == 1,
                Amount = d.Discount ?? 0.00M,
                CanStack = d.fStack == 1,
                IsActive = true
            };
        }
    }
}
