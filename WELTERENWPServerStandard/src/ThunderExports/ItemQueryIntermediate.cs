/*
 * Groups the records of one combined item query result into a single object, with one settable
 * property per record type. Binding appears twice, in the bindtx and bindtr slots.
 */
namespace WELTEREN.WPServer.Standard.ThunderExports
{
    public class ItemQueryIntermediate
    {
        public Item i { get; set; }
        public Inventory inv { get; set; }
        public Textbook tx { get; set; }
        public Tradebook tr { get; set; }
        public GeneralMerchandise gm { get; set; }
        public PackageHeader pk { get; set; }
        public DigitalTxtHeader dth { get; set; }
        public Color col { get; set; }
        public GMSize siz { get; set; }
        public Binding bindtx { get; set; }
        public Binding bindtr { get; set; }
        public Pos_Update u { get; set; }
    }
}
