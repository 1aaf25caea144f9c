/*
 * Builds Serial records that tie a serial header's SKU to an agreement id for one location.
 * ExportAll reads every header with a positive SKU, ordered by SKU. ExportChanges starts from
 * non-delete Pos_Updates rows flagged for the POS number and reaches headers through their
 * details. Both use a fresh read-only PrismDataContext from the shared filters and finish in Map,
 * which reads each header's Warranty.
 */
using System.Collections.Generic;
using System.Data.Linq;
using System.Linq;
using WELTEREN.WPServer.Standard.ThunderExports.Dto;

namespace WELTEREN.WPServer.Standard.ThunderExports
{
    /// <summary>
    /// Export that is used to create thunder export tables for linking serial numbers with rental or sale agreements.
    /// </summary>
    public class SerialExport
    {
        /// <summary>
        /// Holds the connection, location, POS bit mask and last-record value that both exports
        /// read.
        /// </summary>
        private readonly PosUpdateFilters _filters;

        /// <summary>
        /// Setting requirement filters.
        /// </summary>
        /// <param name="filters"></param>
        public SerialExport(PosUpdateFilters filters)
        {
            _filters = filters;
        }

        /// <summary>
        /// returns a full export of all serial number headers with a sku of the filtered location.
        /// </summary>
        /// <returns></returns>
        public List<Serial> ExportAll()
        {
            using (var dc = new PrismDataContext(_filters.Connection))
            {
                dc.ObjectTrackingEnabled = false;

                // Deferred loading is off while tracking is disabled, so Warranty must be
                // eager-loaded for Map to read it; the detail-to-header load serves the navigation
                // in ExportChanges.
                var options = new DataLoadOptions();
                options.LoadWith<SerialNumberDetail>(o => o.SerialNumberHeader);
                options.LoadWith<SerialNumberHeader>(o => o.Warranty);
                dc.LoadOptions = options;

                // The query is materialized before Map runs, so the mapping happens in memory.
                return (from h in dc.SerialNumberHeaders
                        where h.SKU > 0 && h.LocationID == _filters.LocationId
                        orderby h.SKU
                        select h).ToList().Select(h => Map(h)).ToList();
            }
        }

        /// <summary>
        /// This fetches all entities that have had thunder pos_updates flagged.
        /// </summary>
        /// <returns></returns>
        public List<Serial> ExportChanges()
        {
            using (var dc = new PrismDataContext(_filters.Connection))
            {
                dc.ObjectTrackingEnabled = false;

                var options = new DataLoadOptions();
                options.LoadWith<SerialNumberDetail>(o => o.SerialNumberHeader);
                options.LoadWith<SerialNumberHeader>(o => o.Warranty);
                dc.LoadOptions = options;

                // This is an inner join, so update rows without a matching detail are dropped, and
                // delete rows are excluded entirely; unlike SerialCustomerExport, no delete
                // markers are produced.
                var toExport = (from u in dc.Pos_Updates
                                where u.LocationID == _filters.LocationId &&
                                      (u.Pos_Flag & _filters.PosNum) > 0 &&
                                      Util.Compare(_filters.LastRecord, u.tmDate) >= 0
                                where u.Type == (int)ThunderExportType.SerialDetail && u.fDelete == 0
                                join d in dc.SerialNumberDetails
                                    on u.Code equals d.SerialDID
                                select new
                                {
                                    u,
                                    d
                                });

                // Several changed details can share one header. Grouping by SerialID and keeping
                // the first keeps each header once, so three flagged details of one serial yield
                // one Serial.
                return toExport
                    .Where(a => a.d.SerialNumberHeader != null)
                    .GroupBy(a => a.d.SerialNumberHeader.SerialID)
                    .Select(g => g.First())
                    .ToList()
                    .Select(a => Map(a.d.SerialNumberHeader))
                    .ToList();

            }
        }

        private static Serial Map(SerialNumberHeader s)
        {
            // The agreement id is the warranty id prefixed by R for rentals (IsRental 1) and by S
            // otherwise, so warranty 57 becomes R57 or S57.
            var serial = new Serial
                             {
                                 Sku = s.SKU,
                                 AgreemenUniquetId = s.Warranty.IsRental == 1
                                                         ? "R" + s.Warranty.WarrantyID
                                                         : "S" + s.Warranty.WarrantyID
                             };

            return serial;
        }
    }
}
