using CrystalDecisions.ReportAppServer.ReportDefModel;

namespace WELTEREN.CrystalReport
{
    /// <summary>
    /// Layout state while ReportGenerator places the detail columns one after another.
    /// </summary>
    class RepGenMoveField
    {
        public int ReportWidth { get; set; }
        public int ReportLeft { get; set; }
        public int RowTop { get; set; }
        public int Index { get; set; }
        public ISCRFieldObject FieldObject { get; set; }
        public ISCRFieldObject FieldObjectPrev { get; set; }
    }
}
