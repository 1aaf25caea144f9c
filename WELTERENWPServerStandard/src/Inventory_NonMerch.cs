/*
 * Holds a non-merchandise inventory row linking a SKU and fee code to a location; LocationId is
 * decimal.
 */
namespace WELTEREN.WPServer.Standard
{
    public class Inventory_NonMerch
    {
        #region Properties

        public int FeeCodeId { get; set; }
        public int InvNonMerchId { get; set; }
        public decimal LocationId { get; set; }
        public int SKU { get; set; }

        #endregion
    }
}
