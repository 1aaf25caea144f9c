/*
 * Describes an agency charge account with limits, tax-exempt and change-due settings and flags,
 * and owns its discount entries and the Pos_Update rows linked to it.
 */
using System.Collections.Generic;

namespace WELTEREN.WPServer.Standard
{
    public class ThunderAccountVW
    {
        public ThunderAccountVW()
        {
            // Both collections start empty so a newly built account can be filled without null
            // checks.
            ThunderAccountDCCVW = new HashSet<ThunderAccountDCCVW>();
            Pos_Update = new HashSet<Pos_Update>();
        }
        #region Properties

        public int AgencyId { get; set; }
        public string Number { get; set; }
        public string Name { get; set; }
        public decimal DefaultLimit { get; set; }
        public byte? IsTaxExempt { get; set; }
        public string TaxExemptId { get; set; }
        public int AccountTypeID { get; set; }
        public byte? AllowChangeDue { get; set; }
        public decimal MaxChangeDue { get; set; }
        public int IsActive { get; set; }
        public string DiscountUniqueId { get; set; }
        public int? IsDccDiscountAboveCost { get; set; }
        public byte? IsDelete { get; set; }
        public int? TenderUniqueId { get; set; }
        public int IsAllowNonMerch { get; set; }
        public byte IsDebit { get; set; }


        #endregion
        public virtual ICollection<ThunderAccountDCCVW> ThunderAccountDCCVW { get; set; }
        /// <summary>
        /// ThunderExportArAcctDeletion tests this collection for an AccountInsertDelete row whose
        /// Code equals AgencyId, to leave out accounts already queued.
        /// </summary>
        public virtual ICollection<Pos_Update> Pos_Update { get; set; }


    }
}
