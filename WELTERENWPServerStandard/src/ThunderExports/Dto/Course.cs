/*
 * Holds one exported course and has no behaviour. CourseDepartmentUniqueId ties it to its
 * department, and IsDelete marks a row that reports a removal.
 */
namespace WELTEREN.WPServer.Standard.ThunderExports.Dto
{
    /// <summary>
    /// A course of a course department.
    /// </summary>
    public class Course
    {
        public string UniqueId { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public string Comment { get; set; }
        public string CourseDepartmentUniqueId { get; set; }
        public bool IsDelete { get; set; }
    }
}
