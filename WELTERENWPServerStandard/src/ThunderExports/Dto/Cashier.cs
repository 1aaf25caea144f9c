/*
 * Carries one cashier's account data: login and display names, a password string, disabled and
 * password-reset flags, and lists of the roles and POS links attached to the account.
 */
using System.Collections.Generic;

namespace WELTEREN.WPServer.Standard.ThunderExports.Dto
{
    public class Cashier
    {
        /// <summary>
        /// Both lists start empty, so callers can Add without a null check, though the public
        /// setters still allow replacing either with null.
        /// </summary>
        public Cashier()
        {
            Roles = new List<CashierRoleImport>();
            PosList = new List<CashierPos>();
        }
        public string Name { get; set; }
        public string DisplayName { get; set; }
        public string Password { get; set; }
        public bool IsDisabled { get; set; }
        public List<CashierRoleImport> Roles { get; set; }
        public List<CashierPos> PosList { get; set; }
        public bool IsRequirePasswordReset { get; set; }
    }
}
