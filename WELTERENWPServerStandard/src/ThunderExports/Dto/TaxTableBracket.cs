/*
 * One row of a tax table, giving the tax for a given sale amount.
 */
namespace WELTEREN.WPServer.Standard.ThunderExports.Dto
{
    public class TaxTableBracket
    {
        public string TaxTableUniqueId { get; set; }
        public decimal SaleAmount { get; set; }
        public decimal Tax { get; set; }
    }
}
