namespace WELTEREN.WPServer.Standard.Helpers
{
    /// <summary>
    /// POS_Update types by their change-log names; the numbers are those of ThunderExportType
    /// (PU_AGENCY: ArAccountBalance, a change of a customer's A/R account).
    /// </summary>
    public enum PosUpdateType
    {
        PU_AGENCY = 4
    }
}
