/*
 * Holds one membership-account setup row: plan name, minimum amount, discount ids, card prompt and
 * BIN range, and byte flags.
 */
#region
#endregion

namespace WELTEREN.WPServer.Standard
{
    public class Acct_Memb_Setup
    {
        #region Properties (16)

        public int? CCDiscID { get; set; }
        public string CCPrompt { get; set; }
        public byte? fCC { get; set; }
        public byte? fDualRecpt { get; set; }
        public byte? fNonTiered { get; set; }
        public byte? fPrompt { get; set; }
        public byte? fSignature { get; set; }
        public byte? fVerifyAmt { get; set; }
        /// <summary>
        /// The three id fields here are plain ints, so unset values read as 0, while the other
        /// numeric fields can be null.
        /// </summary>
        public int MemSetupID { get; set; }
        public int LocationID { get; set; }
        public int POSID { get; set; }
        public int? DiscID { get; set; }
        public decimal? MinAmt { get; set; }
        public string PlanName { get; set; }
        public string CCBinLo { get; set; }
        public string CCBinHi { get; set; }

        #endregion
    }
}
