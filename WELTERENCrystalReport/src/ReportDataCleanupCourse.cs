/*
 * Deletes the Course_Selection rows whose CrsSelGrpId equals the id given to the base constructor.
 */
using System;

namespace WELTEREN.CrystalReport
{
    public class ReportDataCleanupCourse : ReportDataCleanup
    {
        public ReportDataCleanupCourse(Int32 id) : base(id)
        {
        }

        protected override String GetDeleteQuery()
        {
            return String.Format("delete from Course_Selection where CrsSelGrpId = {0}", Id);
        }
    }
}
