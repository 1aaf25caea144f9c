/*
 * Describes a receipt template by name and unique id, with its page width and whether it has a
 * gift version; Type and ReceiptTemplateType are plain ints.
 */
using System;

namespace WELTEREN.WPServer.Standard.ThunderExports.Dto
{
    public class Receipt
    {
        public string Name { get; set; }
        public int Type { get; set; }
        public string UniqueId { get; set; }
        public int PageWidth { get; set; }
        public int ReceiptTemplateType { get; set; }
        public bool HasGiftVersion { get; set; }
    }
}
