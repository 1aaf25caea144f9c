/*
 * Gives the exporters typed, queryable access to the database through LINQ to SQL. The mapping
 * comes from attributes on the entity classes, read through one static AttributeMappingSource, and
 * each property exposes one table or view; queries built on them run only when enumerated. Two
 * database functions are reachable as methods: a scalar one returning an int, and a table-valued
 * one whose rows map to fnThunderCashierGetPermissionsResult.
 */
using System.Data;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Linq;
using System.Reflection;

namespace WELTEREN.WPServer.Standard.ThunderExports
{
	/// <summary>
	/// LINQ to SQL context of the Prism database: the tables and views the POS exporters read,
	/// and the two functions they call. The entities are the partial classes of this folder.
	/// </summary>
	[Database(Name="Prism")]
	public partial class PrismDataContext : DataContext
	{
		/// <summary>
		/// Static, so every context instance shares one mapping source and the attribute model is
		/// built once rather than per context.
		/// </summary>
		private static readonly MappingSource mappingSource = new AttributeMappingSource();

		/// <summary>
		/// The caller supplies the connection. Each exporter shown creates a context per call
		/// inside a using block, so a context never outlives one export.
		/// </summary>
		public PrismDataContext(IDbConnection connection) : base(connection, mappingSource)
		{
		}

		/// <summary>
		/// Each property returns GetTable for its entity type. The Table is only a query source,
		/// and nothing is read until a query over it is enumerated.
		/// </summary>
		public Table<Acct_Agency> Acct_Agencies { get { return GetTable<Acct_Agency>(); } }
		public Table<Acct_Agency_Customer> Acct_Agency_Customers { get { return GetTable<Acct_Agency_Customer>(); } }
		public Table<Acct_Memb_Account> Acct_Memb_Accounts { get { return GetTable<Acct_Memb_Account>(); } }
		public Table<Acct_Memb_Acct_Cust> Acct_Memb_Acct_Custs { get { return GetTable<Acct_Memb_Acct_Cust>(); } }
		public Table<Acct_Memb_Tier> Acct_Memb_Tiers { get { return GetTable<Acct_Memb_Tier>(); } }
		public Table<Binding> Bindings { get { return GetTable<Binding>(); } }
		public Table<Color> Colors { get { return GetTable<Color>(); } }
		public Table<CR_Campus> CR_Campus { get { return GetTable<CR_Campus>(); } }
		public Table<CR_Course> CR_Courses { get { return GetTable<CR_Course>(); } }
		public Table<CR_Department> CR_Departments { get { return GetTable<CR_Department>(); } }
		public Table<CR_Detail> CR_Details { get { return GetTable<CR_Detail>(); } }
		public Table<CR_Enrollment_Detail> CR_Enrollment_Details { get { return GetTable<CR_Enrollment_Detail>(); } }
		public Table<CR_Header> CR_Headers { get { return GetTable<CR_Header>(); } }
		public Table<CR_Location> CR_Locations { get { return GetTable<CR_Location>(); } }
		public Table<CR_Term> CR_Terms { get { return GetTable<CR_Term>(); } }
		public Table<Customer_Table> Customer_Tables { get { return GetTable<Customer_Table>(); } }
		public Table<DigitalTxtHeader> DigitalTxtHeaders { get { return GetTable<DigitalTxtHeader>(); } }
		public Table<DigitalTxtInstruction> DigitalTxtInstructions { get { return GetTable<DigitalTxtInstruction>(); } }
		public Table<Discount_Code> Discount_Codes { get { return GetTable<Discount_Code>(); } }
		public Table<Discount_Codes_Location> Discount_Codes_Locations { get { return GetTable<Discount_Codes_Location>(); } }
		public Table<Discount_Codes_Type> Discount_Codes_Types { get { return GetTable<Discount_Codes_Type>(); } }
		public Table<GeneralMerchandise> GeneralMerchandises { get { return GetTable<GeneralMerchandise>(); } }
		public Table<GMSize> GMSizes { get { return GetTable<GMSize>(); } }
		public Table<Instructor> Instructors { get { return GetTable<Instructor>(); } }
		/// <summary>
		/// Holds per-location rows; WithDetails joins it on SKU and keeps only the requested
		/// location.
		/// </summary>
		public Table<Inventory> Inventories { get { return GetTable<Inventory>(); } }
		public Table<Inventory_NonMerch> Inventory_NonMerches { get { return GetTable<Inventory_NonMerch>(); } }
		public Table<Item_Tax_Type> Item_Tax_Types { get { return GetTable<Item_Tax_Type>(); } }
		public Table<Item> Items { get { return GetTable<Item>(); } }
		public Table<Location> Locations { get { return GetTable<Location>(); } }
		public Table<PackageHeader> PackageHeaders { get { return GetTable<PackageHeader>(); } }
		public Table<POS_Fee_Code> POS_Fee_Codes { get { return GetTable<POS_Fee_Code>(); } }
		public Table<POS_Open_History> POS_Open_Histories { get { return GetTable<POS_Open_History>(); } }
		public Table<POS_QuickSKU> POS_QuickSKUs { get { return GetTable<POS_QuickSKU>(); } }
		public Table<POS_Receipt_Footer> POS_Receipt_Footers { get { return GetTable<POS_Receipt_Footer>(); } }
		public Table<POS_Receipt_Header> POS_Receipt_Headers { get { return GetTable<POS_Receipt_Header>(); } }
		public Table<POS_Receipt_Insert_Prompt> POS_Receipt_Insert_Prompts { get { return GetTable<POS_Receipt_Insert_Prompt>(); } }
		public Table<POS_Register_Access> POS_Register_Accesses { get { return GetTable<POS_Register_Access>(); } }
		public Table<POS_Register> POS_Registers { get { return GetTable<POS_Register>(); } }
		public Table<POS_Setup> POS_Setups { get { return GetTable<POS_Setup>(); } }
		/// <summary>
		/// The queue that every ExportChanges and the item Updates method read. Location, register
		/// bit, time and Type select the rows, and Code names the changed record.
		/// </summary>
		public Table<Pos_Update> Pos_Updates { get { return GetTable<Pos_Update>(); } }
		public Table<Rental_Header> Rental_Headers { get { return GetTable<Rental_Header>(); } }
		public Table<Rental_History> Rental_Histories { get { return GetTable<Rental_History>(); } }
		public Table<Rental_Period> Rental_Periods { get { return GetTable<Rental_Period>(); } }
		public Table<Rental_Setup_Po> Rental_Setup_Pos { get { return GetTable<Rental_Setup_Po>(); } }
		public Table<Rental_Term> Rental_Terms { get { return GetTable<Rental_Term>(); } }
		public Table<Rental_Xref> Rental_Xrefs { get { return GetTable<Rental_Xref>(); } }
		public Table<Sales_Event> Sales_Events { get { return GetTable<Sales_Event>(); } }
		public Table<SerialNumberDetail> SerialNumberDetails { get { return GetTable<SerialNumberDetail>(); } }
		public Table<SerialNumberHeader> SerialNumberHeaders { get { return GetTable<SerialNumberHeader>(); } }
		public Table<State_Code> State_Codes { get { return GetTable<State_Code>(); } }
		public Table<Store_Information_Table> Store_Information_Tables { get { return GetTable<Store_Information_Table>(); } }
		public Table<Tax_Code_Grouping> Tax_Code_Groupings { get { return GetTable<Tax_Code_Grouping>(); } }
		public Table<Tax_Code> Tax_Codes { get { return GetTable<Tax_Code>(); } }
		public Table<Tender_Code> Tender_Codes { get { return GetTable<Tender_Code>(); } }
		public Table<Tender_Codes_Location> Tender_Codes_Locations { get { return GetTable<Tender_Codes_Location>(); } }
		public Table<Textbook> Textbooks { get { return GetTable<Textbook>(); } }
		/// <summary>
		/// Views are exposed the same way as tables. The item export reads this one whole and
		/// passes it to Map.
		/// </summary>
		public Table<ThunderItemDiscontiuedVW> ThunderItemDiscontiuedVWs { get { return GetTable<ThunderItemDiscontiuedVW>(); } }
		public Table<ThunderReceiptTemplateVW> ThunderReceiptTemplateVWs { get { return GetTable<ThunderReceiptTemplateVW>(); } }
		public Table<ThunderReceiptVW> ThunderReceiptVWs { get { return GetTable<ThunderReceiptVW>(); } }
		public Table<ThunderRegisterTemplateVW> ThunderRegisterTemplateVWs { get { return GetTable<ThunderRegisterTemplateVW>(); } }
		public Table<ThunderRegisterVW> ThunderRegisterVWs { get { return GetTable<ThunderRegisterVW>(); } }
		public Table<Tradebook> Tradebooks { get { return GetTable<Tradebook>(); } }
		public Table<VW_DCC_LOOKUP> VW_DCC_LOOKUPs { get { return GetTable<VW_DCC_LOOKUP>(); } }
		public Table<VW_DCCITEMTAXTYPE> VW_DCCITEMTAXTYPEs { get { return GetTable<VW_DCCITEMTAXTYPE>(); } }
		public Table<VW_DCCLOCATION> VW_DCCLOCATIONs { get { return GetTable<VW_DCCLOCATION>(); } }
		public Table<VW_ITM_BARCODE_THUNDER> VW_ITM_BARCODE_THUNDERs { get { return GetTable<VW_ITM_BARCODE_THUNDER>(); } }
		public Table<Warranty> Warranties { get { return GetTable<Warranty>(); } }

		/// <summary>
		/// The A/R tender that a sale on the agency's account is taken with.
		/// </summary>
		[Function(Name="dbo.Get360ARTender", IsComposable=true)]
		[return: Parameter(DbType="Int")]
		public System.Nullable<int> Get360ARTender([Parameter(Name="AgencyID", DbType="Int")] System.Nullable<int> agencyID)
		{
			// ExecuteMethodCall reads the Function and Parameter attributes from the current
			// method, so the method must keep those attributes and its parameter order. Called
			// directly, it runs the function at once, and the ReturnValue is cast to int?, so a
			// NULL result becomes null.
			return (System.Nullable<int>)ExecuteMethodCall(this, (MethodInfo)MethodInfo.GetCurrentMethod(), agencyID).ReturnValue;
		}

		/// <summary>
		/// The permission groups of a cashier on a register, one row a group.
		/// </summary>
		[Function(Name="dbo.fnThunderCashierGetPermissions", IsComposable=true)]
		public IQueryable<fnThunderCashierGetPermissionsResult> fnThunderCashierGetPermissions([Parameter(Name="LocationID", DbType="Int")] System.Nullable<int> locationID, [Parameter(Name="POSID", DbType="Int")] System.Nullable<int> pOSID, [Parameter(Name="SUID", DbType="Int")] System.Nullable<int> sUID)
		{
			// CreateMethodCallQuery runs nothing by itself. It returns a query that can be
			// composed with others and runs when enumerated, passing the three ids as LocationID,
			// POSID and SUID.
			return CreateMethodCallQuery<fnThunderCashierGetPermissionsResult>(this, (MethodInfo)MethodInfo.GetCurrentMethod(), locationID, pOSID, sUID);
		}
	}

	public partial class fnThunderCashierGetPermissionsResult
	{
		/// <summary>
		/// Columns are bound by property name, so each name must match a column the function
		/// returns.
		/// </summary>
		[Column] public string GroupName { get; set; }
		[Column] public string GroupDesc { get; set; }
		/// <summary>
		/// Each Can column maps to a non-nullable int, so the function must return a value in every
		/// row for the result to be read.
		/// </summary>
		[Column] public int CanEditPrice { get; set; }
		[Column] public int CanEditTax { get; set; }
		[Column] public int CanEditCustomerName { get; set; }
		[Column] public int CanEditCustomerAddress { get; set; }
		[Column] public int CanInsertCustomer { get; set; }
		[Column] public int CanInsertCustomerAccount { get; set; }
	}
}
