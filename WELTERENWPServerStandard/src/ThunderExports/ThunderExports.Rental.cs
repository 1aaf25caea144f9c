/*
 * Maps the rental tables to LINQ to SQL entity classes, linked by key columns through EntitySet
 * and EntityRef associations. A Rental_Header owns its Rental_Header_Item rows by RentalId, and
 * each item owns the Rental_Header_Item_Period rows that price it, matched by RentalItemId. Each
 * period row points to a Rental_Period by RentalPId, and Rental_Term pairs a term with a period
 * under the same key. Rental_History records one rental of a copy identified by Xref, with
 * optional links to an agency, customer and tender location. Rental_Setup_Po holds the nullable
 * keys of the agency, customer and tender code its associations resolve.
 */
using System;
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace WELTEREN.WPServer.Standard.ThunderExports
{
	/// <summary>
	/// A rental title (WarrantyID: its rental agreement) and the SKUs it is rented under.
	/// </summary>
	[Table(Name="dbo.Rental_Header")]
	public partial class Rental_Header
	{
		/// <summary>
		/// Created with the object, so Rental_Header_Items is never null; the setter calls Assign,
		/// which copies the given rows into this same set instead of replacing the instance the
		/// association's Storage names.
		/// </summary>
		private EntitySet<Rental_Header_Item> _Rental_Header_Items = new EntitySet<Rental_Header_Item>();

		[Column(IsPrimaryKey=true)] public int RentalId { get; set; }
		[Column] public System.Nullable<int> WarrantyID { get; set; }

		/// <summary>
		/// Shares its Name with the foreign-key association on Rental_Header_Item, so LINQ to SQL
		/// treats the two as one relationship joined on RentalId.
		/// </summary>
		[Association(Name="Rental_Header_Rental_Header_Item", Storage="_Rental_Header_Items", ThisKey="RentalId", OtherKey="RentalId")]
		public EntitySet<Rental_Header_Item> Rental_Header_Items { get { return _Rental_Header_Items; } set { _Rental_Header_Items.Assign(value); } }
	}

	[Table(Name="dbo.Rental_Header_Item")]
	public partial class Rental_Header_Item
	{
		/// <summary>
		/// A default EntityRef whose Entity stays null until it is assigned or loaded through the
		/// association.
		/// </summary>
		private EntityRef<Rental_Header> _Rental_Header;
		private EntitySet<Rental_Header_Item_Period> _Rental_Header_Item_Periods = new EntitySet<Rental_Header_Item_Period>();

		[Column(IsPrimaryKey=true)] public int RentalItemId { get; set; }
		/// <summary>
		/// Foreign key to Rental_Header.RentalId; the Rental_Header setter below only sets the
		/// EntityRef, and nothing shown copies the header's key into this column.
		/// </summary>
		[Column] public int RentalId { get; set; }
		[Column] public int SKU { get; set; }
		[Column] public byte fUsed { get; set; }

		/// <summary>
		/// IsForeignKey marks this side as holding the key (RentalId), the other end of the
		/// header's Rental_Header_Items set.
		/// </summary>
		[Association(Name="Rental_Header_Rental_Header_Item", Storage="_Rental_Header", ThisKey="RentalId", OtherKey="RentalId", IsForeignKey=true)]
		public Rental_Header Rental_Header { get { return _Rental_Header.Entity; } set { _Rental_Header.Entity = value; } }

		/// <summary>
		/// Period rows are matched on RentalItemId, so each period row belongs to exactly one item
		/// row.
		/// </summary>
		[Association(Name="Rental_Header_Item_Rental_Header_Item_Period", Storage="_Rental_Header_Item_Periods", ThisKey="RentalItemId", OtherKey="RentalItemId")]
		public EntitySet<Rental_Header_Item_Period> Rental_Header_Item_Periods { get { return _Rental_Header_Item_Periods; } set { _Rental_Header_Item_Periods.Assign(value); } }
	}

	/// <summary>
	/// The terms of renting an item in one rental period.
	/// </summary>
	[Table(Name="dbo.Rental_Header_Item_Period")]
	public partial class Rental_Header_Item_Period
	{
		private EntityRef<Rental_Period> _Rental_Period;

		[Column(IsPrimaryKey=true)] public int RentalItemPeriodId { get; set; }
		[Column] public int RentalItemId { get; set; }
		/// <summary>
		/// Key of the Rental_Period whose dates apply to this row; resolved through the
		/// Rental_Period association below.
		/// </summary>
		[Column] public int RentalPId { get; set; }
		/// <summary>
		/// Money columns are decimal, so amounts keep exact cents with no floating-point rounding.
		/// </summary>
		[Column] public decimal Price { get; set; }
		[Column] public decimal NonReturnCharge { get; set; }
		[Column] public decimal NonReturnFee { get; set; }
		[Column] public byte fActive { get; set; }
		[Column] public byte fWELTERENRental { get; set; }
		/// <summary>
		/// Nullable, unlike the other amounts in this row, so a row can exist without a value here.
		/// </summary>
		[Column] public System.Nullable<decimal> WELTERENBuybackPrice { get; set; }
		[Column] public int MaxQty { get; set; }
		[Column] public byte fNMRPRental { get; set; }

		/// <summary>
		/// Joins RentalPId to Rental_Period.RentalPId; Entity is null when no matching period row
		/// is loaded.
		/// </summary>
		[Association(Name="Rental_Period_Rental_Header_Item_Period", Storage="_Rental_Period", ThisKey="RentalPId", OtherKey="RentalPId", IsForeignKey=true)]
		public Rental_Period Rental_Period { get { return _Rental_Period.Entity; } set { _Rental_Period.Entity = value; } }
	}

	[Table(Name="dbo.Rental_Period")]
	public partial class Rental_Period
	{
		[Column(IsPrimaryKey=true)] public int RentalPId { get; set; }
		[Column] public int LocationId { get; set; }
		[Column] public string Description { get; set; }
		/// <summary>
		/// The four date columns below are non-nullable, so every period row carries all of them.
		/// </summary>
		[Column] public DateTime StartDate { get; set; }
		[Column] public DateTime EndDate { get; set; }
		[Column] public DateTime DueDate { get; set; }
		[Column] public DateTime RefundExpDate { get; set; }
		/// <summary>
		/// The only nullable date of the period; a period row can lack it.
		/// </summary>
		[Column] public System.Nullable<DateTime> WELTERENReturnDate { get; set; }
		[Column] public string WELTERENPeriod { get; set; }
		[Column] public System.Nullable<int> WELTERENOpenBatch { get; set; }
	}

	/// <summary>
	/// The rental periods of an enrollment term.
	/// </summary>
	[Table(Name="dbo.Rental_Term")]
	public partial class Rental_Term
	{
		/// <summary>
		/// Resolves to the CR_Term row whose TermID equals this row's TermId.
		/// </summary>
		private EntityRef<CR_Term> _CR_Term;

		/// <summary>
		/// TermId and RentalPId together form a composite key, so a given term and period pair can
		/// appear only once.
		/// </summary>
		[Column(IsPrimaryKey=true)] public decimal TermId { get; set; }
		[Column(IsPrimaryKey=true)] public int RentalPId { get; set; }

		/// <summary>
		/// OtherKey names the member TermID on CR_Term, while ThisKey names this class's TermId;
		/// the two spellings refer to different classes.
		/// </summary>
		[Association(Name="CR_Term_Rental_Term", Storage="_CR_Term", ThisKey="TermId", OtherKey="TermID", IsForeignKey=true)]
		public CR_Term CR_Term { get { return _CR_Term.Entity; } set { _CR_Term.Entity = value; } }
	}

	/// <summary>
	/// A copy of a rental item by its cross reference (the number on the copy).
	/// </summary>
	[Table(Name="dbo.Rental_Xref")]
	public partial class Rental_Xref
	{
		[Column(IsPrimaryKey=true)] public int RentalXrefId { get; set; }
		/// <summary>
		/// Holds the SKU directly with no association declared, so reaching the item rows means
		/// querying Rental_Header_Item by SKU.
		/// </summary>
		[Column] public int SKU { get; set; }
		[Column] public string Xref { get; set; }
		[Column] public string Comment { get; set; }
	}

	/// <summary>
	/// One rental of a copy to a customer, guaranteed by an A/R account or a tender.
	/// </summary>
	[Table(Name="dbo.Rental_History")]
	public partial class Rental_History
	{
		private EntityRef<Acct_Agency> _Acct_Agency;
		private EntityRef<Customer_Table> _Customer_Table;
		private EntityRef<Tender_Codes_Location> _Tender_Codes_Location;

		/// <summary>
		/// The Name maps this property to the RentalHId column; queries written in raw SQL must use
		/// the column name.
		/// </summary>
		[Column(Name="RentalHId", IsPrimaryKey=true)] public int RentalHistoryId { get; set; }
		[Column] public string Xref { get; set; }
		/// <summary>
		/// No association is declared for RentalPId here, so the period row has to be fetched by
		/// key.
		/// </summary>
		[Column] public int RentalPId { get; set; }
		/// <summary>
		/// CustomerId, AgencyId and TenderCodeLocId are nullable, and each drives one association;
		/// a null key leaves that Entity null.
		/// </summary>
		[Column] public System.Nullable<int> CustomerId { get; set; }
		[Column] public System.Nullable<int> AgencyId { get; set; }
		[Column] public System.Nullable<int> TenderCodeLocId { get; set; }
		[Column] public DateTime RentedDate { get; set; }
		[Column] public DateTime DueDate { get; set; }
		[Column] public DateTime RefundExpDate { get; set; }
		/// <summary>
		/// ReturnDate and ReturnStatus are nullable, so a history row can lack both.
		/// </summary>
		[Column] public System.Nullable<DateTime> ReturnDate { get; set; }
		[Column] public System.Nullable<int> ReturnStatus { get; set; }
		[Column] public decimal Price { get; set; }
		[Column] public decimal NonReturnCost { get; set; }
		[Column] public decimal NonReturnFee { get; set; }
		[Column] public string Comment { get; set; }

		[Association(Name="Acct_Agency_Rental_History", Storage="_Acct_Agency", ThisKey="AgencyId", OtherKey="AgencyID", IsForeignKey=true)]
		public Acct_Agency Acct_Agency { get { return _Acct_Agency.Entity; } set { _Acct_Agency.Entity = value; } }

		[Association(Name="Customer_Table_Rental_History", Storage="_Customer_Table", ThisKey="CustomerId", OtherKey="CustomerID", IsForeignKey=true)]
		public Customer_Table Customer_Table { get { return _Customer_Table.Entity; } set { _Customer_Table.Entity = value; } }

		[Association(Name="Tender_Codes_Location_Rental_History", Storage="_Tender_Codes_Location", ThisKey="TenderCodeLocId", OtherKey="TenderCodeLocID", IsForeignKey=true)]
		public Tender_Codes_Location Tender_Codes_Location { get { return _Tender_Codes_Location.Entity; } set { _Tender_Codes_Location.Entity = value; } }
	}

	/// <summary>
	/// The rental settings of the POS: the A/R account, customer and tender a rental guarantee is
	/// booked to, and what the registers allow.
	/// </summary>
	[Table(Name="dbo.Rental_Setup_Pos")]
	public partial class Rental_Setup_Po
	{
		private EntityRef<Acct_Agency> _Acct_Agency;
		private EntityRef<Customer_Table> _Customer_Table;
		private EntityRef<Tender_Code> _Tender_Code;

		[Column(IsPrimaryKey=true)] public int RentalSetupPosID { get; set; }
		/// <summary>
		/// The three nullable keys below feed the Acct_Agency, Customer_Table and Tender_Code
		/// associations; a null key leaves the matching Entity null.
		/// </summary>
		[Column] public System.Nullable<int> NBCPAgencyID { get; set; }
		[Column] public System.Nullable<int> NBCPCustomerID { get; set; }
		[Column] public System.Nullable<int> NBCPTenderCodeID { get; set; }
		/// <summary>
		/// The byte columns below are flags stored as tinyint-sized values rather than bool.
		/// </summary>
		[Column] public byte fAllowARTender { get; set; }
		[Column] public byte fAllowCCTender { get; set; }
		[Column] public byte fDynamicRental { get; set; }
		[Column] public System.Nullable<int> ItemTaxTypeID { get; set; }
		[Column] public byte fAllowDiscounts { get; set; }
		[Column] public byte fAllowNullXref { get; set; }

		[Association(Name="Acct_Agency_Rental_Setup_Po", Storage="_Acct_Agency", ThisKey="NBCPAgencyID", OtherKey="AgencyID", IsForeignKey=true)]
		public Acct_Agency Acct_Agency { get { return _Acct_Agency.Entity; } set { _Acct_Agency.Entity = value; } }

		[Association(Name="Customer_Table_Rental_Setup_Po", Storage="_Customer_Table", ThisKey="NBCPCustomerID", OtherKey="CustomerID", IsForeignKey=true)]
		public Customer_Table Customer_Table { get { return _Customer_Table.Entity; } set { _Customer_Table.Entity = value; } }

		[Association(Name="Tender_Code_Rental_Setup_Po", Storage="_Tender_Code", ThisKey="NBCPTenderCodeID", OtherKey="TenderCodeID", IsForeignKey=true)]
		public Tender_Code Tender_Code { get { return _Tender_Code.Entity; } set { _Tender_Code.Entity = value; } }
	}
}
