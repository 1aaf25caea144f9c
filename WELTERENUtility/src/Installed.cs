namespace WELTEREN.Utility
{
    /// <summary>
    /// NOTE: COM registration require this file; otherwise build error 
    /// regasm.exe : error RA0000 : No valid types for embedding were found in assembly 
    /// Build failed -- don't revert this class to some old historicival code copied from Attendance
    /// </summary>
    public class Installed
    {
        // DO_NOT_REMOVE
    }
}
