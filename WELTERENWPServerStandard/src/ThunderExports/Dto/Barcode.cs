/*
 * Links a barcode string to an item Sku, with an optional SortOrder and a delete flag.
 */
namespace WELTEREN.WPServer.Standard.ThunderExports.Dto
{
    public class Barcode
    {
        public int Sku { get; set; }
        public string BarCode { get; set; }
        public int? SortOrder { get; set; }
        public bool IsDelete { get; set; }
    }
}
