/*
 * Sets the price and non-return charges for renting a SKU over one rental period, with a quantity
 * limit and active, rental-kind and delete flags.
 */
using System;

namespace WELTEREN.WPServer.Standard.ThunderExports.Dto
{
    public class RentalItemPeriod
    {
        public int Sku { get; set; }
        public Guid RentalPeriodUniqueId { get; set; }
        public decimal Price { get; set; }
        public decimal NonReturnCharge { get; set; }
        public decimal NonReturnFee { get; set; }
        public bool IsActive { get; set; }
        public bool IsWelterenRental { get; set; }
        /// <summary>
        /// Nullable, so a rental can carry no buyback price at all, which is different from a price
        /// of zero.
        /// </summary>
        public decimal? WelterenBuybackPrice { get; set; }
        public int MaxQty { get; set; }
        public bool IsNmrpRental { get; set; }
        public bool IsDelete { get; set; }
    }
}
