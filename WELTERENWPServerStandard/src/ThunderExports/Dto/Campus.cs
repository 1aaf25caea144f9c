namespace WELTEREN.WPServer.Standard.ThunderExports.Dto
{
    /// <summary>
    /// A campus served by the store.
    /// </summary>
    public class Campus
    {
        public string UniqueId { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public string Abbreviation { get; set; }
        public bool IsDelete { get; set; }
    }
}
