/*
 * Holds a single integer Target, nested in the ImportPos message.
 */
namespace WELTEREN.WPServer.Standard.ThunderExports.Dto
{
    public class DataBaseUpgrade
    {
        public int Target { get; set; }
    }
}
