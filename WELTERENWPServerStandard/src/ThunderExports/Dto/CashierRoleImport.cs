/*
 * Holds one role entry for a user: the role's name and description and its rights as text.
 */
namespace WELTEREN.WPServer.Standard.ThunderExports.Dto
{
    public class CashierRoleImport
    {
        public string UserName { get; set; }

        public string UserRights { get; set; }
        public string Name { get; set; }

        public string Description { get; set; }
    }
}
