namespace WELTEREN.WPServer.Standard.ThunderExports.Dto
{
    /// <summary>
    /// The store location of the register.
    /// </summary>
    public class Location
    {
        public int LocationId { get; set; }
        public string Name { get; set; }
        public string ShortName { get; set; }
        public string Abbreviation { get; set; }
        public int StoreNumber { get; set; }
    }
}
