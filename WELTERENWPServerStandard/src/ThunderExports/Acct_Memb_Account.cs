/*
 * Maps one row of the dbo.Acct_Memb_Account table to a LINQ to SQL entity whose properties raise
 * change notifications, so a DataContext can track edits to it. Each column setter compares the
 * incoming value with its backing field, and only on a difference raises PropertyChanging, writes
 * the field, then raises PropertyChanged with the property name. Three child collections are
 * EntitySets joined to this row on MemAcctID. The constructor wires each set to attach and detach
 * handlers that set or clear the child's back-reference to this account, so adding or removing a
 * child updates both sides of the link. Those handlers first raise PropertyChanging, which flags
 * the account itself as changing before the association moves.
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
	/// The table mapping lets a DataContext build instances from query rows and write changes back
	/// through the column attributes on the properties below.
	/// </summary>
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.Acct_Memb_Account")]
	public class Acct_Memb_Account : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		/// <summary>
		/// Backing field for the identity primary key; on a new instance it stays 0 until an
		/// insert, when AutoSync.OnInsert copies the database-generated value back into it.
		/// </summary>
		private int _MemAcctID;
		
		private string _AccountCode;
		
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
		
		/// <summary>
		/// Nullable fields back columns declared without NOT NULL, so null here stands for a
		/// database NULL rather than zero.
		/// </summary>
		private System.Nullable<int> _DiscountCodeID;
		
		private System.Nullable<int> _DiscountType;
		
		private System.Nullable<byte> _fAccountLimit;
		
		private System.Nullable<decimal> _AccountLimit;
		
		private System.Nullable<byte> _fStatus;
		
		private System.Nullable<int> _Priority;
		
		/// <summary>
		/// Non-nullable fields back NOT NULL columns; a freshly constructed account holds 0 in
		/// each, and that 0 is what an insert writes unless a setter has changed it.
		/// </summary>
		private byte _fPrintBalance;
		
		private byte _fDispCustCmnt;
		
		private byte _fPrtCustCmnt;
		
		private byte _PrtStartExpDate;
		
		private byte _fSetDiscountTender;
		
		private decimal _DiscountTenderAmount;
		
		private int _DiscountTenderCodeID;
		
		/// <summary>
		/// The three EntitySet fields are created once in the constructor and never replaced; the
		/// property setters only change their contents.
		/// </summary>
		private EntitySet<Acct_Memb_Acct_Cust> _Acct_Memb_Acct_Custs;

        private EntitySet<Acct_Memb_Tier_Detail> _Acct_Memb_Tier_Details;

        private EntitySet<Acct_Memb_Acct_DCC> _Acct_Memb_Acct_DCCs;

        /// <summary>
        /// Builds each child set with its add and remove callbacks, so the getters never return
        /// null and every child added to or removed from a set has its back-reference updated.
        /// </summary>
        public Acct_Memb_Account()
        {
            this._Acct_Memb_Acct_Custs = new EntitySet<Acct_Memb_Acct_Cust>(new Action<Acct_Memb_Acct_Cust>(this.attach_Acct_Memb_Acct_Custs), new Action<Acct_Memb_Acct_Cust>(this.detach_Acct_Memb_Acct_Custs));
            this._Acct_Memb_Tier_Details = new EntitySet<Acct_Memb_Tier_Detail>(new Action<Acct_Memb_Tier_Detail>(this.attach_Acct_Memb_Tier_Details), new Action<Acct_Memb_Tier_Detail>(this.detach_Acct_Memb_Tier_Details));
            this._Acct_Memb_Acct_DCCs = new EntitySet<Acct_Memb_Acct_DCC>(new Action<Acct_Memb_Acct_DCC>(this.attach_Acct_Memb_Acct_DCCs), new Action<Acct_Memb_Acct_DCC>(this.detach_Acct_Memb_Acct_DCCs));
        }

        #region System.ComponentModel.INotifyPropertyChanging Members

        public event System.ComponentModel.PropertyChangingEventHandler PropertyChanging;
		#endregion

		#region System.ComponentModel.INotifyPropertyChanged Members

		public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
		#endregion

		/// <summary>
		/// Raises the shared args instance, whose property name is empty, so listeners learn only
		/// that this entity is about to change, not which property; with no subscribers, such as an
		/// untracked instance, nothing is raised.
		/// </summary>
		protected virtual void SendPropertyChanging() {
			if (PropertyChanging != null) {
                PropertyChanging(this, emptyChangingEventArgs);
			}
		}
		
		/// <summary>
		/// Unlike SendPropertyChanging, a new args object carrying the property name is built on
		/// every call, so listeners can tell which property changed.
		/// </summary>
		protected virtual void SendPropertyChanged(String propertyName) {
			if (PropertyChanged != null) {
				PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}

        #region Attachment handlers
        /// <summary>
        /// One static instance with an empty property name is reused for every changing
        /// notification on every account, avoiding an allocation per setter call.
        /// </summary>
        private static System.ComponentModel.PropertyChangingEventArgs emptyChangingEventArgs = new System.ComponentModel.PropertyChangingEventArgs(String.Empty);
		/// <summary>
		/// Called by the EntitySet when a customer link is added; it points the child's
		/// Acct_Memb_Account reference at this account so the child's side matches the collection.
		/// </summary>
		private void attach_Acct_Memb_Acct_Custs(Acct_Memb_Acct_Cust entity)
		{
			this.SendPropertyChanging();
			entity.Acct_Memb_Account = this;
		}
		
		/// <summary>
		/// Called by the EntitySet when a customer link is removed; the child is left referencing
		/// no account.
		/// </summary>
		private void detach_Acct_Memb_Acct_Custs(Acct_Memb_Acct_Cust entity)
		{
			this.SendPropertyChanging();
			entity.Acct_Memb_Account = null;
		}
		
		/// <summary>
		/// Same attach and detach pattern as the customer handlers, applied to tier detail rows.
		/// </summary>
		private void attach_Acct_Memb_Tier_Details(Acct_Memb_Tier_Detail entity)
		{
			this.SendPropertyChanging();
			entity.Acct_Memb_Account = this;
		}
		
		private void detach_Acct_Memb_Tier_Details(Acct_Memb_Tier_Detail entity)
		{
			this.SendPropertyChanging();
			entity.Acct_Memb_Account = null;
		}
		
		/// <summary>
		/// Same pattern again for the DCC child rows; each handler raises the account's changing
		/// event before touching the child.
		/// </summary>
		private void attach_Acct_Memb_Acct_DCCs(Acct_Memb_Acct_DCC entity)
		{
			this.SendPropertyChanging();
			entity.Acct_Memb_Account = this;
		}
		
		private void detach_Acct_Memb_Acct_DCCs(Acct_Memb_Acct_DCC entity)
		{
			this.SendPropertyChanging();
			entity.Acct_Memb_Account = null;
		}
        #endregion

        /// <summary>
        /// IsDbGenerated means SQL Server's IDENTITY supplies this key on insert; it is also the
        /// ThisKey that all three associations below join on.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_MemAcctID", AutoSync=AutoSync.OnInsert, DbType="Int NOT NULL IDENTITY", IsPrimaryKey=true, IsDbGenerated=true)]
		public int MemAcctID
		{
			get
			{
				return this._MemAcctID;
			}
			set
			{
				// Every column setter follows this pattern: assigning a value equal to the current
				// one raises no events and leaves the entity unmarked. For strings the != operator
				// compares contents, so setting Name to a new string "A" when it already holds "A"
				// does nothing.
				if ((this._MemAcctID != value))
				{
					// PropertyChanging is raised before the field is overwritten so a change
					// tracker can still read the old value; PropertyChanged follows once the new
					// value is stored.
					this.SendPropertyChanging();
					this._MemAcctID = value;
					this.SendPropertyChanged("MemAcctID");
				}
			}
		}
		
		/// <summary>
		/// No length check happens in the setter; the VarChar(50) limit exists only in the column
		/// mapping.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_AccountCode", DbType="VarChar(50)")]
		public string AccountCode
		{
			get
			{
				return this._AccountCode;
			}
			set
			{
				if ((this._AccountCode != value))
				{
					this.SendPropertyChanging();
					this._AccountCode = value;
					this.SendPropertyChanged("AccountCode");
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
		/// As with the other string columns, the four-character VarChar(4) width is declared in the
		/// mapping and not enforced by the setter.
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
		/// The lifted != on Nullable&lt;int&gt; treats two nulls as equal and null against any
		/// number as different, so setting null on a null field is a no-op, while null to 5 raises
		/// both events.
		/// </summary>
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
		
		/// <summary>
		/// This flag column is nullable TinyInt, unlike the NOT NULL flag columns further down, so
		/// it can hold null as well as 0 to 255.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_fAccountLimit", DbType="TinyInt")]
		public System.Nullable<byte> fAccountLimit
		{
			get
			{
				return this._fAccountLimit;
			}
			set
			{
				if ((this._fAccountLimit != value))
				{
					this.SendPropertyChanging();
					this._fAccountLimit = value;
					this.SendPropertyChanged("fAccountLimit");
				}
			}
		}
		
		/// <summary>
		/// Decimal equality ignores scale, so setting 10.00 when the field holds 10.0 counts as no
		/// change and raises nothing; null against any amount counts as a change.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_AccountLimit", DbType="Money")]
		public System.Nullable<decimal> AccountLimit
		{
			get
			{
				return this._AccountLimit;
			}
			set
			{
				if ((this._AccountLimit != value))
				{
					this.SendPropertyChanging();
					this._AccountLimit = value;
					this.SendPropertyChanged("AccountLimit");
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
		
		/// <summary>
		/// This and the following TinyInt NOT NULL flags are plain bytes, so they cannot be null
		/// and default to 0 on a new instance.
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_fSetDiscountTender", DbType="TinyInt NOT NULL")]
		public byte fSetDiscountTender
		{
			get
			{
				return this._fSetDiscountTender;
			}
			set
			{
				if ((this._fSetDiscountTender != value))
				{
					this.SendPropertyChanging();
					this._fSetDiscountTender = value;
					this.SendPropertyChanged("fSetDiscountTender");
				}
			}
		}
		
		/// <summary>
		/// Stored as a non-nullable decimal mapped to Money NOT NULL, so a new account carries 0
		/// until the setter changes it.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_DiscountTenderAmount", DbType="Money NOT NULL")]
		public decimal DiscountTenderAmount
		{
			get
			{
				return this._DiscountTenderAmount;
			}
			set
			{
				if ((this._DiscountTenderAmount != value))
				{
					this.SendPropertyChanging();
					this._DiscountTenderAmount = value;
					this.SendPropertyChanged("DiscountTenderAmount");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_DiscountTenderCodeID", DbType="Int NOT NULL")]
		public int DiscountTenderCodeID
		{
			get
			{
				return this._DiscountTenderCodeID;
			}
			set
			{
				if ((this._DiscountTenderCodeID != value))
				{
					this.SendPropertyChanging();
					this._DiscountTenderCodeID = value;
					this.SendPropertyChanged("DiscountTenderCodeID");
				}
			}
		}
		
		/// <summary>
		/// Children belong to this account when their MemAcctID equals this row's MemAcctID, as
		/// given by ThisKey and OtherKey.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Acct_Memb_Account_Acct_Memb_Acct_Cust", Storage="_Acct_Memb_Acct_Custs", ThisKey="MemAcctID", OtherKey="MemAcctID")]
		public EntitySet<Acct_Memb_Acct_Cust> Acct_Memb_Acct_Custs
		{
			get
			{
				return this._Acct_Memb_Acct_Custs;
			}
			set
			{
				// Assign replaces the contents of the existing set instead of swapping the field,
				// so the set built in the constructor, with its attach and detach handlers, stays
				// in place.
				this._Acct_Memb_Acct_Custs.Assign(value);
			}
		}

        /// <summary>
        /// Tier detail rows link on the same MemAcctID key; the setter likewise keeps the original
        /// set and replaces only its contents.
        /// </summary>
        [global::System.Data.Linq.Mapping.AssociationAttribute(Name="Acct_Memb_Account_Acct_Memb_Tier_Detail", Storage="_Acct_Memb_Tier_Details", ThisKey="MemAcctID", OtherKey="MemAcctID")]
		public EntitySet<Acct_Memb_Tier_Detail> Acct_Memb_Tier_Details
		{
			get
			{
				return this._Acct_Memb_Tier_Details;
			}
			set
			{
				this._Acct_Memb_Tier_Details.Assign(value);
			}
		}
		
		/// <summary>
		/// DCC rows are the third child collection joined on MemAcctID, handled exactly like the
		/// two sets above.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Acct_Memb_Account_Acct_Memb_Acct_DCC", Storage="_Acct_Memb_Acct_DCCs", ThisKey="MemAcctID", OtherKey="MemAcctID")]
		public EntitySet<Acct_Memb_Acct_DCC> Acct_Memb_Acct_DCCs
		{
			get
			{
				return this._Acct_Memb_Acct_DCCs;
			}
			set
			{
				this._Acct_Memb_Acct_DCCs.Assign(value);
			}
		}
	}
}
#pragma warning restore 1591
