/*
 * Names the account to merge from and the account to merge into.
 */
namespace WELTEREN.WPServer.Standard.ThunderExports.Dto
{
    public class CustomerMerge
    {
        public string FromAccountNumber { get; set; }
        public string ToAccountNumber { get; set; }
    }
}
