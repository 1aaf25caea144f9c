/*
 * Declares LINQ to SQL entity classes for three tables: membership tiers, discount codes and
 * discount plan detail rows. Each class stores its column values in private fields. Every property
 * setter raises PropertyChanging before a write and PropertyChanged after it, and does so only
 * when the value actually differs. The association properties keep both sides of each relationship
 * in step: the collection on the parent, the reference on the child, and the child's foreign-key
 * ID field. A foreign-key ID property cannot be changed directly once its matching reference has
 * been loaded or assigned.
 */
using System;
using System.ComponentModel;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Data;
using System.Collections.Generic;
using System.Linq.Expressions;

namespace WELTEREN.WPServer.Standard.ThunderExports
{
    /// <summary>
    /// Entity for dbo.Acct_Memb_Tier. It owns a one-to-many set of tier detail rows, which are
    /// joined to it on MemTierID.
    /// </summary>
    [global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.Acct_Memb_Tier")]
	public class Acct_Memb_Tier : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		/// <summary>
		/// One shared instance is passed for every PropertyChanging event on this class. Its
		/// property name is empty, so a listener learns that some value is about to change but not
		/// which one.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private int _MemTierID;
		
		private string _TierCode;
		
		private string _Description;
		
		private System.Nullable<int> _TierPriority;
		
		private byte _fStatus;
		
		/// <summary>
		/// Collection side of the tier-to-detail association. It is created in the constructor with
		/// attach and detach callbacks, so adding or removing a detail also updates that detail's
		/// back-reference.
		/// </summary>
		private EntitySet<Acct_Memb_Tier_Detail> _Acct_Memb_Tier_Details;

		public Acct_Memb_Tier()
		{
			this._Acct_Memb_Tier_Details = new EntitySet<Acct_Memb_Tier_Detail>(new Action<Acct_Memb_Tier_Detail>(this.attach_Acct_Memb_Tier_Details), new Action<Acct_Memb_Tier_Detail>(this.detach_Acct_Memb_Tier_Details));
		}
		
		/// <summary>
		/// Identity primary key. The database generates it, and AutoSync.OnInsert copies it back
		/// into this field after the row is inserted. Before that, a new object holds 0.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_MemTierID", AutoSync=AutoSync.OnInsert, DbType="Int NOT NULL IDENTITY", IsPrimaryKey=true, IsDbGenerated=true)]
		public int MemTierID
		{
			get
			{
				return this._MemTierID;
			}
			set
			{
				// The setter does nothing when the value is unchanged, so assigning the same value
				// raises no events. For strings, != compares contents. For nullable values, null
				// equals null, but null and 0 differ.
				if ((this._MemTierID != value))
				{
					this.SendPropertyChanging();
					this._MemTierID = value;
					this.SendPropertyChanged("MemTierID");
				}
			}
		}
		
		/// <summary>
		/// The column is VarChar(3), so the database accepts at most three characters. The setter
		/// itself does not check the length.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_TierCode", DbType="VarChar(3)")]
		public string TierCode
		{
			get
			{
				return this._TierCode;
			}
			set
			{
				if ((this._TierCode != value))
				{
					this.SendPropertyChanging();
					this._TierCode = value;
					this.SendPropertyChanged("TierCode");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Description", DbType="VarChar(80)")]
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
					this.SendPropertyChanging();
					this._Description = value;
					this.SendPropertyChanged("Description");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_TierPriority", DbType="Int")]
		public System.Nullable<int> TierPriority
		{
			get
			{
				return this._TierPriority;
			}
			set
			{
				if ((this._TierPriority != value))
				{
					this.SendPropertyChanging();
					this._TierPriority = value;
					this.SendPropertyChanged("TierPriority");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_fStatus", DbType="TinyInt NOT NULL")]
		public byte fStatus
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
		
		/// <summary>
		/// Reading this property returns the live EntitySet and does not copy it. The set's
		/// contents come from detail rows whose MemTierID equals this tier's MemTierID.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Acct_Memb_Tier_Acct_Memb_Tier_Detail", Storage="_Acct_Memb_Tier_Details", ThisKey="MemTierID", OtherKey="MemTierID")]
		public EntitySet<Acct_Memb_Tier_Detail> Acct_Memb_Tier_Details
		{
			get
			{
				return this._Acct_Memb_Tier_Details;
			}
			set
			{
				// Assign replaces the set's contents rather than the set object. The detach
				// callback therefore runs for entities that leave, and the attach callback runs
				// for entities that join.
				this._Acct_Memb_Tier_Details.Assign(value);
			}
		}
		
		public event PropertyChangingEventHandler PropertyChanging;
		
		public event PropertyChangedEventHandler PropertyChanged;
		
		/// <summary>
		/// Called before every field write and before every attach or detach, so change tracking
		/// can record the old state. It is skipped when no handler is subscribed.
		/// </summary>
		protected virtual void SendPropertyChanging()
		{
			if ((this.PropertyChanging != null))
			{
				this.PropertyChanging(this, emptyChangingEventArgs);
			}
		}
		
		/// <summary>
		/// A new event args object carrying the property name is created for each notification.
		/// Unlike PropertyChanging, this event tells listeners which property changed.
		/// </summary>
		protected virtual void SendPropertyChanged(String propertyName)
		{
			if ((this.PropertyChanged != null))
			{
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
		
		/// <summary>
		/// Runs when a detail is added to Acct_Memb_Tier_Details. It points the detail's
		/// Acct_Memb_Tier reference back at this tier, so both ends agree.
		/// </summary>
		private void attach_Acct_Memb_Tier_Details(Acct_Memb_Tier_Detail entity)
		{
			this.SendPropertyChanging();
			entity.Acct_Memb_Tier = this;
		}
		
		/// <summary>
		/// Runs when a detail is removed from the set. It clears that detail's Acct_Memb_Tier
		/// reference.
		/// </summary>
		private void detach_Acct_Memb_Tier_Details(Acct_Memb_Tier_Detail entity)
		{
			this.SendPropertyChanging();
			entity.Acct_Memb_Tier = null;
		}
	}
	
	/// <summary>
	/// Entity for dbo.Discount_Codes. It is the parent of plan detail rows and location rows, both
	/// joined on DiscID. It is also a child of a Discount_Codes_Type, joined through the nullable
	/// DiscTypeID.
	/// </summary>
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.Discount_Codes")]
	public class Discount_Code : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private int _DiscID;
		
		private System.Nullable<int> _GroupID;
		
		private System.Nullable<int> _DiscTypeID;
		
		private System.Nullable<int> _CostMethodID;
		
		private System.Nullable<int> _SaleMethodID;
		
		private System.Nullable<int> _CreditTypeID;
		
		private System.Nullable<decimal> _DiscAmt;
		
		private System.Nullable<decimal> _PercentOff;
		
		private System.Nullable<decimal> _MinAmt;
		
		private string _Description;
		
		private System.Nullable<byte> _fTranDisc;
		
		private System.Nullable<int> _BuyNum;
		
		private System.Nullable<int> _GetNum;
		
		private System.Nullable<byte> _fToICS;
		
		private string _POSDiscountCode;
		
		private EntitySet<DiscountPlanDetail> _DiscountPlanDetails;
		
		private EntitySet<Discount_Codes_Location> _Discount_Codes_Locations;
		
		/// <summary>
		/// Single-valued reference to the owning type row. Its DiscTypeID key is also kept in
		/// _DiscTypeID, so the two must be changed together. The Discount_Codes_Type setter does
		/// this.
		/// </summary>
		private EntityRef<Discount_Codes_Type> _Discount_Codes_Type;

		public Discount_Code()
		{
			this._DiscountPlanDetails = new EntitySet<DiscountPlanDetail>(new Action<DiscountPlanDetail>(this.attach_DiscountPlanDetails), new Action<DiscountPlanDetail>(this.detach_DiscountPlanDetails));
			this._Discount_Codes_Locations = new EntitySet<Discount_Codes_Location>(new Action<Discount_Codes_Location>(this.attach_Discount_Codes_Locations), new Action<Discount_Codes_Location>(this.detach_Discount_Codes_Locations));
			// The default EntityRef holds no entity and reports HasLoadedOrAssignedValue as false.
			// Until it is loaded or assigned, DiscTypeID may be set directly.
			this._Discount_Codes_Type = default(EntityRef<Discount_Codes_Type>);
		}
		
		/// <summary>
		/// Database-generated identity. Its value becomes the DiscID that child plan details and
		/// location rows point at.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_DiscID", AutoSync=AutoSync.OnInsert, DbType="Int NOT NULL IDENTITY", IsPrimaryKey=true, IsDbGenerated=true)]
		public int DiscID
		{
			get
			{
				return this._DiscID;
			}
			set
			{
				if ((this._DiscID != value))
				{
					this.SendPropertyChanging();
					this._DiscID = value;
					this.SendPropertyChanged("DiscID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_GroupID", DbType="Int")]
		public System.Nullable<int> GroupID
		{
			get
			{
				return this._GroupID;
			}
			set
			{
				if ((this._GroupID != value))
				{
					this.SendPropertyChanging();
					this._GroupID = value;
					this.SendPropertyChanged("GroupID");
				}
			}
		}
		
		/// <summary>
		/// Foreign key to the discount type. It can be set directly only while no type entity is
		/// attached.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_DiscTypeID", DbType="Int")]
		public System.Nullable<int> DiscTypeID
		{
			get
			{
				return this._DiscTypeID;
			}
			set
			{
				if ((this._DiscTypeID != value))
				{
					// Example: a code loaded with DiscTypeID 3 and its type entity already
					// fetched. Setting DiscTypeID to 3 returns early. Setting it to 4 throws here.
					// To change the type, assign the Discount_Codes_Type property instead.
					if (this._Discount_Codes_Type.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._DiscTypeID = value;
					this.SendPropertyChanged("DiscTypeID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CostMethodID", DbType="Int")]
		public System.Nullable<int> CostMethodID
		{
			get
			{
				return this._CostMethodID;
			}
			set
			{
				if ((this._CostMethodID != value))
				{
					this.SendPropertyChanging();
					this._CostMethodID = value;
					this.SendPropertyChanged("CostMethodID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_SaleMethodID", DbType="Int")]
		public System.Nullable<int> SaleMethodID
		{
			get
			{
				return this._SaleMethodID;
			}
			set
			{
				if ((this._SaleMethodID != value))
				{
					this.SendPropertyChanging();
					this._SaleMethodID = value;
					this.SendPropertyChanged("SaleMethodID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CreditTypeID", DbType="Int")]
		public System.Nullable<int> CreditTypeID
		{
			get
			{
				return this._CreditTypeID;
			}
			set
			{
				if ((this._CreditTypeID != value))
				{
					this.SendPropertyChanging();
					this._CreditTypeID = value;
					this.SendPropertyChanged("CreditTypeID");
				}
			}
		}
		
		/// <summary>
		/// Money column. Null means no amount is stored, which is different from an amount of zero.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_DiscAmt", DbType="Money")]
		public System.Nullable<decimal> DiscAmt
		{
			get
			{
				return this._DiscAmt;
			}
			set
			{
				if ((this._DiscAmt != value))
				{
					this.SendPropertyChanging();
					this._DiscAmt = value;
					this.SendPropertyChanged("DiscAmt");
				}
			}
		}
		
		/// <summary>
		/// Decimal(7,4) allows seven digits in total, four of them after the point. The largest
		/// value it can hold is therefore 999.9999.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_PercentOff", DbType="Decimal(7,4)")]
		public System.Nullable<decimal> PercentOff
		{
			get
			{
				return this._PercentOff;
			}
			set
			{
				if ((this._PercentOff != value))
				{
					this.SendPropertyChanging();
					this._PercentOff = value;
					this.SendPropertyChanged("PercentOff");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_MinAmt", DbType="Money")]
		public System.Nullable<decimal> MinAmt
		{
			get
			{
				return this._MinAmt;
			}
			set
			{
				if ((this._MinAmt != value))
				{
					this.SendPropertyChanging();
					this._MinAmt = value;
					this.SendPropertyChanged("MinAmt");
				}
			}
		}
		
		/// <summary>
		/// Char(40) is a fixed-length column. SQL Server pads shorter values with trailing spaces,
		/// so a value read back may not equal the string that was written.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Description", DbType="Char(40)")]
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
					this.SendPropertyChanging();
					this._Description = value;
					this.SendPropertyChanged("Description");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_fTranDisc", DbType="TinyInt")]
		public System.Nullable<byte> fTranDisc
		{
			get
			{
				return this._fTranDisc;
			}
			set
			{
				if ((this._fTranDisc != value))
				{
					this.SendPropertyChanging();
					this._fTranDisc = value;
					this.SendPropertyChanged("fTranDisc");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_BuyNum", DbType="Int")]
		public System.Nullable<int> BuyNum
		{
			get
			{
				return this._BuyNum;
			}
			set
			{
				if ((this._BuyNum != value))
				{
					this.SendPropertyChanging();
					this._BuyNum = value;
					this.SendPropertyChanged("BuyNum");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_GetNum", DbType="Int")]
		public System.Nullable<int> GetNum
		{
			get
			{
				return this._GetNum;
			}
			set
			{
				if ((this._GetNum != value))
				{
					this.SendPropertyChanging();
					this._GetNum = value;
					this.SendPropertyChanged("GetNum");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_fToICS", DbType="TinyInt")]
		public System.Nullable<byte> fToICS
		{
			get
			{
				return this._fToICS;
			}
			set
			{
				if ((this._fToICS != value))
				{
					this.SendPropertyChanging();
					this._fToICS = value;
					this.SendPropertyChanged("fToICS");
				}
			}
		}
		
		/// <summary>
		/// Fixed-length Char(5). It is padded in the same way as Description.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_POSDiscountCode", DbType="Char(5)")]
		public string POSDiscountCode
		{
			get
			{
				return this._POSDiscountCode;
			}
			set
			{
				if ((this._POSDiscountCode != value))
				{
					this.SendPropertyChanging();
					this._POSDiscountCode = value;
					this.SendPropertyChanged("POSDiscountCode");
				}
			}
		}
		
		/// <summary>
		/// Collection of plan detail rows whose DiscID matches this code's DiscID. The attach and
		/// detach callbacks below keep each row's Discount_Code reference in step.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Discount_Code_DiscountPlanDetail", Storage="_DiscountPlanDetails", ThisKey="DiscID", OtherKey="DiscID")]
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
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Discount_Code_Discount_Codes_Location", Storage="_Discount_Codes_Locations", ThisKey="DiscID", OtherKey="DiscID")]
		public EntitySet<Discount_Codes_Location> Discount_Codes_Locations
		{
			get
			{
				return this._Discount_Codes_Locations;
			}
			set
			{
				this._Discount_Codes_Locations.Assign(value);
			}
		}
		
		/// <summary>
		/// Child side of the type association. Assigning it moves this code between the types'
		/// Discount_Codes collections and rewrites _DiscTypeID.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Discount_Codes_Type_Discount_Code", Storage="_Discount_Codes_Type", ThisKey="DiscTypeID", OtherKey="DiscTypeID", IsForeignKey=true)]
		public Discount_Codes_Type Discount_Codes_Type
		{
			get
			{
				return this._Discount_Codes_Type.Entity;
			}
			set
			{
				Discount_Codes_Type previousValue = this._Discount_Codes_Type.Entity;
				// The body also runs when the values match but the reference has never been loaded
				// or assigned. Example: a new code with DiscTypeID set to 4 is given
				// Discount_Codes_Type = null. Previous and new are both null, but
				// HasLoadedOrAssignedValue is false, so _DiscTypeID is cleared to null.
				if (((previousValue != value) 
							|| (this._Discount_Codes_Type.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						// The reference is cleared before calling Remove. If the other side reacts
						// by setting this property back to null, the re-entrant call sees a
						// cleared reference and does not try to remove this code again.
						this._Discount_Codes_Type.Entity = null;
						previousValue.Discount_Codes.Remove(this);
					}
					// The new entity is stored before it is added to the type's collection. A
					// re-entrant set from that collection then finds previousValue equal to value
					// on an assigned reference, and returns without looping.
					this._Discount_Codes_Type.Entity = value;
					if ((value != null))
					{
						value.Discount_Codes.Add(this);
						// The key field is written directly, bypassing the DiscTypeID setter. That
						// setter would throw now that the reference is assigned. No separate
						// DiscTypeID change event is raised.
						this._DiscTypeID = value.DiscTypeID;
					}
					else
					{
						// Clearing the reference makes the nullable key null.
						this._DiscTypeID = default(Nullable<int>);
					}
					// Only the association's own name is reported, even though _DiscTypeID may
					// also have changed.
					this.SendPropertyChanged("Discount_Codes_Type");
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
		
		/// <summary>
		/// Called when a plan detail is added to DiscountPlanDetails. The detail's Discount_Code
		/// setter then sets its DiscID to this code's DiscID.
		/// </summary>
		private void attach_DiscountPlanDetails(DiscountPlanDetail entity)
		{
			this.SendPropertyChanging();
			entity.Discount_Code = this;
		}
		
		/// <summary>
		/// Called when a plan detail is removed. Clearing the detail's Discount_Code also sets that
		/// detail's DiscID to 0.
		/// </summary>
		private void detach_DiscountPlanDetails(DiscountPlanDetail entity)
		{
			this.SendPropertyChanging();
			entity.Discount_Code = null;
		}
		
		/// <summary>
		/// Keeps a location row's Discount_Code reference in step when the row is added to
		/// Discount_Codes_Locations.
		/// </summary>
		private void attach_Discount_Codes_Locations(Discount_Codes_Location entity)
		{
			this.SendPropertyChanging();
			entity.Discount_Code = this;
		}
		
		private void detach_Discount_Codes_Locations(Discount_Codes_Location entity)
		{
			this.SendPropertyChanging();
			entity.Discount_Code = null;
		}
	}
	
	/// <summary>
	/// Entity for dbo.DiscountPlanDetail. It has two required foreign-key references: one to a
	/// Discount_Code through DiscID, and one to a Discount_Codes_Type through DiscTypeID. Both keys
	/// are non-nullable ints.
	/// </summary>
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.DiscountPlanDetail")]
	public class DiscountPlanDetail : INotifyPropertyChanging, INotifyPropertyChanged
	{

        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);

        private int _DiscountPlanDtlID;

        private int _DiscID;

        private int _DCCID;

        private System.Nullable<int> _DCCMask;

        private int _DiscTypeID;

        private System.Nullable<decimal> _Discount;

        private byte _fStack;

        private int _SaleMethodID;

        /// <summary>
        /// Reference to the parent discount code. DiscID mirrors its key.
        /// </summary>
        private EntityRef<Discount_Code> _Discount_Code;

        /// <summary>
        /// Reference to the discount type. DiscTypeID mirrors its key, and the key is never null
        /// here, unlike on Discount_Code.
        /// </summary>
        private EntityRef<Discount_Codes_Type> _Discount_Codes_Type;

        public DiscountPlanDetail()
        {
            // Both references start empty and unloaded, so DiscID and DiscTypeID can be set
            // directly until either reference is loaded or assigned.
            this._Discount_Code = default(EntityRef<Discount_Code>);
            this._Discount_Codes_Type = default(EntityRef<Discount_Codes_Type>);
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_DiscountPlanDtlID", AutoSync = AutoSync.OnInsert, DbType = "Int NOT NULL IDENTITY", IsPrimaryKey = true, IsDbGenerated = true)]
        public int DiscountPlanDtlID
        {
            get
            {
                return this._DiscountPlanDtlID;
            }
            set
            {
                if ((this._DiscountPlanDtlID != value))
                {
                    this.SendPropertyChanging();
                    this._DiscountPlanDtlID = value;
                    this.SendPropertyChanged("DiscountPlanDtlID");
                }
            }
        }

        /// <summary>
        /// Required key of the parent discount code. Once Discount_Code is loaded or assigned,
        /// change it through that property instead.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_DiscID", DbType = "Int NOT NULL")]
        public int DiscID
        {
            get
            {
                return this._DiscID;
            }
            set
            {
                if ((this._DiscID != value))
                {
					// Any differing value is rejected with
					// ForeignKeyReferenceAlreadyHasValueException after the reference is loaded or
					// assigned. Re-setting the current value is allowed.
					if (this._Discount_Code.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
                    this.SendPropertyChanging();
                    this._DiscID = value;
                    this.SendPropertyChanged("DiscID");
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_DCCID", DbType = "Int NOT NULL")]
        public int DCCID
        {
            get
            {
                return this._DCCID;
            }
            set
            {
                if ((this._DCCID != value))
                {
                    this.SendPropertyChanging();
                    this._DCCID = value;
                    this.SendPropertyChanged("DCCID");
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_DCCMask", DbType = "Int")]
        public System.Nullable<int> DCCMask
        {
            get
            {
                return this._DCCMask;
            }
            set
            {
                if ((this._DCCMask != value))
                {
                    this.SendPropertyChanging();
                    this._DCCMask = value;
                    this.SendPropertyChanged("DCCMask");
                }
            }
        }

        /// <summary>
        /// Required key of the discount type. It is guarded in the same way as DiscID.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_DiscTypeID", DbType = "Int NOT NULL")]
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
					// Throws only when the value differs and the type reference is already loaded
					// or assigned.
					if (this._Discount_Codes_Type.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
                    this.SendPropertyChanging();
                    this._DiscTypeID = value;
                    this.SendPropertyChanged("DiscTypeID");
                }
            }
        }

        /// <summary>
        /// Decimal(7,2) allows values up to 99999.99, with two places after the point.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_Discount", DbType = "Decimal(7,2)")]
        public System.Nullable<decimal> Discount
        {
            get
            {
                return this._Discount;
            }
            set
            {
                if ((this._Discount != value))
                {
                    this.SendPropertyChanging();
                    this._Discount = value;
                    this.SendPropertyChanged("Discount");
                }
            }
        }

        /// <summary>
        /// Non-null TinyInt. It therefore holds a byte from 0 to 255.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_fStack", DbType = "TinyInt NOT NULL")]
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
                    this.SendPropertyChanging();
                    this._fStack = value;
                    this.SendPropertyChanged("fStack");
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_SaleMethodID", DbType = "Int NOT NULL")]
        public int SaleMethodID
        {
            get
            {
                return this._SaleMethodID;
            }
            set
            {
                if ((this._SaleMethodID != value))
                {
                    this.SendPropertyChanging();
                    this._SaleMethodID = value;
                    this.SendPropertyChanged("SaleMethodID");
                }
            }
        }

        /// <summary>
        /// Parent association, mirroring Discount_Code.DiscountPlanDetails. Assigning it moves this
        /// row between the codes' collections.
        /// </summary>
        [global::System.Data.Linq.Mapping.AssociationAttribute(Name = "Discount_Code_DiscountPlanDetail", Storage = "_Discount_Code", ThisKey = "DiscID", OtherKey = "DiscID", IsForeignKey = true)]
        public Discount_Code Discount_Code
        {
            get
            {
                return this._Discount_Code.Entity;
            }
            set
            {
                Discount_Code previousValue = this._Discount_Code.Entity;
                if (((previousValue != value)
                            || (this._Discount_Code.HasLoadedOrAssignedValue == false)))
                {
                    this.SendPropertyChanging();
                    if ((previousValue != null))
                    {
                        // The reference is cleared before Remove. The removal triggers the code's
                        // detach callback, which sets this property to null again, and that
                        // re-entrant call returns at once.
                        this._Discount_Code.Entity = null;
                        previousValue.DiscountPlanDetails.Remove(this);
                    }
                    // The new entity is stored before Add. Add runs the code's attach callback,
                    // which assigns this property again, and that call finds the value unchanged
                    // and stops.
                    this._Discount_Code.Entity = value;
                    if ((value != null))
                    {
                        value.DiscountPlanDetails.Add(this);
                        // Copies the code's current DiscID. If the code is new and not yet
                        // inserted, this copies 0, its unset identity value.
                        this._DiscID = value.DiscID;
                    }
                    else
                    {
                        // Because DiscID is a non-nullable int, clearing the reference leaves 0
                        // rather than null.
                        this._DiscID = default(int);
                    }
                    this.SendPropertyChanged("Discount_Code");
                }
            }
        }
		
		/// <summary>
		/// Type association for a plan row. Assigning it moves the row between the types'
		/// DiscountPlanDetails collections and rewrites _DiscTypeID.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Discount_Codes_Type_DiscountPlanDetail", Storage="_Discount_Codes_Type", ThisKey="DiscTypeID", OtherKey="DiscTypeID", IsForeignKey=true)]
		public Discount_Codes_Type Discount_Codes_Type
		{
			get
			{
				return this._Discount_Codes_Type.Entity;
			}
			set
			{
				Discount_Codes_Type previousValue = this._Discount_Codes_Type.Entity;
				if (((previousValue != value) 
							|| (this._Discount_Codes_Type.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._Discount_Codes_Type.Entity = null;
						previousValue.DiscountPlanDetails.Remove(this);
					}
					this._Discount_Codes_Type.Entity = value;
					if ((value != null))
					{
						value.DiscountPlanDetails.Add(this);
						this._DiscTypeID = value.DiscTypeID;
					}
					else
					{
						// Clearing the type leaves DiscTypeID at 0, because the column is NOT
						// NULL.
						this._DiscTypeID = default(int);
					}
					this.SendPropertyChanged("Discount_Codes_Type");
				}
			}
		}
		
		public event PropertyChangingEventHandler PropertyChanging;
		
		public event PropertyChangedEventHandler PropertyChanged;
		
		/// <summary>
		/// Raises PropertyChanging with the shared empty-name args, and skips it when no handler is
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
		/// Reports the changed property by name. Association setters report the association's name,
		/// not the key field they also rewrote.
		/// </summary>
		protected virtual void SendPropertyChanged(String propertyName)
		{
			if ((this.PropertyChanged != null))
			{
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
	}
}
