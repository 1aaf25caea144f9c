/*
 * Describes a store location and its numbering, and owns the Store_Information_Table rows that
 * point back to it through their Location property.
 */
using System.Collections.Generic;

namespace WELTEREN.WPServer.Standard
{
    public class Location
    {
        public Location()
        {
            // Starts the collection empty so a new Location can take store rows at once without a
            // null check.
            Store_Information_Table = new HashSet<Store_Information_Table>();
        }

        #region Properties

        public int AddressGroupID { get; set; }
        public string Description { get; set; }
        public string Abbreviation { get; set; }
        public int LocationID { get; set; }
        public string ShortDescription { get; set; }
        public int StoreNumber { get; set; }
        public int? SortOrder { get; set; }
        public int? RentalAccountID { get; set; }
        public string StoreAcctNum { get; set; }
        public virtual ICollection<Store_Information_Table> Store_Information_Table { get; set; }

        #endregion
    }
}
