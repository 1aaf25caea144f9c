/*
 * Maps the tax tables to LINQ to SQL entity classes. Item_Tax_Type owns its Item_Tax_Type_Grouping
 * rows by ItemTaxTypeID, and each grouping names a Tax_Code_Group for one location and POS.
 * Tax_Codes_Location and Tax_Jurisdiction point to the same Tax_Code_Group by TaxGroupID, and
 * Tax_Table owns the Tax_Code rows sharing its TaxTableID. State_Code stands alone with no
 * associations.
 */
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace WELTEREN.WPServer.Standard.ThunderExports
{
	/// <summary>
	/// A tax item: what an item is taxed as; its groupings give the tax groups per POS.
	/// </summary>
	[Table(Name="dbo.Item_Tax_Type")]
	public partial class Item_Tax_Type
	{
		/// <summary>
		/// Created with the object so the groupings set is never null; its setter uses Assign to
		/// refill this same set.
		/// </summary>
		private EntitySet<Item_Tax_Type_Grouping> _Item_Tax_Type_Groupings = new EntitySet<Item_Tax_Type_Grouping>();

		[Column(IsPrimaryKey=true)] public int ItemTaxTypeID { get; set; }
		[Column] public string Description { get; set; }

		/// <summary>
		/// Loads every grouping whose ItemTaxTypeID equals this row's key, across all locations and
		/// POS values.
		/// </summary>
		[Association(Name="Item_Tax_Type_Item_Tax_Type_Grouping", Storage="_Item_Tax_Type_Groupings", ThisKey="ItemTaxTypeID", OtherKey="ItemTaxTypeID")]
		public EntitySet<Item_Tax_Type_Grouping> Item_Tax_Type_Groupings { get { return _Item_Tax_Type_Groupings; } set { _Item_Tax_Type_Groupings.Assign(value); } }
	}

	[Table(Name="dbo.Item_Tax_Type_Grouping")]
	public partial class Item_Tax_Type_Grouping
	{
		private EntityRef<Tax_Code_Group> _Tax_Code_Group;

		[Column(IsPrimaryKey=true)] public int ItemTaxTypeGroupingID { get; set; }
		[Column] public int ItemTaxTypeID { get; set; }
		/// <summary>
		/// TaxGroupID, LocationID and POSID together say which tax group applies to this tax item
		/// at one location and POS.
		/// </summary>
		[Column] public int TaxGroupID { get; set; }
		[Column] public int LocationID { get; set; }
		[Column] public int POSID { get; set; }

		/// <summary>
		/// Resolves TaxGroupID to its Tax_Code_Group; the same key also links Tax_Codes_Location
		/// and Tax_Jurisdiction to that group.
		/// </summary>
		[Association(Name="Tax_Code_Group_Item_Tax_Type_Grouping", Storage="_Tax_Code_Group", ThisKey="TaxGroupID", OtherKey="TaxGroupID", IsForeignKey=true)]
		public Tax_Code_Group Tax_Code_Group { get { return _Tax_Code_Group.Entity; } set { _Tax_Code_Group.Entity = value; } }
	}

	/// <summary>
	/// A tax group at a location; fDisabled 1 switches it off there.
	/// </summary>
	[Table(Name="dbo.Tax_Codes_Location")]
	public partial class Tax_Codes_Location
	{
		private EntityRef<Tax_Code_Group> _Tax_Code_Group;

		[Column(IsPrimaryKey=true)] public int TaxCodeLocID { get; set; }
		[Column] public int TaxGroupID { get; set; }
		[Column] public int LocationID { get; set; }
		/// <summary>
		/// A byte flag rather than a bool, read per location.
		/// </summary>
		[Column] public byte fDisabled { get; set; }

		[Association(Name="Tax_Code_Group_Tax_Codes_Location", Storage="_Tax_Code_Group", ThisKey="TaxGroupID", OtherKey="TaxGroupID", IsForeignKey=true)]
		public Tax_Code_Group Tax_Code_Group { get { return _Tax_Code_Group.Entity; } set { _Tax_Code_Group.Entity = value; } }
	}

	[Table(Name="dbo.Tax_Jurisdiction")]
	public partial class Tax_Jurisdiction
	{
		/// <summary>
		/// Each jurisdiction row names exactly one tax group through the non-nullable TaxGroupID.
		/// </summary>
		private EntityRef<Tax_Code_Group> _Tax_Code_Group;

		[Column(IsPrimaryKey=true)] public int TaxJurisdictionID { get; set; }
		[Column] public int TaxGroupID { get; set; }

		[Association(Name="Tax_Code_Group_Tax_Jurisdiction", Storage="_Tax_Code_Group", ThisKey="TaxGroupID", OtherKey="TaxGroupID", IsForeignKey=true)]
		public Tax_Code_Group Tax_Code_Group { get { return _Tax_Code_Group.Entity; } set { _Tax_Code_Group.Entity = value; } }
	}

	/// <summary>
	/// A bracket tax table: TaxTable holds up to 100 sale amounts as doubles, the amount that
	/// raises the tax by one more cent each.
	/// </summary>
	[Table(Name="dbo.Tax_Table")]
	public partial class Tax_Table
	{
		private EntitySet<Tax_Code> _Tax_Codes = new EntitySet<Tax_Code>();

		[Column(IsPrimaryKey=true)] public int TaxTableID { get; set; }
		[Column] public string TaxTableDesc { get; set; }
		/// <summary>
		/// System.Data.Linq.Binary is an immutable wrapper over the bytes, so changing the table
		/// means assigning a new Binary instance.
		/// </summary>
		[Column] public Binary TaxTable { get; set; }

		/// <summary>
		/// Loads every Tax_Code whose TaxTableID equals this table's key; the set is created with
		/// the object and refilled by Assign.
		/// </summary>
		[Association(Name="Tax_Table_Tax_Code", Storage="_Tax_Codes", ThisKey="TaxTableID", OtherKey="TaxTableID")]
		public EntitySet<Tax_Code> Tax_Codes { get { return _Tax_Codes; } set { _Tax_Codes.Assign(value); } }
	}

	[Table(Name="dbo.State_Code")]
	public partial class State_Code
	{
		/// <summary>
		/// Plain lookup row with no associations; the numeric code is the key and StateAbbrev is
		/// its text.
		/// </summary>
		[Column(IsPrimaryKey=true)] public int StateCode { get; set; }
		[Column] public string StateAbbrev { get; set; }
	}
}
