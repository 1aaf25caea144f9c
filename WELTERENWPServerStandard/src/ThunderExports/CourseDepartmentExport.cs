/*
 * Builds CourseDepartment lists from a PrismDataContext opened on the filter's connection: either
 * a snapshot of every department row or a change set driven by Pos_Updates rows. ExportAll maps
 * each department with trimmed, null-to-empty text and IsDelete false. ExportChanges left-joins
 * filtered update rows to departments and emits delete markers where needed. Each call opens and
 * disposes its own context, so the two can be called in any order.
 */
using System.Collections.Generic;
using System.Linq;
using WELTEREN.WPServer.Standard.ThunderExports.Dto;

namespace WELTEREN.WPServer.Standard.ThunderExports
{
    public class CourseDepartmentExport
    {
        private readonly PosUpdateFilters _filters;

        public CourseDepartmentExport(PosUpdateFilters filters)
        {
            _filters = filters;
        }
        public List<CourseDepartment> ExportAll()
        {
            List<CourseDepartment> Departments;
            using (var dataContext = new PrismDataContext(_filters.Connection))
            {
                // The rows are only read and projected, never saved back, so change tracking is
                // turned off.
                dataContext.ObjectTrackingEnabled = false;
                Departments = dataContext.CR_Departments.Select(d => new CourseDepartment()
                {
                    CampusUniqueId = d.CampusID.ToString()
                    ,
                    Code = (d.DeptCode ?? "").Trim()
                    ,
                    Description = (d.DeptDesc ?? "").Trim()
                    ,
                    Name = (d.DeptName ?? "").Trim()
                    ,
                    UniqueId = d.DeptID.ToString()
                    ,
                    IsDelete = false
                }).ToList();
            }
            return Departments;
        }

        public List<CourseDepartment> ExportChanges()
        {
            List<CourseDepartment> Departments;

            using (var dataContext = new PrismDataContext(_filters.Connection))
            {
                dataContext.ObjectTrackingEnabled = false;
                // Keeps updates for the filter's location whose Pos_Flag shares at least one bit
                // with PosNum (flag 6 with PosNum 2 gives 2 > 0) and whose tmDate passes
                // Util.Compare against LastRecord, then keeps only type 67.
                var updated = dataContext.Pos_Updates.Where(u => u.LocationID == _filters.LocationId && (u.Pos_Flag & _filters.PosNum) > 0 && Util.Compare(_filters.LastRecord, u.tmDate) >= 0).Where(u => u.Type == 67);
                // GroupJoin with FirstOrDefault acts as a left join, so an update whose Code
                // matches no DeptID still yields a row with d null. ToList runs the query before
                // the in-memory Select. Deleted or unmatched rows carry only the update's Code as
                // UniqueId.
                Departments = updated
                    .GroupJoin(dataContext.CR_Departments, u => (decimal)u.Code, d => d.DeptID, (u, deps) => new { u, d = deps.FirstOrDefault() }).ToList()
                    .Select(r => (r.u.fDelete == 1 || r.d == null) ?
                    new CourseDepartment()
                    {
                        CampusUniqueId = string.Empty
                        ,
                        Code = string.Empty
                        ,
                        Description = string.Empty
                        ,
                        IsDelete = true
                        ,
                        UniqueId = r.u.Code.ToString()
                        ,
                        Name = string.Empty
                    }
                    : new CourseDepartment()
                    {
                        CampusUniqueId = r.d.CampusID.ToString()
                        ,
                        Code = (r.d.DeptCode ?? "").Trim()
                        ,
                        Description = (r.d.DeptDesc ?? "").Trim()
                        ,
                        Name = (r.d.DeptName ?? "").Trim()
                        ,
                        UniqueId = r.d.DeptID.ToString()
                        ,
                        IsDelete = false
                    }).ToList();
            }
            return Departments;
        }
    }
}
