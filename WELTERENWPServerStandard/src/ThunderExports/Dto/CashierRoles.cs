/*
 * Flat record of a role, a user and an action id; IsEnabled is an int rather than a bool, so any
 * integer can be stored.
 */
namespace WELTEREN.WPServer.Standard.ThunderExports.Dto
{
    public class CashierRoles
    {
        public string RoleName { get; set; }
        public string UserName { get; set; }
        public string Description { get; set; }
        public int ActionId { get; set; }
        public int IsEnabled { get; set; }
    }
}
