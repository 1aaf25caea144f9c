/*
 * One percent discount entry for an agency account, with a filter and an int IsActive flag, linked
 * back to its ThunderAccountVW.
 */
namespace WELTEREN.WPServer.Standard
{
    public class ThunderAccountDCCVW
    {
        #region Properties

        public int AgencyDCCID { get; set; }
        public int AgencyId { get; set; }
        public int DccId { get; set; }
        public int? Filter { get; set; }
        public decimal PercentDiscount { get; set; }
        public int IsActive { get; set; }
        
        #endregion
        public virtual ThunderAccountVW ThunderAccountVW { get; set; }

    }
}
