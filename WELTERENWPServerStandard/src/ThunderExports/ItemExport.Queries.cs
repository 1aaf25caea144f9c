/*
 * Reads the items sent to the register. ExportAll takes every item, while the GetModified methods
 * start from the pending Pos_Update rows of one type for this register and join them to items.
 * Both routes go through WithDetails, which adds the location's inventory and the optional detail
 * rows and returns the same ItemQueryIntermediate shape. ExportAll then projects the rows to
 * ItemQueryResult on the server, sorts them by SKU and maps each row in memory. _filters supplies
 * the connection, location, register number and last record.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace WELTEREN.WPServer.Standard.ThunderExports
{
    /// <summary>
    /// The item queries: an item with its inventory at the location and the detail rows that
    /// describe it (left joined, as only one of textbook, tradebook, merchandise or package fits).
    /// </summary>
    public partial class ItemExport
    {
        /// <summary>
        /// One item row as read from the database, before Map turns it into the register's item.
        /// </summary>
        public class ItemQueryResult
        {
            public Guid UUID { get; set; }
            public int SKU { get; set; }
            /// <summary>
            /// In ExportAll this is 5 when the item has a digital text header with DigitalTxtID
            /// above 0. Otherwise it is the item's own subsystem, or 0 when that is null.
            /// </summary>
            public int Subsystem { get; set; }
            public int? TypeID { get; set; }
            public int DCCID { get; set; }
            public DateTime? CreateDate { get; set; }
            public string Comment { get; set; }
            public int? TaxItemID { get; set; }
            /// <summary>
            /// GM* fields come from the general merchandise row and PK* fields from the package
            /// header; each is null when the item has no such row.
            /// </summary>
            public string GMDescription { get; set; }
            public string PKName { get; set; }
            public string GMCatalogNumber { get; set; }
            public string PKCatalogNumber { get; set; }
            public string Color { get; set; }
            public string Size { get; set; }
            public bool? UseScaleInterface { get; set; }
            public decimal? Tare { get; set; }
            /// <summary>
            /// TX* fields come from the textbook row and TR* fields from the tradebook row. Because
            /// both are left joins, the fields of a missing row are null.
            /// </summary>
            public string TXTitle { get; set; }
            public string TRTitle { get; set; }
            public string TXAuthor { get; set; }
            public string TRAuthor { get; set; }
            public string TXISBN { get; set; }
            public string TRISBN { get; set; }
            public string TXImprint { get; set; }
            public string TRImprint { get; set; }
            public string TXEdition { get; set; }
            public string TREdition { get; set; }
            public string TXCopyright { get; set; }
            public string TRCopyright { get; set; }
            public string TXBinding { get; set; }
            public string TRBinding { get; set; }
            public int? DigitalInstrID { get; set; }
            public decimal? Retail { get; set; }
            public decimal? Cost { get; set; }
            /// <summary>
            /// ExportAll sets StatusCodeID and StockOnHand to 0 when the inventory value is null.
            /// Its projection does not set StatusCodeId, IsDelete, Type or DeleteKey.
            /// </summary>
            public int StatusCodeID { get; set; }
            public int StatusCodeId { get; set; }
            public int StockOnHand { get; set; }
            public bool FRentOnly { get; set; }
            public bool IsDelete { get; set; }
            public int Type { get; set; }
            public string DeleteKey { get; set; }
        }

        /// <summary>
        /// Full export: one row per item and joined detail combination for items stocked at the
        /// filtered location, ordered by SKU and passed through Map.
        /// </summary>
        public List<Dto.Item> ExportAll()
        {
            using (var context = new PrismDataContext(_filters.Connection))
            {
                context.ObjectTrackingEnabled = false;

                // Loads every Inventory_NonMerch row into memory as a list per SKU for Map to look
                // up. This load and the next must run while the context is still open.
                var invNonMerch = context.Inventory_NonMerches
                    .GroupBy(x => x.SKU)
                    .ToDictionary(x => x.Key, x => x.ToList());
                List<ThunderItemDiscontiuedVW> discontinueParams = context.ThunderItemDiscontiuedVWs.ToList();

                // Everything up to the first ToList runs as one SQL query. The rest runs in
                // memory, because Map is a plain method that the query provider cannot translate.
                // For example, an item with a null subsystem and no digital header gets Subsystem
                // 0, and one whose header has DigitalTxtID 7 gets 5.
                return WithDetails(context, context.Items.Select(i => new ItemQueryIntermediate { i = i }), _filters.LocationId)
                    .Select(a => new ItemQueryResult
                    {
                        UUID = a.i.UUID,
                        Subsystem = (a.dth.DigitalTxtID > 0) ? 5 : (int)(a.i.Subsystem ?? 0),
                        TypeID = a.i.TypeID,
                        GMDescription = a.gm.Description,
                        PKName = a.pk.Name,
                        GMCatalogNumber = a.gm.CatalogNumber,
                        PKCatalogNumber = a.pk.CatalogNumber,
                        Color = a.col.Description,
                        Size = a.siz.Description,
                        TXTitle = a.tx.Title,
                        TRTitle = a.tr.Title,
                        TXAuthor = a.tx.Author,
                        TRAuthor = a.tr.Author,
                        TXISBN = a.tx.ISBN,
                        TRISBN = a.tr.ISBN,
                        TXImprint = a.tx.Imprint,
                        TRImprint = a.tr.Imprint,
                        TXEdition = a.tx.Edition,
                        TREdition = a.tr.Edition,
                        TXCopyright = a.tx.Copyright,
                        TRCopyright = a.tr.Copyright,
                        TXBinding = a.bindtx.Name,
                        TRBinding = a.bindtr.Name,
                        SKU = a.i.SKU,
                        DigitalInstrID = a.dth.DigitalInstrID,
                        DCCID = a.i.DCCID,
                        CreateDate = a.i.CreateDate,
                        Comment = a.i.txComment,
                        TaxItemID = a.i.ItemTaxTypeID,
                        Retail = a.inv.Retail,
                        Cost = a.inv.Cost,
                        StatusCodeID = a.inv.StatusCodeID ?? 0,
                        StockOnHand = a.inv.StockOnHand ?? 0,
                        UseScaleInterface = a.gm.UseScaleInterface,
                        Tare = a.gm.Tare,
                        FRentOnly = (a.inv.fRentOnly != null && a.inv.fRentOnly != 0)
                    })
                    .OrderBy(i => i.SKU)
                    .ToList()
                    .Select(i => Map(i, discontinueParams, invNonMerch))
                    .ToList();
            }
        }

        /// <summary>
        /// The pending updates of one type for this register, as far as the filters reach.
        /// </summary>
        private IQueryable<Pos_Update> Updates(PrismDataContext context, int type)
        {
            // Keeps only rows that meet all of these conditions: the filtered location; a Pos_Flag
            // sharing a bit with PosNum; passing the Util.Compare test against LastRecord; the
            // given type; and fDelete 0. So removal rows never reach the item queries. With PosNum
            // 4, a Pos_Flag of 6 matches (6 & 4 = 4), while 3 does not (3 & 4 = 0).
            return context.Pos_Updates.Where(u => u.LocationID == _filters.LocationId
                                                  && (u.Pos_Flag & _filters.PosNum) > 0
                                                  && Util.Compare(_filters.LastRecord, u.tmDate) >= 0
                                                  && u.Type == type && u.fDelete == 0);
        }

        /// <summary>
        /// Items changed (type 1); Code is the SKU.
        /// </summary>
        public IQueryable<ItemQueryIntermediate> GetModifiedItems(PrismDataContext context, decimal locationId)
        {
            // The update's Code is matched to Items.SKU by an inner join, so an update whose SKU
            // has no item row yields nothing. The inventory location comes from the locationId
            // argument, not from the filters.
            return WithDetails(context,
                Updates(context, (int)ThunderExportType.Item).Join(context.Items, u => u.Code, i => i.SKU, (u, i) => new ItemQueryIntermediate { u = u, i = i }),
                locationId);
        }

        /// <summary>
        /// Digital texts changed (type 49); Code is the SKU the text is sold under.
        /// </summary>
        public IQueryable<ItemQueryIntermediate> GetModifiedDigitalTexts(PrismDataContext context, decimal locationId)
        {
            return WithDetails(context,
                Updates(context, (int)ThunderExportType.DigitalText).Join(context.Items, u => u.Code, i => i.SKU, (u, i) => new ItemQueryIntermediate { u = u, i = i }),
                locationId);
        }

        /// <summary>
        /// Fee codes of an item changed (type 52); Code is the Inventory_NonMerch row.
        /// </summary>
        public IQueryable<ItemQueryIntermediate> GetModifiedInventoryNonMerch(PrismDataContext context, decimal locationId)
        {
            // Uses two inner joins: the update's Code finds the Inventory_NonMerch row, and that
            // row's SKU finds the item. Each matching update gives its own row, so an item with
            // three changed fee rows comes out three times.
            return WithDetails(context,
                Updates(context, (int)ThunderExportType.InventoryNonMerch).Join(context.Inventory_NonMerches, u => u.Code, n => n.InvNonMerchId, (u, n) => new { u, n.SKU })
                    .Join(context.Items, a => a.SKU, i => i.SKU, (a, i) => new ItemQueryIntermediate { u = a.u, i = i }),
                locationId);
        }

        /// <summary>
        /// Adds to each item its inventory at the location (items not stocked there drop out) and
        /// its detail rows.
        /// </summary>
        private static IQueryable<ItemQueryIntermediate> WithDetails(PrismDataContext context, IQueryable<ItemQueryIntermediate> items, decimal locationId)
        {
            // Inventory is an inner join restricted to locationId, so items not stocked there drop
            // out; every other table is left joined and gives nulls when missing. Color and size
            // hang off the merchandise row, and the bindings off the textbook and tradebook rows,
            // so each is null whenever its parent row is. The int? casts make the key types match
            // the nullable foreign keys. A detail table with two rows for one SKU repeats the item
            // row.
            return from a in items
                   join inv in context.Inventories on a.i.SKU equals inv.SKU
                   where inv.LocationID == locationId
                   join tx in context.Textbooks on a.i.SKU equals tx.SKU into txs
                   from tx in txs.DefaultIfEmpty()
                   join tr in context.Tradebooks on a.i.SKU equals tr.SKU into trs
                   from tr in trs.DefaultIfEmpty()
                   join gm in context.GeneralMerchandises on a.i.SKU equals gm.SKU into gms
                   from gm in gms.DefaultIfEmpty()
                   join pk in context.PackageHeaders on a.i.SKU equals pk.SKU into pks
                   from pk in pks.DefaultIfEmpty()
                   join dth in context.DigitalTxtHeaders on a.i.SKU equals dth.SKU into dths
                   from dth in dths.DefaultIfEmpty()
                   join col in context.Colors on gm.ColorID equals (int?)col.ColorID into cols
                   from col in cols.DefaultIfEmpty()
                   join siz in context.GMSizes on gm.SizeID equals (int?)siz.SizeID into sizs
                   from siz in sizs.DefaultIfEmpty()
                   join bindtx in context.Bindings on tx.BindingID equals (int?)bindtx.BindingID into bindtxs
                   from bindtx in bindtxs.DefaultIfEmpty()
                   join bindtr in context.Bindings on tr.BindingID equals (int?)bindtr.BindingID into bindtrs
                   from bindtr in bindtrs.DefaultIfEmpty()
                   select new ItemQueryIntermediate
                   {
                       // u is passed through unchanged, so the update-driven queries keep their
                       // Pos_Update row. ExportAll's input sets only i, so there u stays null.
                       i = a.i, inv = inv, tx = tx, tr = tr, gm = gm, pk = pk, dth = dth,
                       col = col, siz = siz, bindtx = bindtx, bindtr = bindtr, u = a.u
                   };
        }
    }
}
