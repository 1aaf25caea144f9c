/*
 * Builds the special items for the filter's location. Fee codes become non-merchandise, pay-in or
 * pay-out items, and quick SKUs that match the lookup view become Dcc items carrying a packed
 * numeric id. ExportAll opens one read-only data context, runs both queries and maps each row with
 * the matching Map overload. It then merges the two lists and sorts them by name. Fee codes that
 * fit none of the three kinds map to null and are dropped.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WELTEREN.WPServer.Standard.ThunderExports.Dto;

namespace WELTEREN.WPServer.Standard.ThunderExports
{
    using SpecialItemType = Dto.SpecialItemType;

    public class SpecialItemsExport
    {
        private readonly PosUpdateFilters _filters;

        public SpecialItemsExport(PosUpdateFilters filters)
        {
            _filters = filters;
        }

        public List<SpecialItem> ExportAll()
        {
            List<SpecialItem> special;
            List<SpecialItem> sku;
            using (var context = new PrismDataContext(_filters.Connection))
            {
                context.ObjectTrackingEnabled = false; // make things faster since we are only reading

                var locationID = (decimal)_filters.LocationId;
                // ToList pulls the matching fee rows into memory first, so Map runs as ordinary C#
                // rather than being translated to SQL; null results from Map are then removed.
                special = context.POS_Fee_Codes
                    .Where(a => a.LocationID == locationID)
                    .ToList()
                    .Select(Map)
                    .Where(a => a != null).ToList();
                // The inner join keeps only quick SKUs whose SKU equals a SalesCode in the lookup
                // view; a SKU matched by several lookup rows appears once per match.
                sku = context.POS_QuickSKUs
                    .Join(context.VW_DCC_LOOKUPs,
                        q => q.SKU,
                        d => d.SalesCode,
                        (q, d) => q)
                    .ToList()
                    .Select(Map)
                    .ToList();
            }
            // Union drops duplicates as SpecialItem's equality defines them, then the merged list
            // is ordered by Name.
            return special.Union(sku).OrderBy(x => x.Name).ToList();
        }

        public SpecialItem Map(POS_Fee_Code c)
        {
            // Price stays null unless positive, so a null, zero or negative fee price is exported
            // as no price.
            var x = new SpecialItem
            {
                UniqueId = c.FeeCodeID.ToString(),
                Name = (c.Description ?? "").Trim(),
                IsActive = true,
                DetailPrompt = null,
                Price = (c.Price > 0) ? c.Price : null
            };
            var item = x;

            if (c.FeeCodeTypeID == 4) // Non Merchandise
            {
                item.Type = SpecialItemType.NonMerchandise.ToString();
                item.TaxItemUniqueId = (c.TaxCodeID ?? 0).ToString();
                item.AllowsDiscounts = c.fDiscAllowed == 1;
                item.IsRefundable = c.fRefundable == 1;
                item.LocationId = c.LocationID ?? 0;
            }
            else if (c.PayCodeTypeID == 1) // Pay In
            {
                item.Type = SpecialItemType.PayIn.ToString();
                // A null dual-receipt flag counts as 0; the values 0 and 3 mean no merchant
                // receipt, and any other value requires one.
                item.RequiresMerchantReceipt = !(new[] { 0, 3 }.Contains(c.fDualReceipt ?? 0));
                item.RequiresAccount = c.fAccount == 1;
                item.LocationId = c.LocationID ?? 0;
            }
            else if (c.PayCodeTypeID == 2) // Pay Out
            {
                item.Type = SpecialItemType.PayOut.ToString();
                item.RequiresMerchantReceipt = !(new[] { 0, 3 }.Contains(c.fDualReceipt ?? 0));
                item.RequiresAccount = c.fAccount == 1;
                item.LocationId = c.LocationID ?? 0;
            }
            else
            {
                // Rows that are neither non-merchandise nor pay-in nor pay-out return null, which
                // ExportAll filters out.
                return null;
            }
            return item;
        }

        public SpecialItem Map(POS_QuickSKU q)
        {
            var x = new SpecialItem
            {
                Name = q.QuickSKU.ToString(),
                DisplayOrder = q.QuickSKU,
                IsActive = true
            };
            x.Type = SpecialItemType.Dcc.ToString();
            x.DccId = GetId(q.SKU.ToString());
            return x;
        }

        /// <summary>
        /// Reads the first six characters as three two-digit numbers and packs them into one int,
        /// one per byte: "010203" gives (1&lt;&lt;16)+(2&lt;&lt;8)+3 = 66051. Fewer than six
        /// characters throws ArgumentOutOfRangeException, and non-digits throw FormatException.
        /// </summary>
        private static int GetId(string dcc)
        {
            var a = Convert.ToInt32(dcc.Substring(0, 2));
            var b = Convert.ToInt32(dcc.Substring(2, 2));
            var c = Convert.ToInt32(dcc.Substring(4, 2));
            
            return (a << 16) + (b << 8) + c;
        }
    }
}
