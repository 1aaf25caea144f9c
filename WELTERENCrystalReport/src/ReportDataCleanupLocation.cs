/*
 * Deletes the LocationSelections rows whose LocationSelectionId equals the id given to the base
 * constructor.
 */
using System;

namespace WELTEREN.CrystalReport
{
    public class ReportDataCleanupLocation : ReportDataCleanup
    {
        public ReportDataCleanupLocation(Int32 id) : base(id)
        {
        }

        protected override String GetDeleteQuery()
        {
            return String.Format("delete from LocationSelections where LocationSelectionId = {0}", Id);
        }
    }
}
