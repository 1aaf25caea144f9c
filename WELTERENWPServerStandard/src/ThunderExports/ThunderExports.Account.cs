/*
 * LINQ to SQL mappings for account tables: agency fee codes and membership-account DCC discounts,
 * each linked to its parent through an EntityRef, plus a plain instructor table.
 */
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace WELTEREN.WPServer.Standard.ThunderExports
{
	/// <summary>
	/// A fee code an A/R account may buy, by its description.
	/// </summary>
	[Table(Name="dbo.Acct_Agency_NonMerch")]
	public partial class Acct_Agency_NonMerch
	{
		/// <summary>
		/// Holds the agency loaded through the association on AgencyID. When AgencyID is null there
		/// is no agency to load, and the property returns null.
		/// </summary>
		private EntityRef<Acct_Agency> _Acct_Agency;

		[Column(IsPrimaryKey=true)] public int AgencyNonMerchID { get; set; }
		[Column] public System.Nullable<int> AgencyID { get; set; }
		[Column] public string FeeCodeDescr { get; set; }

		[Association(Name="Acct_Agency_Acct_Agency_NonMerch", Storage="_Acct_Agency", ThisKey="AgencyID", OtherKey="AgencyID", IsForeignKey=true)]
		public Acct_Agency Acct_Agency { get { return _Acct_Agency.Entity; } set { _Acct_Agency.Entity = value; } }
	}

	/// <summary>
	/// A DCC discount of a membership account.
	/// </summary>
	[Table(Name="dbo.Acct_Memb_Acct_DCC")]
	public partial class Acct_Memb_Acct_DCC
	{
		/// <summary>
		/// Backing store for the account association. MemAcctID is not nullable, so every row
		/// carries an account key.
		/// </summary>
		private EntityRef<Acct_Memb_Account> _Acct_Memb_Account;

		[Column(IsPrimaryKey=true)] public int MemAcctDCCID { get; set; }
		[Column] public int MemAcctID { get; set; }
		[Column] public System.Nullable<int> DCCID { get; set; }
		[Column] public System.Nullable<int> DCCMask { get; set; }
		[Column] public System.Nullable<decimal> Discount { get; set; }

		[Association(Name="Acct_Memb_Account_Acct_Memb_Acct_DCC", Storage="_Acct_Memb_Account", ThisKey="MemAcctID", OtherKey="MemAcctID", IsForeignKey=true)]
		public Acct_Memb_Account Acct_Memb_Account { get { return _Acct_Memb_Account.Entity; } set { _Acct_Memb_Account.Entity = value; } }
	}

	[Table(Name="dbo.Instructor")]
	public partial class Instructor
	{
		/// <summary>
		/// The key is decimal, not int, so joins on it must use a decimal value.
		/// </summary>
		[Column(IsPrimaryKey=true)] public decimal InstructorID { get; set; }
		[Column] public string InstructorName { get; set; }
		[Column] public string InstructorEmail { get; set; }
	}
}
