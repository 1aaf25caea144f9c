/*
 * Marks a location as active or not.
 */
namespace WELTEREN.WPServer.Standard.ThunderExports.Dto
{
    public class TermLocation
    {
        public int LocationId { get; set; }
        public bool IsActive { get; set; }
    }
}
