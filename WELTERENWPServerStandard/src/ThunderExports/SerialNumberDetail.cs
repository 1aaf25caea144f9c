/*
 * Maps one row of the dbo.SerialNumberDetail table to an object that LINQ to SQL can load, track
 * and write back, linked to a Customer_Table row through CustomerID and to a SerialNumberHeader
 * row through SerialID. Each column setter runs the same sequence: return if the value is
 * unchanged, call the Changing hook, raise PropertyChanging, store the field, raise
 * PropertyChanged, then call the Changed hook. The two association setters keep each key field and
 * the related object's detail collection in step. The matching key setters refuse to change a key
 * once its related object has been loaded or assigned. SerialNumberHeader's detail collection
 * calls back into this type's SerialNumberHeader setter when details are added or removed.
 */
namespace WELTEREN.WPServer.Standard.ThunderExports {
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Data;
	using System.Collections.Generic;
	using System.Linq.Expressions;
	using System.ComponentModel;
	using System;

	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.SerialNumberDetail")]
	public partial class SerialNumberDetail : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		/// <summary>
		/// One shared event-args instance, created once for the type, is passed with every
		/// PropertyChanging raise, so no object is allocated per write; it carries no property
		/// name, so listeners learn only that this entity is about to change.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		/// <summary>
		/// Backing field of the identity primary key; it stays 0 on a new object until an insert
		/// fills it in.
		/// </summary>
		private int _SerialDID;
		
		private System.Nullable<int> _SerialID;
		
		private System.Nullable<int> _CustomerID;
		
		private System.Nullable<int> _TrackingID;
		
		private System.Nullable<System.DateTime> _ReceiveDate;
		
		private System.Nullable<System.DateTime> _SaleDate;
		
		private System.Nullable<System.DateTime> _WarrantyExpDate;
		
		private int _ItemNumber;
		
		private string _txComment;
		
		private string _MfgSerialNumber;
		
		private System.Nullable<byte> _fTrackingType;
		
		private System.Nullable<byte> _fTagPrint;
		
		private string _XREF;
		
		private System.Nullable<int> _XREFType;
		
		private System.Nullable<decimal> _Price;
		
		private System.Nullable<int> _TranDtlID;
		
		/// <summary>
		/// Holds the Customer_Table for this row; while its HasLoadedOrAssignedValue is false the
		/// reference has been neither fetched nor set, and CustomerID can still be written
		/// directly.
		/// </summary>
		private EntityRef<Customer_Table> _Customer_Table;
		
		/// <summary>
		/// Plays the same role for the header reference and guards SerialID the same way.
		/// </summary>
		private EntityRef<SerialNumberHeader> _SerialNumberHeader;
		
    #region Extensibility Method Definitions
    /// <summary>
    /// Hooks that another part of this partial class may implement; the language drops calls to a
    /// partial method that has no body anywhere, so unimplemented hooks cost nothing. Nothing here
    /// calls OnLoaded or OnValidate; LINQ to SQL invokes them when it materialises a row and before
    /// it submits changes.
    /// </summary>
    partial void OnLoaded();
    partial void OnValidate(System.Data.Linq.ChangeAction action);
    partial void OnCreated();
    partial void OnSerialDIDChanging(int value);
    partial void OnSerialDIDChanged();
    partial void OnSerialIDChanging(System.Nullable<int> value);
    partial void OnSerialIDChanged();
    partial void OnCustomerIDChanging(System.Nullable<int> value);
    partial void OnCustomerIDChanged();
    partial void OnTrackingIDChanging(System.Nullable<int> value);
    partial void OnTrackingIDChanged();
    partial void OnReceiveDateChanging(System.Nullable<System.DateTime> value);
    partial void OnReceiveDateChanged();
    partial void OnSaleDateChanging(System.Nullable<System.DateTime> value);
    partial void OnSaleDateChanged();
    partial void OnWarrantyExpDateChanging(System.Nullable<System.DateTime> value);
    partial void OnWarrantyExpDateChanged();
    partial void OnItemNumberChanging(int value);
    partial void OnItemNumberChanged();
    partial void OntxCommentChanging(string value);
    partial void OntxCommentChanged();
    partial void OnMfgSerialNumberChanging(string value);
    partial void OnMfgSerialNumberChanged();
    partial void OnfTrackingTypeChanging(System.Nullable<byte> value);
    partial void OnfTrackingTypeChanged();
    partial void OnfTagPrintChanging(System.Nullable<byte> value);
    partial void OnfTagPrintChanged();
    partial void OnXREFChanging(string value);
    partial void OnXREFChanged();
    partial void OnXREFTypeChanging(System.Nullable<int> value);
    partial void OnXREFTypeChanged();
    partial void OnPriceChanging(System.Nullable<decimal> value);
    partial void OnPriceChanged();
    partial void OnTranDtlIDChanging(System.Nullable<int> value);
    partial void OnTranDtlIDChanged();
    #endregion
		
		/// <summary>
		/// Both references start empty and unloaded, so neither key guard fires until a related
		/// object is loaded or assigned; OnCreated runs last, so a hook implementation sees the
		/// fields already initialised.
		/// </summary>
		public SerialNumberDetail()
		{
			this._Customer_Table = default(EntityRef<Customer_Table>);
			this._SerialNumberHeader = default(EntityRef<SerialNumberHeader>);
			OnCreated();
		}
		
		/// <summary>
		/// Because the column is marked IsDbGenerated, LINQ to SQL leaves it out of the INSERT.
		/// AutoSync.OnInsert makes it read the identity the database assigns back into this
		/// property afterwards.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_SerialDID", AutoSync=AutoSync.OnInsert, DbType="Int NOT NULL IDENTITY", IsPrimaryKey=true, IsDbGenerated=true)]
		public int SerialDID
		{
			get
			{
				return this._SerialDID;
			}
			set
			{
				// Comparing first means that assigning the current value raises no events and
				// marks nothing as changed.
				if ((this._SerialDID != value))
				{
					this.OnSerialDIDChanging(value);
					// PropertyChanging is raised before the field is written, so a listener that
					// snapshots original values, as LINQ to SQL change tracking does, still sees
					// the old state.
					this.SendPropertyChanging();
					this._SerialDID = value;
					this.SendPropertyChanged("SerialDID");
					this.OnSerialDIDChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_SerialID", DbType="Int")]
		public System.Nullable<int> SerialID
		{
			get
			{
				return this._SerialID;
			}
			set
			{
				if ((this._SerialID != value))
				{
					// Once the header reference has been loaded or assigned, that reference owns
					// SerialID; to repoint the row, set SerialNumberHeader instead. Example: after
					// detail.SerialNumberHeader = h, assigning a SerialID that differs from h's
					// throws ForeignKeyReferenceAlreadyHasValueException, while assigning the id
					// it already holds fails the inequality check and does nothing.
					if (this._SerialNumberHeader.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.OnSerialIDChanging(value);
					this.SendPropertyChanging();
					this._SerialID = value;
					this.SendPropertyChanged("SerialID");
					this.OnSerialIDChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CustomerID", DbType="Int")]
		public System.Nullable<int> CustomerID
		{
			get
			{
				return this._CustomerID;
			}
			set
			{
				if ((this._CustomerID != value))
				{
					// CustomerID follows the same rule: after Customer_Table has been loaded or
					// assigned, change the customer through that property, or this throws.
					if (this._Customer_Table.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.OnCustomerIDChanging(value);
					this.SendPropertyChanging();
					this._CustomerID = value;
					this.SendPropertyChanged("CustomerID");
					this.OnCustomerIDChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_TrackingID", DbType="Int")]
		public System.Nullable<int> TrackingID
		{
			get
			{
				return this._TrackingID;
			}
			set
			{
				if ((this._TrackingID != value))
				{
					this.OnTrackingIDChanging(value);
					this.SendPropertyChanging();
					this._TrackingID = value;
					this.SendPropertyChanged("TrackingID");
					this.OnTrackingIDChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ReceiveDate", DbType="DateTime")]
		public System.Nullable<System.DateTime> ReceiveDate
		{
			get
			{
				return this._ReceiveDate;
			}
			set
			{
				if ((this._ReceiveDate != value))
				{
					this.OnReceiveDateChanging(value);
					this.SendPropertyChanging();
					this._ReceiveDate = value;
					this.SendPropertyChanged("ReceiveDate");
					this.OnReceiveDateChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_SaleDate", DbType="DateTime")]
		public System.Nullable<System.DateTime> SaleDate
		{
			get
			{
				return this._SaleDate;
			}
			set
			{
				if ((this._SaleDate != value))
				{
					this.OnSaleDateChanging(value);
					this.SendPropertyChanging();
					this._SaleDate = value;
					this.SendPropertyChanged("SaleDate");
					this.OnSaleDateChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_WarrantyExpDate", DbType="DateTime")]
		public System.Nullable<System.DateTime> WarrantyExpDate
		{
			get
			{
				return this._WarrantyExpDate;
			}
			set
			{
				if ((this._WarrantyExpDate != value))
				{
					this.OnWarrantyExpDateChanging(value);
					this.SendPropertyChanging();
					this._WarrantyExpDate = value;
					this.SendPropertyChanged("WarrantyExpDate");
					this.OnWarrantyExpDateChanged();
				}
			}
		}
		
		/// <summary>
		/// The NOT NULL column maps to a plain int, so a new object carries 0 here unless it is
		/// set.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ItemNumber", DbType="Int NOT NULL")]
		public int ItemNumber
		{
			get
			{
				return this._ItemNumber;
			}
			set
			{
				if ((this._ItemNumber != value))
				{
					this.OnItemNumberChanging(value);
					this.SendPropertyChanging();
					this._ItemNumber = value;
					this.SendPropertyChanged("ItemNumber");
					this.OnItemNumberChanged();
				}
			}
		}
		
		/// <summary>
		/// The Char(25) columns txComment, MfgSerialNumber and XREF are fixed width, so SQL Server
		/// returns stored values right-padded with spaces to 25 characters. The ordinal comparison
		/// below therefore treats an unpadded string with the same text as a change.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_txComment", DbType="Char(25)")]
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
					this.OntxCommentChanging(value);
					this.SendPropertyChanging();
					this._txComment = value;
					this.SendPropertyChanged("txComment");
					this.OntxCommentChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_MfgSerialNumber", DbType="Char(25)")]
		public string MfgSerialNumber
		{
			get
			{
				return this._MfgSerialNumber;
			}
			set
			{
				if ((this._MfgSerialNumber != value))
				{
					this.OnMfgSerialNumberChanging(value);
					this.SendPropertyChanging();
					this._MfgSerialNumber = value;
					this.SendPropertyChanged("MfgSerialNumber");
					this.OnMfgSerialNumberChanged();
				}
			}
		}
		
		/// <summary>
		/// TinyInt maps to byte, so this holds null or a value from 0 to 255.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_fTrackingType", DbType="TinyInt")]
		public System.Nullable<byte> fTrackingType
		{
			get
			{
				return this._fTrackingType;
			}
			set
			{
				if ((this._fTrackingType != value))
				{
					this.OnfTrackingTypeChanging(value);
					this.SendPropertyChanging();
					this._fTrackingType = value;
					this.SendPropertyChanged("fTrackingType");
					this.OnfTrackingTypeChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_fTagPrint", DbType="TinyInt")]
		public System.Nullable<byte> fTagPrint
		{
			get
			{
				return this._fTagPrint;
			}
			set
			{
				if ((this._fTagPrint != value))
				{
					this.OnfTagPrintChanging(value);
					this.SendPropertyChanging();
					this._fTagPrint = value;
					this.SendPropertyChanged("fTagPrint");
					this.OnfTagPrintChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_XREF", DbType="Char(25)")]
		public string XREF
		{
			get
			{
				return this._XREF;
			}
			set
			{
				if ((this._XREF != value))
				{
					this.OnXREFChanging(value);
					this.SendPropertyChanging();
					this._XREF = value;
					this.SendPropertyChanged("XREF");
					this.OnXREFChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_XREFType", DbType="Int")]
		public System.Nullable<int> XREFType
		{
			get
			{
				return this._XREFType;
			}
			set
			{
				if ((this._XREFType != value))
				{
					this.OnXREFTypeChanging(value);
					this.SendPropertyChanging();
					this._XREFType = value;
					this.SendPropertyChanged("XREFType");
					this.OnXREFTypeChanged();
				}
			}
		}
		
		/// <summary>
		/// Money maps to decimal; the SQL money type keeps four decimal places, so any finer digits
		/// do not survive a round trip.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Price", DbType="Money")]
		public System.Nullable<decimal> Price
		{
			get
			{
				return this._Price;
			}
			set
			{
				if ((this._Price != value))
				{
					this.OnPriceChanging(value);
					this.SendPropertyChanging();
					this._Price = value;
					this.SendPropertyChanged("Price");
					this.OnPriceChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_TranDtlID", DbType="Int")]
		public System.Nullable<int> TranDtlID
		{
			get
			{
				return this._TranDtlID;
			}
			set
			{
				if ((this._TranDtlID != value))
				{
					this.OnTranDtlIDChanging(value);
					this.SendPropertyChanging();
					this._TranDtlID = value;
					this.SendPropertyChanged("TranDtlID");
					this.OnTranDtlIDChanged();
				}
			}
		}
		
		/// <summary>
		/// ThisKey and OtherKey pair this row's CustomerID with the customer's CustomerID;
		/// IsForeignKey marks this side as the one that holds the key.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Customer_Table_SerialNumberDetail", Storage="_Customer_Table", ThisKey="CustomerID", OtherKey="CustomerID", IsForeignKey=true)]
		public Customer_Table Customer_Table
		{
			get
			{
				return this._Customer_Table.Entity;
			}
			set
			{
				Customer_Table previousValue = this._Customer_Table.Entity;
				// The body also runs when the same object is assigned to a reference that has
				// never been loaded or assigned. For example, assigning null on a new object marks
				// the reference as assigned and clears CustomerID.
				if (((previousValue != value) 
							|| (this._Customer_Table.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						// The reference is cleared before this row is removed from the old
						// customer's collection. If that removal sets this property back to null,
						// the nested call finds both the previous and the new value null with a
						// value assigned, and returns without doing anything.
						this._Customer_Table.Entity = null;
						previousValue.SerialNumberDetails.Remove(this);
					}
					// The new reference is stored before this row is added to the customer's
					// collection, so a callback from Add that assigns this property again sees the
					// same object and stops.
					this._Customer_Table.Entity = value;
					if ((value != null))
					{
						value.SerialNumberDetails.Add(this);
						// The key field is written directly, bypassing the CustomerID setter, so
						// this raises no ForeignKeyReferenceAlreadyHasValueException, no
						// CustomerID events and no CustomerID hooks; only the Customer_Table name
						// is reported.
						this._CustomerID = value.CustomerID;
					}
					else
					{
						// Removing the customer leaves CustomerID null, which the nullable Int
						// column allows.
						this._CustomerID = default(Nullable<int>);
					}
					this.SendPropertyChanged("Customer_Table");
				}
			}
		}
		
		/// <summary>
		/// This mirrors the customer association. SerialNumberHeader's attach and detach callbacks
		/// set this property, and the order of steps in this setter turns their re-entry into a
		/// no-op.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="SerialNumberHeader_SerialNumberDetail", Storage="_SerialNumberHeader", ThisKey="SerialID", OtherKey="SerialID", IsForeignKey=true)]
		public SerialNumberHeader SerialNumberHeader
		{
			get
			{
				return this._SerialNumberHeader.Entity;
			}
			set
			{
				SerialNumberHeader previousValue = this._SerialNumberHeader.Entity;
				if (((previousValue != value) 
							|| (this._SerialNumberHeader.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._SerialNumberHeader.Entity = null;
						previousValue.SerialNumberDetails.Remove(this);
					}
					this._SerialNumberHeader.Entity = value;
					if ((value != null))
					{
						value.SerialNumberDetails.Add(this);
						// Copies whatever SerialID the header holds at this moment, which is 0 for
						// a header whose identity has not yet been assigned.
						this._SerialID = value.SerialID;
					}
					else
					{
						this._SerialID = default(Nullable<int>);
					}
					this.SendPropertyChanged("SerialNumberHeader");
				}
			}
		}
		
		/// <summary>
		/// Every column and association write raises PropertyChanging with the shared unnamed args,
		/// while PropertyChanged carries the specific property name.
		/// </summary>
		public event PropertyChangingEventHandler PropertyChanging;
		
		public event PropertyChangedEventHandler PropertyChanged;
		
		/// <summary>
		/// Virtual, so a subclass can change how notifications go out; with no subscriber, nothing
		/// happens.
		/// </summary>
		protected virtual void SendPropertyChanging()
		{
			if ((this.PropertyChanging != null))
			{
				this.PropertyChanging(this, emptyChangingEventArgs);
			}
		}
		
		/// <summary>
		/// A new args object carrying the property name is built for each raise, unlike the shared
		/// one used for the changing notification.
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
