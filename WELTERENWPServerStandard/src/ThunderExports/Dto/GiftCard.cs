/*
 * Identifies a gift card by Number, with its creation date and a delete flag.
 */
using System;

namespace WELTEREN.WPServer.Standard.ThunderExports.Dto
{
    public class GiftCard
    {
        public string Number { get; set; }
        public DateTime CreateDate { get; set; }
        public bool IsDelete { get; set; }
    }
}
