/*
 * Builds lists of CourseRequest records from a PrismDataContext opened on the filters' connection.
 * ExportAll returns course request headers whose term has a CR_Locations row for the filter
 * location and whose term has fEnrollTerm set to 1. ExportChanges starts from Pos_Updates rows for
 * that location, position mask and last-record cutoff, reaches headers through those same term
 * rules, then appends delete markers. Both exports share Map for instructor data and open a new
 * context on each call.
 */
using System.Collections.Generic;
using System.Linq;
using WELTEREN.WPServer.Standard.ThunderExports.Dto;

namespace WELTEREN.WPServer.Standard.ThunderExports
{
    public class CourseRequestExport
    {
        /// <summary>
        /// Supplies the Connection, LocationId, PosNum mask and LastRecord cutoff that both exports
        /// read on every call.
        /// </summary>
        private readonly PosUpdateFilters _filters;

        public CourseRequestExport(PosUpdateFilters filters)
        {
            _filters = filters;
        }

        public List<CourseRequest> ExportAll()
        {
            List<CourseRequest> retval;
            // The context is disposed when the using block ends, so each query is run with ToList
            // or AddRange inside it.
            using (var context = new PrismDataContext(_filters.Connection))
            {
                // load entities
                context.ObjectTrackingEnabled = false;

                // need to build query this way because query expression won't work with checking inside CR_Location
                // have to join with cr_location and only save if location is in table
                var courseRequests = context.CR_Headers.Join(context.CR_Locations.Where(l => l.LocationID == _filters.LocationId), h => h.TermID, l => l.TermID, (h, l) => h).Join(context.CR_Terms.Where(t => t.fEnrollTerm == 1), h => h.TermID, t => t.TermID, (h, t) => h);

                // Null text columns become empty strings before trimming, and IsActive is true
                // only when fDisableFlg is 0. The instructor is looked up separately for each
                // header, and Map turns a missing one into an empty CourseInstructor.
                retval = courseRequests.Select(c => new CourseRequest
                {
                    UniqueId = c.CourseReqID.ToString(),
                    CourseUniqueId = c.UCourseID.ToString(),
                    InstructorUniqueId = c.InstructorID.ToString(),
                    IsActive = c.fDisableFlg == 0,
                    SectionComment = (c.SectionComment ?? "").Trim(),
                    SectionId = (c.SectionID ?? "").Trim(),
                    SectionName = (c.CourseSection ?? "").Trim(),
                    TermUniqueId = c.TermID.ToString(),
                    Instructor = Map(context.Instructors.FirstOrDefault(i => i.InstructorID == c.InstructorID)),
                    IsDelete = false
                }).ToList();
            }
            return retval;
        }

        public List<CourseRequest> ExportChanges()
        {
            List<CourseRequest> retval;
            using (var context = new PrismDataContext(_filters.Connection))
            {
                context.ObjectTrackingEnabled = false;

                // An update row counts when its LocationID matches, Pos_Flag shares at least one
                // bit with PosNum (flag 6 with mask 2 gives 2, which is kept),
                // Util.Compare(LastRecord, tmDate) is zero or more, and Type is 72. Code is cast
                // to decimal so it can be joined to CourseReqID.
                var courseRequests = context.Pos_Updates.Where(u => u.LocationID == _filters.LocationId && (u.Pos_Flag & _filters.PosNum) > 0 && Util.Compare(_filters.LastRecord, u.tmDate) >= 0).Where(u => u.Type == 72).Join(context.CR_Headers, u => (decimal)u.Code, h => h.CourseReqID, (d, h) => h)
                    .Join(context.CR_Terms.Where(t => t.fEnrollTerm == 1), h => h.TermID, t => t.TermID, (h, t) => h);
                // Several update rows can point at one header, so Distinct collapses the resulting
                // repeats using CourseRequest's own equality.
                retval = courseRequests.Select(c => new CourseRequest
                {
                    UniqueId = c.CourseReqID.ToString(),
                    CourseUniqueId = c.UCourseID.ToString(),
                    InstructorUniqueId = c.InstructorID.ToString(),
                    IsActive = c.fDisableFlg == 0,
                    SectionComment = (c.SectionComment ?? "").Trim(),
                    SectionId = (c.SectionID ?? "").Trim(),
                    SectionName = (c.CourseSection ?? "").Trim(),
                    TermUniqueId = c.TermID.ToString(),
                    Instructor = Map(context.Instructors.FirstOrDefault(i => i.InstructorID == c.InstructorID)),
                    IsDelete = false
                }).Distinct().ToList();

                // get the deletes
                var deletedRequests = context.Pos_Updates.Where(u => u.LocationID == _filters.LocationId && (u.Pos_Flag & _filters.PosNum) > 0 && Util.Compare(_filters.LastRecord, u.tmDate) >= 0).Where(u => u.Type == 72 && u.fDelete == 1).Select(c => new CourseRequest
                {
                    IsDelete = true,
                    UniqueId = c.Code.ToString(),
                    CourseUniqueId = string.Empty,
                    InstructorUniqueId = string.Empty,
                    IsActive = false,
                    SectionComment = string.Empty,
                    SectionId = string.Empty,
                    SectionName = string.Empty,
                    TermUniqueId = string.Empty,
                    Instructor = new CourseInstructor()
                });

                // Delete markers carry only the update's Code as UniqueId, with IsDelete set. They
                // skip the header and term joins, so they are emitted even when no header row
                // remains.
                retval.AddRange(deletedRequests);
            }
            return retval;
        }

        /// <summary>
        /// Returns an empty CourseInstructor for null, so a CourseRequest never holds a null
        /// Instructor.
        /// </summary>
        private CourseInstructor Map(Instructor i)
        {
            if (i == null)
            {
                return new CourseInstructor();
            }

            return new CourseInstructor
            {
                Email = (i.InstructorEmail ?? "").Trim(),
                Name = (i.InstructorName ?? "").Trim(),
                UniqueId = i.InstructorID.ToString()
            };
        }
    }
}
