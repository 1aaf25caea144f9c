/*
 * Builds the list of item changes to send to a point-of-sale terminal. ExportChanges opens a data
 * context on the filter's connection and unions modified items, digital texts and non-merchandise
 * inventory for the filter's location. It projects each row into an ItemQueryResult, appends
 * pending deletes from the update queue, and maps each result to a Dto.Item. Discontinuation is
 * decided from per-location, per-subsystem parameter rows that are loaded once per run. If the
 * change query runs out of memory, the pending update count is logged and ExportAll produces the
 * result instead.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using WELTEREN.Utility;
using WELTEREN.WPServer.Standard.ThunderExports.Dto;

namespace WELTEREN.WPServer.Standard.ThunderExports
{
    public partial class ItemExport
    {
        /// <summary>
        /// Supplies the connection, location, terminal bit mask (PosNum) and LastRecord cutoff that
        /// every query here filters on.
        /// </summary>
        private readonly PosUpdateFilters _filters;
        /// <summary>
        /// Used only for its logger, in the out-of-memory path.
        /// </summary>
        private readonly ThunderConfigPos _config;

        public ItemExport(PosUpdateFilters filters, ThunderConfigPos config)
        {
            _filters = filters;
            _config = config;
        }

        /// <summary>
        /// An item can be discontinued only when its status code is 3. The parameter row for this
        /// location and subsystem then decides: "0" always discontinues, "1" discontinues only at
        /// zero stock, and any other value does not. Example: status 3 with "1" gives false at
        /// stock 4 and true at stock 0.
        /// </summary>
        private bool DiscontinuedFlag(List<ThunderItemDiscontiuedVW> @params, int statusCodeId, int subsystem, int stockOnHand)
        {
            var isdiscontinued = false;

            // ExportChanges assigns subsystem 5 to digital-text rows, and those rows share
            // subsystem 2's parameter row.
            if(subsystem == 5) {subsystem = 2; }
            if (statusCodeId == 3)
            {
                // First throws InvalidOperationException when no row matches, so a status-3 item
                // with no parameter row for its location and subsystem fails the whole export.
                var discontinueopts = @params.First(a => (a.LocationID == _filters.LocationId) && a.Subsystem.HasValue && (a.Subsystem == subsystem));

                if (discontinueopts.ParamValue == "0")
                    isdiscontinued = true;
                else if (discontinueopts.ParamValue == "1" && stockOnHand == 0) 
                    isdiscontinued = true;
            }

            return isdiscontinued;
        }


        public List<Dto.Item> ExportChanges()
        {
            List<Dto.Item> RetVal;
            try
            {
                using (var context = new PrismDataContext(_filters.Connection))
                {
                    // Disabling tracking skips change-tracking overhead, since the rows are only
                    // read.
                    context.ObjectTrackingEnabled = false;

                    // Non-merchandise rows are loaded once and grouped by SKU, so Map can attach
                    // them with a dictionary lookup instead of a query per item.
                    var invNonMerch = context.Inventory_NonMerches
                        .GroupBy(x => x.SKU)
                        .ToDictionary(x => x.Key, x => x.ToList());
                    decimal LocationID = _filters.LocationId;
                    // The parameters are loaded into memory once and shared by every
                    // DiscontinuedFlag call.
                    List<ThunderItemDiscontiuedVW> discontinueParams = context.ThunderItemDiscontiuedVWs.ToList();

                    // Union drops rows that appear in more than one of the three result sets.
                    var values = GetModifiedItems(context, LocationID).Union(GetModifiedDigitalTexts(context, LocationID))
                        .Union(GetModifiedInventoryNonMerch(context, LocationID));

                    // Rows with a digital text get subsystem 5, and a null subsystem becomes 0.
                    // ToList runs this query. The delete rows appended by Concat are queried when
                    // items is enumerated below, still inside the using block.
                    var items = values.Select(a => new ItemQueryResult()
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
                        DigitalInstrID = a.dth.DigitalInstrID,  //agreement unique id
                        DCCID = a.i.DCCID,
                        CreateDate = a.i.CreateDate,
                        Comment = a.i.txComment,
                        TaxItemID = a.i.ItemTaxTypeID,          //tax item unique id
                        Retail = a.inv.Retail,
                        Cost = a.inv.Cost,
                        StatusCodeID = a.inv.StatusCodeID ?? 0,
                        StockOnHand = a.inv.StockOnHand ?? 0,

                        UseScaleInterface = a.gm.UseScaleInterface,
                        Tare = a.gm.Tare,


                        StatusCodeId = a.inv.StatusCodeID ?? 0,
                        IsDelete = (a.u.fDelete == 1),
                        Type = a.u.Type,
                        DeleteKey = a.u.DeleteKey,
                        FRentOnly = (a.inv.fRentOnly != null && a.inv.fRentOnly != 0 )
                    }).ToList().Concat(GetDeletes(context));

                    // A delete row of item or digital-text type becomes a bare Dto.Item carrying
                    // only the SKU, marked deleted and discontinued. Every other row goes through
                    // Map.
                    RetVal = items.Select(i =>
                    {
                        if (i.IsDelete)
                        {
                            if (i.Type == (int)ThunderExportType.Item || i.Type == (int)ThunderExportType.DigitalText)
                                return new Dto.Item { IsDelete = true, Sku = i.SKU, IsDiscontinued = true };
                        }
                        return Map(i, discontinueParams, invNonMerch);
                    }).Where(x=> x != null).ToList();

                }
            }
            catch (OutOfMemoryException e)
            {
                _config.Log.LogError(e, "Out of memory in CustomerExport.ExportChanges(). Running ExportAll() instead.");
                using (var context = new PrismDataContext(_filters.Connection))
                {
                    // Uses the same update-queue filter as GetDeletes: matching location, the
                    // terminal's bit set in Pos_Flag, and Util.Compare of LastRecord against
                    // tmDate at least 0.
                    var term = context.Pos_Updates.Where(u => u.LocationID == _filters.LocationId
                                                              && (u.Pos_Flag & _filters.PosNum) > 0
                                                              && Util.Compare(_filters.LastRecord, u.tmDate) >= 0);

                    // The count covers item, digital-text and non-merchandise updates, and is used
                    // only for the log line.
                    var updateCount = term.Where(u => u.Type == (int)ThunderExportType.Item || u.Type == (int)ThunderExportType.DigitalText || u.Type ==(int)ThunderExportType.InventoryNonMerch).Count();
                    _config.Log.LogInfo(string.Format("Item Update Count = {0}", updateCount));
                }

                // The full export replaces the failed change export.
                RetVal = ExportAll();
            }
            return RetVal;
        }

        /// <summary>
        /// Returns delete entries of item and digital-text type from the update queue, with the
        /// queue's Code used as the SKU. All other ItemQueryResult fields keep their defaults.
        /// </summary>
        public IQueryable<ItemQueryResult> GetDeletes(PrismDataContext context)
        {
            var term = context.Pos_Updates.Where(u => u.LocationID == _filters.LocationId
                                                      && (u.Pos_Flag & _filters.PosNum) > 0
                                                      && Util.Compare(_filters.LastRecord, u.tmDate) >= 0);

            return term.Where(u => u.Type == (int)ThunderExportType.Item && u.fDelete == 1).Select(u => new ItemQueryResult{ SKU = u.Code, IsDelete = true, Type = u.Type })
                .Union(term.Where(u => u.Type == (int)ThunderExportType.DigitalText && u.fDelete == 1).Select(u => new ItemQueryResult { SKU = u.Code, IsDelete = true, Type = u.Type }));
        }

        private Dto.Item Map(ItemQueryResult i, List<ThunderItemDiscontiuedVW> discontinueParams, Dictionary<int, List<Inventory_NonMerch>> invNonMerch)
        {
            // Null strings mostly become empty trimmed strings. Color, Size and Binding stay null
            // when their source is null.
            var item = new Dto.Item
            {
                Sku = i.SKU,
                DccId = (int) i.DCCID,
                CreateDate = Convert.ToDateTime(i.CreateDate),
                SubSystemId = i.Subsystem,
                Comment = (i.Comment ?? "").Trim(),
                TaxItemUniqueId = i.TaxItemID,
                Description = (i.GMDescription ?? i.PKName ?? "").Trim(),
                CatalogNumber = (i.GMCatalogNumber ?? i.PKCatalogNumber ?? "").Trim(),
                Color = i.Color != null ? i.Color.Trim() : null,
                Size = i.Size != null ? i.Size.Trim() : null,
                UseScaleInterface = i.UseScaleInterface ?? false,
                TareWeight = i.Tare,
                IsUsed = i.TypeID == 2, 
                AgreementUniqueId = i.DigitalInstrID,
                LocationId = _filters.LocationId,
                Retail = i.Retail ?? 0,
                Cost = i.Cost ?? 0,
                IsDiscontinued = DiscontinuedFlag(discontinueParams, i.StatusCodeID, i.Subsystem, i.StockOnHand),
                IsDelete = i.IsDelete,
                IsRentOnly = i.FRentOnly
            };

            // Attaches this SKU's non-merchandise rows, each converted by the overload below.
            if (invNonMerch.ContainsKey(i.SKU))
            {
                item.InventoryNonMerches = invNonMerch[i.SKU].Select(Map).ToList();
            }

            if (i.Subsystem == 2 || i.Subsystem == 5)
            {
                item.Title = (i.TXTitle ?? "").Trim();
                item.Author = (i.TXAuthor ?? "").Trim();
                item.Isbn = (i.TXISBN ?? "").Trim();
                item.Imprint = (i.TXImprint ?? "").Trim();
                item.Edition = (i.TXEdition ?? "").Trim();
                item.Copyright = (i.TXCopyright ?? "").Trim();
                item.Binding = i.TXBinding != null ? i.TXBinding.Trim() : null;
            }
            else if (i.Subsystem == 3)
            {
                item.Title = (i.TRTitle ?? "").Trim();
                item.Author = (i.TRAuthor ?? "").Trim();
                item.Isbn = (i.TRISBN ?? "").Trim();
                item.Imprint = (i.TRImprint ?? "").Trim();
                item.Edition = (i.TREdition ?? "").Trim();
                item.Copyright = (i.TRCopyright ?? "").Trim();
                item.Binding = i.TRBinding != null ? i.TRBinding.Trim() : null;
            }

            return item;
        }

        /// <summary>
        /// Copies the SKU and carries FeeCodeId over as SpecialItemUniqueId. It is used as a method
        /// group from the item Map.
        /// </summary>
        private InventoryNonMerch Map(Inventory_NonMerch n)
        {
            return new InventoryNonMerch
            {
                Sku = n.SKU,
                SpecialItemUniqueId = n.FeeCodeId
            };
        }
    }
}
