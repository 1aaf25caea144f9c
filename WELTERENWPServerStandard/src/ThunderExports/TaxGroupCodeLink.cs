/*
 * Holds one tax group to tax code pairing for in-memory lookups.
 */
namespace WELTEREN.WPServer.Standard.ThunderExports
{
    public class TaxGroupCodeLink
    {
        public int TaxGroupId { get; set; }
        public int TaxCodeId { get; set; }
    }
}
