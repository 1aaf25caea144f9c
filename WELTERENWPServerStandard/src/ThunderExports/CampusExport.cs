/*
 * Reads campus rows from the database and turns them into Campus objects, either the whole table
 * or only the campuses named by update rows that match the configured location, point-of-sale bit
 * and last-record value. Both methods open their own data context from the shared filters, and the
 * connection is closed when the call returns. The change export joins update rows to campus rows,
 * then appends delete markers built from update rows alone.
 */
using System.Collections.Generic;
using System.Linq;
using System.Data.Linq;
using WELTEREN.WPServer.Standard.ThunderExports.Dto;

namespace WELTEREN.WPServer.Standard.ThunderExports
{
    public class CampusExport
    {
        /// <summary>
        /// Supplies the connection, location, POS bitmask and last-record value that every query
        /// reads; nothing here changes it.
        /// </summary>
        private readonly PosUpdateFilters _filters;

        public CampusExport(PosUpdateFilters filters)
        {
            _filters = filters;
        }

        public List<Campus> ExportAll()
        {
            using (var db = new PrismDataContext(_filters.Connection))
            {
                // Results are only read and projected, so change tracking is switched off.
                db.ObjectTrackingEnabled = false;

                var results = from c in db.CR_Campus
                              select new Campus
                              {
                                  // Null text columns become empty strings before trimming, so a
                                  // null abbreviation gives "".
                                  Abbreviation = (c.Abbreviation ?? "").Trim(),
                                  Description = (c.CampusDesc ?? "").Trim(),
                                  Name = (c.CampusName ?? "").Trim(),
                                  UniqueId = c.CampusID.ToString(),
                                  IsDelete = false
                              };

                return results.ToList();
            }
        }
        
        public List<Campus> ExportChanges()
        {
            using (var db = new PrismDataContext(_filters.Connection))
            {
                db.ObjectTrackingEnabled = false;

                var results = from u in db.Pos_Updates
                              join c in db.CR_Campus on (decimal) u.Code equals c.CampusID
                              where u.LocationID == (decimal) _filters.LocationId
                              where u.Type == 66 && (u.Pos_Flag & _filters.PosNum) > 0
                              where Util.Compare(_filters.LastRecord, u.tmDate) >= 0
                              select new Campus
                              {
                                  Abbreviation = (c.Abbreviation ?? "").Trim(),
                                  Description = (c.CampusDesc ?? "").Trim(),
                                  Name = (c.CampusName ?? "").Trim(),
                                  UniqueId = c.CampusID.ToString(),
                                  IsDelete = false
                              };

                // The list is built before the delete query runs on the same context.
                var result = results.ToList();

                // get any deletes
                var pos_updates = from u in db.Pos_Updates
                                  where u.LocationID == (decimal) _filters.LocationId
                                  where u.Type == 66 && (u.Pos_Flag & _filters.PosNum) > 0
                                  where Util.Compare(_filters.LastRecord, u.tmDate) >= 0
                                  where u.Type == 66 && u.fDelete == 1
                                  select new Campus
                                  {
                                      Abbreviation = string.Empty,
                                      Description = string.Empty,
                                      Name = string.Empty,
                                      UniqueId = u.Code.ToString(),
                                      IsDelete = true
                                  };

                var deletes = pos_updates.ToList();
                // Deletes come after the changes, so the same code can appear as both a change and
                // a delete.
                result.AddRange(deletes);

                return result;
            }
        }
    }
}
