/*
 * Maps one row of the dbo.Acct_Agency table to a LINQ to SQL entity. Scalar columns are stored in
 * private fields that LINQ to SQL reads and writes directly when it loads or syncs a row. Every
 * public setter first checks whether the value really differs. If it does, the setter raises
 * PropertyChanging, stores the value and then raises PropertyChanged with the property name. Five
 * EntitySet collections hold the child rows that share this agency's AgencyID. Their attach and
 * detach callbacks keep each child's Acct_Agency back-reference pointing at this agency while it
 * is in the set.
 */
namespace WELTEREN.WPServer.Standard.ThunderExports
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Data;
	using System.Linq.Expressions;
	using System.ComponentModel;
	using System;

	/// <summary>
	/// The table name in the mapping is what LINQ to SQL uses in generated SQL. Implementing both
	/// change interfaces lets a DataContext learn of edits from the events instead of having to
	/// compare the whole object.
	/// </summary>
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.Acct_Agency")]
	public class Acct_Agency : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		/// <summary>
		/// One shared args object with an empty property name serves every PropertyChanging call,
		/// so no args instance is allocated per edit. Listeners therefore cannot tell from this
		/// event which property is about to change.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		/// <summary>
		/// Holds the identity key; on a new, unsaved instance it stays at the int default of 0
		/// until an insert writes the generated value back.
		/// </summary>
		private int _AgencyID;
		
		/// <summary>
		/// The Nullable fields map to columns that allow NULL; null means the column holds no
		/// value, which is distinct from 0.
		/// </summary>
		private System.Nullable<int> _AgencyBillingID;
		
		private System.Nullable<int> _MaxDays;
		
		private System.Nullable<int> _Priority;
		
		private System.Nullable<int> _StatementCodeID;
		
		private System.Nullable<int> _AcctTermID;
		
		private System.Nullable<int> _DiscountCodeID;
		
		/// <summary>
		/// Decimal fields for Money columns: SQL Server money keeps four decimal places.
		/// </summary>
		private System.Nullable<decimal> _ChangeLimit;
		
		private System.Nullable<decimal> _CreditLimit;
		
		private System.Nullable<decimal> _MimimumCharge;
		
		private System.Nullable<decimal> _FinanceRate;
		
		private string _AgencyNumber;
		
		private string _FedTaxNumber;
		
		private string _Contact;
		
		private string _Name;
		
		private string _Address;
		
		private string _City;
		
		private string _State;
		
		private string _Country;
		
		private string _PostalCode;
		
		private string _Phone1;
		
		private string _Phone2;
		
		private string _Phone3;
		
		private string _Ext1;
		
		private string _Ext2;
		
		private string _Ext3;
		
		private string _txComment;
		
		private int _AgencyTypeID;
		
		/// <summary>
		/// The f-prefixed TinyInt fields hold byte values in the range 0 to 255; nothing in this
		/// class limits them to 0 and 1.
		/// </summary>
		private System.Nullable<byte> _fTaxExempt;
		
		private System.Nullable<byte> _fBalanceType;
		
		private System.Nullable<byte> _fBilling;
		
		private System.Nullable<byte> _fSetCredLimit;
		
		private System.Nullable<byte> _fStatus;
		
		private System.Nullable<byte> _fDebit;
		
		private System.Nullable<byte> _fFinanceType;
		
		private System.Nullable<byte> _fFinanceCharge;
		
		private System.Nullable<byte> _fPageBreak;
		
		private System.Nullable<int> _TenderCode;
		
		private System.Nullable<int> _DiscountType;
		
		private System.Nullable<int> _PrintInvoice;
		
		private System.Nullable<byte> _fPermitChgDue;
		
		private System.Nullable<byte> _fOpenDrawer;
		
		private System.Nullable<byte> _fRefRequired;
		
		private System.Nullable<byte> _fAccessibleOnline;
		
		private System.Nullable<byte> _fAllowLimitChg;
		
		/// <summary>
		/// Non-nullable int and byte fields map to NOT NULL columns. A new entity whose code never
		/// sets them sends 0 for each one on insert.
		/// </summary>
		private int _HalfReceiptTemplateID;
		
		private int _FullReceiptTemplateID;
		
		private System.Nullable<byte> _fInvoiceInAR;
		
		private int _NonMerchOptID;
		
		/// <summary>
		/// Plain byte, not Nullable, because the column is TinyInt NOT NULL; compare the nullable
		/// flag fields above.
		/// </summary>
		private byte _fPrintBalance;
		
		private byte _fDispCustCmnt;
		
		private byte _fPrtCustCmnt;
		
		private byte _PrtStartExpDate;
		
		private int _TextbookValidation;
		
		private byte _ValidateTextbooksOnly;
		
		/// <summary>
		/// The five EntitySets below hold child rows joined to this agency by AgencyID. Each is
		/// created once in the constructor and never replaced, because the property setters only
		/// reassign their contents.
		/// </summary>
		private EntitySet<Acct_Agency_DCC> _Acct_Agency_DCCs;
		
		private EntitySet<Acct_Agency_Customer> _Acct_Agency_Customers;
		
		private EntitySet<Rental_History> _Rental_Histories;
		
		private EntitySet<Rental_Setup_Po> _Rental_Setup_Pos;
		
		private EntitySet<Acct_Agency_NonMerch> _Acct_Agency_NonMerches;

		
		/// <summary>
		/// The constructor only builds the child collections; every scalar field keeps its type
		/// default (null, 0 or null string).
		/// </summary>
		public Acct_Agency()
		{
			// Each EntitySet gets two callbacks: the first runs when an entity is added and the
			// second when one is removed. That is how adding a child to the set also sets the
			// child's reference back to this agency.
			this._Acct_Agency_DCCs = new EntitySet<Acct_Agency_DCC>(new Action<Acct_Agency_DCC>(this.attach_Acct_Agency_DCCs), new Action<Acct_Agency_DCC>(this.detach_Acct_Agency_DCCs));
			this._Acct_Agency_Customers = new EntitySet<Acct_Agency_Customer>(new Action<Acct_Agency_Customer>(this.attach_Acct_Agency_Customers), new Action<Acct_Agency_Customer>(this.detach_Acct_Agency_Customers));
			this._Rental_Histories = new EntitySet<Rental_History>(new Action<Rental_History>(this.attach_Rental_Histories), new Action<Rental_History>(this.detach_Rental_Histories));
			this._Rental_Setup_Pos = new EntitySet<Rental_Setup_Po>(new Action<Rental_Setup_Po>(this.attach_Rental_Setup_Pos), new Action<Rental_Setup_Po>(this.detach_Rental_Setup_Pos));
			this._Acct_Agency_NonMerches = new EntitySet<Acct_Agency_NonMerch>(new Action<Acct_Agency_NonMerch>(this.attach_Acct_Agency_NonMerches), new Action<Acct_Agency_NonMerch>(this.detach_Acct_Agency_NonMerches));
		}

		/// <summary>
		/// IsDbGenerated plus AutoSync.OnInsert means SQL Server assigns the IDENTITY value and
		/// LINQ to SQL copies it into _AgencyID after the insert. Because Storage names the field,
		/// that copy skips the setter and raises no events. This property is also the ThisKey of
		/// all five associations below.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_AgencyID", AutoSync=AutoSync.OnInsert, DbType="Int NOT NULL IDENTITY", IsPrimaryKey=true, IsDbGenerated=true)]
		public int AgencyID
		{
			get
			{
				return this._AgencyID;
			}
			set
			{
				// An unchanged value returns early, so assigning the same ID raises no events.
				if ((this._AgencyID != value))
				{
					// PropertyChanging must fire before the field is overwritten so a listener can
					// still read the old value; reversing these two lines would give it the new
					// one.
					this.SendPropertyChanging();
					this._AgencyID = value;
					// PropertyChanged fires only after the store, so handlers that read the
					// property see the new value.
					this.SendPropertyChanged("AgencyID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_AgencyBillingID", DbType="Int")]
		public System.Nullable<int> AgencyBillingID
		{
			get
			{
				return this._AgencyBillingID;
			}
			set
			{
				// The != here is the lifted Nullable comparison. null vs null counts as equal and
				// raises nothing. null vs 5 counts as different and raises both events, as does 5
				// vs null.
				if ((this._AgencyBillingID != value))
				{
					this.SendPropertyChanging();
					this._AgencyBillingID = value;
					this.SendPropertyChanged("AgencyBillingID");
				}
			}
		}
		
		/// <summary>
		/// MaxDays through DiscountCodeID repeat the same check, notify, store and notify pattern
		/// on nullable Int columns.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_MaxDays", DbType="Int")]
		public System.Nullable<int> MaxDays
		{
			get
			{
				return this._MaxDays;
			}
			set
			{
				if ((this._MaxDays != value))
				{
					this.SendPropertyChanging();
					this._MaxDays = value;
					this.SendPropertyChanged("MaxDays");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Priority", DbType="Int")]
		public System.Nullable<int> Priority
		{
			get
			{
				return this._Priority;
			}
			set
			{
				if ((this._Priority != value))
				{
					this.SendPropertyChanging();
					this._Priority = value;
					this.SendPropertyChanged("Priority");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_StatementCodeID", DbType="Int")]
		public System.Nullable<int> StatementCodeID
		{
			get
			{
				return this._StatementCodeID;
			}
			set
			{
				if ((this._StatementCodeID != value))
				{
					this.SendPropertyChanging();
					this._StatementCodeID = value;
					this.SendPropertyChanged("StatementCodeID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_AcctTermID", DbType="Int")]
		public System.Nullable<int> AcctTermID
		{
			get
			{
				return this._AcctTermID;
			}
			set
			{
				if ((this._AcctTermID != value))
				{
					this.SendPropertyChanging();
					this._AcctTermID = value;
					this.SendPropertyChanged("AcctTermID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_DiscountCodeID", DbType="Int")]
		public System.Nullable<int> DiscountCodeID
		{
			get
			{
				return this._DiscountCodeID;
			}
			set
			{
				if ((this._DiscountCodeID != value))
				{
					this.SendPropertyChanging();
					this._DiscountCodeID = value;
					this.SendPropertyChanged("DiscountCodeID");
				}
			}
		}
		
		/// <summary>
		/// Decimal equality compares numeric value, not scale. If 10.0 is stored and 10.00 is
		/// assigned, the check finds them equal and nothing fires, so the stored scale stays as it
		/// was.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ChangeLimit", DbType="Money")]
		public System.Nullable<decimal> ChangeLimit
		{
			get
			{
				return this._ChangeLimit;
			}
			set
			{
				if ((this._ChangeLimit != value))
				{
					this.SendPropertyChanging();
					this._ChangeLimit = value;
					this.SendPropertyChanged("ChangeLimit");
				}
			}
		}
		
		/// <summary>
		/// Same money pattern as ChangeLimit; the setter does not check sign or relate this value
		/// to any other field.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CreditLimit", DbType="Money")]
		public System.Nullable<decimal> CreditLimit
		{
			get
			{
				return this._CreditLimit;
			}
			set
			{
				if ((this._CreditLimit != value))
				{
					this.SendPropertyChanging();
					this._CreditLimit = value;
					this.SendPropertyChanged("CreditLimit");
				}
			}
		}
		
		/// <summary>
		/// The property keeps the column's spelling MimimumCharge; any query or binding must use
		/// that exact name.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_MimimumCharge", DbType="Money")]
		public System.Nullable<decimal> MimimumCharge
		{
			get
			{
				return this._MimimumCharge;
			}
			set
			{
				if ((this._MimimumCharge != value))
				{
					this.SendPropertyChanging();
					this._MimimumCharge = value;
					this.SendPropertyChanged("MimimumCharge");
				}
			}
		}
		
		/// <summary>
		/// Decimal(7,4) allows three digits before the point and four after, so 999.9999 is the
		/// largest magnitude the column holds. The setter itself accepts any decimal.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_FinanceRate", DbType="Decimal(7,4)")]
		public System.Nullable<decimal> FinanceRate
		{
			get
			{
				return this._FinanceRate;
			}
			set
			{
				if ((this._FinanceRate != value))
				{
					this.SendPropertyChanging();
					this._FinanceRate = value;
					this.SendPropertyChanged("FinanceRate");
				}
			}
		}
		
		/// <summary>
		/// Char(26) is fixed-length, so SQL Server pads shorter values with trailing spaces. A
		/// value read back can differ from the unpadded string that was assigned.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_AgencyNumber", DbType="Char(26)")]
		public string AgencyNumber
		{
			get
			{
				return this._AgencyNumber;
			}
			set
			{
				// String != is an ordinal value comparison. "ABC" vs "abc" counts as a change, and
				// so does null vs the empty string.
				if ((this._AgencyNumber != value))
				{
					this.SendPropertyChanging();
					this._AgencyNumber = value;
					this.SendPropertyChanged("AgencyNumber");
				}
			}
		}
		
		/// <summary>
		/// Same fixed-length Char handling as AgencyNumber, here at 15 characters.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_FedTaxNumber", DbType="Char(15)")]
		public string FedTaxNumber
		{
			get
			{
				return this._FedTaxNumber;
			}
			set
			{
				if ((this._FedTaxNumber != value))
				{
					this.SendPropertyChanging();
					this._FedTaxNumber = value;
					this.SendPropertyChanged("FedTaxNumber");
				}
			}
		}
		
		/// <summary>
		/// The VarChar lengths on this and the following string columns are enforced only by the
		/// database; no setter checks string length.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Contact", DbType="VarChar(80)")]
		public string Contact
		{
			get
			{
				return this._Contact;
			}
			set
			{
				if ((this._Contact != value))
				{
					this.SendPropertyChanging();
					this._Contact = value;
					this.SendPropertyChanged("Contact");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Name", DbType="VarChar(80)")]
		public string Name
		{
			get
			{
				return this._Name;
			}
			set
			{
				if ((this._Name != value))
				{
					this.SendPropertyChanging();
					this._Name = value;
					this.SendPropertyChanged("Name");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Address", DbType="VarChar(255)")]
		public string Address
		{
			get
			{
				return this._Address;
			}
			set
			{
				if ((this._Address != value))
				{
					this.SendPropertyChanging();
					this._Address = value;
					this.SendPropertyChanged("Address");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_City", DbType="VarChar(40)")]
		public string City
		{
			get
			{
				return this._City;
			}
			set
			{
				if ((this._City != value))
				{
					this.SendPropertyChanging();
					this._City = value;
					this.SendPropertyChanged("City");
				}
			}
		}
		
		/// <summary>
		/// VarChar(4) leaves room for at most four characters.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_State", DbType="VarChar(4)")]
		public string State
		{
			get
			{
				return this._State;
			}
			set
			{
				if ((this._State != value))
				{
					this.SendPropertyChanging();
					this._State = value;
					this.SendPropertyChanged("State");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Country", DbType="VarChar(24)")]
		public string Country
		{
			get
			{
				return this._Country;
			}
			set
			{
				if ((this._Country != value))
				{
					this.SendPropertyChanging();
					this._Country = value;
					this.SendPropertyChanged("Country");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_PostalCode", DbType="VarChar(20)")]
		public string PostalCode
		{
			get
			{
				return this._PostalCode;
			}
			set
			{
				if ((this._PostalCode != value))
				{
					this.SendPropertyChanging();
					this._PostalCode = value;
					this.SendPropertyChanged("PostalCode");
				}
			}
		}
		
		/// <summary>
		/// Phone1 to Phone3 and Ext1 to Ext3 are independent columns; nothing here pairs an
		/// extension with its phone number.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Phone1", DbType="VarChar(16)")]
		public string Phone1
		{
			get
			{
				return this._Phone1;
			}
			set
			{
				if ((this._Phone1 != value))
				{
					this.SendPropertyChanging();
					this._Phone1 = value;
					this.SendPropertyChanged("Phone1");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Phone2", DbType="VarChar(16)")]
		public string Phone2
		{
			get
			{
				return this._Phone2;
			}
			set
			{
				if ((this._Phone2 != value))
				{
					this.SendPropertyChanging();
					this._Phone2 = value;
					this.SendPropertyChanged("Phone2");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Phone3", DbType="VarChar(16)")]
		public string Phone3
		{
			get
			{
				return this._Phone3;
			}
			set
			{
				if ((this._Phone3 != value))
				{
					this.SendPropertyChanging();
					this._Phone3 = value;
					this.SendPropertyChanged("Phone3");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Ext1", DbType="VarChar(6)")]
		public string Ext1
		{
			get
			{
				return this._Ext1;
			}
			set
			{
				if ((this._Ext1 != value))
				{
					this.SendPropertyChanging();
					this._Ext1 = value;
					this.SendPropertyChanged("Ext1");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Ext2", DbType="VarChar(6)")]
		public string Ext2
		{
			get
			{
				return this._Ext2;
			}
			set
			{
				if ((this._Ext2 != value))
				{
					this.SendPropertyChanging();
					this._Ext2 = value;
					this.SendPropertyChanged("Ext2");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Ext3", DbType="VarChar(6)")]
		public string Ext3
		{
			get
			{
				return this._Ext3;
			}
			set
			{
				if ((this._Ext3 != value))
				{
					this.SendPropertyChanging();
					this._Ext3 = value;
					this.SendPropertyChanged("Ext3");
				}
			}
		}
		
		/// <summary>
		/// The property name keeps the column's lowercase tx prefix, and the string passed to
		/// SendPropertyChanged matches it exactly.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_txComment", DbType="VarChar(255)")]
		public string txComment
		{
			get
			{
				return this._txComment;
			}
			set
			{
				if ((this._txComment != value))
				{
					this.SendPropertyChanging();
					this._txComment = value;
					this.SendPropertyChanged("txComment");
				}
			}
		}
		
		/// <summary>
		/// Non-nullable int, so the check uses plain int comparison and the column can never be
		/// sent as NULL.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_AgencyTypeID", DbType="Int NOT NULL")]
		public int AgencyTypeID
		{
			get
			{
				return this._AgencyTypeID;
			}
			set
			{
				if ((this._AgencyTypeID != value))
				{
					this.SendPropertyChanging();
					this._AgencyTypeID = value;
					this.SendPropertyChanged("AgencyTypeID");
				}
			}
		}
		
		
		/// <summary>
		/// The nullable TinyInt flags below all follow the same pattern: null, 0 and 1 are three
		/// distinct values to the change check.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_fTaxExempt", DbType="TinyInt")]
		public System.Nullable<byte> fTaxExempt
		{
			get
			{
				return this._fTaxExempt;
			}
			set
			{
				if ((this._fTaxExempt != value))
				{
					this.SendPropertyChanging();
					this._fTaxExempt = value;
					this.SendPropertyChanged("fTaxExempt");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_fBalanceType", DbType="TinyInt")]
		public System.Nullable<byte> fBalanceType
		{
			get
			{
				return this._fBalanceType;
			}
			set
			{
				if ((this._fBalanceType != value))
				{
					this.SendPropertyChanging();
					this._fBalanceType = value;
					this.SendPropertyChanged("fBalanceType");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_fBilling", DbType="TinyInt")]
		public System.Nullable<byte> fBilling
		{
			get
			{
				return this._fBilling;
			}
			set
			{
				if ((this._fBilling != value))
				{
					this.SendPropertyChanging();
					this._fBilling = value;
					this.SendPropertyChanged("fBilling");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_fSetCredLimit", DbType="TinyInt")]
		public System.Nullable<byte> fSetCredLimit
		{
			get
			{
				return this._fSetCredLimit;
			}
			set
			{
				if ((this._fSetCredLimit != value))
				{
					this.SendPropertyChanging();
					this._fSetCredLimit = value;
					this.SendPropertyChanged("fSetCredLimit");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_fStatus", DbType="TinyInt")]
		public System.Nullable<byte> fStatus
		{
			get
			{
				return this._fStatus;
			}
			set
			{
				if ((this._fStatus != value))
				{
					this.SendPropertyChanging();
					this._fStatus = value;
					this.SendPropertyChanged("fStatus");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_fDebit", DbType="TinyInt")]
		public System.Nullable<byte> fDebit
		{
			get
			{
				return this._fDebit;
			}
			set
			{
				if ((this._fDebit != value))
				{
					this.SendPropertyChanging();
					this._fDebit = value;
					this.SendPropertyChanged("fDebit");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_fFinanceType", DbType="TinyInt")]
		public System.Nullable<byte> fFinanceType
		{
			get
			{
				return this._fFinanceType;
			}
			set
			{
				if ((this._fFinanceType != value))
				{
					this.SendPropertyChanging();
					this._fFinanceType = value;
					this.SendPropertyChanged("fFinanceType");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_fFinanceCharge", DbType="TinyInt")]
		public System.Nullable<byte> fFinanceCharge
		{
			get
			{
				return this._fFinanceCharge;
			}
			set
			{
				if ((this._fFinanceCharge != value))
				{
					this.SendPropertyChanging();
					this._fFinanceCharge = value;
					this.SendPropertyChanged("fFinanceCharge");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_fPageBreak", DbType="TinyInt")]
		public System.Nullable<byte> fPageBreak
		{
			get
			{
				return this._fPageBreak;
			}
			set
			{
				if ((this._fPageBreak != value))
				{
					this.SendPropertyChanging();
					this._fPageBreak = value;
					this.SendPropertyChanged("fPageBreak");
				}
			}
		}
		
		/// <summary>
		/// TenderCode, DiscountType and PrintInvoice are nullable Int columns, although
		/// PrintInvoice's name reads like a flag.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_TenderCode", DbType="Int")]
		public System.Nullable<int> TenderCode
		{
			get
			{
				return this._TenderCode;
			}
			set
			{
				if ((this._TenderCode != value))
				{
					this.SendPropertyChanging();
					this._TenderCode = value;
					this.SendPropertyChanged("TenderCode");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_DiscountType", DbType="Int")]
		public System.Nullable<int> DiscountType
		{
			get
			{
				return this._DiscountType;
			}
			set
			{
				if ((this._DiscountType != value))
				{
					this.SendPropertyChanging();
					this._DiscountType = value;
					this.SendPropertyChanged("DiscountType");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_PrintInvoice", DbType="Int")]
		public System.Nullable<int> PrintInvoice
		{
			get
			{
				return this._PrintInvoice;
			}
			set
			{
				if ((this._PrintInvoice != value))
				{
					this.SendPropertyChanging();
					this._PrintInvoice = value;
					this.SendPropertyChanged("PrintInvoice");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_fPermitChgDue", DbType="TinyInt")]
		public System.Nullable<byte> fPermitChgDue
		{
			get
			{
				return this._fPermitChgDue;
			}
			set
			{
				if ((this._fPermitChgDue != value))
				{
					this.SendPropertyChanging();
					this._fPermitChgDue = value;
					this.SendPropertyChanged("fPermitChgDue");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_fOpenDrawer", DbType="TinyInt")]
		public System.Nullable<byte> fOpenDrawer
		{
			get
			{
				return this._fOpenDrawer;
			}
			set
			{
				if ((this._fOpenDrawer != value))
				{
					this.SendPropertyChanging();
					this._fOpenDrawer = value;
					this.SendPropertyChanged("fOpenDrawer");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_fRefRequired", DbType="TinyInt")]
		public System.Nullable<byte> fRefRequired
		{
			get
			{
				return this._fRefRequired;
			}
			set
			{
				if ((this._fRefRequired != value))
				{
					this.SendPropertyChanging();
					this._fRefRequired = value;
					this.SendPropertyChanged("fRefRequired");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_fAccessibleOnline", DbType="TinyInt")]
		public System.Nullable<byte> fAccessibleOnline
		{
			get
			{
				return this._fAccessibleOnline;
			}
			set
			{
				if ((this._fAccessibleOnline != value))
				{
					this.SendPropertyChanging();
					this._fAccessibleOnline = value;
					this.SendPropertyChanged("fAccessibleOnline");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_fAllowLimitChg", DbType="TinyInt")]
		public System.Nullable<byte> fAllowLimitChg
		{
			get
			{
				return this._fAllowLimitChg;
			}
			set
			{
				if ((this._fAllowLimitChg != value))
				{
					this.SendPropertyChanging();
					this._fAllowLimitChg = value;
					this.SendPropertyChanged("fAllowLimitChg");
				}
			}
		}
		
		/// <summary>
		/// The two receipt template IDs are NOT NULL ints; an unset one is sent as 0.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_HalfReceiptTemplateID", DbType="Int NOT NULL")]
		public int HalfReceiptTemplateID
		{
			get
			{
				return this._HalfReceiptTemplateID;
			}
			set
			{
				if ((this._HalfReceiptTemplateID != value))
				{
					this.SendPropertyChanging();
					this._HalfReceiptTemplateID = value;
					this.SendPropertyChanged("HalfReceiptTemplateID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_FullReceiptTemplateID", DbType="Int NOT NULL")]
		public int FullReceiptTemplateID
		{
			get
			{
				return this._FullReceiptTemplateID;
			}
			set
			{
				if ((this._FullReceiptTemplateID != value))
				{
					this.SendPropertyChanging();
					this._FullReceiptTemplateID = value;
					this.SendPropertyChanged("FullReceiptTemplateID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_fInvoiceInAR", DbType="TinyInt")]
		public System.Nullable<byte> fInvoiceInAR
		{
			get
			{
				return this._fInvoiceInAR;
			}
			set
			{
				if ((this._fInvoiceInAR != value))
				{
					this.SendPropertyChanging();
					this._fInvoiceInAR = value;
					this.SendPropertyChanged("fInvoiceInAR");
				}
			}
		}
		
		/// <summary>
		/// NOT NULL int; it defaults to 0 on a new instance, like the other non-nullable columns.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_NonMerchOptID", DbType="Int NOT NULL")]
		public int NonMerchOptID
		{
			get
			{
				return this._NonMerchOptID;
			}
			set
			{
				if ((this._NonMerchOptID != value))
				{
					this.SendPropertyChanging();
					this._NonMerchOptID = value;
					this.SendPropertyChanged("NonMerchOptID");
				}
			}
		}
		
		/// <summary>
		/// The byte columns from here through ValidateTextbooksOnly are all NOT NULL, so plain byte
		/// comparison drives the change check.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_fPrintBalance", DbType="TinyInt NOT NULL")]
		public byte fPrintBalance
		{
			get
			{
				return this._fPrintBalance;
			}
			set
			{
				if ((this._fPrintBalance != value))
				{
					this.SendPropertyChanging();
					this._fPrintBalance = value;
					this.SendPropertyChanged("fPrintBalance");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_fDispCustCmnt", DbType="TinyInt NOT NULL")]
		public byte fDispCustCmnt
		{
			get
			{
				return this._fDispCustCmnt;
			}
			set
			{
				if ((this._fDispCustCmnt != value))
				{
					this.SendPropertyChanging();
					this._fDispCustCmnt = value;
					this.SendPropertyChanged("fDispCustCmnt");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_fPrtCustCmnt", DbType="TinyInt NOT NULL")]
		public byte fPrtCustCmnt
		{
			get
			{
				return this._fPrtCustCmnt;
			}
			set
			{
				if ((this._fPrtCustCmnt != value))
				{
					this.SendPropertyChanging();
					this._fPrtCustCmnt = value;
					this.SendPropertyChanged("fPrtCustCmnt");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_PrtStartExpDate", DbType="TinyInt NOT NULL")]
		public byte PrtStartExpDate
		{
			get
			{
				return this._PrtStartExpDate;
			}
			set
			{
				if ((this._PrtStartExpDate != value))
				{
					this.SendPropertyChanging();
					this._PrtStartExpDate = value;
					this.SendPropertyChanged("PrtStartExpDate");
				}
			}
		}
		
		/// <summary>
		/// Unlike the neighbouring byte flags, this one is an Int NOT NULL column.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_TextbookValidation", DbType="Int NOT NULL")]
		public int TextbookValidation
		{
			get
			{
				return this._TextbookValidation;
			}
			set
			{
				if ((this._TextbookValidation != value))
				{
					this.SendPropertyChanging();
					this._TextbookValidation = value;
					this.SendPropertyChanged("TextbookValidation");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ValidateTextbooksOnly", DbType="TinyInt NOT NULL")]
		public byte ValidateTextbooksOnly
		{
			get
			{
				return this._ValidateTextbooksOnly;
			}
			set
			{
				if ((this._ValidateTextbooksOnly != value))
				{
					this.SendPropertyChanging();
					this._ValidateTextbooksOnly = value;
					this.SendPropertyChanged("ValidateTextbooksOnly");
				}
			}
		}
		
		
		/// <summary>
		/// ThisKey names this entity's AgencyID and OtherKey names the matching member on
		/// Acct_Agency_DCC. LINQ to SQL uses that pair to load the set and to find rows that belong
		/// to it.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Acct_Agency_Acct_Agency_DCC", Storage="_Acct_Agency_DCCs", ThisKey="AgencyID", OtherKey="AgencyID")]
		public EntitySet<Acct_Agency_DCC> Acct_Agency_DCCs
		{
			get
			{
				return this._Acct_Agency_DCCs;
			}
			set
			{
				// Assign replaces the set's contents instead of the set itself, so the attach and
				// detach callbacks from the constructor still fire for each entity added or
				// removed.
				this._Acct_Agency_DCCs.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Acct_Agency_Acct_Agency_Customer", Storage="_Acct_Agency_Customers", ThisKey="AgencyID", OtherKey="AgencyID")]
		public EntitySet<Acct_Agency_Customer> Acct_Agency_Customers
		{
			get
			{
				return this._Acct_Agency_Customers;
			}
			set
			{
				this._Acct_Agency_Customers.Assign(value);
			}
		}
		
		/// <summary>
		/// The child-side key here is spelled AgencyId, with that casing, on Rental_History.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Acct_Agency_Rental_History", Storage="_Rental_Histories", ThisKey="AgencyID", OtherKey="AgencyId")]
		public EntitySet<Rental_History> Rental_Histories
		{
			get
			{
				return this._Rental_Histories;
			}
			set
			{
				this._Rental_Histories.Assign(value);
			}
		}
		
		/// <summary>
		/// The child key for this association is NBCPAgencyID, not AgencyID, so Rental_Setup_Po
		/// rows are matched on that column.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Acct_Agency_Rental_Setup_Po", Storage="_Rental_Setup_Pos", ThisKey="AgencyID", OtherKey="NBCPAgencyID")]
		public EntitySet<Rental_Setup_Po> Rental_Setup_Pos
		{
			get
			{
				return this._Rental_Setup_Pos;
			}
			set
			{
				this._Rental_Setup_Pos.Assign(value);
			}
		}
		
		/// <summary>
		/// Same association pattern again, keyed AgencyID to AgencyID on Acct_Agency_NonMerch.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Acct_Agency_Acct_Agency_NonMerch", Storage="_Acct_Agency_NonMerches", ThisKey="AgencyID", OtherKey="AgencyID")]
		public EntitySet<Acct_Agency_NonMerch> Acct_Agency_NonMerches
		{
			get
			{
				return this._Acct_Agency_NonMerches;
			}
			set
			{
				this._Acct_Agency_NonMerches.Assign(value);
			}
		}
		/// <summary>
		/// Raised with the shared empty-name args before any field or child set changes.
		/// </summary>
		public event PropertyChangingEventHandler PropertyChanging;
		
		/// <summary>
		/// Raised with the real property name after a scalar field changes; the attach and detach
		/// callbacks never raise it.
		/// </summary>
		public event PropertyChangedEventHandler PropertyChanged;
		
		/// <summary>
		/// Protected virtual so a subclass can intercept every pre-change notice from the setters
		/// and callbacks.
		/// </summary>
		protected virtual void SendPropertyChanging()
		{
			if ((this.PropertyChanging != null))
			{
				// Every caller gets the same static args instance, whichever property is changing.
				this.PropertyChanging(this, emptyChangingEventArgs);
			}
		}
		
		/// <summary>
		/// Called by every scalar setter with the literal property name, which must match the
		/// property for name-based bindings to pick it up.
		/// </summary>
		protected virtual void SendPropertyChanged(String propertyName)
		{
			if ((this.PropertyChanged != null))
			{
				// A new args object is made on each call because each one carries its own property
				// name.
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
		
		/// <summary>
		/// Runs when an Acct_Agency_DCC is added to Acct_Agency_DCCs, including through Assign.
		/// </summary>
		private void attach_Acct_Agency_DCCs(Acct_Agency_DCC entity)
		{
			// Notifies listeners first, so this agency is marked as changing before the child's
			// reference is touched.
			this.SendPropertyChanging();
			// Points the child's Acct_Agency reference at this instance, so both sides of the link
			// agree once the add finishes.
			entity.Acct_Agency = this;
		}
		
		/// <summary>
		/// Runs when an entity leaves Acct_Agency_DCCs.
		/// </summary>
		private void detach_Acct_Agency_DCCs(Acct_Agency_DCC entity)
		{
			this.SendPropertyChanging();
			// Clearing the child's reference undoes the link made in the attach callback; the
			// child object itself is left in memory.
			entity.Acct_Agency = null;
		}
		
		/// <summary>
		/// Same attach pattern for Acct_Agency_Customers: notify, then point the child at this
		/// agency.
		/// </summary>
		private void attach_Acct_Agency_Customers(Acct_Agency_Customer entity)
		{
			this.SendPropertyChanging();
			entity.Acct_Agency = this;
		}
		
		/// <summary>
		/// Clears a customer link's back-reference when it leaves the set.
		/// </summary>
		private void detach_Acct_Agency_Customers(Acct_Agency_Customer entity)
		{
			this.SendPropertyChanging();
			entity.Acct_Agency = null;
		}
		
		/// <summary>
		/// Same attach pattern for Rental_History entries.
		/// </summary>
		private void attach_Rental_Histories(Rental_History entity)
		{
			this.SendPropertyChanging();
			entity.Acct_Agency = this;
		}
		
		/// <summary>
		/// Clears a Rental_History entry's back-reference when it leaves the set.
		/// </summary>
		private void detach_Rental_Histories(Rental_History entity)
		{
			this.SendPropertyChanging();
			entity.Acct_Agency = null;
		}
		
		/// <summary>
		/// Same attach pattern for Rental_Setup_Po rows, whose key is NBCPAgencyID.
		/// </summary>
		private void attach_Rental_Setup_Pos(Rental_Setup_Po entity)
		{
			this.SendPropertyChanging();
			entity.Acct_Agency = this;
		}
		
		/// <summary>
		/// Clears a Rental_Setup_Po row's back-reference when it leaves the set.
		/// </summary>
		private void detach_Rental_Setup_Pos(Rental_Setup_Po entity)
		{
			this.SendPropertyChanging();
			entity.Acct_Agency = null;
		}
		
		/// <summary>
		/// Same attach pattern for Acct_Agency_NonMerch rows.
		/// </summary>
		private void attach_Acct_Agency_NonMerches(Acct_Agency_NonMerch entity)
		{
			this.SendPropertyChanging();
			entity.Acct_Agency = this;
		}
		
		/// <summary>
		/// Clears a NonMerch row's back-reference when it leaves the set; like the other detach
		/// callbacks, it raises PropertyChanging first.
		/// </summary>
		private void detach_Acct_Agency_NonMerches(Acct_Agency_NonMerch entity)
		{
			this.SendPropertyChanging();
			entity.Acct_Agency = null;
		}
	}
}
