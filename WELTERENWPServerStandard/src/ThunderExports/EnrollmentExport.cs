/*
 * Builds lists of Enrollment records from the database through LINQ to SQL: ExportAll returns a
 * full snapshot and ExportChanges returns an incremental change set. Each method opens its own
 * data context on the connection held in the shared filters and turns off object tracking. It
 * joins enrollment details to customers to get a trimmed account number and materialises the
 * results with ToList before the context is disposed. ExportChanges appends delete markers after
 * the changed rows.
 */
using System.Collections.Generic;
using System.Data.Linq;
using System.Linq;
using WELTEREN.WPServer.Standard.ThunderExports.Dto;
using WELTEREN.WPServer;
namespace WELTEREN.WPServer.Standard.ThunderExports
{
    public class EnrollmentExport
    {
        /// <summary>
        /// Supplies the connection, location, POS number and last-record value that every query
        /// reads; it is set once and never changed here.
        /// </summary>
        private readonly PosUpdateFilters _filters;

        public EnrollmentExport(PosUpdateFilters filters)
        {
            _filters = filters;
        }

        public List<Enrollment> ExportAll()
        {
            List<Enrollment> response;
            // ToList runs inside this block, so the query executes before the context is disposed.
            using (PrismDataContext context = new PrismDataContext(_filters.Connection))
            {

                // The rows are only read, so change tracking is switched off.
                context.ObjectTrackingEnabled = false;
                DataLoadOptions loadOptions = new DataLoadOptions();
                loadOptions.LoadWith<CR_Enrollment_Detail>(d => d.CR_Enrollment);

                // Keeps only details whose CourseReqID is set and matches a header in a term with
                // fEnrollTerm equal to 1. The nullable int is cast to decimal to match the header
                // key. Inner joins drop any detail that has no matching header or customer.
                response =
                       (from e in context.CR_Enrollment_Details
                        where e.CourseReqID != null
                        join h in (from header in context.CR_Headers
                                   join term in context.CR_Terms.Where(enrollTerm => enrollTerm.fEnrollTerm == 1)
                                   on header.TermID equals term.TermID
                                   select header)
                        on new { CourseReqID = (decimal)(int)e.CourseReqID } equals new { CourseReqID = h.CourseReqID }
                        join c in context.Customer_Tables on new { CustomerID = e.CR_Enrollment.CustomerID } equals new { CustomerID = c.CustomerID }
                        select new { ed = e, c.AccountNumber }
                        into d
                        select new Enrollment()
                        {
                            CourseRequestUniqueId = d.ed.CourseReqID.ToString(),
                            CustomerAccount = (d.AccountNumber ?? "").Trim(),
                            UnqiueId = d.ed.EnrollmentDtlID.ToString(),
                            IsDelete = false

                        }).ToList();




            }
            return response;
        }

        public List<Enrollment> ExportChanges()
        {
            List<Enrollment> response;
            using (PrismDataContext context = new PrismDataContext(_filters.Connection))
            {

                context.ObjectTrackingEnabled = false;
                DataLoadOptions loadOptions = new DataLoadOptions();
                loadOptions.LoadWith<CR_Enrollment_Detail>(d => d.CR_Enrollment);

                // Selects update rows for this location whose Pos_Flag shares a bit with PosNum.
                // For example, a flag of 6 with PosNum 2 gives 2 and is kept, while a flag of 4
                // gives 0 and is skipped. Each kept row's Code is then joined to a detail id.
                response =
                    (from u in context.Pos_Updates
                     where u.LocationID == (decimal) _filters.LocationId && ((u.Pos_Flag & _filters.PosNum) > 0) &&
                           Util.Compare(_filters.LastRecord, u.tmDate) >= 0 && u.Type == 75
                     join d in context.CR_Enrollment_Details on new { Code = (int)u.Code } equals new { Code = d.EnrollmentDtlID }
                     join c in context.Customer_Tables on new { CustomerID = d.CR_Enrollment.CustomerID } equals new { CustomerID = c.CustomerID }
                     select new { ed = d, c.AccountNumber }
                        into d
                        select new Enrollment()
                        {
                            CourseRequestUniqueId = d.ed.CourseReqID.ToString(),
                            CustomerAccount = (d.AccountNumber ?? "").Trim(),
                            UnqiueId = d.ed.EnrollmentDtlID.ToString(),
                            IsDelete = false

                        }).ToList();



                // Uses the same filter plus fDelete equal to 1, with no join. A marker therefore
                // carries only the Code and has empty course and account fields. Its Code can also
                // appear in the first list if the detail row still joins.
                var deletedResponse =
                     (from u in context.Pos_Updates
                      where u.LocationID == (decimal)_filters.LocationId && ((u.Pos_Flag & _filters.PosNum) > 0) &&
                          Util.Compare(_filters.LastRecord, u.tmDate) >= 0 && u.Type == 75 && u.fDelete == 1
                      select new Enrollment()
                          {
                              CourseRequestUniqueId = string.Empty,
                              CustomerAccount = "",
                              UnqiueId = u.Code.ToString(),
                              IsDelete = true

                          }).ToList();
                
                // Delete markers always follow the changed rows in the returned list.
                response.AddRange(deletedResponse);
            }
            return response;

        }
    }
}
