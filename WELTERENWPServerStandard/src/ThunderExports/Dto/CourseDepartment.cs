namespace WELTEREN.WPServer.Standard.ThunderExports.Dto
{
    /// <summary>
    /// A department of a campus that courses belong to.
    /// </summary>
    public class CourseDepartment
    {
        public string UniqueId { get; set; }
        public string CampusUniqueId { get; set; }
        public string Code { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public bool IsDelete { get; set; }
    }
}
