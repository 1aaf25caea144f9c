/*
 * Names a taxable item class for a POS, with the tax groups that apply to it.
 */
using System.Collections.Generic;

namespace WELTEREN.WPServer.Standard.ThunderExports.Dto
{
    public class TaxItem
    {
        public string Name { get; set; }
        public bool IsDisabled { get; set; }
        public int PosId { get; set; }
        /// <summary>
        /// A public field rather than a property, and it is set to an empty list when the object is
        /// created.
        /// </summary>
        public List<TaxGroup> TaxGroups = new List<TaxGroup>();
        public string UniqueId { get; set; }
    }
}
