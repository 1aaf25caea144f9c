/*
 * Marks a rental SKU as used or not, linked to an agreement by unique id.
 */
namespace WELTEREN.WPServer.Standard.ThunderExports.Dto
{
    public class RentalItem
    {
        public int Sku { get; set; }
        public bool IsUsed { get; set; }
        public string AgreementUniqueId { get; set; }
        public bool IsDelete { get; set; }
    }
}
