using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace WELTEREN.WPServer.Standard
{
    /// <summary>
    /// Base of the three item kinds; the template tells them apart only by their element names.
    /// </summary>
    public class ExportItem
    { 
        public Boolean IsDelete { get; set; }
        [XmlArray( ElementName = "Skus", IsNullable = true )]
        [XmlArrayItem( ElementName = "Sku", Type = typeof( ExportItemSku ) )]
        public List<ExportItemSku> Skus = new List<ExportItemSku>(); 
    
    }

    public class ExportItemDetail : ExportItem
    {
        public String Description { get; set; }
        public String CatalogNumber { get; set; }
        public String Color { get; set; }
        public String Size { get; set; }
        public Boolean UseScaleInterface { get; set; }
        public Decimal? TareWeight { get; set; }
    }

    // Raven Keys
    //	* BookId (pkey)
    public class ExportItemBook : ExportItem
    {
        public String Title { get; set; }
        public String Author { get; set; }
        public String Isbn { get; set; }
        public String Imprint { get; set; }
        public String Edition { get; set; }
        public String Copyright { get; set; }
        public String AgreementUniqueId { get; set; }
    }

    /// <summary>
    /// Has no members of its own; only its type selects the Package element name in the Items list.
    /// </summary>
    public class ExportItemDetailPackage : ExportItemDetail
    {
    }

    // BarcodeItem
    //	* Sku (pkey)
    //	* Barcode (pkey)
    //	* SortOrder
    //	* IsDefaultBarcode	// no longer valid
    //	* IsUsed
    // QuickSku
    //	* Sku
    //	* ShortCut (pkey)
    // ManufacturerSku
    //	* Sku
    //	* ManufacturerPartNo
    //	* CatalogPageNo
    public class ExportItemSku
    {
        public Int32 Sku { get; set; }
        public Boolean IsUsed { get; set; }

        /// <summary>
        /// If this is null, the Item element is left out of the Sku element.
        /// </summary>
        public ExportItemData Item { get; set; }
    }

    // Dcc
    //	* Dcc (pkey)
    //	* DepartmentId
    //	* ClassTypeId
    //	* ItemClassId
    //	* MerchTypeId
    //	* Number
    //	* CreateDate
    //	* SubSystemId
    //	* Comment
    //	* PackItem
    //	* ReceiptKeyCodesId
    //	* AvailableForSale
    //	* AvailableForSalesOrder
    //	* ShippingDelay
    //	* SummaryCode           // no longer valid
    //	* ReportingDepartment   // no longer valid
    //	* ReportingClass        // no longer valid
    //	* AgreementTypeId
    //	* AgreementSplit
    //	* IsScaleItem
    //
    // GeneralMerchandise
    //	* ItemId (pkey)
    //	* Dcc
    //	* Title
    //	* Color
    //	* Size
    //
    // ItemSalesTax
    //	* SalesTaxGroupId (pkey)
    //	* Dcc            // Same DCC if the jammer is the old style jammer
    //
    // PosItemDetail
    //	* ItemId (pkey)
    //	* ItemDetailTypeId (pkey)
    //	* RequiresPrice
    //	* Price
    //	* DetailPrompt
    //	* IsActive
    //
    // PosSellDrop
    //	* Dcc (pkey)
    //	* Name
    //
    // Jammer 1111:
    //	* [REMOVED] DetailTypeId, // (1 - Mechandise) first digit
    //	* SubTypeId,              // (0 - Standard Department Transaction, 1 - Refunds) second digit
    //	* DetailSubChoiceId,      // (1 - Merchandise to Store, 2 - Merchandise to Customer) third digit
    //	* LookupFlagId            // (0 - Not In Store) fourth digit
    //
    // Jammer 1111:
    //	* [REMOVED] DetailTypeId, // (1 - Mechandise) first digit
    //	* SubTypeId,              // (0 - Standard Department Transaction, 1 - Refunds) second digit
    //	* DetailSubChoiceId,      // (1 - Merchandise to Store, 2 - Merchandise to Customer) third digit
    //	* LookupFlagId            // (0 - Not In Store) fourth digit
    //
    // ItemDetailType:
    //	0 - Missing (eliminated, confirmed as unused, in several files it is set refund)
    //	1 - Standard Department Transaction
    //	2 - Refund
    //
    // ItemClass:
    //  0 - NULL (eliminated, confirmed as the default but 0, now -1 though)
    //  -1 - Unknown/NoSelection
    //	1 - General Merchandise
    //	2 - Book
    //	3 - Package
    //
    // RetailTimeInvLocationLink
    //	* RetailTimeInvLocationLinkId (pkey)
    //	* ItemId
    //	* LocationId
    //	* RetailCost
    //	* Retail
    public class ExportItemData
    {
        /// <summary>
        /// Only the id is kept here. Department and class detail go in the template's Departments
        /// list.
        /// </summary>
        public Int32 DccId { get; set; }
        /// <summary>
        /// DateTime is non-nullable here, so an unset value is written as DateTime.MinValue.
        /// </summary>
        public DateTime CreateDate { get; set; }
        public Int32 SubSystemId { get; set; }
        public String Comment { get; set; }
        public String TaxItemUniqueId { get; set; }

        [XmlArray( ElementName = "Inventories", IsNullable = true )]
        [XmlArrayItem( ElementName = "Inventory", Type = typeof( ExportItemInventory ) )]
        public List<ExportItemInventory> Inventories = new List<ExportItemInventory>();

        [XmlArray( ElementName = "ItemBarcodes", IsNullable = true )]
        [XmlArrayItem( ElementName = "ItemBarcode", Type = typeof( ExportItemBarcode ) )]
        public List<ExportItemBarcode> ItemBarcodes = new List<ExportItemBarcode>();

        [XmlArray( ElementName = "InventoryNonMerches", IsNullable = true )]
        [XmlArrayItem( ElementName = "InventoryNonMerch", Type = typeof( ExportInventoryNonMerch ) )]
        public List<ExportInventoryNonMerch> InventoryNonMerches = new List<ExportInventoryNonMerch>();
    }

    public class ExportItemInventory
    {
        public Int32 LocationId { get; set; }
        public Decimal Retail { get; set; }
        public Decimal Cost { get; set; }
        public Boolean IsDiscontinued { get; set; }
    }

    public class ExportItemBarcode
    {
        public String Barcode { get; set; }
        public Int32 SortOrder { get; set; }
        public Boolean IsDelete { get; set; }
    }

    public class ExportInventoryNonMerch
    {
        public Int32 Sku { get; set; }
        /// <summary>
        /// Int32 here, while the special items built by the exporter carry their UniqueId as a
        /// string.
        /// </summary>
        public Int32 SpecialItemUniqueId { get; set; }
    }
}
