/*
 * Records one pending update to send to a point of sale, keyed by Type and Code, with dates, flags
 * and raw tmDate bytes, plus virtual links to each view it can refer to.
 */
using System;

namespace WELTEREN.WPServer.Standard
{
    public class Pos_Update
    {
        #region Properties

        /// <summary>
        /// ThunderExportArAcctDeletion matches Code against an account's AgencyId when Type equals
        /// the AccountInsertDelete export type.
        /// </summary>
        public int Code { get; set; }
        public string DeleteKey { get; set; }
        public System.DateTime CreateDate { get; set; }
        public System.DateTime ModifyDate { get; set; }
        public byte? fDelete { get; set; }
        public System.Decimal LocationID { get; set; }
        public System.Decimal PUPDID { get; set; }
        public int Pos_Flag { get; set; }
        public string Register_Flag { get; set; }
        public Byte[] tmDate { get; set; }
        public int Type { get; set; }
        
        #endregion
        /// <summary>
        /// Each linked view class holds a Pos_Update collection, so these properties are the
        /// single-valued ends of those relationships.
        /// </summary>
        public virtual ThunderReceiptVW ThunderReceiptVW { get; set; }
        public virtual ThunderRegisterVW ThunderRegisterVW { get; set; }
        public virtual ThunderTenderCodesVW ThunderTenderCodesVW { get; set; }

        public virtual ThunderAgreementWarrantyVW ThunderAgreementWarrantyVW { get; set; }
        public virtual ThunderAgreementDigitalInstructionsVW ThunderAgreementDigitalInstructionsVW { get; set; }
        public virtual ThunderCashierVW ThunderCashierVW { get; set; }
        public virtual ThunderMembershipTierVW ThunderMembershipTierVW { get; set; }
        public virtual ThunderAccountVW ThunderAccountVW { get; set; }
        public virtual ThunderMembershipAccountVW ThunderMembershipAccountVW { get; set; }
    }
}
