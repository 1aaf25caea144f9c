/*
 * Pairs a SKU with an agreement unique id.
 */
namespace WELTEREN.WPServer.Standard.ThunderExports.Dto
{
    public class Serial
    {
        public string AgreemenUniquetId { get; set; }
        public int Sku { get; set; }
    }
}
