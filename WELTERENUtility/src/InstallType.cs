/*
 * Defines two sets of single-bit product flags with identical values, each a distinct power of two
 * from 0x1 to 0x8000. Sixteen flags fit in the low 16 bits, so any set of products combines into
 * one int with bitwise OR. For example, AP_PURCHASED | GL_PURCHASED gives 0x2 | 0x8 = 0xA, or 10.
 * A product is tested with value & flag, which is non-zero only when that bit is set.
 */
using System.Runtime.InteropServices;
namespace WELTEREN.Utility
{
    /// <summary>
    /// Neither enum carries a Flags attribute, so ToString on a combined value such as 10 prints
    /// the number rather than the member names.
    /// </summary>
    [ComVisible(true)]
    public enum InstallType
    {
        WINTEXT_ONLY = 0x1,
        AP_PURCHASED = 0x2,
        AR_PURCHASED = 0x4,
        GL_PURCHASED = 0x8,
        MEMBERSHIP_PURCHASED = 0x10,
        WINPOS_PURCHASED = 0x20,
        MOBILE_RETAIL_INVENTORY = 0x40,
        MOBILE_RETAIL_PURCHASING = 0x80,
        MOBILE_RETAIL_ITEM_LOOKUP = 0x100,
        MOBILE_RETAIL_SALES_TO_WHOLESALER = 0x200,
        MOBILE_RETAIL_ORDER_FULFILLMENT = 0x400,
        MOBILE_RETAIL_RECIEVING = 0x800,
        MOBILE_RETAIL_COURSE_LOOKUP = 0x1000,
        MOBILE_RETAIL_MERCHANDISE_REQUEST = 0x2000,
        MOBILE_RETAIL_RETURNS = 0x4000,
        MOBILE_RETAIL_FINANCIAL_AID = 0x8000
    }

    [ComVisible(true)]
    public enum PurchasedProductsMask
    {
        /// <summary>
        /// NONE = 0 gives the empty combination a name. InstallType has no zero member, so
        /// default(InstallType) is 0 with no name.
        /// </summary>
        NONE = 0x0,
        WINTEXT_ONLY = 0x1,
        AP_PURCHASED = 0x2,
        AR_PURCHASED = 0x4,
        GL_PURCHASED = 0x8,
        MEMBERSHIP_PURCHASED = 0x10,
        WINPOS_PURCHASED = 0x20,
        MOBILE_RETAIL_INVENTORY = 0x40,
        MOBILE_RETAIL_PURCHASING = 0x80,
        MOBILE_RETAIL_ITEM_LOOKUP = 0x100,
        MOBILE_RETAIL_SALES_TO_WHOLESALER = 0x200,
        MOBILE_RETAIL_ORDER_FULFILLMENT = 0x400,
        MOBILE_RETAIL_RECIEVING = 0x800,
        MOBILE_RETAIL_COURSE_LOOKUP = 0x1000,
        MOBILE_RETAIL_MERCHANDISE_REQUEST = 0x2000,
        MOBILE_RETAIL_RETURNS = 0x4000,
        MOBILE_RETAIL_FINANCIAL_AID = 0x8000
    }
}
