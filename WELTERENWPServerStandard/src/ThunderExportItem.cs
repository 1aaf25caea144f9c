/*
 * Turns a WinPrism item table into a nested export tree. Each item holds skus, and each sku holds
 * inventory entries per location, non-merch fee codes and barcodes. GetData reads the rows in
 * order and assumes they are grouped. Consecutive rows with the same Uuid and Subsystem make one
 * item, and consecutive rows with the same Sku make one sku. The index counters priorItemNdx and
 * priorSkuNdx point at the item and sku now being filled, so each row appends to the objects added
 * last. Inventory_NonMerch rows are queried per sku and location through a database context that
 * stays open for the whole loop.
 */
namespace WELTEREN.WPServer.Standard
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Linq;

    #region Export Item

    /// <summary>
    /// Thunder Export Item Object
    /// </summary>
    internal class ThunderExportItem : ThunderExportBase
    {
        /// <summary>
        /// Gets or sets Items
        /// </summary>
        public List<ExportItem> Items;

        /// <summary>
        /// Data Column Enum
        /// </summary>
        private enum Column
        {
            /// <summary>
            /// Gets Item Unique Id
            /// </summary>
            Uuid,
            /// <summary>
            /// Gets Item Subsystem
            /// </summary>
            Subsystem,
            /// <summary>
            /// Gets Item Type
            /// </summary>
            TypeId,
            /// <summary>
            /// Gets Item Description
            /// </summary>
            Description,
            /// <summary>
            /// Gets Item Catalog Number
            /// </summary>
            CatalogNumber,
            /// <summary>
            /// Gets Item Color
            /// </summary>
            Color,
            /// <summary>
            /// Gets Item Size
            /// </summary>
            Size,
            /// <summary>
            /// Gets Item Collection Title
            /// </summary>
            Title,
            /// <summary>
            /// Gets Item Collection Author
            /// </summary>
            Author,
            /// <summary>
            /// Gets Item Collection Isbn
            /// </summary>
            Isbn,
            /// <summary>
            /// Gets Item Collection Imprint
            /// </summary>
            Imprint,
            /// <summary>
            /// Gets Item Collection Edition
            /// </summary>
            Edition,
            /// <summary>
            /// Gets Item Collection Copyright
            /// </summary>
            Copyright,
            /// <summary>
            /// Gets Item Sku
            /// </summary>
            Sku,
            /// <summary>
            /// Gets Item Collection AgreementUniqueId
            /// </summary>
            AgreementUniqueId,
            /// <summary>
            /// Gets Item Dcc Id
            /// </summary>
            DccId,
            /// <summary>
            /// Gets Item Create Date
            /// </summary>
            CreateDate,
            /// <summary>
            /// Gets Item Comment
            /// </summary>
            Comment,
            /// <summary>
            /// Gets Item Tax
            /// </summary>
            TaxItemId,
            /// <summary>
            /// Gets Item Deleted
            /// </summary>
            ItemIsDelete,
            /// <summary>
            /// Gets Item Location
            /// </summary>
            LocationId,
            /// <summary>
            /// Gets Item Retail
            /// </summary>
            Retail,
            /// <summary>
            /// Gets Item Cost
            /// </summary>
            Cost,
            /// <summary>
            /// Gets Item Xref Id
            /// </summary>
            ItemXRefId,
            /// <summary>
            /// Gets Item Barcode
            /// </summary>
            Barcode,
            /// <summary>
            /// Gets Barcode Sort Order
            /// </summary>
            SortOrder,
            /// <summary>
            /// Gets Barcode Deleted
            /// </summary>
            XrefIsDelete,
            /// <summary>
            /// Gets Item Discontinued
            /// </summary>
            IsDiscontinued,
            /// <summary>
            /// Gets Scale UI
            /// </summary>
            UseScaleInterface,
            /// <summary>
            /// Gets Scale Tare Weight
            /// </summary>
            TareWeight
        }

        /// <summary>
        /// Initializes a new instance of the ThunderExportItem class.
        /// </summary>
        /// <param name="config">Thunder Pos Config Information</param>
        public ThunderExportItem(ThunderConfigPos config)
            : base(config)
        {
        }

        /// <summary>
        /// Converts data to appropriate format of export.
        /// </summary>
        /// <returns>Data to be exported</returns>
        public override object GetData()
        {
            // Cells are read by the ordinal of the Column enum, so the returned table's column
            // order must match that enum exactly.
            DataTable tblItems = this.GetWinPrismData(ThunderExportType.Item);

            // A null or empty table returns null rather than an empty list, and the Items field
            // keeps whatever it held before.
            if (tblItems == null || tblItems.Rows.Count == 0)
            {
                return null;
            }

            // Retrieve the sku of each item of the items associated with the active location provided.
            this.Items = new List<ExportItem>();
            var exportItemDetail = new ExportItemDetail();
            var exportItemBook = new ExportItemBook();
            var exportItemDetailPackage = new ExportItemDetailPackage();
            var exportInventoryNonMerch = new ExportInventoryNonMerch();

            // subSystemId holds the Uuid column and subsystem holds the Subsystem column; together
            // they decide when a new item starts.
            int subSystemId = 0;
            int priorSubSystemId = 0;
            // Starts at -1 so that the increment after the first item is added makes it 0, the
            // index of Items[0].
            int priorItemNdx = -1;
            int sku = 0;
            int priorSku = 0;
            // Starts at -1 for the same reason: the first sku added to an item moves it to index 0
            // of that item's Skus.
            int priorSkuNdx = -1;
            int invLocationID = 0;
            int priorInvLocationId = 0;
            // Counts the rows seen since the current sku started, so zero marks the first row of a
            // sku.
            int priorInvNdx = 0;
            int barcodesCreated = 0;
            int xrefId = 0;
            bool invIsDeleted = false;
            int priorSubsystem = 0;
            int subsystem = 0;
            decimal? tareWeight;

            try
            {
                using (var db = new WinPrismEntities(this.Config.Db, ThunderConnection.Server.Main))
                {
                    for (var i = 0; i < tblItems.Rows.Count; i++)
                    {
                        // Every cell goes through ToString before conversion. A DBNull cell
                        // becomes an empty string, Convert.ToInt32 throws FormatException on it,
                        // and the catch below then abandons the whole export.
                        subSystemId = Convert.ToInt32(tblItems.Rows[i][(int)Column.Uuid].ToString());
                        subsystem = Convert.ToInt32(tblItems.Rows[i][(int)Column.Subsystem].ToString());

                        // Starts a new item when either the Uuid or the Subsystem differs from the
                        // previous row. For example, rows (7,1), (7,1), (7,2) give two items: one
                        // for subsystem 1 and one for subsystem 2.
                        if ((subSystemId != priorSubSystemId) || (subSystemId == priorSubSystemId && subsystem != priorSubsystem))
                        {
                          
                            // The subsystem picks the export shape: 1 gives an item detail with
                            // scale data, 4 gives a package, and 2, 3 and 5 give a book.
                            switch (subsystem)
                            {
                                case 1:
                                    // A blank tare weight gives null; any other value is parsed as
                                    // a decimal, and a non-numeric value throws.
                                    tareWeight = string.IsNullOrWhiteSpace((tblItems.Rows[i][(int)Column.TareWeight] ?? string.Empty).ToString()) ? null : (decimal?)Convert.ToDecimal(tblItems.Rows[i][(int)Column.TareWeight].ToString());
                                    // Empty color and size become null. UseScaleInterface is true
                                    // only when the cell is non-blank and parses to 1.
                                    exportItemDetail = new ExportItemDetail
                                        {
                                            Description = tblItems.Rows[i][(int)Column.Description].ToString(),
                                            CatalogNumber = tblItems.Rows[i][(int)Column.CatalogNumber].ToString(),
                                            Color = tblItems.Rows[i][(int)Column.Color].ToString().Length == 0 ? null : tblItems.Rows[i][(int)Column.Color].ToString(),
                                            Size = tblItems.Rows[i][(int)Column.Size].ToString().Length == 0 ? null : tblItems.Rows[i][(int)Column.Size].ToString(),
                                            UseScaleInterface = !string.IsNullOrWhiteSpace((tblItems.Rows[i][(int)Column.UseScaleInterface] ?? string.Empty).ToString()) && Convert.ToInt32(tblItems.Rows[i][(int)Column.UseScaleInterface].ToString()) == 1,
                                            TareWeight = tareWeight                                            
                                        };
                                    this.Items.Add(exportItemDetail);
                                    break;
                                case 4:
                                    exportItemDetailPackage = new ExportItemDetailPackage
                                        {
                                            Description = tblItems.Rows[i][(int)Column.Description].ToString(),
                                            CatalogNumber = tblItems.Rows[i][(int)Column.CatalogNumber].ToString()
                                        };
                                    this.Items.Add(exportItemDetailPackage);
                                    break;
                                case 2:
                                case 3:
                                case 5:
                                    // Only an empty title becomes null; the other book fields keep
                                    // empty strings as they are.
                                    exportItemBook = new ExportItemBook
                                        {
                                            Title = tblItems.Rows[i][(int)Column.Title].ToString() != string.Empty ? tblItems.Rows[i][(int)Column.Title].ToString() : null,
                                            Author = tblItems.Rows[i][(int)Column.Author].ToString(),
                                            Isbn = tblItems.Rows[i][(int)Column.Isbn].ToString(),
                                            Imprint = tblItems.Rows[i][(int)Column.Imprint].ToString(),
                                            Edition = tblItems.Rows[i][(int)Column.Edition].ToString(),
                                            Copyright = tblItems.Rows[i][(int)Column.Copyright].ToString(),
                                            AgreementUniqueId = tblItems.Rows[i][(int)Column.AgreementUniqueId].ToString()
                                        };
                                    this.Items.Add(exportItemBook);
                                    break;
                            }

                            priorSubSystemId = subSystemId;
                            priorSubsystem = subsystem;
                            // Moves the index to the item just added, so later sku, inventory and
                            // barcode rows attach to it.
                            priorItemNdx++;
                            
                            priorSkuNdx = -1; // start count again because this is a new item
                            // The deleted flag comes from the first row of the item only; later
                            // rows of the same item do not change it.
                            this.Items[priorItemNdx].IsDelete = Convert.ToInt32(tblItems.Rows[i][(int)Column.ItemIsDelete].ToString()) == 1;
                        }

                        sku = Convert.ToInt32(tblItems.Rows[i][(int)Column.Sku].ToString());

                        // A new sku is added only when the Sku column differs from the previous
                        // row's. Repeated rows for the same sku, such as one per location or
                        // barcode, add only to the current sku.
                        if (sku != priorSku)
                        {
                            // The sku's metadata comes from its first row. IsUsed is true when
                            // TypeId is 2.
                            this.Items[priorItemNdx].Skus.Add(new ExportItemSku
                                {
                                    Sku = Convert.ToInt32(tblItems.Rows[i][(int)Column.Sku].ToString()),
                                    IsUsed = Convert.ToInt32(tblItems.Rows[i][(int)Column.TypeId].ToString()) == 2,
                                    Item = new ExportItemData
                                        {
                                            DccId = Convert.ToInt32(tblItems.Rows[i][(int)Column.DccId].ToString()),
                                            CreateDate = Convert.ToDateTime(tblItems.Rows[i][(int)Column.CreateDate].ToString()),
                                            SubSystemId = Convert.ToInt32(tblItems.Rows[i][(int)Column.Subsystem].ToString()),
                                            Comment = tblItems.Rows[i][(int)Column.Comment].ToString(), 
                                            TaxItemUniqueId = tblItems.Rows[i][(int)Column.TaxItemId].ToString()
                                        }
                                });

                            priorSku = sku;
                            priorSkuNdx++;
                            // Resetting this makes the first row of the new sku always add an
                            // inventory entry, even if its location matches the last row of the
                            // previous sku.
                            priorInvNdx = 0; // start count again because this is a new sku
                        }

                        invLocationID = Convert.ToInt32(tblItems.Rows[i][(int)Column.LocationId].ToString());

                        // A location id of 0 means the row carries no inventory. Nothing is added,
                        // but the location tracking below still records it.
                        if (invLocationID != 0)
                        {
                            // Adds an inventory entry on the first row of a sku or when the
                            // location changes. For example, sku rows at locations 3, 3, 5 give
                            // entries for 3 and 5 only.
                            if (priorInvNdx == 0 || invLocationID != priorInvLocationId)
                            {
                                this.Items[priorItemNdx].Skus[priorSkuNdx].Item.Inventories.Add(new ExportItemInventory
                                    {
                                        LocationId = Convert.ToInt32(tblItems.Rows[i][(int)Column.LocationId].ToString()),
                                        Retail = Convert.ToDecimal(tblItems.Rows[i][(int)Column.Retail].ToString()),
                                        Cost = Convert.ToDecimal(tblItems.Rows[i][(int)Column.Cost].ToString()),
                                        IsDiscontinued = Convert.ToInt32(tblItems.Rows[i][(int)Column.IsDiscontinued].ToString()) == 1 
                                    });

                                // If the non-merch set is null, continue skips the rest of this
                                // row, including the location tracking and barcode handling below.
                                if (db.Inventory_NonMerch == null)
                                {
                                    continue;
                                }

                                // The query runs against the database when enumerated, once per
                                // new inventory entry, and adds one non-merch record per matching
                                // fee code row.
                                var invNonMerch = from a in db.Inventory_NonMerch where a.SKU == sku && a.LocationId == invLocationID select a;
                                foreach (Inventory_NonMerch invItem in invNonMerch)
                                {
                                    this.Items[priorItemNdx].Skus[priorSkuNdx].Item.InventoryNonMerches.Add(new ExportInventoryNonMerch
                                            {
                                                Sku = invItem.SKU,
                                                SpecialItemUniqueId = invItem.FeeCodeId
                                            });
                                }
                            }
                        }

                        // Records this row's location and advances the row count, so the next
                        // row's duplicate-location test compares against it.
                        priorInvLocationId = invLocationID;
                        priorInvNdx++;

                        // Barcode columns are read only when the barcode cell is non-empty.
                        if (tblItems.Rows[i][(int)Column.Barcode].ToString() != string.Empty)
                        {
                            xrefId = Convert.ToInt32(tblItems.Rows[i][(int)Column.ItemXRefId].ToString());
                            invIsDeleted = Convert.ToInt32(tblItems.Rows[i][(int)Column.XrefIsDelete].ToString()) == 1;
                            // A barcode is exported when its xref id is nonzero or it is marked
                            // deleted. A row with xref id 0 that is not deleted is skipped.
                            if (xrefId != 0 || invIsDeleted)  // export xref even if deleted
                            {
                                this.Items[priorItemNdx].Skus[priorSkuNdx].Item.ItemBarcodes.Add(new ExportItemBarcode
                                {
                                    Barcode = tblItems.Rows[i][(int)Column.Barcode].ToString(),
                                    SortOrder = Convert.ToInt32(tblItems.Rows[i][(int)Column.SortOrder].ToString()),
                                    IsDelete = invIsDeleted,
                                });
                                barcodesCreated++;
                            }
                        }
                    }
                }

                // The same list stays in the Items field after it is returned.
                return this.Items;
            }
            catch (Exception ex)
            {
                // Any failure on any row discards the whole result: the error is logged and
                // counted, and null is returned. Items may be left partly filled.
                this.Config.Log.LogError("ThunderExportItem Exception in GetPosUpdateData()");
                this.Config.Log.LogError(ex);
                this.ErrorCount++;
                return null;
            }
        }
    }

    #endregion Export Item
}
