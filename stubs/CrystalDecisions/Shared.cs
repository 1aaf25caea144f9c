// Stand-in for the Crystal Reports engine (CrystalDecisions.Shared): the export, log-on and
// parameter value types that WELTERENCrystalReport uses, and nothing more. The export itself is
// done by ReportDocument.Export (Engine.cs).
namespace CrystalDecisions.Shared
{
    /// <summary>
    /// Only DiskFile is defined here, while the engine's enum also lists other export destinations.
    /// </summary>
    public enum ExportDestinationType { DiskFile = 1 }

    // The numbers are the report format codes; WELTEREN's eFormat carries the same codes.
    public enum ExportFormatType
    {
        CrystalReport = 1, RichText = 2, WordForWindows = 3, Excel = 4, PortableDocFormat = 5,
        ExcelRecord = 8, Text = 9, CharacterSeparatedValues = 10, TabSeperatedText = 11, EditableRTF = 12
    }

    public enum SortFieldType { RecordSortField, GroupSortField }

    public enum LineStyle { NoLine, SingleLine }

    public class DiskFileDestinationOptions
    {
        public string DiskFileName { get; set; }
    }

    /// <summary>
    /// This stub has no settings, while the engine's text options set characters per inch and lines
    /// per page.
    /// </summary>
    public class TextFormatOptions { }

    public class CharacterSeparatedValuesFormatOptions { }

    public class ExportOptions
    {
        public object ExportDestinationOptions { get; set; }
        public ExportDestinationType ExportDestinationType { get; set; }
        public ExportFormatType ExportFormatType { get; set; }
        public object ExportFormatOptions { get; set; }

        public static TextFormatOptions CreateTextFormatOptions() { return new TextFormatOptions(); }
        public static DiskFileDestinationOptions CreateDiskFileDestinationOptions() { return new DiskFileDestinationOptions(); }
        public static CharacterSeparatedValuesFormatOptions CreateCharacterSeparatedValuesFormatOptions() { return new CharacterSeparatedValuesFormatOptions(); }
    }

    public class ConnectionInfo
    {
        public string ServerName { get; set; }
        public string DatabaseName { get; set; }
        public string UserID { get; set; }
        public string Password { get; set; }
        public bool IntegratedSecurity { get; set; }
    }

    public class TableLogOnInfo
    {
        public ConnectionInfo ConnectionInfo { get; set; }

        public TableLogOnInfo() { ConnectionInfo = new ConnectionInfo(); }
    }

    public abstract class ParameterValue
    {
        public abstract bool IsRange { get; }
    }

    public class ParameterDiscreteValue : ParameterValue
    {
        public object Value { get; set; }
        public override bool IsRange { get { return false; } }
    }
}
