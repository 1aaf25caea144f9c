/*
 * Defines the account DTOs: charge accounts with per-DCC discounts and allowed non-merchandise
 * items, membership accounts with their own DCC discounts, and one balance record type.
 */
using System;
using System.Collections.Generic;

namespace WELTEREN.WPServer.Standard.ThunderExports.Dto
{
    public class Account
    {
        /// <summary>
        /// Both lists start empty, so a new Account never has null child lists unless a caller
        /// assigns null.
        /// </summary>
        public Account()
        {
            AccountDccs = new List<AccountDcc>();
            AccountNonMerches = new List<AccountNonMerch>();
        }
        public string Number { get; set; }
        public string Name { get; set; }
        public decimal? DefaultLimit { get; set; }
        public bool IsTaxExempt { get; set; }
        public string TaxExemptId { get; set; }
        public int AccountType { get; set; }
        public bool AllowChangeDue { get; set; }
        public decimal MaxChangeDue { get; set; }
        public bool IsActive { get; set; }
        /// <summary>
        /// DiscountUniqueId is a string here but an int on MembershipAccount.
        /// </summary>
        public string DiscountUniqueId { get; set; }
        public bool IsDccDiscountAboveCost { get; set; }
        public bool IsDelete { get; set; }
        public int? TenderUniqueId { get; set; }

        #region WebPrism

        public bool IsAllowNonMerch { get; set; }
        public bool IsDebit { get; set; }
        public bool IsRequireReferenceNumber { get; set; }

        public List<AccountDcc> AccountDccs { get; set; }
        public List<AccountNonMerch> AccountNonMerches { get; set; }

        #endregion
    }

    public class AccountDcc
    {
        /// <summary>
        /// The masks widen in order: ANDing 0x00123456 with Department gives 0x00120000, with Class
        /// gives 0x00123400, and with Category gives 0x00123456.
        /// </summary>
        public enum DccFilter
        {
            Department = 0x00ff0000,
            Class = 0x00ffff00,
            Category = 0x00ffffff
        }

        public string Number { get; set; }
        public int DccId { get; set; }
        /// <summary>
        /// Filter is a plain int, so its value is not limited to the three DccFilter members.
        /// </summary>
        public int Filter { get; set; }
        public decimal PercentDiscount { get; set; }
        public bool IsActive { get; set; }
    }
    
    public class AccountNonMerch
    {
        public string AccountNumber { get; set; }
        public int SpecialItemUniqueId { get; set; }
    }

    public class MembershipAccount
    {
        /// <summary>
        /// The DCC list starts empty; unlike Account, there is no non-merchandise list.
        /// </summary>
        public MembershipAccount()
        {
            MembershipAccountDccs = new List<MembershipAccountDcc>();
        }

        public string AccountNumber { get; set; }
        public string AccountName { get; set; }
        public bool IsActive { get; set; }
        public bool IsDelete { get; set; }
        public decimal? DefaultLimit { get; set; }
        public int DiscountUniqueId { get; set; }
        public string Comment { get; set; }
        public bool IsDccDiscountAboveCost { get; set; }


        public List<MembershipAccountDcc> MembershipAccountDccs { get; set; }
        public int Priority { get; set; }
    }

    public class MembershipAccountDcc
    {
        public string AccountNumber { get; set; }
        public int DccId { get; set; }
        public int Filter { get; set; }
        /// <summary>
        /// PercentDiscount is nullable here, unlike AccountDcc.PercentDiscount, so a membership DCC
        /// row may carry no percentage.
        /// </summary>
        public decimal? PercentDiscount { get; set; }
        public bool IsActive { get; set; }
    }

    /// <summary>
    /// AccountBalance is used for three ChangeSet lists. Limit, Starts and Expires are optional,
    /// while Balance always has a value.
    /// </summary>
    public class AccountBalance
    {
        public bool IsDelete { get; set; }
        public string CustomerNumber { get; set; }
        public decimal Balance { get; set; }
        public decimal? Limit { get; set; }
        public bool IsActive { get; set; }
        public DateTime? Starts { get; set; }
        public DateTime? Expires { get; set; }
        public string AccountNumber { get; set; }
    }
}
