/*
 * Describes a price change by direction, fixed and percentage amounts, and rounding rules, keyed
 * by the string ForeignUniqueId; both directions are plain ints.
 */
namespace WELTEREN.WPServer.Standard.ThunderExports.Dto
{
    public class PriceModification
    {
        public string ForeignUniqueId { get; set; }
        public int ChangeDirection { get; set; }
        public decimal FixedChange { get; set; }
        public decimal PercentChange { get; set; }
        public int RoundingDirection { get; set; }
        public decimal RoundingTarget { get; set; }
        public bool UsesFixedEnding { get; set; }
    }
}
