/*
 * Builds lists of Term objects for export, either every term flagged for enrollment or only the
 * terms named in update rows for one location. Each public method opens its own data context from
 * the filter's connection and turns off object tracking. It then projects term rows into Term
 * objects, filling locations and rental periods through the two private Map overloads. The change
 * export appends deletion markers after the active terms.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WELTEREN.WPServer.Standard.ThunderExports.Dto;

namespace WELTEREN.WPServer.Standard.ThunderExports
{
    public class TermExport
    {
        /// <summary>
        /// Supplies the connection, location id, POS bit mask and last-record value that the
        /// queries filter on.
        /// </summary>
        private readonly PosUpdateFilters _filters;

        public TermExport(PosUpdateFilters filters)
        {
            _filters = filters;
        }

        public List<Term> ExportAll()
        {
            using (var context = new PrismDataContext(_filters.Connection))
            {
                // The queries only read, so no change tracking is needed.
                context.ObjectTrackingEnabled = false;

                // Only terms with fEnrollTerm equal to 1 are exported, and none of them is marked
                // as deleted.
                return context.CR_Terms
                    .Where(t => t.fEnrollTerm == 1)
                    .Select(t => new Term
                    {
                        CampusUniqueId = t.CampusID.ToString(),
                        Description = (t.TermDesc ?? "").Trim(),
                        Name = (t.TermName ?? "").Trim(),
                        UniqueId = t.TermID.ToString(),
                        TermLocations = Map((int) t.TermID, context),
                        TermRentalPeriods = Map(context.Rental_Terms.Where(rt => rt.TermId == t.TermID)),
                        IsDelete = false
                    }).ToList();
            }
        }

        public List<Term> ExportChanges()
        {
            using (var context = new PrismDataContext(_filters.Connection))
            {
                context.ObjectTrackingEnabled = false;

                // An update row matches when it has the filter's location and its Pos_Flag shares
                // at least one bit with PosNum. For example, a flag of 6 and a mask of 2 give 2
                // and pass, while a flag of 4 and a mask of 2 give 0 and fail. Each matching row
                // joined to a term yields one Term, so a term with several rows appears several
                // times.
                var activeTerms = context.Pos_Updates
                    .Where(u => u.LocationID == _filters.LocationId && (u.Pos_Flag & _filters.PosNum) > 0 &&
                                Util.Compare(_filters.LastRecord, u.tmDate) >= 0)
                    .Where(u => u.Type == (int) POS_UPDATE_TYPE.Term)
                    .Join(context.CR_Terms, u => u.Code, t => t.TermID, (u, t) => t)
                    .Where(t => t.fEnrollTerm == 1)
                    .Select(t => new Term
                    {
                        UniqueId = ((int) t.TermID).ToString(),
                        Name = (t.TermName ?? "").Trim(),
                        CampusUniqueId = ((int) t.CampusID).ToString(),
                        Description = (t.TermDesc ?? "").Trim(),
                        TermLocations = Map((int) t.TermID, context),
                        TermRentalPeriods = Map(context.Rental_Terms.Where(rt => rt.TermId == t.TermID)),
                        IsDelete = false
                    }).ToList();

                // Deletions come from the update rows alone, without a join to CR_Terms, so only
                // the Code is carried over and every other field is empty.
                var deletedTerms = context.Pos_Updates
                    .Where(u => u.LocationID == _filters.LocationId && (u.Pos_Flag & _filters.PosNum) > 0 &&
                                Util.Compare(_filters.LastRecord, u.tmDate) >= 0)
                    .Where(u => u.Type == (int) POS_UPDATE_TYPE.Term && u.fDelete == 1)
                    .Select(t => new Term
                    {
                        UniqueId = t.Code.ToString(),
                        Name = string.Empty,
                        CampusUniqueId = string.Empty,
                        Description = string.Empty,
                        TermLocations = new List<TermLocation>(),
                        TermRentalPeriods = new List<TermRentalPeriod>(),
                        IsDelete = true
                    }).ToList();

                // Deletion markers follow the active terms in the returned list.
                activeTerms.AddRange(deletedTerms);
                return activeTerms;
            }
        }

        /// <summary>
        /// Keeps only the term's location rows for the filter's single location, marking each
        /// active when fOpenFlg is 1.
        /// </summary>
        private List<TermLocation> Map(int termId, PrismDataContext context)
        {
            return
                context.CR_Locations.Join(context.Locations, cl => cl.LocationID,
                    l => l.LocationID, (cl, l) => new {cl, LocationID = l.LocationID}).Where(
                        l => (l.cl.TermID == termId)
                             && (l.LocationID == _filters.LocationId))
                    .Select(
                        x =>
                            new TermLocation
                            {
                                IsActive = x.cl.fOpenFlg == 1,
                                LocationId = (int) x.LocationID
                            }).ToList();
        }

        /// <summary>
        /// Converts each integer rental period id into a Guid through Util.IntToGuid.
        /// </summary>
        private List<TermRentalPeriod> Map(IQueryable<Rental_Term> rentalTerms)
        {
            return rentalTerms
                .Select(t => new TermRentalPeriod {RentalPeriodUniqueId = Util.IntToGuid(t.RentalPId)})
                .ToList();
        }
    }
}
