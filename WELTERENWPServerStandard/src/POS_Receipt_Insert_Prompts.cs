/*
 * One prompt text for a receipt template, with a byte flag fInsert and a virtual link to the
 * owning ThunderReceiptVW.
 */
namespace WELTEREN.WPServer.Standard
{
    public class POS_Receipt_Insert_Prompts
    {
        #region Properties (4)

        public byte fInsert { get; set; }

        public int ReceiptInsertPrmptID { get; set; }
        public int ReceiptTemplateID { get; set; }
        public string PromptText { get; set; }
        public virtual ThunderReceiptVW ThunderReceiptVW { get; set; }

        #endregion
    }
}
