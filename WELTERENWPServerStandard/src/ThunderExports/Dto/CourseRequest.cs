/*
 * Describes one course section request, tying a term, a course and an instructor together by
 * string unique ids, with the section's name, id, comment and active and delete flags.
 */
namespace WELTEREN.WPServer.Standard.ThunderExports.Dto
{
    public class CourseRequest
    {
        public string TermUniqueId { get; set; }
        public string CourseUniqueId { get; set; }
        public string InstructorUniqueId { get; set; }
        public string SectionName { get; set; }
        public string SectionId { get; set; }
        public string SectionComment { get; set; }
        public bool IsActive { get; set; }
        public string UniqueId { get; set; }
        public bool IsDelete { get; set; }
        /// <summary>
        /// Carried next to InstructorUniqueId, and nothing here keeps the two in agreement.
        /// </summary>
        public CourseInstructor Instructor { get; set; }
    }
}
