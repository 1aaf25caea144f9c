/*
 * Attaches an xref and a comment to a rental SKU, with a delete flag.
 */
namespace WELTEREN.WPServer.Standard.ThunderExports.Dto
{
    public class RentalXref
    {
        public int Sku { get; set; }
        public string Xref { get; set; }
        public string Comment { get; set; }
        public bool IsDelete { get; set; }
    }
}
