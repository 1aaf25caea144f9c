/*
 * Places a SKU into a sales event at one location; OverridePrice is nullable, so null means the
 * event sets no price of its own for that item.
 */
namespace WELTEREN.WPServer.Standard.ThunderExports.Dto
{
    public class SalesEventItemLocation
    {
        public string SalesEventUniqueId { get; set; }
        public int Sku { get; set; }
        public int LocationId { get; set; }
        public bool IsActive { get; set; }
        public bool WasAutoAdded { get; set; }
        public decimal? OverridePrice { get; set; }
    }
}
