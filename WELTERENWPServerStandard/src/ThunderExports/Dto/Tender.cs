/*
 * Describes a tender type for a POS: its codes, its auth type, and the checks and prompts it needs
 * at sale time.
 */
namespace WELTEREN.WPServer.Standard.ThunderExports.Dto
{
    public class Tender
    {
        public string Name { get; set; }
        public string UniqueId { get; set; }
        public bool IsCash { get; set; }
        public bool IsCheck { get; set; }
        /// <summary>
        /// MinLength and MaxLength are plain ints, and nothing here checks that the minimum is not
        /// above the maximum.
        /// </summary>
        public int MinLength { get; set; }
        public int MaxLength { get; set; }
        public bool AllowAsGuarantee { get; set; }
        public string PosTenderCode { get; set; }
        public int PosId { get; set; }
        public int TenderAuthTypeId { get; set; }
        public string PosTenderUniqueId { get; set; }
        public bool IsTaxed { get; set; }
        public bool IsDisabled { get; set; }
        public bool RequiresDate { get; set; }
        public bool RequiresCid { get; set; }
        public bool RequiresAvs { get; set; }
        public bool RequiresSignature { get; set; }
        public bool RequiresAmountEntry { get; set; }
        public bool OpensCashDrawer { get; set; }
        /// <summary>
        /// AllowChangeDue and MaxChangeDue are separate fields, so a cap can be set even when
        /// change is not allowed.
        /// </summary>
        public bool AllowChangeDue { get; set; }
        public decimal MaxChangeDue { get; set; }
        /// <summary>
        /// A plain int, with no unit given here.
        /// </summary>
        public int AuthorizationTimeout { get; set; }
        public bool RequiresAccount { get; set; }
        /// <summary>
        /// TenderInsertId and CheckEndorseInsertId are numeric ids, separate from the string unique
        /// ids above.
        /// </summary>
        public int TenderInsertId { get; set; }
        public int CheckEndorseInsertId { get; set; }
        public bool IsDelete { get; set; }
    }
}
