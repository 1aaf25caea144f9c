/*
 * Deletes the ReportSelection rows whose ReportSelectionId equals the id given to the base
 * constructor.
 */
using System;

namespace WELTEREN.CrystalReport
{
    public class ReportDataCleanupGeneric : ReportDataCleanup
    {
        public ReportDataCleanupGeneric(Int32 id) : base(id)
        {
        }

        protected override String GetDeleteQuery()
        {
            return String.Format("delete from ReportSelection where ReportSelectionId = {0}", Id);
        }
    }
}
