/*
 * Rental-wide settings: whether dynamic rental is on, the tax item to use, and whether discounts
 * and null xrefs are allowed.
 */
namespace WELTEREN.WPServer.Standard.ThunderExports.Dto
{
    public class RentalSetup
    {
        public bool DynamicRental { get; set; }
        public string ItemTaxUniqueId { get; set; }
        public bool AllowDiscounts { get; set; }
        public bool AllowNullXref { get; set; }
    }
}
