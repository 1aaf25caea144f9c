using System;

namespace WELTEREN.WPServer.Standard.ThunderExports.Dto
{
    /// <summary>
    /// A rental period of a location; UniqueId is the period id as Util.IntToGuid makes it.
    /// </summary>
    public class RentalPeriod
    {
        public int LocationId { get; set; }
        public string Description { get; set; }
        public DateTime StartDate { get; set; }
        public DateTime EndDate { get; set; }
        public DateTime DueDate { get; set; }
        public DateTime RefundExpDate { get; set; }
        public DateTime? WelterenReturnDate { get; set; }
        public string WelterenPeriod { get; set; }
        public int? WelterenOpenBatch { get; set; }
        public Guid UniqueId { get; set; }
        public bool IsDelete { get; set; }
    }
}
