using System.Collections.Generic;

namespace WELTEREN.WPServer.Standard.ThunderExports.Dto
{
    /// <summary>
    /// The bracket table of a tax code.
    /// </summary>
    public class TaxTable
    {
        public string TaxCodeUniqueId { get; set; }
        public string UniqueId { get; set; }
        public string Name { get; set; }
        public List<TaxTableBracket> TaxBrackets { get; set; }
    }
}
