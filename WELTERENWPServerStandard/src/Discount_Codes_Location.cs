/*
 * Discount row for a point of sale; ThunderExportUniqueIdUpdate selects rows by POSID and exports
 * DiscLocID as the previous id and DiscID as the new one.
 */
namespace WELTEREN.WPServer.Standard
{
    public class Discount_Codes_Location
    {
        public int DiscLocID { get; set; }
        public int? DiscID { get; set; }
        public int? POSID { get; set; }
        public int RoundMethod { get; set; }
        public byte fStack { get; set; }
        public byte fSignatureLine { get; set; }
        public byte fTransStack { get; set; }
    }
}
