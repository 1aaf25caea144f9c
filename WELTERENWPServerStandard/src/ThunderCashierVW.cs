/*
 * Describes a cashier at a register and location, with a display name and a Sha256Password string,
 * and owns the cashier's roles, location entries and linked Pos_Update rows.
 */
using System.Collections.Generic;

namespace WELTEREN.WPServer.Standard
{
    public class ThunderCashierVW
    {
        public ThunderCashierVW()
        {
            // All three collections start empty, so a new cashier can gather roles, locations and
            // updates without null checks.
            Pos_Update = new HashSet<Pos_Update>();
            ThunderCashierRoleVW = new HashSet<ThunderCashierRoleVW>();
            ThunderCashierLocationVW = new HashSet<ThunderCashierLocationVW>();
        }

        #region Properties (8)
        
        public string DisplayName { get; set; }
        public int LocationId { get; set; }
        public string Name { get; set; }
        public int PosId { get; set; }
        public int RegAccessId { get; set; }
        public int RegisterId { get; set; }
        public string Sha256Password { get; set; }
        public int? UserId { get; set; }

        #endregion
        public virtual ICollection<Pos_Update> Pos_Update { get; set; }
        public virtual ICollection<ThunderCashierRoleVW> ThunderCashierRoleVW { get; set; }
        public virtual ICollection<ThunderCashierLocationVW> ThunderCashierLocationVW { get; set; }
    }
}
