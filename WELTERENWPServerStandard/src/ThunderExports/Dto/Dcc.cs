/*
 * Describes a department, class and category grouping, giving each level's numeric code and
 * display name, plus a numeric tax item id, a discount flag and a delete flag.
 */
namespace WELTEREN.WPServer.Standard.ThunderExports.Dto
{
    public class Dcc
    {
        public int DccId { get; set; }
        public int Department { get; set; }
        public int Class { get; set; }
        public int Category { get; set; }
        public string DepartmentName { get; set; }
        public string ClassName { get; set; }
        public string CategoryName { get; set; }
        public int TaxItemUniqueId { get; set; }
        public bool AllowDiscounts { get; set; }
        public bool IsDelete { get; set; }
    }
}
