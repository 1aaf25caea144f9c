/*
 * LINQ to SQL mappings of the item catalog. Item is the hub, keyed by SKU. Around it sit
 * per-location Inventory, the detail tables for textbooks, tradebooks, general merchandise and
 * packages, the lookups for colors, sizes, bindings and DCCs, warranty and digital-text
 * instruction texts, and sales events with their items. Only Warranty and Sales_Event declare
 * associations, each an EntitySet of child rows; every other link is a plain key column that
 * queries must join explicitly. Nullable columns map to Nullable types, so readers must handle
 * null.
 */
using System;
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace WELTEREN.WPServer.Standard.ThunderExports
{
	/// <summary>
	/// An item by SKU; Subsystem tells which of the detail tables (GeneralMerchandise 1,
	/// Textbook 2, Tradebook 3) describes it, TypeID 2 marks a used copy.
	/// </summary>
	[Table(Name="dbo.Item")]
	public partial class Item
	{
		[Column(IsPrimaryKey=true)] public int SKU { get; set; }
		/// <summary>
		/// UUID is a second, non-nullable identifier alongside the integer SKU key.
		/// </summary>
		[Column] public Guid UUID { get; set; }
		/// <summary>
		/// Subsystem and TypeID are nullable, so an item may name no detail table and no type.
		/// </summary>
		[Column] public System.Nullable<int> Subsystem { get; set; }
		[Column] public System.Nullable<int> TypeID { get; set; }
		/// <summary>
		/// DCCID is required, unlike most columns here, so every item carries a DCC id.
		/// </summary>
		[Column] public int DCCID { get; set; }
		[Column] public System.Nullable<DateTime> CreateDate { get; set; }
		[Column] public string txComment { get; set; }
		[Column] public System.Nullable<int> ItemTaxTypeID { get; set; }
		[Column] public string BarCode { get; set; }
	}

	/// <summary>
	/// An item's stock and prices at a location.
	/// </summary>
	[Table(Name="dbo.Inventory")]
	public partial class Inventory
	{
		[Column(IsPrimaryKey=true)] public int SKU { get; set; }
		/// <summary>
		/// SKU and LocationID form a composite key, so there is at most one Inventory row per item
		/// per location.
		/// </summary>
		[Column(IsPrimaryKey=true)] public int LocationID { get; set; }
		[Column] public System.Nullable<decimal> Retail { get; set; }
		[Column] public System.Nullable<decimal> Cost { get; set; }
		[Column] public System.Nullable<int> StatusCodeID { get; set; }
		[Column] public System.Nullable<int> StockOnHand { get; set; }
		[Column] public System.Nullable<byte> fRentOnly { get; set; }
	}

	/// <summary>
	/// A fee code sold together with an item.
	/// </summary>
	[Table(Name="dbo.Inventory_NonMerch")]
	public partial class Inventory_NonMerch
	{
		/// <summary>
		/// The table is keyed by its own id rather than by SKU, so one item can have several fee
		/// codes.
		/// </summary>
		[Column(IsPrimaryKey=true)] public int InvNonMerchId { get; set; }
		[Column] public int SKU { get; set; }
		[Column] public int FeeCodeId { get; set; }
	}

	[Table(Name="dbo.Textbook")]
	public partial class Textbook
	{
		/// <summary>
		/// The table is keyed by SKU, so an item has at most one Textbook row. Tradebook has the
		/// same columns, so the two can be read alike.
		/// </summary>
		[Column(IsPrimaryKey=true)] public int SKU { get; set; }
		[Column] public System.Nullable<int> BindingID { get; set; }
		[Column] public string Title { get; set; }
		[Column] public string Author { get; set; }
		[Column] public string ISBN { get; set; }
		[Column] public string Imprint { get; set; }
		[Column] public string Edition { get; set; }
		[Column] public string Copyright { get; set; }
	}

	[Table(Name="dbo.Tradebook")]
	public partial class Tradebook
	{
		/// <summary>
		/// Same layout as Textbook, with at most one row per SKU.
		/// </summary>
		[Column(IsPrimaryKey=true)] public int SKU { get; set; }
		[Column] public System.Nullable<int> BindingID { get; set; }
		[Column] public string Title { get; set; }
		[Column] public string Author { get; set; }
		[Column] public string ISBN { get; set; }
		[Column] public string Imprint { get; set; }
		[Column] public string Edition { get; set; }
		[Column] public string Copyright { get; set; }
	}

	[Table(Name="dbo.GeneralMerchandise")]
	public partial class GeneralMerchandise
	{
		/// <summary>
		/// There is at most one row per SKU. ColorID and SizeID are nullable, so an item may have
		/// no color or no size.
		/// </summary>
		[Column(IsPrimaryKey=true)] public int SKU { get; set; }
		[Column] public System.Nullable<int> ColorID { get; set; }
		[Column] public System.Nullable<int> SizeID { get; set; }
		[Column] public string Description { get; set; }
		[Column] public string CatalogNumber { get; set; }
		/// <summary>
		/// UseScaleInterface is a nullable bool, so it has three states: true, false and null.
		/// </summary>
		[Column] public System.Nullable<bool> UseScaleInterface { get; set; }
		[Column] public System.Nullable<decimal> Tare { get; set; }
	}

	[Table(Name="dbo.PackageHeader")]
	public partial class PackageHeader
	{
		[Column(IsPrimaryKey=true)] public int SKU { get; set; }
		[Column] public string Name { get; set; }
		[Column] public string CatalogNumber { get; set; }
	}

	/// <summary>
	/// A digital text sold under a SKU, with the instructions text given to its buyer.
	/// </summary>
	[Table(Name="dbo.DigitalTxtHeader")]
	public partial class DigitalTxtHeader
	{
		/// <summary>
		/// The table is keyed by DigitalTxtID, with SKU as an ordinary column, so the mapping
		/// allows several digital texts per SKU. A null DigitalInstrID means no instructions are
		/// linked.
		/// </summary>
		[Column(IsPrimaryKey=true)] public int DigitalTxtID { get; set; }
		[Column] public int SKU { get; set; }
		[Column] public System.Nullable<int> DigitalInstrID { get; set; }
	}

	[Table(Name="dbo.Color")]
	public partial class Color
	{
		[Column(IsPrimaryKey=true)] public int ColorID { get; set; }
		[Column] public string Description { get; set; }
	}

	[Table(Name="dbo.GMSize")]
	public partial class GMSize
	{
		[Column(IsPrimaryKey=true)] public int SizeID { get; set; }
		[Column] public string Description { get; set; }
	}

	[Table(Name="dbo.Binding")]
	public partial class Binding
	{
		[Column(IsPrimaryKey=true)] public int BindingID { get; set; }
		[Column] public string Name { get; set; }
	}

	/// <summary>
	/// A warranty or rental agreement text (IsRental 1).
	/// </summary>
	[Table(Name="dbo.Warranty")]
	public partial class Warranty
	{
		/// <summary>
		/// The set is created with the object, so SerialNumberHeaders is never null. The setter
		/// calls Assign, which replaces the set's contents instead of the set itself.
		/// </summary>
		private EntitySet<SerialNumberHeader> _SerialNumberHeaders = new EntitySet<SerialNumberHeader>();

		[Column(IsPrimaryKey=true)] public int WarrantyID { get; set; }
		[Column] public string WarName { get; set; }
		[Column] public string WarText { get; set; }
		[Column] public System.Nullable<DateTime> CreateDate { get; set; }
		[Column] public System.Nullable<DateTime> ModifyDate { get; set; }
		[Column] public System.Nullable<int> MfgID { get; set; }
		[Column] public System.Nullable<byte> IsRental { get; set; }

		[Association(Name="Warranty_SerialNumberHeader", Storage="_SerialNumberHeaders", ThisKey="WarrantyID", OtherKey="WarrantyID")]
		public EntitySet<SerialNumberHeader> SerialNumberHeaders { get { return _SerialNumberHeaders; } set { _SerialNumberHeaders.Assign(value); } }
	}

	[Table(Name="dbo.DigitalTxtInstruction")]
	public partial class DigitalTxtInstruction
	{
		[Column(IsPrimaryKey=true)] public int DigitalInstrID { get; set; }
		[Column] public string Name { get; set; }
		[Column] public string Text { get; set; }
		[Column] public System.Nullable<DateTime> CreateDate { get; set; }
		[Column] public System.Nullable<DateTime> ModifyDate { get; set; }
	}

	/// <summary>
	/// The department, class and category names of a DCC; SalesCode is the DCC as six digits.
	/// </summary>
	[Table(Name="dbo.VW_DCC_LOOKUP")]
	public partial class VW_DCC_LOOKUP
	{
		/// <summary>
		/// DCCID is the key, so each DCC has one row holding its department, class and category
		/// numbers and their names.
		/// </summary>
		[Column(IsPrimaryKey=true)] public int DCCID { get; set; }
		[Column] public int Department { get; set; }
		[Column] public int Class { get; set; }
		[Column] public int Category { get; set; }
		[Column] public string DeptName { get; set; }
		[Column] public string ClassName { get; set; }
		[Column] public string CatName { get; set; }
		[Column] public int SalesCode { get; set; }
	}

	[Table(Name="dbo.VW_DCCITEMTAXTYPE")]
	public partial class VW_DCCITEMTAXTYPE
	{
		/// <summary>
		/// No primary key is mapped, so LINQ to SQL treats these view rows as read-only.
		/// </summary>
		[Column] public int DCCID { get; set; }
		[Column] public int ItemTaxTypeID { get; set; }
		[Column] public System.Nullable<int> Priority { get; set; }
	}

	[Table(Name="dbo.VW_DCCLOCATION")]
	public partial class VW_DCCLOCATION
	{
		/// <summary>
		/// This view is also keyless and read-only. fDiscountFlag is a non-nullable byte for each
		/// DCC and location.
		/// </summary>
		[Column] public int DCCID { get; set; }
		[Column] public int LocationID { get; set; }
		[Column] public byte fDiscountFlag { get; set; }
	}

	/// <summary>
	/// The further bar codes of an item; ItemXRefIdActual is the key of the cross reference.
	/// </summary>
	[Table(Name="dbo.VW_ITM_BARCODE_THUNDER")]
	public partial class VW_ITM_BARCODE_THUNDER
	{
		/// <summary>
		/// Keyless view. SortOrder is nullable, so ordering by it must decide where the nulls go.
		/// </summary>
		[Column] public int SKU { get; set; }
		[Column] public string BarCode { get; set; }
		[Column] public System.Nullable<int> SortOrder { get; set; }
		[Column] public int ItemXRefIdActual { get; set; }
	}

	/// <summary>
	/// A sales event: a price change for its items at their locations, between two dates.
	/// </summary>
	[Table(Name="dbo.Sales_Event")]
	public partial class Sales_Event
	{
		/// <summary>
		/// Filled eagerly by SaleEventExport's LoadWith. The set starts empty and is never null.
		/// </summary>
		private EntitySet<Sales_Event_Item> _Sales_Event_Items = new EntitySet<Sales_Event_Item>();

		[Column(IsPrimaryKey=true)] public int SalesEventID { get; set; }
		[Column] public string Description { get; set; }
		/// <summary>
		/// Every rule column from here down is non-nullable, so an event always has dates, a
		/// direction, both change amounts and a rounding setting.
		/// </summary>
		[Column] public DateTime StartDate { get; set; }
		[Column] public DateTime EndDate { get; set; }
		/// <summary>
		/// SaleEventExport reads these byte flags as true only when they equal 1.
		/// </summary>
		[Column] public byte fPosSource { get; set; }
		[Column] public byte fAutoGen { get; set; }
		[Column] public byte fMembership { get; set; }
		[Column] public byte fWebPrism { get; set; }
		[Column] public int ChangeDirection { get; set; }
		[Column] public decimal FixedChange { get; set; }
		[Column] public decimal PercentChange { get; set; }
		[Column] public int RoundingDirectionID { get; set; }
		[Column] public decimal RoundingTarget { get; set; }
		[Column] public byte fFixedEnding { get; set; }

		[Association(Name="Sales_Event_Sales_Event_Item", Storage="_Sales_Event_Items", ThisKey="SalesEventID", OtherKey="SalesEventID")]
		public EntitySet<Sales_Event_Item> Sales_Event_Items { get { return _Sales_Event_Items; } set { _Sales_Event_Items.Assign(value); } }
	}

	[Table(Name="dbo.Sales_Event_Item")]
	public partial class Sales_Event_Item
	{
		/// <summary>
		/// SalesEventID links the row back to its parent through the association on Sales_Event.
		/// LocationID is the column SaleEventExport filters on.
		/// </summary>
		[Column(IsPrimaryKey=true)] public int SalesEventItemID { get; set; }
		[Column] public int SalesEventID { get; set; }
		[Column] public int SKU { get; set; }
		[Column] public int LocationID { get; set; }
		[Column] public byte fActive { get; set; }
		[Column] public byte fAutoAdded { get; set; }
		/// <summary>
		/// OverridePrice is nullable and holds null when no override price is stored for the item.
		/// </summary>
		[Column] public System.Nullable<decimal> OverridePrice { get; set; }
	}
}
