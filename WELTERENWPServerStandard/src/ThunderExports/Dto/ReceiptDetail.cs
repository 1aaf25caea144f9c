/*
 * One line of a receipt template, tied to the template by its unique id; Positiion is a decimal,
 * and DetailType and Justification are plain ints.
 */
namespace WELTEREN.WPServer.Standard.ThunderExports.Dto
{
    public class ReceiptDetail
    {
        public int DetailType { get; set; }
        public int Justification { get; set; }
        public string Text { get; set; }
        public decimal Positiion { get; set; }
        public string ReceiptTemplateUniqueId { get; set; }
    }
}
