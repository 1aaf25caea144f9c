using System.Collections.Generic;

namespace WELTEREN.WPServer.Standard.ThunderExports.Dto
{
    /// <summary>
    /// A tax group of a tax item, with the tax codes it charges.
    /// </summary>
    public class TaxGroup
    {
        public string TaxItemUniqueId { get; set; }
        public string UniqueId { get; set; }
        public string Name { get; set; }
        public List<TaxCode> TaxCodes { get; set; }
    }
}
