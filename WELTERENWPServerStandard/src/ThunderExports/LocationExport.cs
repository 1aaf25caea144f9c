/*
 * Reads the location rows whose LocationID equals the filter's LocationId and returns them as
 * Dto.Location objects, with the abbreviation, short name and name trimmed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WELTEREN.WPServer.Standard.ThunderExports.Dto;

namespace WELTEREN.WPServer.Standard.ThunderExports
{
    public class LocationExport
    {
        private readonly PosUpdateFilters _filters;

        public LocationExport(PosUpdateFilters filters)
        {
            _filters = filters;
        }

        public List<Dto.Location> ExportAll()
        {
            using (var dx = new PrismDataContext(this._filters.Connection))
            {
                // The rows are only read, so LINQ to SQL change tracking is switched off.
                dx.ObjectTrackingEnabled = false;
                // ToList runs the query before the using block disposes the context, so the
                // returned list no longer needs the connection.
                return dx.Locations.Where(l => l.LocationID == _filters.LocationId)
                    .Select(l => new Dto.Location
                                     {
                                         LocationId = (int) l.LocationID,
                                         Abbreviation = l.Abbreviation.Trim(),
                                         ShortName = l.ShortDescription.Trim(),
                                         Name = l.Description.Trim(),
                                         StoreNumber = l.StoreNumber
                                     }).ToList();
            }
        }

    }
}
