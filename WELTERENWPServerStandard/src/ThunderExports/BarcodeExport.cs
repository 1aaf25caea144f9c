/*
 * Builds lists of barcode records for one store location from a Prism LINQ to SQL database, either
 * as a full export or as the changes selected from the Pos_Updates table. A BarcodeExport is given
 * filters that supply the connection, location, POS bit mask and last-record marker. Each export
 * method opens its own data context with object tracking off, materializes every query with
 * ToList, and disposes the context before returning. The full export appends cross-reference
 * barcodes from the view after item barcodes. The change export appends item barcodes, view rows
 * for updated items, view rows for updated cross-references, and then delete markers parsed from
 * update keys, without removing duplicates between these parts.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WELTEREN.WPServer.Standard.ThunderExports.Dto;
using System.Data.Linq;
using Barcode = WELTEREN.WPServer.Standard.ThunderExports.Dto.Barcode;

namespace WELTEREN.WPServer.Standard.ThunderExports
{
    public class BarcodeExport
    {
        /// <summary>
        /// Both exports read Connection and LocationId from these filters, and ExportChanges also
        /// reads PosNum and LastRecord.
        /// </summary>
        private readonly PosUpdateFilters _filters;


        public BarcodeExport(PosUpdateFilters filters)
        {
            _filters = filters;
        }


        public List<Barcode> ExportAll()
        {
            // Rows are only read here, so change tracking is turned off; because the context is
            // disposed at the end of this block, each query is forced into a list before it
            // leaves.
            using (var dc = new PrismDataContext(_filters.Connection) { ObjectTrackingEnabled = false })
            {

                // This empty list is replaced by the query result below, so it only ensures the
                // variable starts non-null.
                List<Barcode> barcodeList = new List<Barcode>();

                // Get all the barcodes linked to inventory items in the store's  location
                // If no link exists then we don't care about the barcode so no need to filter on location
                barcodeList = dc.Inventories.Where(
                                               i => i.LocationID == _filters.LocationId)
                                            .Join(dc.Items, 
                                                  i => i.SKU,
                                                  item => item.SKU,
                                                  (i, item) => item)
                                            .ToList()
                                            .Where(i => !string.IsNullOrWhiteSpace(i.BarCode))
                                            .Select(i => new Barcode
                                            {
                                                BarCode = i.BarCode.Trim(),
                                                Sku = i.SKU,
                                                SortOrder = 0
                                            }).ToList();

                //Next get all the barcodes for the item x ref items that have the item x ref item on file as inventory
                var barcodeResults = dc.VW_ITM_BARCODE_THUNDERs.Join(dc.Inventories,
                                                                    b => b.SKU,
                                                                    i => i.SKU,
                                                                    (b, i) => new { b, i })
                                                                .Where(a => a.i.LocationID == _filters.LocationId)
                                                                .OrderBy(a => a.i.SKU)
                                                                .ThenBy(a => a.b.BarCode)
                                                                .ThenBy(a => a.b.SortOrder)
                                                                .Select(a => new Barcode
                                                                {
                                                                    BarCode = a.b.BarCode == null ? "": a.b.BarCode.Trim(),
                                                                    Sku = a.b.SKU,
                                                                    SortOrder = a.b.SortOrder ?? 0
                                                                }).ToList();

                // The result keeps the item barcodes first, each with SortOrder 0 and in no set
                // order, followed by the view rows sorted by SKU, then barcode, then sort order.
                barcodeList.AddRange(barcodeResults);
                return barcodeList;
            }

        }

        /// <summary>
        /// Every query below applies the same update filter: the row must be for this location, its
        /// Pos_Flag must share at least one bit with PosNum, and it must pass the Util.Compare
        /// check against LastRecord. For example, flag 5 with PosNum 4 gives 5 &amp; 4 = 4 and is
        /// kept, while flag 2 gives 0 and is dropped.
        /// </summary>
        public List<Barcode> ExportChanges()
        {
           using (var dc = new PrismDataContext(_filters.Connection) { ObjectTrackingEnabled = false })
            {
                List<Barcode> barcodeList = new List<Barcode>();

                //Item-related barcode updates
                barcodeList = (from u in dc.Pos_Updates
                                    where u.LocationID == _filters.LocationId
                                        && (u.Pos_Flag & _filters.PosNum) > 0
                                        && Util.Compare(_filters.LastRecord, u.tmDate) >= 0
                                        && u.Type == (int)ThunderExportType.Item && u.fDelete == 0
                               join b in dc.Items on u.Code equals b.SKU
                               select new { b.BarCode, b.SKU }).ToList().
                                  Where(i => !string.IsNullOrWhiteSpace(i.BarCode)).
                                  Select(i => new Barcode
                                  {
                                      BarCode = i.BarCode.Trim(),
                                      Sku = i.SKU,
                                      SortOrder = 0
                                  }).ToList();
                                

                  // Item updates are joined to the view by SKU, adding the extra barcodes held
                  // there for each changed item; rows with blank barcodes are dropped after
                  // loading.
                  List<Barcode> bc = dc.Pos_Updates.Where(u => u.LocationID == _filters.LocationId
                                        && (u.Pos_Flag & _filters.PosNum) > 0
                                        && Util.Compare(_filters.LastRecord, u.tmDate) >= 0
                                        && u.Type == (int)ThunderExportType.Item && u.fDelete == 0)
                            .Join(dc.VW_ITM_BARCODE_THUNDERs, u => u.Code, b => b.SKU, (u, b) => b)
                            .ToList()
                            .Where(v => !string.IsNullOrWhiteSpace(v.BarCode))
                            .Select(b => new Barcode
                            {
                                BarCode = b.BarCode.Trim(),
                                Sku = b.SKU,
                                SortOrder = b.SortOrder
                            }).ToList();


                 // Item-table barcodes stay ahead of the view barcodes for the same updates in the
                 // combined list.
                 barcodeList.AddRange(bc);

                // Barcodes via xref that are pulled in due to inventory location change are flagged w/ pos flag 35
                var bcXref = dc.Pos_Updates.Where(u => u.LocationID == _filters.LocationId
                                        && (u.Pos_Flag & _filters.PosNum) > 0
                                        && Util.Compare(_filters.LastRecord, u.tmDate) >= 0
                                        && u.Type == (int)ThunderExportType.ItemXRef && u.fDelete == 0)
                            .Join(dc.VW_ITM_BARCODE_THUNDERs, u => u.Code, b => b.ItemXRefIdActual, (u, b) => b)
                            .ToList()
                            .Where(v => !string.IsNullOrWhiteSpace(v.BarCode))
                            .Select(b => new Barcode
                            {
                                BarCode = b.BarCode.Trim(),
                                Sku = b.SKU,
                                SortOrder = b.SortOrder ?? 0
                            }).ToList();


                // Cross-reference updates are joined on ItemXRefIdActual rather than SKU, so for
                // these rows Code is matched as a cross-reference id.
                barcodeList.AddRange(bcXref);


                // Now go back and get item x refs marked as 'delete'
                var deletedBarcodes = dc.Pos_Updates.Where(u => u.LocationID == _filters.LocationId
                                        && (u.Pos_Flag & _filters.PosNum) > 0
                                        && Util.Compare(_filters.LastRecord, u.tmDate) >= 0
                                        && u.Type == (int)ThunderExportType.ItemXRef && u.fDelete == 1).ToList();

                // Delete rows have no barcode row to join, so the SKU and barcode are parsed from
                // DeleteKey.
                foreach (var b in deletedBarcodes)
                {
                    try
                    {
                        // The first eight characters are parsed as the SKU and the rest is the
                        // barcode; for example "00001234ABC123" gives Sku 1234 and BarCode
                        // "ABC123". A key shorter than eight characters, a null key, or a
                        // non-numeric prefix throws, and that row is skipped.
                        barcodeList.Add(new Barcode { BarCode = b.DeleteKey.Substring(8).Trim(),Sku  = int.Parse(b.DeleteKey.Substring(0,8).Trim()), 
                                                    SortOrder= 0, IsDelete = true});
                    }
                    //Throw away bad keys
                    catch (Exception) { }
                   
                }

                // Deletion markers come last, flagged with IsDelete, after all added or changed
                // barcodes.
                return barcodeList;
           }
        }

    }
}
