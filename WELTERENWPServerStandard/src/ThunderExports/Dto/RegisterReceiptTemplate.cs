/*
 * Assigns a receipt template to a register for one receipt type, giving the template by both a
 * numeric id and a unique id and keeping the original receipt type id.
 */
namespace WELTEREN.WPServer.Standard.ThunderExports.Dto
{
    public class RegisterReceiptTemplate
    {
        public int RegisterId { get; set; }
        public int ReceiptTypeId { get; set; }
        public int OrigReceiptTypeId { get; set; }
        public int ReceiptTemplateId { get; set; }
        public string ReceiptUniqueId { get; set; }
    }
}
