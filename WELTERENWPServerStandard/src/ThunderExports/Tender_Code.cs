/*
 * Maps each row of the dbo.Tender_Codes table to one object for LINQ to SQL, with one property per
 * column and two child collections linked by the TenderCodeID key. Every column setter follows the
 * same sequence: it skips unchanged values, runs a partial "Changing" hook, raises
 * PropertyChanging, stores the value, raises PropertyChanged, then runs a partial "Changed" hook.
 * The two EntitySet fields are created in the constructor with attach and detach callbacks. Adding
 * a child to a set points that child back at this object, and removing it clears that link, so
 * both sides of the relation stay consistent.
 */
#pragma warning disable 1591

namespace WELTEREN.WPServer.Standard.ThunderExports
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Data;
	using System.Linq.Expressions;
	using System.ServiceModel;
	using System.ComponentModel;
	using System;

	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.Tender_Codes")]
	public partial class Tender_Code : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		/// <summary>
		/// A single instance is shared by every SendPropertyChanging call, so no event-args object
		/// is allocated per set. It carries no specific property name, so listeners only learn that
		/// the object is about to change.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		/// <summary>
		/// Primary key filled by the database identity column; see the TenderCodeID mapping for how
		/// the value arrives after insert.
		/// </summary>
		private int _TenderCodeID;
		
		private System.Nullable<int> _AgencyID;
		
		private string _Description;
		
		private System.Nullable<int> _AcctMinLen;
		
		private System.Nullable<int> _AcctMaxLen;
		
		private string _Pattern;
		
		private System.Nullable<byte> _fDisable;
		
		private System.Nullable<byte> _fAgencyTender;
		
		private System.Nullable<int> _CashCheck;
		
		private System.Nullable<int> _GroupID;
		
		/// <summary>
		/// Unlike the other integer columns, this one is not nullable. A new object therefore holds
		/// 0 here until it is set, and that 0 is what an insert writes to the NOT NULL column.
		/// </summary>
		private int _CashCntGroupID;
		
		private string _PosTendCode;
		
		private System.Nullable<int> _DisplayOrder;
		
		/// <summary>
		/// Backing stores for the two child relations; they are created once in the constructor and
		/// never replaced, only refilled through Assign.
		/// </summary>
		private EntitySet<Tender_Codes_Location> _Tender_Codes_Locations;
		
		private EntitySet<Rental_Setup_Po> _Rental_Setup_Pos;
		
    #region Extensibility Method Definitions
    /// <summary>
    /// Partial hooks: a call to any hook not implemented in another part of this class is removed
    /// by the language, so the setters cost nothing extra when no hook exists.
    /// </summary>
    partial void OnLoaded();
    partial void OnValidate(ChangeAction action);
    partial void OnCreated();
    partial void OnTenderCodeIDChanging(int value);
    partial void OnTenderCodeIDChanged();
    partial void OnAgencyIDChanging(System.Nullable<int> value);
    partial void OnAgencyIDChanged();
    partial void OnDescriptionChanging(string value);
    partial void OnDescriptionChanged();
    partial void OnAcctMinLenChanging(System.Nullable<int> value);
    partial void OnAcctMinLenChanged();
    partial void OnAcctMaxLenChanging(System.Nullable<int> value);
    partial void OnAcctMaxLenChanged();
    partial void OnPatternChanging(string value);
    partial void OnPatternChanged();
    partial void OnfDisableChanging(System.Nullable<byte> value);
    partial void OnfDisableChanged();
    partial void OnfAgencyTenderChanging(System.Nullable<byte> value);
    partial void OnfAgencyTenderChanged();
    partial void OnCashCheckChanging(System.Nullable<int> value);
    partial void OnCashCheckChanged();
    partial void OnGroupIDChanging(System.Nullable<int> value);
    partial void OnGroupIDChanged();
    partial void OnCashCntGroupIDChanging(int value);
    partial void OnCashCntGroupIDChanged();
    partial void OnPosTendCodeChanging(string value);
    partial void OnPosTendCodeChanged();
    partial void OnDisplayOrderChanging(System.Nullable<int> value);
    partial void OnDisplayOrderChanged();
    #endregion
		
		/// <summary>
		/// The sets are built before OnCreated runs, so a hook implementation can already use both
		/// collections.
		/// </summary>
		public Tender_Code()
		{
			this._Tender_Codes_Locations = new EntitySet<Tender_Codes_Location>(new Action<Tender_Codes_Location>(this.attach_Tender_Codes_Locations), new Action<Tender_Codes_Location>(this.detach_Tender_Codes_Locations));
			this._Rental_Setup_Pos = new EntitySet<Rental_Setup_Po>(new Action<Rental_Setup_Po>(this.attach_Rental_Setup_Pos), new Action<Rental_Setup_Po>(this.detach_Rental_Setup_Pos));
			OnCreated();
		}
		
		/// <summary>
		/// Because the column is database-generated, an insert does not send this value;
		/// AutoSync.OnInsert reads the new identity back into _TenderCodeID after the row is
		/// inserted.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_TenderCodeID", AutoSync=AutoSync.OnInsert, DbType="Int NOT NULL IDENTITY", IsPrimaryKey=true, IsDbGenerated=true)]
		public int TenderCodeID
		{
			get
			{
				return this._TenderCodeID;
			}
			set
			{
				// Assigning an equal value raises no events and runs no hooks, so change tracking
				// does not count it as a modification.
				if ((this._TenderCodeID != value))
				{
					// PropertyChanging must fire before the field is overwritten, because
					// listeners that need the old value can still read it at that point;
					// PropertyChanged and the Changed hook come only after the store.
					this.OnTenderCodeIDChanging(value);
					this.SendPropertyChanging();
					this._TenderCodeID = value;
					this.SendPropertyChanged("TenderCodeID");
					this.OnTenderCodeIDChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_AgencyID", DbType="Int")]
		public System.Nullable<int> AgencyID
		{
			get
			{
				return this._AgencyID;
			}
			set
			{
				// For nullable values the lifted != treats null and null as equal and null versus
				// 5 as different, so clearing or setting a value always counts as a change.
				if ((this._AgencyID != value))
				{
					this.OnAgencyIDChanging(value);
					this.SendPropertyChanging();
					this._AgencyID = value;
					this.SendPropertyChanged("AgencyID");
					this.OnAgencyIDChanged();
				}
			}
		}
		
		/// <summary>
		/// Char(80) is fixed-length, so values read from the database come back space-padded to 80
		/// characters. Assigning the same text without the padding, for example "Cash", compares
		/// unequal and counts as a change.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Description", DbType="Char(80)")]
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_AcctMinLen", DbType="Int")]
		public System.Nullable<int> AcctMinLen
		{
			get
			{
				return this._AcctMinLen;
			}
			set
			{
				if ((this._AcctMinLen != value))
				{
					this.OnAcctMinLenChanging(value);
					this.SendPropertyChanging();
					this._AcctMinLen = value;
					this.SendPropertyChanged("AcctMinLen");
					this.OnAcctMinLenChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_AcctMaxLen", DbType="Int")]
		public System.Nullable<int> AcctMaxLen
		{
			get
			{
				return this._AcctMaxLen;
			}
			set
			{
				if ((this._AcctMaxLen != value))
				{
					this.OnAcctMaxLenChanging(value);
					this.SendPropertyChanging();
					this._AcctMaxLen = value;
					this.SendPropertyChanged("AcctMaxLen");
					this.OnAcctMaxLenChanged();
				}
			}
		}
		
		/// <summary>
		/// Another fixed-length column (40 characters); the same padding behaviour applies as for
		/// Description.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Pattern", DbType="Char(40)")]
		public string Pattern
		{
			get
			{
				return this._Pattern;
			}
			set
			{
				if ((this._Pattern != value))
				{
					this.OnPatternChanging(value);
					this.SendPropertyChanging();
					this._Pattern = value;
					this.SendPropertyChanged("Pattern");
					this.OnPatternChanged();
				}
			}
		}
		
		/// <summary>
		/// Nullable TinyInt: holds null or any byte from 0 to 255; this class gives the values no
		/// further meaning or range check.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_fDisable", DbType="TinyInt")]
		public System.Nullable<byte> fDisable
		{
			get
			{
				return this._fDisable;
			}
			set
			{
				if ((this._fDisable != value))
				{
					this.OnfDisableChanging(value);
					this.SendPropertyChanging();
					this._fDisable = value;
					this.SendPropertyChanged("fDisable");
					this.OnfDisableChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_fAgencyTender", DbType="TinyInt")]
		public System.Nullable<byte> fAgencyTender
		{
			get
			{
				return this._fAgencyTender;
			}
			set
			{
				if ((this._fAgencyTender != value))
				{
					this.OnfAgencyTenderChanging(value);
					this.SendPropertyChanging();
					this._fAgencyTender = value;
					this.SendPropertyChanged("fAgencyTender");
					this.OnfAgencyTenderChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CashCheck", DbType="Int")]
		public System.Nullable<int> CashCheck
		{
			get
			{
				return this._CashCheck;
			}
			set
			{
				if ((this._CashCheck != value))
				{
					this.OnCashCheckChanging(value);
					this.SendPropertyChanging();
					this._CashCheck = value;
					this.SendPropertyChanged("CashCheck");
					this.OnCashCheckChanged();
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
					this.OnGroupIDChanging(value);
					this.SendPropertyChanging();
					this._GroupID = value;
					this.SendPropertyChanged("GroupID");
					this.OnGroupIDChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CashCntGroupID", DbType="Int NOT NULL")]
		public int CashCntGroupID
		{
			get
			{
				return this._CashCntGroupID;
			}
			set
			{
				if ((this._CashCntGroupID != value))
				{
					this.OnCashCntGroupIDChanging(value);
					this.SendPropertyChanging();
					this._CashCntGroupID = value;
					this.SendPropertyChanged("CashCntGroupID");
					this.OnCashCntGroupIDChanged();
				}
			}
		}
		
		/// <summary>
		/// Fixed-length Char(10); stored values are padded the same way as Description.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_PosTendCode", DbType="Char(10)")]
		public string PosTendCode
		{
			get
			{
				return this._PosTendCode;
			}
			set
			{
				if ((this._PosTendCode != value))
				{
					this.OnPosTendCodeChanging(value);
					this.SendPropertyChanging();
					this._PosTendCode = value;
					this.SendPropertyChanged("PosTendCode");
					this.OnPosTendCodeChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_DisplayOrder", DbType="Int")]
		public System.Nullable<int> DisplayOrder
		{
			get
			{
				return this._DisplayOrder;
			}
			set
			{
				if ((this._DisplayOrder != value))
				{
					this.OnDisplayOrderChanging(value);
					this.SendPropertyChanging();
					this._DisplayOrder = value;
					this.SendPropertyChanged("DisplayOrder");
					this.OnDisplayOrderChanged();
				}
			}
		}
		
		/// <summary>
		/// Holds the Tender_Codes_Location rows whose TenderCodeID equals this object's
		/// TenderCodeID.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Tender_Code_Tender_Codes_Location", Storage="_Tender_Codes_Locations", ThisKey="TenderCodeID", OtherKey="TenderCodeID")]
		public EntitySet<Tender_Codes_Location> Tender_Codes_Locations
		{
			get
			{
				return this._Tender_Codes_Locations;
			}
			set
			{
				// Assign replaces the contents of the existing set instead of swapping the
				// instance, so the attach and detach callbacks registered in the constructor still
				// run for entries added or removed.
				this._Tender_Codes_Locations.Assign(value);
			}
		}
		
		/// <summary>
		/// Here the child side joins on its NBCPTenderCodeID column, not on a column named
		/// TenderCodeID.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Tender_Code_Rental_Setup_Po", Storage="_Rental_Setup_Pos", ThisKey="TenderCodeID", OtherKey="NBCPTenderCodeID")]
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
		
		public event PropertyChangingEventHandler PropertyChanging;
		
		public event PropertyChangedEventHandler PropertyChanged;
		
		/// <summary>
		/// Raised just before a stored value changes; it always passes the shared nameless args.
		/// </summary>
		protected virtual void SendPropertyChanging()
		{
			if ((this.PropertyChanging != null))
			{
				this.PropertyChanging(this, emptyChangingEventArgs);
			}
		}
		
		/// <summary>
		/// Unlike the changing event, this one allocates new args on each call and carries the
		/// changed property's name.
		/// </summary>
		protected virtual void SendPropertyChanged(String propertyName)
		{
			if ((this.PropertyChanged != null))
			{
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
		
		/// <summary>
		/// Invoked by the EntitySet when a location is added. It first signals a pending change on
		/// this parent, then points the child's Tender_Code reference here.
		/// </summary>
		private void attach_Tender_Codes_Locations(Tender_Codes_Location entity)
		{
			this.SendPropertyChanging();
			entity.Tender_Code = this;
		}
		
		/// <summary>
		/// Invoked on removal; setting the child's reference to null detaches it from this parent,
		/// keeping both sides of the relation in agreement.
		/// </summary>
		private void detach_Tender_Codes_Locations(Tender_Codes_Location entity)
		{
			this.SendPropertyChanging();
			entity.Tender_Code = null;
		}
		
		/// <summary>
		/// Same pattern as the location callbacks, applied to the Rental_Setup_Po relation.
		/// </summary>
		private void attach_Rental_Setup_Pos(Rental_Setup_Po entity)
		{
			this.SendPropertyChanging();
			entity.Tender_Code = this;
		}
		
		private void detach_Rental_Setup_Pos(Rental_Setup_Po entity)
		{
			this.SendPropertyChanging();
			entity.Tender_Code = null;
		}
	}
}
#pragma warning restore 1591
