/*
 * Maps four database objects onto LINQ to SQL classes: Discount_Codes_Location,
 * Discount_Codes_Type, Acct_Memb_Tier_Detail and ThunderItemDiscontiuedVW. In the first three
 * classes every column setter follows the same order: skip when the value is unchanged, call the
 * partial Changing hook, raise PropertyChanging, store the value, raise PropertyChanged, then call
 * the Changed hook. Foreign-key sides hold an EntityRef, and their association setters keep both
 * ends in step by moving this object between the parents' EntitySet collections and copying the
 * parent key into the raw key field. Discount_Codes_Type owns EntitySet collections whose attach
 * and detach callbacks set each child's back-reference. The view class raises no events at all.
 */
namespace WELTEREN.WPServer.Standard.ThunderExports
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Linq.Expressions;
	/// <summary>
	/// There are no comments for WELTEREN.WPServer.Standard.ThunderExports.Discount_Codes_Location in the schema.
	/// </summary>
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.Discount_Codes_Location")]
	public partial class Discount_Codes_Location : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		/// <summary>
		/// One shared PropertyChanging argument with an empty property name is reused by every
		/// SendPropertyChanging call, so listeners learn that the object is about to change but not
		/// which property.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		/// <summary>
		/// Primary key; the column attribute marks it as an IDENTITY value produced by the database
		/// and read back on insert, so a new instance holds 0 until it has been inserted.
		/// </summary>
		private int _DiscLocID;
		
		/// <summary>
		/// Raw foreign key, kept equal to _Discount_Code.Entity.DiscID by the Discount_Code setter,
		/// which writes this field directly.
		/// </summary>
		private System.Nullable<int> _DiscID;
		
		private System.Nullable<int> _POSID;
		
		private int _RoundMethod;
		
		private byte _fStack;
		
		private byte _fSignatureLine;
		
		private byte _fTransStack;
		
		/// <summary>
		/// Starts as default(EntityRef), meaning nothing is loaded or assigned yet;
		/// HasLoadedOrAssignedValue on this field decides whether DiscID may still be set directly.
		/// </summary>
		private EntityRef<Discount_Code> _Discount_Code;
		
    #region Extensibility Method Definitions
    /// <summary>
    /// Partial hooks: a call to one that no other part of this partial class implements is dropped,
    /// so every On...Changing/On...Changed call below costs nothing unless supplied elsewhere.
    /// </summary>
    partial void OnLoaded();
    partial void OnValidate(System.Data.Linq.ChangeAction action);
    partial void OnCreated();
    partial void OnDiscLocIDChanging(int value);
    partial void OnDiscLocIDChanged();
    partial void OnDiscIDChanging(System.Nullable<int> value);
    partial void OnDiscIDChanged();
    partial void OnPOSIDChanging(System.Nullable<int> value);
    partial void OnPOSIDChanged();
    partial void OnRoundMethodChanging(int value);
    partial void OnRoundMethodChanged();
    partial void OnfStackChanging(byte value);
    partial void OnfStackChanged();
    partial void OnfSignatureLineChanging(byte value);
    partial void OnfSignatureLineChanged();
    partial void OnfTransStackChanging(byte value);
    partial void OnfTransStackChanged();
    #endregion
		
		/// <summary>
		/// Leaves all column fields at their type defaults (0 for ints and bytes, null for
		/// nullables) and then gives OnCreated a chance to initialise.
		/// </summary>
		public Discount_Codes_Location()
		{
			this._Discount_Code = default(EntityRef<Discount_Code>);
			OnCreated();
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_DiscLocID", AutoSync=AutoSync.OnInsert, DbType="Int NOT NULL IDENTITY", IsPrimaryKey=true, IsDbGenerated=true)]
		public int DiscLocID
		{
			get
			{
				return this._DiscLocID;
			}
			set
			{
				// The equality guard means assigning the current value raises no events, so an
				// unchanged property is never reported as modified.
				if ((this._DiscLocID != value))
				{
					// OnDiscLocIDChanging receives the new value while the field still holds the
					// old one, and PropertyChanging fires before the write so a listener can
					// capture the original state; PropertyChanged and OnDiscLocIDChanged run only
					// after the field is updated.
					this.OnDiscLocIDChanging(value);
					this.SendPropertyChanging();
					this._DiscLocID = value;
					this.SendPropertyChanged("DiscLocID");
					this.OnDiscLocIDChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_DiscID", DbType="Int")]
		public System.Nullable<int> DiscID
		{
			get
			{
				return this._DiscID;
			}
			set
			{
				if ((this._DiscID != value))
				{
					// Once a Discount_Code has been loaded or assigned, the raw key can no longer
					// be changed on its own, so it cannot drift from the reference. For example,
					// after loading a parent whose DiscID is 5, setting DiscID to 6 throws; change
					// the key through the Discount_Code property instead.
					if (this._Discount_Code.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.OnDiscIDChanging(value);
					this.SendPropertyChanging();
					this._DiscID = value;
					this.SendPropertyChanged("DiscID");
					this.OnDiscIDChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_POSID", DbType="Int")]
		public System.Nullable<int> POSID
		{
			get
			{
				return this._POSID;
			}
			set
			{
				if ((this._POSID != value))
				{
					this.OnPOSIDChanging(value);
					this.SendPropertyChanging();
					this._POSID = value;
					this.SendPropertyChanged("POSID");
					this.OnPOSIDChanged();
				}
			}
		}
		
		/// <summary>
		/// NOT NULL int column, so a new row carries 0 unless a value is set.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_RoundMethod", DbType="Int NOT NULL")]
		public int RoundMethod
		{
			get
			{
				return this._RoundMethod;
			}
			set
			{
				if ((this._RoundMethod != value))
				{
					this.OnRoundMethodChanging(value);
					this.SendPropertyChanging();
					this._RoundMethod = value;
					this.SendPropertyChanged("RoundMethod");
					this.OnRoundMethodChanged();
				}
			}
		}
		
		/// <summary>
		/// The three TinyInt NOT NULL columns below are plain bytes and use the same setter pattern
		/// with no range check.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_fStack", DbType="TinyInt NOT NULL")]
		public byte fStack
		{
			get
			{
				return this._fStack;
			}
			set
			{
				if ((this._fStack != value))
				{
					this.OnfStackChanging(value);
					this.SendPropertyChanging();
					this._fStack = value;
					this.SendPropertyChanged("fStack");
					this.OnfStackChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_fSignatureLine", DbType="TinyInt NOT NULL")]
		public byte fSignatureLine
		{
			get
			{
				return this._fSignatureLine;
			}
			set
			{
				if ((this._fSignatureLine != value))
				{
					this.OnfSignatureLineChanging(value);
					this.SendPropertyChanging();
					this._fSignatureLine = value;
					this.SendPropertyChanged("fSignatureLine");
					this.OnfSignatureLineChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_fTransStack", DbType="TinyInt NOT NULL")]
		public byte fTransStack
		{
			get
			{
				return this._fTransStack;
			}
			set
			{
				if ((this._fTransStack != value))
				{
					this.OnfTransStackChanging(value);
					this.SendPropertyChanging();
					this._fTransStack = value;
					this.SendPropertyChanged("fTransStack");
					this.OnfTransStackChanged();
				}
			}
		}
		
		/// <summary>
		/// There are no comments for Discount_Code in the schema.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Discount_Code_Discount_Codes_Location", Storage="_Discount_Code", ThisKey="DiscID", OtherKey="DiscID", IsForeignKey=true)]
		public Discount_Code Discount_Code
		{
			get
			{
				return this._Discount_Code.Entity;
			}
			set
			{
				// The update runs when the reference actually changes, or when nothing has been
				// loaded or assigned yet; the second test lets a first assignment go ahead even if
				// it equals the current null.
				Discount_Code previousValue = this._Discount_Code.Entity;
				if (((previousValue != value) 
							|| (this._Discount_Code.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						// The reference is cleared before Remove runs on the old parent's
						// collection, so any callback that re-enters this setter with null finds
						// the reference already empty.
						this._Discount_Code.Entity = null;
						previousValue.Discount_Codes_Locations.Remove(this);
					}
					this._Discount_Code.Entity = value;
					if ((value != null))
					{
						// Joining the new parent's collection and then copying its key keeps both
						// sides consistent. The key is written to the field directly, which avoids
						// the DiscID setter's exception, its hooks and its events.
						value.Discount_Codes_Locations.Add(this);
						this._DiscID = value.DiscID;
					}
					else
					{
						// Unassigning the parent resets the key to null, matching the nullable Int
						// column.
						this._DiscID = default(Nullable<int>);
					}
					this.SendPropertyChanged("Discount_Code");
				}
			}
		}
		
		public event PropertyChangingEventHandler PropertyChanging;
		
		public event PropertyChangedEventHandler PropertyChanged;
		
		/// <summary>
		/// Called by every setter just before a field changes; it does nothing when no handler is
		/// subscribed.
		/// </summary>
		protected virtual void SendPropertyChanging()
		{
			if ((this.PropertyChanging != null))
			{
				this.PropertyChanging(this, emptyChangingEventArgs);
			}
		}
		
		/// <summary>
		/// Unlike the changing event, this builds a new argument carrying the property name, so
		/// handlers can tell which property changed.
		/// </summary>
		protected virtual void SendPropertyChanged(String propertyName)
		{
			if ((this.PropertyChanged != null))
			{
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
	}
	/// <summary>
	/// There are no comments for WELTEREN.WPServer.Standard.ThunderExports.Discount_Codes_Type in the schema.
	/// </summary>
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.Discount_Codes_Type")]
	public partial class Discount_Codes_Type : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private int _DiscTypeID;
		
		private string _Description;
		
		private byte _fIsAvailTrans;
		
		private byte _fIsAvailItem;
		
		private System.Nullable<byte> _fIsFixed;
		
		private System.Nullable<byte> _fIsPercent;
		
		/// <summary>
		/// Children whose DiscTypeID equals this row's DiscTypeID, per the association attribute.
		/// </summary>
		private EntitySet<Discount_Code> _Discount_Codes;
		
		private EntitySet<DiscountPlanDetail> _DiscountPlanDetails;
		
    #region Extensibility Method Definitions
    partial void OnLoaded();
    partial void OnValidate(System.Data.Linq.ChangeAction action);
    partial void OnCreated();
    partial void OnDiscTypeIDChanging(int value);
    partial void OnDiscTypeIDChanged();
    partial void OnDescriptionChanging(string value);
    partial void OnDescriptionChanged();
    partial void OnfIsAvailTransChanging(byte value);
    partial void OnfIsAvailTransChanged();
    partial void OnfIsAvailItemChanging(byte value);
    partial void OnfIsAvailItemChanged();
    partial void OnfIsFixedChanging(System.Nullable<byte> value);
    partial void OnfIsFixedChanged();
    partial void OnfIsPercentChanging(System.Nullable<byte> value);
    partial void OnfIsPercentChanged();
    #endregion
		
		public Discount_Codes_Type()
		{
			// The attach and detach callbacks run whenever an entity is added to or removed from
			// these sets, so code that only edits the collection still updates the child's
			// back-reference.
			this._Discount_Codes = new EntitySet<Discount_Code>(new Action<Discount_Code>(this.attach_Discount_Codes), new Action<Discount_Code>(this.detach_Discount_Codes));
			this._DiscountPlanDetails = new EntitySet<DiscountPlanDetail>(new Action<DiscountPlanDetail>(this.attach_DiscountPlanDetails), new Action<DiscountPlanDetail>(this.detach_DiscountPlanDetails));
			OnCreated();
		}
		
		/// <summary>
		/// Database-generated identity key, read back after insert like the other identity keys
		/// here.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_DiscTypeID", AutoSync=AutoSync.OnInsert, DbType="Int NOT NULL IDENTITY", IsPrimaryKey=true, IsDbGenerated=true)]
		public int DiscTypeID
		{
			get
			{
				return this._DiscTypeID;
			}
			set
			{
				if ((this._DiscTypeID != value))
				{
					this.OnDiscTypeIDChanging(value);
					this.SendPropertyChanging();
					this._DiscTypeID = value;
					this.SendPropertyChanged("DiscTypeID");
					this.OnDiscTypeIDChanged();
				}
			}
		}
		
		/// <summary>
		/// NOT NULL VarChar(50); string != compares contents, so assigning an equal string raises
		/// no events. Length is not checked here.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Description", DbType="VarChar(50) NOT NULL", CanBeNull=false)]
		public string Description
		{
			get
			{
				return this._Description;
			}
			set
			{
				if ((this._Description != value))
				{
					this.OnDescriptionChanging(value);
					this.SendPropertyChanging();
					this._Description = value;
					this.SendPropertyChanged("Description");
					this.OnDescriptionChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_fIsAvailTrans", DbType="TinyInt NOT NULL")]
		public byte fIsAvailTrans
		{
			get
			{
				return this._fIsAvailTrans;
			}
			set
			{
				if ((this._fIsAvailTrans != value))
				{
					this.OnfIsAvailTransChanging(value);
					this.SendPropertyChanging();
					this._fIsAvailTrans = value;
					this.SendPropertyChanged("fIsAvailTrans");
					this.OnfIsAvailTransChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_fIsAvailItem", DbType="TinyInt NOT NULL")]
		public byte fIsAvailItem
		{
			get
			{
				return this._fIsAvailItem;
			}
			set
			{
				if ((this._fIsAvailItem != value))
				{
					this.OnfIsAvailItemChanging(value);
					this.SendPropertyChanging();
					this._fIsAvailItem = value;
					this.SendPropertyChanged("fIsAvailItem");
					this.OnfIsAvailItemChanged();
				}
			}
		}
		
		/// <summary>
		/// Nullable TinyInt; the lifted != treats null and null as equal, so setting null on a null
		/// field does nothing, while null to 0 counts as a change.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_fIsFixed", DbType="TinyInt")]
		public System.Nullable<byte> fIsFixed
		{
			get
			{
				return this._fIsFixed;
			}
			set
			{
				if ((this._fIsFixed != value))
				{
					this.OnfIsFixedChanging(value);
					this.SendPropertyChanging();
					this._fIsFixed = value;
					this.SendPropertyChanged("fIsFixed");
					this.OnfIsFixedChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_fIsPercent", DbType="TinyInt")]
		public System.Nullable<byte> fIsPercent
		{
			get
			{
				return this._fIsPercent;
			}
			set
			{
				if ((this._fIsPercent != value))
				{
					this.OnfIsPercentChanging(value);
					this.SendPropertyChanging();
					this._fIsPercent = value;
					this.SendPropertyChanged("fIsPercent");
					this.OnfIsPercentChanged();
				}
			}
		}
		
		/// <summary>
		/// There are no comments for Discount_Codes_Type_Discount_Code in the schema.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Discount_Codes_Type_Discount_Code", Storage="_Discount_Codes", ThisKey="DiscTypeID", OtherKey="DiscTypeID")]
		public EntitySet<Discount_Code> Discount_Codes
		{
			get
			{
				return this._Discount_Codes;
			}
			set
			{
				// Assign refills the existing set rather than replacing the instance, so the
				// callbacks wired in the constructor stay attached.
				this._Discount_Codes.Assign(value);
			}
		}
		
		/// <summary>
		/// There are no comments for Discount_Codes_Type_DiscountPlanDetail in the schema.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Discount_Codes_Type_DiscountPlanDetail", Storage="_DiscountPlanDetails", ThisKey="DiscTypeID", OtherKey="DiscTypeID")]
		public EntitySet<DiscountPlanDetail> DiscountPlanDetails
		{
			get
			{
				return this._DiscountPlanDetails;
			}
			set
			{
				this._DiscountPlanDetails.Assign(value);
			}
		}
		
		public event PropertyChangingEventHandler PropertyChanging;
		
		public event PropertyChangedEventHandler PropertyChanged;
		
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
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
		
		/// <summary>
		/// Raises PropertyChanging on this parent, then points the child's reference here so both
		/// ends of the association agree.
		/// </summary>
		private void attach_Discount_Codes(Discount_Code entity)
		{
			this.SendPropertyChanging();
			entity.Discount_Codes_Type = this;
		}
		
		/// <summary>
		/// Used when a child leaves the collection; it clears the child's reference to this type.
		/// </summary>
		private void detach_Discount_Codes(Discount_Code entity)
		{
			this.SendPropertyChanging();
			entity.Discount_Codes_Type = null;
		}
		
		/// <summary>
		/// Same pattern as attach_Discount_Codes, applied to the DiscountPlanDetails collection.
		/// </summary>
		private void attach_DiscountPlanDetails(DiscountPlanDetail entity)
		{
			this.SendPropertyChanging();
			entity.Discount_Codes_Type = this;
		}
		
		/// <summary>
		/// Clears the plan detail's back-reference when it is removed from the collection.
		/// </summary>
		private void detach_DiscountPlanDetails(DiscountPlanDetail entity)
		{
			this.SendPropertyChanging();
			entity.Discount_Codes_Type = null;
		}
	}
	/// <summary>
	/// There are no comments for WELTEREN.WPServer.Standard.ThunderExports.Acct_Memb_Tier_Detail in the schema.
	/// </summary>
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.Acct_Memb_Tier_Detail")]
	public partial class Acct_Memb_Tier_Detail : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		/// <summary>
		/// Identity primary key generated by the database on insert.
		/// </summary>
		private int _MemTierDtlID;
		
		/// <summary>
		/// NOT NULL foreign key to Acct_Memb_Tier, synced by the Acct_Memb_Tier setter.
		/// </summary>
		private int _MemTierID;
		
		/// <summary>
		/// NOT NULL foreign key to Acct_Memb_Account, synced by the Acct_Memb_Account setter.
		/// </summary>
		private int _MemAcctID;
		
		private System.Nullable<System.DateTime> _StartDate;
		
		private System.Nullable<System.DateTime> _EndDate;
		
		private System.Nullable<int> _Priority;
		
		/// <summary>
		/// Both references start empty, so MemTierID and MemAcctID may be set directly until the
		/// matching reference is loaded or assigned.
		/// </summary>
		private EntityRef<Acct_Memb_Account> _Acct_Memb_Account;
		
		private EntityRef<Acct_Memb_Tier> _Acct_Memb_Tier;
		
    #region Extensibility Method Definitions
    partial void OnLoaded();
    partial void OnValidate(System.Data.Linq.ChangeAction action);
    partial void OnCreated();
    partial void OnMemTierDtlIDChanging(int value);
    partial void OnMemTierDtlIDChanged();
    partial void OnMemTierIDChanging(int value);
    partial void OnMemTierIDChanged();
    partial void OnMemAcctIDChanging(int value);
    partial void OnMemAcctIDChanged();
    partial void OnStartDateChanging(System.Nullable<System.DateTime> value);
    partial void OnStartDateChanged();
    partial void OnEndDateChanging(System.Nullable<System.DateTime> value);
    partial void OnEndDateChanged();
    partial void OnPriorityChanging(System.Nullable<int> value);
    partial void OnPriorityChanged();
    #endregion
		
		public Acct_Memb_Tier_Detail()
		{
			this._Acct_Memb_Account = default(EntityRef<Acct_Memb_Account>);
			this._Acct_Memb_Tier = default(EntityRef<Acct_Memb_Tier>);
			OnCreated();
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_MemTierDtlID", AutoSync=AutoSync.OnInsert, DbType="Int NOT NULL IDENTITY", IsPrimaryKey=true, IsDbGenerated=true)]
		public int MemTierDtlID
		{
			get
			{
				return this._MemTierDtlID;
			}
			set
			{
				if ((this._MemTierDtlID != value))
				{
					this.OnMemTierDtlIDChanging(value);
					this.SendPropertyChanging();
					this._MemTierDtlID = value;
					this.SendPropertyChanged("MemTierDtlID");
					this.OnMemTierDtlIDChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_MemTierID", DbType="Int NOT NULL")]
		public int MemTierID
		{
			get
			{
				return this._MemTierID;
			}
			set
			{
				if ((this._MemTierID != value))
				{
					// Throws once the tier reference has been loaded or assigned, keeping the key
					// equal to Acct_Memb_Tier.MemTierID.
					if (this._Acct_Memb_Tier.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.OnMemTierIDChanging(value);
					this.SendPropertyChanging();
					this._MemTierID = value;
					this.SendPropertyChanged("MemTierID");
					this.OnMemTierIDChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_MemAcctID", DbType="Int NOT NULL")]
		public int MemAcctID
		{
			get
			{
				return this._MemAcctID;
			}
			set
			{
				if ((this._MemAcctID != value))
				{
					// Same rule for the account: a loaded or assigned Acct_Memb_Account blocks
					// direct key edits.
					if (this._Acct_Memb_Account.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.OnMemAcctIDChanging(value);
					this.SendPropertyChanging();
					this._MemAcctID = value;
					this.SendPropertyChanged("MemAcctID");
					this.OnMemAcctIDChanged();
				}
			}
		}
		
		/// <summary>
		/// Nullable DateTime columns; null and null compare equal in the guard, so clearing an
		/// already empty date raises nothing.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_StartDate", DbType="DateTime")]
		public System.Nullable<System.DateTime> StartDate
		{
			get
			{
				return this._StartDate;
			}
			set
			{
				if ((this._StartDate != value))
				{
					this.OnStartDateChanging(value);
					this.SendPropertyChanging();
					this._StartDate = value;
					this.SendPropertyChanged("StartDate");
					this.OnStartDateChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_EndDate", DbType="DateTime")]
		public System.Nullable<System.DateTime> EndDate
		{
			get
			{
				return this._EndDate;
			}
			set
			{
				if ((this._EndDate != value))
				{
					this.OnEndDateChanging(value);
					this.SendPropertyChanging();
					this._EndDate = value;
					this.SendPropertyChanged("EndDate");
					this.OnEndDateChanged();
				}
			}
		}
		
		/// <summary>
		/// Nullable Int column; it uses the same lifted comparison as the dates.
		/// </summary>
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
					this.OnPriorityChanging(value);
					this.SendPropertyChanging();
					this._Priority = value;
					this.SendPropertyChanged("Priority");
					this.OnPriorityChanged();
				}
			}
		}
		
		/// <summary>
		/// There are no comments for Acct_Memb_Account_Acct_Memb_Tier_Detail in the schema.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Acct_Memb_Account_Acct_Memb_Tier_Detail", Storage="_Acct_Memb_Account", ThisKey="MemAcctID", OtherKey="MemAcctID", IsForeignKey=true)]
		public Acct_Memb_Account Acct_Memb_Account
		{
			get
			{
				return this._Acct_Memb_Account.Entity;
			}
			set
			{
				// Same sync pattern as Discount_Codes_Location.Discount_Code: leave the old
				// account's Acct_Memb_Tier_Details, join the new one's, then copy its key.
				Acct_Memb_Account previousValue = this._Acct_Memb_Account.Entity;
				if (((previousValue != value) 
							|| (this._Acct_Memb_Account.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._Acct_Memb_Account.Entity = null;
						previousValue.Acct_Memb_Tier_Details.Remove(this);
					}
					this._Acct_Memb_Account.Entity = value;
					if ((value != null))
					{
						value.Acct_Memb_Tier_Details.Add(this);
						this._MemAcctID = value.MemAcctID;
					}
					else
					{
						// The key column is a non-nullable int, so removing the account sets
						// MemAcctID to default(int), which is 0, rather than null. For example, an
						// account with MemAcctID 12 replaced by null leaves MemAcctID at 0 until
						// another account is assigned.
						this._MemAcctID = default(int);
					}
					this.SendPropertyChanged("Acct_Memb_Account");
				}
			}
		}
		
		/// <summary>
		/// There are no comments for Acct_Memb_Tier_Acct_Memb_Tier_Detail in the schema.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Acct_Memb_Tier_Acct_Memb_Tier_Detail", Storage="_Acct_Memb_Tier", ThisKey="MemTierID", OtherKey="MemTierID", IsForeignKey=true)]
		public Acct_Memb_Tier Acct_Memb_Tier
		{
			get
			{
				return this._Acct_Memb_Tier.Entity;
			}
			set
			{
				// Tier association; it mirrors the account setter, with MemTierID as the key that
				// gets copied.
				Acct_Memb_Tier previousValue = this._Acct_Memb_Tier.Entity;
				if (((previousValue != value) 
							|| (this._Acct_Memb_Tier.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._Acct_Memb_Tier.Entity = null;
						previousValue.Acct_Memb_Tier_Details.Remove(this);
					}
					this._Acct_Memb_Tier.Entity = value;
					if ((value != null))
					{
						value.Acct_Memb_Tier_Details.Add(this);
						this._MemTierID = value.MemTierID;
					}
					else
					{
						// Removing the tier likewise leaves MemTierID at 0, since the field cannot
						// be null.
						this._MemTierID = default(int);
					}
					this.SendPropertyChanged("Acct_Memb_Tier");
				}
			}
		}
		
		public event PropertyChangingEventHandler PropertyChanging;
		
		public event PropertyChangedEventHandler PropertyChanged;
		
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
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
	}
	/// <summary>
	/// There are no comments for WELTEREN.WPServer.Standard.ThunderExports.ThunderItemDiscontiuedVW in the schema.
	/// </summary>
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.ThunderItemDiscontiuedVW")]
	public partial class ThunderItemDiscontiuedVW
	{
		
		/// <summary>
		/// The three mapped columns carry no IsPrimaryKey flag, and the class implements neither
		/// notification interface.
		/// </summary>
		private string _ParamValue;
		
		private int _LocationID;
		
		private System.Nullable<int> _Subsystem;
		
    #region Extensibility Method Definitions
    partial void OnCreated();
    partial void OnParamValueChanging(string value);
    partial void OnParamValueChanged();
    partial void OnLocationIDChanging(int value);
    partial void OnLocationIDChanged();
    partial void OnSubsystemChanging(System.Nullable<int> value);
    partial void OnSubsystemChanged();
    #endregion
		
		/// <summary>
		/// Only runs OnCreated; there are no EntityRef or EntitySet fields to set up.
		/// </summary>
		public ThunderItemDiscontiuedVW()
		{
			OnCreated();
		}
		
		/// <summary>
		/// Nullable VarChar(255) column; assigning null is allowed.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ParamValue", DbType="VarChar(255)")]
		public string ParamValue
		{
			get
			{
				return this._ParamValue;
			}
			set
			{
				// Setters in this class call only the partial hooks around the write; no
				// PropertyChanging or PropertyChanged event is raised.
				if ((this._ParamValue != value))
				{
					this.OnParamValueChanging(value);
					this._ParamValue = value;
					this.OnParamValueChanged();
				}
			}
		}
		
		/// <summary>
		/// NOT NULL Int column; a new instance holds 0.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_LocationID", DbType="Int NOT NULL")]
		public int LocationID
		{
			get
			{
				return this._LocationID;
			}
			set
			{
				if ((this._LocationID != value))
				{
					this.OnLocationIDChanging(value);
					this._LocationID = value;
					this.OnLocationIDChanged();
				}
			}
		}
		
		/// <summary>
		/// Nullable Int column; the lifted != lets null and null count as equal, so no hook runs.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Subsystem", DbType="Int")]
		public System.Nullable<int> Subsystem
		{
			get
			{
				return this._Subsystem;
			}
			set
			{
				if ((this._Subsystem != value))
				{
					this.OnSubsystemChanging(value);
					this._Subsystem = value;
					this.OnSubsystemChanged();
				}
			}
		}
	}
}
