/*
 * Links a book SKU to a course request, with the kind of requirement it has.
 */
namespace WELTEREN.WPServer.Standard.ThunderExports.Dto
{
    public class CourseRequestBook
    {
        /// <summary>
        /// The values are not sequential, so code that stores or compares the numbers must keep
        /// them as written; an unset RequestOption is None, because its value is 0.
        /// </summary>
        public enum RequestOptions
        {
            None = 0x0,
            Required = 0x20,
            Optional = 0x4F,
            Recommended = 0x52,
            Substitution = 0x12,
        }
        public int Sku { get; set; }
        public string CourseRequestUniqueId { get; set; }
        public string UniqueId { get; set; }
        public bool IsDelete { get; set; }
        public RequestOptions RequestOption { get; set; }
    }
}
