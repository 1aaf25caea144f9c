/*
 * Deletes the DCC_Selection rows whose DCCSelGrpId equals the id given to the base class.
 */
using System;

namespace WELTEREN.CrystalReport
{
    public class ReportDataCleanupDCC : ReportDataCleanup
    {
        public ReportDataCleanupDCC(Int32 id) : base(id)
        {
        }

        protected override String GetDeleteQuery()
        {
            return String.Format("delete from DCC_Selection where DCCSelGrpId = {0}", Id);
        }
    }
}
