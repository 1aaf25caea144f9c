/*
 * Identifies a course instructor by name, email and string unique id.
 */
namespace WELTEREN.WPServer.Standard.ThunderExports.Dto
{
    public class CourseInstructor
    {
        public string Name { get; set; }
        public string Email { get; set; }
        public string UniqueId { get; set; }
    }
}
