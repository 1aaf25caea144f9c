using System;
using System.Collections.Generic;

namespace WELTEREN.WPServer.Standard.ThunderExports.Dto
{
    /// <summary>
    /// A membership tier with the membership accounts in it.
    /// </summary>
    public class MembershipTier
    {
        public MembershipTier()
        {
            TierDetails = new List<MembershipTierDetail>();
        }

        public string Code { get; set; }
        public string Name { get; set; }
        public bool IsActive { get; set; }
        public bool IsDelete { get; set; }
        public List<MembershipTierDetail> TierDetails { get; set; }
    }

    /// <summary>
    /// A membership account's stay in a tier.
    /// </summary>
    public class MembershipTierDetail
    {
        public string AccountNumber { get; set; }
        public DateTime? StartDate { get; set; }
        public DateTime? EndDate { get; set; }
    }
}
