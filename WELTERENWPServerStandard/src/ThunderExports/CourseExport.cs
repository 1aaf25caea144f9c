/*
 * Builds lists of Course records for one location from the Prism database, either as a full
 * snapshot or as recent changes. The full export pairs every course with a term whose enrollment
 * flag is set and with this location's rows that share that term. The change export reads
 * Pos_Updates rows of type 71 for the location whose flag bits include this POS number. It turns
 * rows that match a course in an enrolling term into entries, then appends a delete marker for
 * each flagged deletion row.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WELTEREN.Utility;
using WELTEREN.WPServer.Standard.ThunderExports.Dto;

namespace WELTEREN.WPServer.Standard.ThunderExports
{
    public class CourseExport
    {
        /// <summary>
        /// Supplies the connection, location id, POS number bitmask and last-record value that
        /// every query filters on.
        /// </summary>
        private readonly PosUpdateFilters _filters;

        public CourseExport(PosUpdateFilters filters)
        {
            _filters = filters;
        }

        /// <summary>
        /// This will export all courses in the database, specifically for setting up the terminal
        /// for the first time.
        /// </summary>
        /// <returns>List of courses that are serialized.</returns>
        public List<Course> ExportAll()
        {
            // Each call opens and disposes its own context, so ToList must run inside the using
            // block; returning the deferred query would execute it against a disposed context.
            using (var context = new PrismDataContext(_filters.Connection))
            {
                // Tracking is turned off because these queries only read and project rows.
                context.ObjectTrackingEnabled = false;

                // Location rows are joined on TermID, so a course appears once for each row of
                // this location that has the same term.
                return (from c in context.CR_Courses //Course data
                        join t in context.CR_Terms.Where(t => t.fEnrollTerm == 1) // Limit to active current terms
                                        on c.TermID equals t.TermID

                        join loc in context.CR_Locations.Where(l => l.LocationID == _filters.LocationId) // Filter this locations courses ONLY
                                        on c.TermID equals loc.TermID

                        select new Course
                        {
                            Comment         = c.CourseComment.Trim(),
                            UniqueId        = c.UCourseID.ToString(),
                            Name            = (c.CourseName ?? "").Trim(),
                            Description     = (c.CourseDescr ?? "").Trim(),
                            CourseDepartmentUniqueId = c.DeptID.ToString(),
                            IsDelete        = false
                        }).ToList();
            }
        }
        /// <summary>
        /// This will export all changes, including new or updated and deletions that happened recently.
        /// </summary>
        /// <returns>List of courses that are serialized.</returns>
        public List<Course> ExportChanges()
        {
            List<Course> objRet;

            using (var context = new PrismDataContext(_filters.Connection))
            {
                context.ObjectTrackingEnabled = false;

                // The bitwise test keeps a row when any bit matches; for example, with Pos_Flag 6
                // (binary 110), PosNum 2 gives 2 and is kept, while PosNum 1 gives 0 and is
                // dropped. This query ignores fDelete and keeps only updates whose course still
                // exists in an enrolling term.
                objRet = (from u in context.Pos_Updates           //Increment data
                          where u.LocationID == _filters.LocationId &&
                                (u.Pos_Flag & _filters.PosNum) > 0 &&
                                Util.Compare(_filters.LastRecord, u.tmDate) >= 0
                          where u.Type == 71
                          join c in context.CR_Courses            //Course data
                                          on u.Code equals c.UCourseID
                          join t in context.CR_Terms.Where(t => t.fEnrollTerm == 1) // Limit to active current terms
                                            on c.TermID equals t.TermID
                          select new Course
                          {
                              Comment         = c.CourseComment.Trim(),
                              UniqueId        = c.UCourseID.ToString(),
                              Name            = (c.CourseName ?? "").Trim(),
                              Description     = (c.CourseDescr ?? "").Trim(),
                              CourseDepartmentUniqueId = c.DeptID.ToString(),
                              IsDelete        = false
                          }).ToList();

                //This handles deletions.
                objRet.AddRange((from u in context.Pos_Updates   //Increment data
                                 where u.LocationID == _filters.LocationId &&
                                       (u.Pos_Flag & _filters.PosNum) > 0 &&
                                       Util.Compare(_filters.LastRecord, u.tmDate) >= 0
                                 where u.Type == 71 &&
                                       u.fDelete == 1
                                 select new Course
                                 {
                                     Comment         = String.Empty,
                                     UniqueId        = u.Code.ToString(),
                                     Name            = String.Empty,
                                     Description     = String.Empty,
                                     CourseDepartmentUniqueId = String.Empty,
                                     IsDelete        = true
                                 }).ToList());
            }

            return objRet;
        }
    }
}
