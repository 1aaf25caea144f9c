/*
 * Records one rental of an item for a customer, linked to its rental period by Guid: the rented,
 * due and refund-expiry dates, the price and the charges for not returning the item.
 */
using System;

namespace WELTEREN.WPServer.Standard.ThunderExports.Dto
{
    public class RentalHistory
    {
        public Guid UniqueId { get; set; }
        public string Xref { get; set; }
        public Guid RentalPeriodUniqueId { get; set; }
        public string CustomerNumber { get; set; }
        public DateTime RentedDate { get; set; }
        public DateTime DueDate { get; set; }
        public DateTime RefundExpDate { get; set; }
        /// <summary>
        /// ReturnDate and ReturnStatus are nullable, so an unreturned rental can leave both null;
        /// the non-nullable dates default to DateTime.MinValue if they are never set.
        /// </summary>
        public DateTime? ReturnDate { get; set; }
        public int? ReturnStatus { get; set; }
        public decimal Price { get; set; }
        public decimal NonReturnCost { get; set; }
        public decimal NonReturnFee { get; set; }
        public string Comment { get; set; }
        public bool IsDelete { get; set; }
    }
}
