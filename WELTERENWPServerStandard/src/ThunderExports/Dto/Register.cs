/*
 * Describes a register at a POS: its names, card terminal id, numeric UTGInstance, and disabled
 * and delete flags.
 */
namespace WELTEREN.WPServer.Standard.ThunderExports.Dto
{
    public class Register
    {
        public string UniqueId { get; set; }
        public string Name { get; set; }
        public string FullName { get; set; }
        public int PosId { get; set; }
        public string CreditCardTerminalId { get; set; }
        public bool IsDisabled { get; set; }
        public bool IsDelete { get; set; }
        public int UTGInstance { get; set; }
    }
}
