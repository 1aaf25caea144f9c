/*
 * Describes a special sale item shown in a set display order, with its name, type, detail prompt,
 * tax item, location, grouping id, SKU, and flags for discounts, refunds, a merchant receipt and a
 * customer account.
 */
using System;

namespace WELTEREN.WPServer.Standard.ThunderExports.Dto
{
    public class SpecialItem
    {
        public string UniqueId { get; set; }
        public string Type { get; set; }
        public bool IsActive { get; set; }
        public string Name { get; set; }
        /// <summary>
        /// Nullable, so an item can have no fixed price at all.
        /// </summary>
        public decimal? Price { get; set; }
        public string DetailPrompt { get; set; }
        public int DisplayOrder { get; set; }
        /// <summary>
        /// A string here, whereas Dcc's TaxItemUniqueId is an int.
        /// </summary>
        public string TaxItemUniqueId { get; set; }
        public bool AllowsDiscounts { get; set; }
        public bool IsRefundable { get; set; }
        public int LocationId { get; set; }
        public int DccId { get; set; }
        public int Sku { get; set; }
        public bool RequiresMerchantReceipt { get; set; }
        public bool RequiresAccount { get; set; }
    }
}
