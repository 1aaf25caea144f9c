/*
 * Holds one named setting for a location, with its value, default value and config stored as
 * strings, plus type, display, grouping and sort fields for presenting it.
 */
namespace WELTEREN.WPServer.Standard
{
    public class SystemParameters
    {
        #region Properties (13)

        public int SysParamID { get; set; }
        public int LocationID { get; set; }
        public string ParamName { get; set; }
        public string ParamDescr { get; set; }
        public string ParamValue { get; set; }
        public int ParamType { get; set; }
        public int DisplayType { get; set; }
        public string ParamConfig { get; set; }
        public int GroupingID { get; set; }
        public int SubGroupingID { get; set; }
        public string DefaultValue { get; set; }
        public byte DisplayMode { get; set; }
        public int SortOrder { get; set; }

        #endregion
    }
}
