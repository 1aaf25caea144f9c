/*
 * Pairs a cashier's user name with a single POS id.
 */
namespace WELTEREN.WPServer.Standard.ThunderExports.Dto
{
    public class CashierPos
    {
        public string UserName { get; set; }
        public int PosId { get; set; }
    }
}
