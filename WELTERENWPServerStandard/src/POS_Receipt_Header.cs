/*
 * One receipt header line with its template, font, logo and sequence ids, and a virtual link to
 * its owning ThunderReceiptVW.
 */
namespace WELTEREN.WPServer.Standard
{
    public class POS_Receipt_Header
    {
        #region Properties (5)

        public int FontID { get; set; }
        public string Line { get; set; }
        public int ReceiptTemplateID { get; set; }
        public int ReportLogoID { get; set; }
        public int Seq { get; set; }
        public virtual ThunderReceiptVW ThunderReceiptVW { get; set; }

        #endregion
    }
}
