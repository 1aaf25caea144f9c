using System;
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace WELTEREN.WPServer.Standard.ThunderExports
{
	/// <summary>
	/// A pending change for the registers of a location: Type says what changed, Code its key,
	/// Pos_Flag which registers (one bit each) still have to receive it. tmDate is the row version
	/// that orders the changes.
	/// </summary>
	[Table(Name="dbo.POS_Update")]
	public partial class Pos_Update
	{
		[Column(IsPrimaryKey=true, IsDbGenerated=true)] public decimal PUPDID { get; set; }
		[Column] public decimal LocationID { get; set; }
		[Column] public int Pos_Flag { get; set; }
		[Column] public int Type { get; set; }
		[Column] public int Code { get; set; }
		[Column] public System.Nullable<byte> fDelete { get; set; }
		[Column] public string DeleteKey { get; set; }
		[Column(DbType="rowversion NOT NULL", IsDbGenerated=true, IsVersion=true, CanBeNull=false)] public Binary tmDate { get; set; }
	}

	/// <summary>
	/// One opening of a register; it is open while CloseDate is null.
	/// </summary>
	[Table(Name="dbo.POS_Open_History")]
	public partial class POS_Open_History
	{
		[Column(IsPrimaryKey=true)] public int POSHistoryID { get; set; }
		[Column] public int POSID { get; set; }
		[Column] public System.Nullable<DateTime> OpenDate { get; set; }
		[Column] public System.Nullable<DateTime> CloseDate { get; set; }
	}

	[Table(Name="dbo.Location")]
	public partial class Location
	{
		private EntitySet<CR_Location> _CR_Locations = new EntitySet<CR_Location>();

		[Column(IsPrimaryKey=true)] public decimal LocationID { get; set; }
		[Column] public string Description { get; set; }
		[Column] public string ShortDescription { get; set; }
		[Column] public string Abbreviation { get; set; }
		[Column] public int StoreNumber { get; set; }

		[Association(Name="Location_CR_Location", Storage="_CR_Locations", ThisKey="LocationID", OtherKey="LocationID")]
		public EntitySet<CR_Location> CR_Locations { get { return _CR_Locations; } set { _CR_Locations.Assign(value); } }
	}

	[Table(Name="dbo.Store_Information_Table")]
	public partial class Store_Information_Table
	{
		[Column(IsPrimaryKey=true)] public int LocationID { get; set; }
		[Column] public string MailState { get; set; }
		[Column] public string MailPostalCode { get; set; }
	}

	/// <summary>
	/// A POS of a location; POSNum is its number within the location (its bit in Pos_Flag).
	/// </summary>
	[Table(Name="dbo.POS_Setup")]
	public partial class POS_Setup
	{
		[Column(IsPrimaryKey=true)] public int POSID { get; set; }
		[Column] public int LocationID { get; set; }
		[Column] public int POSNum { get; set; }
		[Column] public string Description { get; set; }
	}

	[Table(Name="dbo.POS_Register")]
	public partial class POS_Register
	{
		[Column(IsPrimaryKey=true)] public int RegisterID { get; set; }
		[Column] public int POSID { get; set; }
	}

	[Table(Name="dbo.POS_Register_Access")]
	public partial class POS_Register_Access
	{
		[Column(IsPrimaryKey=true)] public int RegAccessID { get; set; }
		[Column] public int RegisterID { get; set; }
		[Column] public int UserID { get; set; }
	}

	/// <summary>
	/// A fee code: non-merchandise (FeeCodeTypeID 4), or a pay in (PayCodeTypeID 1) or pay out (2).
	/// </summary>
	[Table(Name="dbo.POS_Fee_Code")]
	public partial class POS_Fee_Code
	{
		[Column(IsPrimaryKey=true)] public int FeeCodeID { get; set; }
		[Column] public System.Nullable<int> LocationID { get; set; }
		[Column] public string Description { get; set; }
		[Column] public System.Nullable<decimal> Price { get; set; }
		[Column] public System.Nullable<int> FeeCodeTypeID { get; set; }
		[Column] public System.Nullable<int> PayCodeTypeID { get; set; }
		[Column] public System.Nullable<int> TaxCodeID { get; set; }
		[Column] public System.Nullable<byte> fDiscAllowed { get; set; }
		[Column] public System.Nullable<byte> fRefundable { get; set; }
		[Column] public System.Nullable<int> fDualReceipt { get; set; }
		[Column] public System.Nullable<byte> fAccount { get; set; }
	}

	[Table(Name="dbo.POS_QuickSKU")]
	public partial class POS_QuickSKU
	{
		[Column(IsPrimaryKey=true)] public int QuickSKU { get; set; }
		[Column] public int SKU { get; set; }
	}

	[Table(Name="dbo.POS_Receipt_Header")]
	public partial class POS_Receipt_Header
	{
		[Column(IsPrimaryKey=true)] public int ReceiptTemplateID { get; set; }
		[Column(IsPrimaryKey=true)] public int Seq { get; set; }
		[Column] public string Line { get; set; }
	}

	[Table(Name="dbo.POS_Receipt_Footer")]
	public partial class POS_Receipt_Footer
	{
		[Column(IsPrimaryKey=true)] public int ReceiptTemplateID { get; set; }
		[Column(IsPrimaryKey=true)] public int Seq { get; set; }
		[Column] public string Line { get; set; }
	}

	[Table(Name="dbo.POS_Receipt_Insert_Prompts")]
	public partial class POS_Receipt_Insert_Prompt
	{
		[Column] public int ReceiptTemplateID { get; set; }
		[Column] public string PromptText { get; set; }
	}

	/// <summary>
	/// The receipt templates as the registers know them (ThunderExportTender.cs has the same
	/// view for Entity Framework).
	/// </summary>
	[Table(Name="dbo.ThunderReceiptVW")]
	public partial class ThunderReceiptVW
	{
		[Column(IsPrimaryKey=true)] public int ReceiptTemplateID { get; set; }
		[Column] public string Name { get; set; }
		[Column] public int ReceiptType { get; set; }
		[Column] public string UniqueId { get; set; }
		[Column] public int HasGiftVersion { get; set; }
		[Column] public System.Nullable<int> ReceiptTemplateType { get; set; }
	}

	/// <summary>
	/// The detail lines of a receipt template.
	/// </summary>
	[Table(Name="dbo.ThunderReceiptTemplateVW")]
	public partial class ThunderReceiptTemplateVW
	{
		[Column(IsPrimaryKey=true)] public int Id { get; set; }
		[Column] public int ReceiptTemplateID { get; set; }
		[Column] public System.Nullable<int> ReceiptDetailType { get; set; }
		[Column] public System.Nullable<int> Justification { get; set; }
		[Column] public string Text { get; set; }
		[Column] public int GiftReceiptOption { get; set; }
		[Column] public int ReceiptTypeID { get; set; }
	}

	/// <summary>
	/// The registers of the POS.
	/// </summary>
	[Table(Name="dbo.ThunderRegisterVW")]
	public partial class ThunderRegisterVW
	{
		[Column(IsPrimaryKey=true)] public int RegisterID { get; set; }
		[Column] public string UniqueId { get; set; }
		[Column] public int POSID { get; set; }
		[Column] public string RegisterName { get; set; }
		[Column] public string RegisterDescr { get; set; }
		[Column] public byte fActive { get; set; }
		[Column] public string TerminalId { get; set; }
	}

	/// <summary>
	/// The receipt template a register prints for each receipt type.
	/// </summary>
	[Table(Name="dbo.ThunderRegisterTemplateVW")]
	public partial class ThunderRegisterTemplateVW
	{
		[Column(IsPrimaryKey=true)] public int RegisterID { get; set; }
		[Column(IsPrimaryKey=true)] public int ReceiptTypeID { get; set; }
		[Column] public int ReceiptTemplateID { get; set; }
		[Column] public string ReceiptUniqueID { get; set; }
	}
}
