/*
 * Ties a SKU at a location to a customer number through its xref and manufacturer xref, with
 * availability and delete flags.
 */
namespace WELTEREN.WPServer.Standard.ThunderExports.Dto
{
    public class SerialCustomer
    {
        public int LocationId { get; set; }
        public string CustomerNumber { get; set; }
        public string MfgXref { get; set; }
        public string Xref { get; set; }
        public int Sku { get; set; }
        public bool IsAvailable { get; set; }
        public bool IsDelete { get; set; }
    }
}
