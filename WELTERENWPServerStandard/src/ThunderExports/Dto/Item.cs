/*
 * Defines the inventory item DTO, with general and book-specific fields plus links to special
 * items through InventoryNonMerch.
 */
using System;
using System.Collections.Generic;

namespace WELTEREN.WPServer.Standard.ThunderExports.Dto
{
    public class Item
    {
        /// <summary>
        /// The list starts empty, so a new Item never carries a null InventoryNonMerches.
        /// </summary>
        public Item()
        {
            InventoryNonMerches = new List<InventoryNonMerch>();
        }

        public int Sku { get; set; }
        public int DccId { get; set; }
        public DateTime CreateDate { get; set; }
        public int SubSystemId { get; set; }
        public string Comment { get; set; }
        /// <summary>
        /// TaxItemUniqueId and AgreementUniqueId are nullable, so an item may lack either.
        /// DccExport.Map instead sets Dcc.TaxItemUniqueId to 0 when no tax row exists.
        /// </summary>
        public int? TaxItemUniqueId { get; set; }
        public string Description { get; set; }
        public string CatalogNumber { get; set; }
        public string Color { get; set; }
        public string Size { get; set; }
        public bool UseScaleInterface { get; set; }
        public decimal? TareWeight { get; set; }
        public bool IsUsed { get; set; }
        public string Title { get; set; }
        public string Author { get; set; }
        public string Isbn { get; set; }
        public string Imprint { get; set; }
        public string Edition { get; set; }
        public string Copyright { get; set; }
        public string Binding { get; set; }
        public int? AgreementUniqueId { get; set; }
        public int LocationId { get; set; }
        public decimal Retail { get; set; }
        public decimal Cost { get; set; }
        public bool IsDiscontinued { get; set; }
        public List<InventoryNonMerch> InventoryNonMerches { get; set; }
        public bool IsDelete { get; set; }
        public bool IsRentOnly { get; set; }
    }

    /// <summary>
    /// Pairs an item Sku with a special item id, one row per link.
    /// </summary>
    public class InventoryNonMerch
    {
        public int Sku { get; set; }
        public int SpecialItemUniqueId { get; set; }
    }
}
