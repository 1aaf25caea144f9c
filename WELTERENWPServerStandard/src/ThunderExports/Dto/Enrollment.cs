/*
 * Enrolls a customer account in a course request, with its own unique id and a delete flag.
 */
namespace WELTEREN.WPServer.Standard.ThunderExports.Dto
{
    public class Enrollment
    {
        public string CustomerAccount { get; set; }
        public string CourseRequestUniqueId { get; set; }
        public string UnqiueId { get; set; }
        public bool IsDelete { get; set; }
    }
}
