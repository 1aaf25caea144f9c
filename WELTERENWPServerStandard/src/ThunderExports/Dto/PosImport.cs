/*
 * Describes a point of sale: its id, location, name, number, state abbreviation and postal code.
 */
namespace WELTEREN.WPServer.Standard.ThunderExports.Dto
{
    public class PosImport
    {
        public int PosId { get; set; }
        public int LocationId { get; set; }
        public string Name { get; set; }
        public string StateAbbrev { get; set; }
        public string PostalCode { get; set; }
        public int Number { get; set; }
    }
}
