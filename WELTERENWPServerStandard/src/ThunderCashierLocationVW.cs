/*
 * Ties a cashier, by user, register and access ids, to a location under a Guid key, linked back to
 * its ThunderCashierVW.
 */
using System;

namespace WELTEREN.WPServer.Standard
{
    public class ThunderCashierLocationVW
    {
        #region Properties

        public Guid Id { get; set; }
        public int LocationId { get; set; }
        public int RegAccessId { get; set; }
        public int RegisterId { get; set; }
        public int? UserId { get; set; }
        
        #endregion
        public virtual ThunderCashierVW ThunderCashierVW { get; set; }

    }
}
