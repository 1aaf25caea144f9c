/*
 * Refers to one rental period by Guid.
 */
using System;

namespace WELTEREN.WPServer.Standard.ThunderExports.Dto
{
    public class TermRentalPeriod
    {
        public Guid RentalPeriodUniqueId { get; set; }
    }
}
