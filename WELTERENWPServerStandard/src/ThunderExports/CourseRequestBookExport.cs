/*
 * Builds lists of course request book rows from the Prism database for a point-of-sale export.
 * Only details whose course request header belongs to a term with fEnrollTerm equal to 1 are
 * included. ExportAll returns every such detail with a positive SKU. ExportChanges reads the
 * Pos_Updates rows that match the filters, turning type 73 non-deletes into full rows and type 73
 * deletes into delete markers. Each method opens its own data context from the filters' connection
 * and builds rows through Map.
 */
using System.Collections.Generic;
using System.Data.Linq;
using System.Linq;
using WELTEREN.WPServer.Standard.ThunderExports.Dto;

namespace WELTEREN.WPServer.Standard.ThunderExports
{
    public class CourseRequestBookExport
    {
        /// <summary>
        /// Supplies the connection, plus the location, POS flag mask and last-record value that
        /// ExportChanges filters on.
        /// </summary>
        private readonly PosUpdateFilters _filters;

        public CourseRequestBookExport(PosUpdateFilters filters)
        {
            _filters = filters;
        }

        public List<CourseRequestBook> ExportAll()
        {
            List<CourseRequestBook> returnValue;
            using (var db = new PrismDataContext(_filters.Connection))
            {
                // The rows are only read, so change tracking and identity caching are switched
                // off.
                db.ObjectTrackingEnabled = false;

                var details = db.CR_Details;
                var headers = db.CR_Headers;
                var enrollTerms = db.CR_Terms.Where(t => t.fEnrollTerm == 1);

                // Headers are inner-joined to enrolling terms, then details to those headers, so a
                // detail with no matching header or term is dropped. ToList runs the query in SQL
                // first, because Map can only run in memory.
                returnValue = details.Join(headers.Join(enrollTerms, h => h.TermID, t => t.TermID, (h, t) => h),
                                           d => d.CourseReqID, h => h.CourseReqID, (d, h) => d)
                    .Where(d => d.SKU > 0)
                    .ToList()
                    .Select(Map).ToList();
            }
            return returnValue;
        }

        public List<CourseRequestBook> ExportChanges()
        {
            List<CourseRequestBook> returnValue;

            using (var db = new PrismDataContext(_filters.Connection))
            {
                db.ObjectTrackingEnabled = false;

                // The bitwise test keeps an update when any bit of PosNum is set in its Pos_Flag.
                var posUpdatesForCourseRequests = db.Pos_Updates
                    .Where(u => u.LocationID == _filters.LocationId && (u.Pos_Flag & _filters.PosNum) > 0 && Util.Compare(_filters.LastRecord, u.tmDate) >= 0);
                var updates = posUpdatesForCourseRequests
                    .Where(u => u.Type == 73 && u.fDelete == 0)
                    .Join(db.CR_Details, u => u.Code, d => d.CRDUID, (u, d) => d)
                    .Join(db.CR_Headers.Join(db.CR_Terms.Where(t => t.fEnrollTerm == 1), h => h.TermID, t => t.TermID, (h, t) => h),
                          dt => dt.CourseReqID, h => h.CourseReqID, (d, h) => d)
                    .ToList()
                    .Select(Map);

                // Delete markers are built from the update row alone, with Code as UniqueId and
                // Sku -1, and are not joined to details.
                var deletes = posUpdatesForCourseRequests.Where(u => u.Type == 73 && u.fDelete == 1)
                    .Select(u => new CourseRequestBook
                                     {
                                         Sku = -1,
                                         UniqueId = u.Code.ToString(),
                                         IsDelete = true,
                                         // Can't actually delete the CR UID on a CR delete.
                                         CourseRequestUniqueId = ""
                                     });

                // Enumerable.Union runs the delete query here and yields the mapped updates before
                // the delete markers.
                returnValue = updates.Union(deletes).ToList();
            }
            return returnValue;
        }

        /// <summary>
        /// Map reads fReqOptRec with GetValueOrDefault, so a detail with a null request option gets
        /// the default request option, in ExportAll and ExportChanges.
        /// </summary>
        CourseRequestBook Map(CR_Detail d)
        {
            return new CourseRequestBook
                                 {
                                     CourseRequestUniqueId = d.CourseReqID.ToString(),
                                     Sku = d.SKU,
                                     UniqueId = d.CRDUID.ToString(),
                                     IsDelete = false,
                                     RequestOption = (CourseRequestBook.RequestOptions) d.fReqOptRec.GetValueOrDefault()
                                 };
        }

    }
}
