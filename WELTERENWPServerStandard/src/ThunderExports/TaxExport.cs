/*
 * Exports every item tax type with the tax groups assigned to the filter's register and location,
 * plus each group's tax codes, optional state abbreviation and bracket table. ExportAll sets up
 * eager loading and reads all group-to-code links into memory once. It then maps each tax type
 * while the same context is still open, because the mapping methods run further queries per group
 * and per code. Tax tables stored as a binary blob are unpacked into brackets with cumulative sale
 * amounts.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WELTEREN.WPServer.Standard.ThunderExports.Dto;

namespace WELTEREN.WPServer.Standard.ThunderExports
{
    public class TaxExport
    {
        private readonly PosUpdateFilters _filters;

        public TaxExport(PosUpdateFilters filters)
        {
            _filters = filters;
        }

        /// <summary>
        /// Every tax item with the tax groups it has on this register and their tax codes.
        /// </summary>
        public List<TaxItem> ExportAll()
        {
            using (var context = new PrismDataContext(_filters.Connection))
            {
                context.ObjectTrackingEnabled = false;
                // Eager loading fetches the groupings, their groups, the groups' location rows and
                // each code's tax table together with the parent rows, so Map reads these
                // navigations without lazy loading. LoadOptions must be set before the context
                // runs its first query.
                var options = new System.Data.Linq.DataLoadOptions();
                options.LoadWith<Item_Tax_Type>(t => t.Item_Tax_Type_Groupings);
                options.LoadWith<Item_Tax_Type_Grouping>(g => g.Tax_Code_Group);
                options.LoadWith<Tax_Code_Group>(g => g.Tax_Codes_Locations);
                options.LoadWith<Tax_Code>(c => c.Tax_Table);
                context.LoadOptions = options;

                // All links are read once; LoadTaxCodes filters this in-memory list per group
                // instead of querying the link table again.
                var links = context.Tax_Code_Groupings
                    .Select(g => new TaxGroupCodeLink { TaxGroupId = g.TaxGroupID, TaxCodeId = g.TaxCodeID })
                    .ToList();
                // Tax types are ordered by id and materialized before mapping, since Map takes the
                // context and runs more queries while it is still open.
                return context.Item_Tax_Types.OrderBy(t => t.ItemTaxTypeID).ToList()
                    .Select(t => Map(t, links, context))
                    .ToList();
            }
        }

        private TaxItem Map(
            Item_Tax_Type itt, 
            List<TaxGroupCodeLink> taxGroupCodeLinks,
            PrismDataContext context)
        {
            // IsDisabled checks every grouping of the item regardless of POS. It is true only when
            // each group's location rows for this location are all disabled. Because All is true
            // on empty input, an item with no groupings, or with no rows at this location, counts
            // as disabled. Groups with no tax codes are dropped, and the rest sort by UniqueId as
            // text, so "10" comes before "9".
            return new TaxItem
            {
                UniqueId = itt.ItemTaxTypeID.ToString(),
                Name = (itt.Description ?? "").Trim(),
                PosId = _filters.PosId,
                IsDisabled = itt.Item_Tax_Type_Groupings.All(g => g.Tax_Code_Group.Tax_Codes_Locations.Where(l => l.LocationID == _filters.LocationId).All(l => l.fDisabled == 1)),
                TaxGroups = itt.Item_Tax_Type_Groupings
                    .Where(g => g.POSID == _filters.PosId && g.LocationID == _filters.LocationId)
                    .Select(g => new TaxGroup
                    {
                        TaxItemUniqueId = itt.ItemTaxTypeID.ToString(),
                        UniqueId = g.Tax_Code_Group.TaxGroupID.ToString(),
                        Name = (g.Tax_Code_Group.TaxGroupDesc ?? "").Trim(),
                        TaxCodes = LoadTaxCodes(g, taxGroupCodeLinks, context)
                    })
                    .Where(g => g.TaxCodes.Any())
                    .OrderBy(i => i.UniqueId)
                    .ToList()
            };
        }
        
        private static List<TaxCode> LoadTaxCodes(Item_Tax_Type_Grouping g, List<TaxGroupCodeLink> taxGroupCodeLinks, PrismDataContext context)
        {
            // An empty id array makes the Contains filter match no rows, so the group gets an
            // empty code list and Map later drops it.
            var taxCodeIds = taxGroupCodeLinks.Where(l => l.TaxGroupId == g.TaxGroupID).Select(l => l.TaxCodeId).ToArray();
            return context.Tax_Codes.Where(c => taxCodeIds.Contains(c.TaxCodeID))
                .ToList()
                .Select(code => Map(code, g.TaxGroupID.ToString(), context)).OrderBy(i => i.UniqueId).ToList();
        }

        private static TaxCode Map(Tax_Code c, string taxGroupId, PrismDataContext context)
        {
            // abbrev stays null when the code has no state id or no matching state row.
            string abbrev = null;
            if (c.StateCodeID != null)
            {
                var state = context.State_Codes.FirstOrDefault(s => s.StateCode == c.StateCodeID);
                if (state != null)
                    abbrev = state.StateAbbrev;
            }

            // Any nonzero TaxTypeID marks a bracket-system tax; a null rate becomes 0.
            var x = new TaxCode
                    {
                        TaxGroupUniqueId = taxGroupId,
                        UniqueId = c.TaxCodeID.ToString(),
                        Name = (c.TaxCodeDesc ?? "").Trim(),
                        StartDate = Util.Treat1970AsNull(c.BeginTaxDate),
                        EndDate = Util.Treat1970AsNull(c.EndTaxDate),
                        Rate = c.TaxRate ?? 0,
                        RoundType = MapRoundMethod(c.fRoundMethod),
                        IsBracketSystemTax = (c.TaxTypeID ?? 0) != 0,
                        StateAbbr = abbrev
                    };
            var item = x;

            // The bracket table is attached only when the related row is loaded and its id is
            // positive.
            if (c.Tax_Table != null && c.TaxTableID > 0)
            {
                item.TaxTableUniqueId = c.Tax_Table.TaxTableID.ToString();
                item.TaxTable = new TaxTable
                                {
                                    TaxCodeUniqueId = c.TaxCodeID.ToString(),
                                    UniqueId = c.Tax_Table.TaxTableID.ToString(),
                                    Name = (c.Tax_Table.TaxTableDesc ?? "").Trim(),
                                    TaxBrackets = ConvertTaxTable(c.Tax_Table.TaxTable.ToArray(), c.Tax_Table.TaxTableID.ToString())
                                };
            }

            return item;
        }

        /// <summary>
        /// The blob holds up to 100 doubles of 8 bytes each, and a zero value ends the table. Each
        /// value is added to a running total, and entry i gets Tax i/100: values 0.10 and 0.15 give
        /// brackets (0.10, 0.00) and (0.25, 0.01). A blob that ends before a zero is reached throws
        /// ArgumentException.
        /// </summary>
        private static List<TaxTableBracket> ConvertTaxTable(byte[] taxTable, string taxTableId)
        {
            var result = new List<TaxTableBracket>();
            var prevSaleAmount = Convert.ToDecimal(0);
            for (var i = 0; i < 100; i++)
            {
                var saleAmt = Convert.ToDecimal(BitConverter.ToDouble(taxTable, i * 8));
                if (saleAmt == Convert.ToDecimal(0))
                    break;
                prevSaleAmount += saleAmt;
                result.Add(new TaxTableBracket
                {
                    TaxTableUniqueId = taxTableId,
                    SaleAmount = prevSaleAmount,
                    Tax = Convert.ToDecimal(i) / 100
                });
            }

            return result;
        }
        /// <summary>
        /// Null, 0 and 1 map to 0; 2, 3 and 4 shift down by one (3 gives 2); any other value also
        /// returns 0.
        /// </summary>
        private static int MapRoundMethod(byte? fRoundMethod)
        {
            switch (fRoundMethod ?? 0)
            {
                case 0:
                case 1:
                    return 0;
                case 2:
                    return 1;
                case 3:
                    return 2;
                case 4:
                    return 3;
            }
            return 0; 
        }
    }
}
