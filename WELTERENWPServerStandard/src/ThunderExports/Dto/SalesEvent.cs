/*
 * Defines a sale event with its date range, source flags, price change and the item locations it
 * covers.
 */
using System;
using System.Collections.Generic;

namespace WELTEREN.WPServer.Standard.ThunderExports.Dto
{
    public class SalesEvent
    {
        /// <summary>
        /// The item-location list starts empty, but PriceModification stays null until it is
        /// assigned.
        /// </summary>
        public SalesEvent()
        {
            SalesEventItemLocations = new List<SalesEventItemLocation>();
        }

        public string Name { get; set; }
        /// <summary>
        /// Start and End are non-nullable, so every event has both dates.
        /// </summary>
        public DateTime Start { get; set; }
        public DateTime End { get; set; }
        public bool IsPosSource { get; set; }
        public bool IsAutogen { get; set; }
        public bool IsMembershipSale { get; set; }
        public bool IsWebPrism { get; set; }
        public bool IsDelete { get; set; }
        public string UniqueId { get; set; }
        public PriceModification PriceModification { get; set; }
        public List<SalesEventItemLocation> SalesEventItemLocations { get; set; }
    }
}
