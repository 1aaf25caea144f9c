/*
 * Maps one row of the dbo.Customer_Table table to an object for LINQ to SQL, with one property per
 * column and six collections of child rows linked by CustomerID. Each column setter skips equal
 * values. Otherwise it raises PropertyChanging through the shared empty event args, writes the
 * backing field, and then raises PropertyChanged with the column's name, so listeners see a notice
 * before the old value is lost. The constructor builds each child EntitySet with an attach and a
 * detach callback. These callbacks raise PropertyChanging on this customer and set or clear the
 * child's Customer_Table reference, which keeps both sides of each link in step.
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
	/// The Table attribute binds the class to dbo.Customer_Table, and the two interfaces let LINQ
	/// to SQL change tracking hear about an edit before and after each column value changes.
	/// </summary>
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.Customer_Table")]
	public class Customer_Table : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		/// <summary>
		/// One static instance serves every entity and every setter, so raising PropertyChanging
		/// allocates nothing. It carries no property name, so handlers learn only that something on
		/// this entity is about to change, not which column.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		/// <summary>
		/// Backing field for the identity key; every association below uses it as ThisKey, so child
		/// rows are matched by this value.
		/// </summary>
		private int _CustomerID;
		
		private System.Nullable<System.DateTime> _CreateDate;
		
		private System.Nullable<System.DateTime> _ActiveDate;
		
		private System.Nullable<decimal> _MemberAmt;
		
		private string _StudentAccount;
		
		private string _AccountNumber;
		
		private string _BadCheckNumber;
		
		private string _Salutation;
		
		private string _FirstName;
		
		private string _LastName;
		
		private string _Alias;
		
		private string _EMail;
		
		private string _CardCode;
		
		private System.Nullable<byte> _fCustTypeFlag;
		
		private System.Nullable<byte> _fSysTypeFlag;
		
		private string _txComment;
		
		private System.Nullable<byte> _fAR;
		
		private System.Nullable<byte> _fARGiftCertificate;
		
		private System.Nullable<int> _CurrencyExID;
		
		private System.Nullable<int> _MainCustomerID;
		
		private bool _fCantRent;
		
		private System.Nullable<System.DateTime> _BirthDate;
		
		private string _GovernmentIDNumber;
		
		private string _GovernmentIDAgency;
		
		private byte _NMRPStatus;
		
		private string _DEPID;
		
		/// <summary>
		/// The six EntitySet fields are created once in the constructor and are never replaced
		/// afterwards; the public setters only pour new contents into them through Assign.
		/// </summary>
		private EntitySet<Acct_Agency_Customer> _Acct_Agency_Customers;
		
		private EntitySet<Customer_Address> _Customer_Addresses;
		
		private EntitySet<Acct_Memb_Acct_Cust> _Acct_Memb_Acct_Custs;
		
		private EntitySet<Rental_History> _Rental_Histories;
		
		private EntitySet<Rental_Setup_Po> _Rental_Setup_Pos;
		
		private EntitySet<SerialNumberDetail> _SerialNumberDetails;

		/// <summary>
		/// Each set gets this object's attach and detach methods as callbacks, so adding or
		/// removing a child through the collection also updates that child's Customer_Table
		/// reference.
		/// </summary>
		public Customer_Table()
		{
			_Acct_Agency_Customers = new EntitySet<Acct_Agency_Customer>(new Action<Acct_Agency_Customer>(this.attach_Acct_Agency_Customers), new Action<Acct_Agency_Customer>(this.detach_Acct_Agency_Customers));
			_Customer_Addresses = new EntitySet<Customer_Address>(new Action<Customer_Address>(this.attach_Customer_Addresses), new Action<Customer_Address>(this.detach_Customer_Addresses));
			_Acct_Memb_Acct_Custs = new EntitySet<Acct_Memb_Acct_Cust>(new Action<Acct_Memb_Acct_Cust>(this.attach_Acct_Memb_Acct_Custs), new Action<Acct_Memb_Acct_Cust>(this.detach_Acct_Memb_Acct_Custs));
			_Rental_Histories = new EntitySet<Rental_History>(new Action<Rental_History>(this.attach_Rental_Histories), new Action<Rental_History>(this.detach_Rental_Histories));
			_Rental_Setup_Pos = new EntitySet<Rental_Setup_Po>(new Action<Rental_Setup_Po>(this.attach_Rental_Setup_Pos), new Action<Rental_Setup_Po>(this.detach_Rental_Setup_Pos));
			_SerialNumberDetails = new EntitySet<SerialNumberDetail>(new Action<SerialNumberDetail>(this.attach_SerialNumberDetails), new Action<SerialNumberDetail>(this.detach_SerialNumberDetails));
		}
		
		/// <summary>
		/// The database generates the value (IDENTITY), and AutoSync.OnInsert makes LINQ to SQL
		/// read it back after an insert, so a new Customer_Table holds 0 here until it has been
		/// submitted.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CustomerID", AutoSync=AutoSync.OnInsert, DbType="Int NOT NULL IDENTITY", IsPrimaryKey=true, IsDbGenerated=true)]
		public int CustomerID
		{
			get
			{
				return this._CustomerID;
			}
			set
			{
				// The guard makes assigning the current value a no-op with no events. For the
				// nullable columns, != is the lifted comparison: null against null counts as
				// equal, and null against 5 counts as a change.
				if ((this._CustomerID != value))
				{
					// PropertyChanging must fire before the field is written so a tracker
					// listening to it can still capture the original value; swapping these lines
					// would hand it the new one.
					this.SendPropertyChanging();
					this._CustomerID = value;
					this.SendPropertyChanged("CustomerID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CreateDate", DbType="DateTime")]
		public System.Nullable<System.DateTime> CreateDate
		{
			get
			{
				return this._CreateDate;
			}
			set
			{
				if ((this._CreateDate != value))
				{
					this.SendPropertyChanging();
					this._CreateDate = value;
					this.SendPropertyChanged("CreateDate");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ActiveDate", DbType="DateTime")]
		public System.Nullable<System.DateTime> ActiveDate
		{
			get
			{
				return this._ActiveDate;
			}
			set
			{
				if ((this._ActiveDate != value))
				{
					this.SendPropertyChanging();
					this._ActiveDate = value;
					this.SendPropertyChanged("ActiveDate");
				}
			}
		}
		
		/// <summary>
		/// Money maps to decimal, so amounts such as 12.50 keep their exact cents without binary
		/// rounding.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_MemberAmt", DbType="Money")]
		public System.Nullable<decimal> MemberAmt
		{
			get
			{
				return this._MemberAmt;
			}
			set
			{
				if ((this._MemberAmt != value))
				{
					this.SendPropertyChanging();
					this._MemberAmt = value;
					this.SendPropertyChanged("MemberAmt");
				}
			}
		}
		
		/// <summary>
		/// Char(n) is fixed-length in SQL Server, so values read back are padded with trailing
		/// spaces to n characters. The setter compares strings ordinally, so assigning "abc" over a
		/// stored "abc" plus padding counts as a change and raises both events.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_StudentAccount", DbType="Char(75)")]
		public string StudentAccount
		{
			get
			{
				return this._StudentAccount;
			}
			set
			{
				if ((this._StudentAccount != value))
				{
					this.SendPropertyChanging();
					this._StudentAccount = value;
					this.SendPropertyChanged("StudentAccount");
				}
			}
		}
		
		/// <summary>
		/// The mapping marks this column NOT NULL with CanBeNull=false, but the setter itself
		/// accepts null and does not check it; a non-null value has to be supplied before the row
		/// is written.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_AccountNumber", DbType="Char(52) NOT NULL", CanBeNull=false)]
		public string AccountNumber
		{
			get
			{
				return this._AccountNumber;
			}
			set
			{
				if ((this._AccountNumber != value))
				{
					this.SendPropertyChanging();
					this._AccountNumber = value;
					this.SendPropertyChanged("AccountNumber");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_BadCheckNumber", DbType="Char(52)")]
		public string BadCheckNumber
		{
			get
			{
				return this._BadCheckNumber;
			}
			set
			{
				if ((this._BadCheckNumber != value))
				{
					this.SendPropertyChanging();
					this._BadCheckNumber = value;
					this.SendPropertyChanged("BadCheckNumber");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Salutation", DbType="Char(10)")]
		public string Salutation
		{
			get
			{
				return this._Salutation;
			}
			set
			{
				if ((this._Salutation != value))
				{
					this.SendPropertyChanging();
					this._Salutation = value;
					this.SendPropertyChanged("Salutation");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_FirstName", DbType="Char(50)")]
		public string FirstName
		{
			get
			{
				return this._FirstName;
			}
			set
			{
				if ((this._FirstName != value))
				{
					this.SendPropertyChanging();
					this._FirstName = value;
					this.SendPropertyChanged("FirstName");
				}
			}
		}
		
		/// <summary>
		/// Like AccountNumber, the mapping marks this column non-nullable while the setter performs
		/// no null check of its own.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_LastName", DbType="Char(50) NOT NULL", CanBeNull=false)]
		public string LastName
		{
			get
			{
				return this._LastName;
			}
			set
			{
				if ((this._LastName != value))
				{
					this.SendPropertyChanging();
					this._LastName = value;
					this.SendPropertyChanged("LastName");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Alias", DbType="Char(80)")]
		public string Alias
		{
			get
			{
				return this._Alias;
			}
			set
			{
				if ((this._Alias != value))
				{
					this.SendPropertyChanging();
					this._Alias = value;
					this.SendPropertyChanged("Alias");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_EMail", DbType="Char(128)")]
		public string EMail
		{
			get
			{
				return this._EMail;
			}
			set
			{
				if ((this._EMail != value))
				{
					this.SendPropertyChanging();
					this._EMail = value;
					this.SendPropertyChanged("EMail");
				}
			}
		}
		
		/// <summary>
		/// Char(3) is fixed-length, so a shorter code such as "AB" is stored and read back with a
		/// trailing space.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CardCode", DbType="Char(3)")]
		public string CardCode
		{
			get
			{
				return this._CardCode;
			}
			set
			{
				if ((this._CardCode != value))
				{
					this.SendPropertyChanging();
					this._CardCode = value;
					this.SendPropertyChanged("CardCode");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_fCustTypeFlag", DbType="TinyInt")]
		public System.Nullable<byte> fCustTypeFlag
		{
			get
			{
				return this._fCustTypeFlag;
			}
			set
			{
				if ((this._fCustTypeFlag != value))
				{
					this.SendPropertyChanging();
					this._fCustTypeFlag = value;
					this.SendPropertyChanged("fCustTypeFlag");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_fSysTypeFlag", DbType="TinyInt")]
		public System.Nullable<byte> fSysTypeFlag
		{
			get
			{
				return this._fSysTypeFlag;
			}
			set
			{
				if ((this._fSysTypeFlag != value))
				{
					this.SendPropertyChanging();
					this._fSysTypeFlag = value;
					this.SendPropertyChanged("fSysTypeFlag");
				}
			}
		}
		
		/// <summary>
		/// Unlike the Char columns above, VarChar keeps the exact length stored, so values come
		/// back without padding.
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_fAR", DbType="TinyInt")]
		public System.Nullable<byte> fAR
		{
			get
			{
				return this._fAR;
			}
			set
			{
				if ((this._fAR != value))
				{
					this.SendPropertyChanging();
					this._fAR = value;
					this.SendPropertyChanged("fAR");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_fARGiftCertificate", DbType="TinyInt")]
		public System.Nullable<byte> fARGiftCertificate
		{
			get
			{
				return this._fARGiftCertificate;
			}
			set
			{
				if ((this._fARGiftCertificate != value))
				{
					this.SendPropertyChanging();
					this._fARGiftCertificate = value;
					this.SendPropertyChanged("fARGiftCertificate");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CurrencyExID", DbType="Int")]
		public System.Nullable<int> CurrencyExID
		{
			get
			{
				return this._CurrencyExID;
			}
			set
			{
				if ((this._CurrencyExID != value))
				{
					this.SendPropertyChanging();
					this._CurrencyExID = value;
					this.SendPropertyChanged("CurrencyExID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_MainCustomerID", DbType="Int")]
		public System.Nullable<int> MainCustomerID
		{
			get
			{
				return this._MainCustomerID;
			}
			set
			{
				if ((this._MainCustomerID != value))
				{
					this.SendPropertyChanging();
					this._MainCustomerID = value;
					this.SendPropertyChanged("MainCustomerID");
				}
			}
		}
		
		/// <summary>
		/// A non-nullable bool because the column is Bit NOT NULL, so a freshly constructed
		/// customer starts with false here.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_fCantRent", DbType="Bit NOT NULL")]
		public bool fCantRent
		{
			get
			{
				return this._fCantRent;
			}
			set
			{
				if ((this._fCantRent != value))
				{
					this.SendPropertyChanging();
					this._fCantRent = value;
					this.SendPropertyChanged("fCantRent");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_BirthDate", DbType="DateTime")]
		public System.Nullable<System.DateTime> BirthDate
		{
			get
			{
				return this._BirthDate;
			}
			set
			{
				if ((this._BirthDate != value))
				{
					this.SendPropertyChanging();
					this._BirthDate = value;
					this.SendPropertyChanged("BirthDate");
				}
			}
		}
		
		/// <summary>
		/// VarChar(24) limits the stored text to 24 characters; the setter does not check the
		/// length itself.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_GovernmentIDNumber", DbType="VarChar(24)")]
		public string GovernmentIDNumber
		{
			get
			{
				return this._GovernmentIDNumber;
			}
			set
			{
				if ((this._GovernmentIDNumber != value))
				{
					this.SendPropertyChanging();
					this._GovernmentIDNumber = value;
					this.SendPropertyChanged("GovernmentIDNumber");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_GovernmentIDAgency", DbType="VarChar(8)")]
		public string GovernmentIDAgency
		{
			get
			{
				return this._GovernmentIDAgency;
			}
			set
			{
				if ((this._GovernmentIDAgency != value))
				{
					this.SendPropertyChanging();
					this._GovernmentIDAgency = value;
					this.SendPropertyChanged("GovernmentIDAgency");
				}
			}
		}
		
		/// <summary>
		/// Non-nullable byte for a TinyInt NOT NULL column, so a new instance starts at 0 and
		/// values run from 0 to 255.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_NMRPStatus", DbType="TinyInt NOT NULL")]
		public byte NMRPStatus
		{
			get
			{
				return this._NMRPStatus;
			}
			set
			{
				if ((this._NMRPStatus != value))
				{
					this.SendPropertyChanging();
					this._NMRPStatus = value;
					this.SendPropertyChanged("NMRPStatus");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_DEPID", DbType="VarChar(10)")]
		public string DEPID
		{
			get
			{
				return this._DEPID;
			}
			set
			{
				if ((this._DEPID != value))
				{
					this.SendPropertyChanging();
					this._DEPID = value;
					this.SendPropertyChanged("DEPID");
				}
			}
		}
		
		/// <summary>
		/// Links this row's CustomerID to the CustomerID of Acct_Agency_Customer rows, giving a
		/// one-to-many collection.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Customer_Table_Acct_Agency_Customer", Storage="_Acct_Agency_Customers", ThisKey="CustomerID", OtherKey="CustomerID")]
		public EntitySet<Acct_Agency_Customer> Acct_Agency_Customers
		{
			get
			{
				return this._Acct_Agency_Customers;
			}
			set
			{
				// Assign copies the given entities into the existing set instead of replacing the
				// field, so the attach/detach callbacks wired in the constructor stay in effect
				// for every change.
				this._Acct_Agency_Customers.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Customer_Table_Customer_Address", Storage="_Customer_Addresses", ThisKey="CustomerID", OtherKey="CustomerID")]
		public EntitySet<Customer_Address> Customer_Addresses
		{
			get
			{
				return this._Customer_Addresses;
			}
			set
			{
				this._Customer_Addresses.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Customer_Table_Acct_Memb_Acct_Cust", Storage="_Acct_Memb_Acct_Custs", ThisKey="CustomerID", OtherKey="CustomerID")]
		public EntitySet<Acct_Memb_Acct_Cust> Acct_Memb_Acct_Custs
		{
			get
			{
				return this._Acct_Memb_Acct_Custs;
			}
			set
			{
				this._Acct_Memb_Acct_Custs.Assign(value);
			}
		}
		
		/// <summary>
		/// Here the child's key member is named CustomerId, with a lower-case d, and must match
		/// that spelling on Rental_History.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Customer_Table_Rental_History", Storage="_Rental_Histories", ThisKey="CustomerID", OtherKey="CustomerId")]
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
		/// The child side joins on NBCPCustomerID rather than CustomerID, so Rental_Setup_Po rows
		/// belong to the customer whose CustomerID equals that field.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Customer_Table_Rental_Setup_Po", Storage="_Rental_Setup_Pos", ThisKey="CustomerID", OtherKey="NBCPCustomerID")]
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
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Customer_Table_SerialNumberDetail", Storage="_SerialNumberDetails", ThisKey="CustomerID", OtherKey="CustomerID")]
		public EntitySet<SerialNumberDetail> SerialNumberDetails
		{
			get
			{
				return this._SerialNumberDetails;
			}
			set
			{
				this._SerialNumberDetails.Assign(value);
			}
		}
		
		/// <summary>
		/// Raised before any column or child collection changes; every notice carries the shared
		/// args with no property name.
		/// </summary>
		public event PropertyChangingEventHandler PropertyChanging;
		
		public event PropertyChangedEventHandler PropertyChanged;
		
		/// <summary>
		/// The null check means nothing happens when no handler is attached. Being virtual, a
		/// subclass can replace how every setter and every attach/detach callback announces a
		/// pending change.
		/// </summary>
		protected virtual void SendPropertyChanging()
		{
			if ((this.PropertyChanging != null))
			{
				this.PropertyChanging(this, emptyChangingEventArgs);
			}
		}
		
		protected virtual void SendPropertyChanged(String propertyName)
		{
			if ((this.PropertyChanged != null))
			{
				// A new args object is built on each call because, unlike the changing event, it
				// carries the specific column name passed by the setter.
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
		
		/// <summary>
		/// Called by the EntitySet when an entity is added. The pending-change notice comes first,
		/// then the child's back-reference is pointed at this customer so the child side agrees
		/// with the collection.
		/// </summary>
		private void attach_Acct_Agency_Customers(Acct_Agency_Customer entity)
		{
			this.SendPropertyChanging();
			entity.Customer_Table = this;
		}
		
		/// <summary>
		/// Called when an entity leaves the set; clearing the child's back-reference keeps it from
		/// still pointing at this customer after removal.
		/// </summary>
		private void detach_Acct_Agency_Customers(Acct_Agency_Customer entity)
		{
			this.SendPropertyChanging();
			entity.Customer_Table = null;
		}
		
		/// <summary>
		/// Same add pattern as for Acct_Agency_Customers, applied to Customer_Address children.
		/// </summary>
		private void attach_Customer_Addresses(Customer_Address entity)
		{
			this.SendPropertyChanging();
			entity.Customer_Table = this;
		}
		
		private void detach_Customer_Addresses(Customer_Address entity)
		{
			this.SendPropertyChanging();
			entity.Customer_Table = null;
		}
		
		private void attach_Acct_Memb_Acct_Custs(Acct_Memb_Acct_Cust entity)
		{
			this.SendPropertyChanging();
			entity.Customer_Table = this;
		}
		
		private void detach_Acct_Memb_Acct_Custs(Acct_Memb_Acct_Cust entity)
		{
			this.SendPropertyChanging();
			entity.Customer_Table = null;
		}
		
		/// <summary>
		/// Add pattern for Rental_History, whose key field is CustomerId per the association above.
		/// </summary>
		private void attach_Rental_Histories(Rental_History entity)
		{
			this.SendPropertyChanging();
			entity.Customer_Table = this;
		}
		
		private void detach_Rental_Histories(Rental_History entity)
		{
			this.SendPropertyChanging();
			entity.Customer_Table = null;
		}
		
		/// <summary>
		/// Add pattern for Rental_Setup_Po, whose link runs through NBCPCustomerID.
		/// </summary>
		private void attach_Rental_Setup_Pos(Rental_Setup_Po entity)
		{
			this.SendPropertyChanging();
			entity.Customer_Table = this;
		}
		
		private void detach_Rental_Setup_Pos(Rental_Setup_Po entity)
		{
			this.SendPropertyChanging();
			entity.Customer_Table = null;
		}
		
		/// <summary>
		/// Add pattern for SerialNumberDetail: notify this customer first, then set the child's
		/// back-reference.
		/// </summary>
		private void attach_SerialNumberDetails(SerialNumberDetail entity)
		{
			this.SendPropertyChanging();
			entity.Customer_Table = this;
		}
		
		/// <summary>
		/// Remove pattern for SerialNumberDetail: notify this customer first, then clear the
		/// child's back-reference.
		/// </summary>
		private void detach_SerialNumberDetails(SerialNumberDetail entity)
		{
			this.SendPropertyChanging();
			entity.Customer_Table = null;
		}
	}
}
#pragma warning restore 1591
