/*
 * Maps one row of dbo.SerialNumberHeader for LINQ to SQL; the row owns a collection of
 * SerialNumberDetail rows that share its SerialID and refers to one Warranty row through
 * WarrantyID. Column setters follow the same sequence as the detail type: return if the value is
 * equal, call the hook, notify, store, notify again, then call the second hook. The detail
 * collection is built with attach and detach callbacks, so adding or removing a detail sets that
 * detail's SerialNumberHeader property and, through it, the detail's SerialID. The Warranty setter
 * keeps WarrantyID and the warranty's header collection in step in the same way.
 */
namespace WELTEREN.WPServer.Standard.ThunderExports {
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Data;
	using System.Collections.Generic;
	using System.Linq.Expressions;
	using System.ComponentModel;
	using System;

	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.SerialNumberHeader")]
	public partial class SerialNumberHeader : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		/// <summary>
		/// One unnamed args instance is reused for every PropertyChanging raise, as in the detail
		/// type.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private int _SerialID;
		
		private string _Description;
		
		private System.Nullable<int> _LocationID;
		
		/// <summary>
		/// WarrantyID is a non-nullable int, so a header with no warranty holds 0 rather than null.
		/// </summary>
		private int _WarrantyID;
		
		private System.Nullable<int> _ProductIDCode;
		
		private int _SKU;
		
		private System.Nullable<int> _WarrantyDays;
		
		private System.Nullable<System.DateTime> _KeepUntil;
		
		private System.Nullable<byte> _fRental;
		
		private System.Nullable<decimal> _POSPrice;
		
		private string _Template;
		
		private System.Nullable<byte> _fDEP;
		
		/// <summary>
		/// Holds the detail rows whose SerialID matches this header's, and adding to or removing
		/// from it runs the callbacks below.
		/// </summary>
		private EntitySet<SerialNumberDetail> _SerialNumberDetails;
		
		private EntityRef<Warranty> _Warranty;
		
    #region Extensibility Method Definitions
    partial void OnLoaded();
    partial void OnValidate(System.Data.Linq.ChangeAction action);
    partial void OnCreated();
    partial void OnSerialIDChanging(int value);
    partial void OnSerialIDChanged();
    partial void OnDescriptionChanging(string value);
    partial void OnDescriptionChanged();
    partial void OnLocationIDChanging(System.Nullable<int> value);
    partial void OnLocationIDChanged();
    partial void OnWarrantyIDChanging(int value);
    partial void OnWarrantyIDChanged();
    partial void OnProductIDCodeChanging(System.Nullable<int> value);
    partial void OnProductIDCodeChanged();
    partial void OnSKUChanging(int value);
    partial void OnSKUChanged();
    partial void OnWarrantyDaysChanging(System.Nullable<int> value);
    partial void OnWarrantyDaysChanged();
    partial void OnKeepUntilChanging(System.Nullable<System.DateTime> value);
    partial void OnKeepUntilChanged();
    partial void OnfRentalChanging(System.Nullable<byte> value);
    partial void OnfRentalChanged();
    partial void OnPOSPriceChanging(System.Nullable<decimal> value);
    partial void OnPOSPriceChanged();
    partial void OnTemplateChanging(string value);
    partial void OnTemplateChanged();
    partial void OnfDEPChanging(System.Nullable<byte> value);
    partial void OnfDEPChanged();
    #endregion
		
		public SerialNumberHeader()
		{
			// The set must exist before OnCreated runs and before any detail is added. Passing the
			// two private methods as callbacks is what makes Add and Remove on the collection
			// update each detail's back reference.
			this._SerialNumberDetails = new EntitySet<SerialNumberDetail>(new Action<SerialNumberDetail>(this.attach_SerialNumberDetails), new Action<SerialNumberDetail>(this.detach_SerialNumberDetails));
			this._Warranty = default(EntityRef<Warranty>);
			OnCreated();
		}
		
		/// <summary>
		/// A database-generated identity that is read back after insert; until then it is 0, and
		/// any detail linked before the insert copies that 0.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_SerialID", AutoSync=AutoSync.OnInsert, DbType="Int NOT NULL IDENTITY", IsPrimaryKey=true, IsDbGenerated=true)]
		public int SerialID
		{
			get
			{
				return this._SerialID;
			}
			set
			{
				if ((this._SerialID != value))
				{
					this.OnSerialIDChanging(value);
					this.SendPropertyChanging();
					this._SerialID = value;
					this.SendPropertyChanged("SerialID");
					this.OnSerialIDChanged();
				}
			}
		}
		
		/// <summary>
		/// Char(26) is fixed width, so values read back are space-padded to 26 characters; Template
		/// below is Char(20) and behaves the same way.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Description", DbType="Char(26)")]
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_LocationID", DbType="Int")]
		public System.Nullable<int> LocationID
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
					this.SendPropertyChanging();
					this._LocationID = value;
					this.SendPropertyChanged("LocationID");
					this.OnLocationIDChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_WarrantyID", DbType="Int NOT NULL")]
		public int WarrantyID
		{
			get
			{
				return this._WarrantyID;
			}
			set
			{
				if ((this._WarrantyID != value))
				{
					// Once Warranty has been loaded or assigned, WarrantyID cannot be changed
					// directly; set Warranty instead, or this throws
					// ForeignKeyReferenceAlreadyHasValueException.
					if (this._Warranty.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.OnWarrantyIDChanging(value);
					this.SendPropertyChanging();
					this._WarrantyID = value;
					this.SendPropertyChanged("WarrantyID");
					this.OnWarrantyIDChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ProductIDCode", DbType="Int")]
		public System.Nullable<int> ProductIDCode
		{
			get
			{
				return this._ProductIDCode;
			}
			set
			{
				if ((this._ProductIDCode != value))
				{
					this.OnProductIDCodeChanging(value);
					this.SendPropertyChanging();
					this._ProductIDCode = value;
					this.SendPropertyChanged("ProductIDCode");
					this.OnProductIDCodeChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_SKU", DbType="Int NOT NULL")]
		public int SKU
		{
			get
			{
				return this._SKU;
			}
			set
			{
				if ((this._SKU != value))
				{
					this.OnSKUChanging(value);
					this.SendPropertyChanging();
					this._SKU = value;
					this.SendPropertyChanged("SKU");
					this.OnSKUChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_WarrantyDays", DbType="Int")]
		public System.Nullable<int> WarrantyDays
		{
			get
			{
				return this._WarrantyDays;
			}
			set
			{
				if ((this._WarrantyDays != value))
				{
					this.OnWarrantyDaysChanging(value);
					this.SendPropertyChanging();
					this._WarrantyDays = value;
					this.SendPropertyChanged("WarrantyDays");
					this.OnWarrantyDaysChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_KeepUntil", DbType="DateTime")]
		public System.Nullable<System.DateTime> KeepUntil
		{
			get
			{
				return this._KeepUntil;
			}
			set
			{
				if ((this._KeepUntil != value))
				{
					this.OnKeepUntilChanging(value);
					this.SendPropertyChanging();
					this._KeepUntil = value;
					this.SendPropertyChanged("KeepUntil");
					this.OnKeepUntilChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_fRental", DbType="TinyInt")]
		public System.Nullable<byte> fRental
		{
			get
			{
				return this._fRental;
			}
			set
			{
				if ((this._fRental != value))
				{
					this.OnfRentalChanging(value);
					this.SendPropertyChanging();
					this._fRental = value;
					this.SendPropertyChanged("fRental");
					this.OnfRentalChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_POSPrice", DbType="Money")]
		public System.Nullable<decimal> POSPrice
		{
			get
			{
				return this._POSPrice;
			}
			set
			{
				if ((this._POSPrice != value))
				{
					this.OnPOSPriceChanging(value);
					this.SendPropertyChanging();
					this._POSPrice = value;
					this.SendPropertyChanged("POSPrice");
					this.OnPOSPriceChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Template", DbType="Char(20)")]
		public string Template
		{
			get
			{
				return this._Template;
			}
			set
			{
				if ((this._Template != value))
				{
					this.OnTemplateChanging(value);
					this.SendPropertyChanging();
					this._Template = value;
					this.SendPropertyChanged("Template");
					this.OnTemplateChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_fDEP", DbType="TinyInt")]
		public System.Nullable<byte> fDEP
		{
			get
			{
				return this._fDEP;
			}
			set
			{
				if ((this._fDEP != value))
				{
					this.OnfDEPChanging(value);
					this.SendPropertyChanging();
					this._fDEP = value;
					this.SendPropertyChanged("fDEP");
					this.OnfDEPChanged();
				}
			}
		}
		
		/// <summary>
		/// This side of the link is not marked IsForeignKey and holds no key of its own; the
		/// relationship is recorded in each detail's SerialID.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="SerialNumberHeader_SerialNumberDetail", Storage="_SerialNumberDetails", ThisKey="SerialID", OtherKey="SerialID")]
		public EntitySet<SerialNumberDetail> SerialNumberDetails
		{
			get
			{
				return this._SerialNumberDetails;
			}
			set
			{
				// Assign replaces the contents of the existing set with the given items, so the
				// set object, and the callbacks it was built with, stay the same.
				this._SerialNumberDetails.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Warranty_SerialNumberHeader", Storage="_Warranty", ThisKey="WarrantyID", OtherKey="WarrantyID", IsForeignKey=true)]
		public Warranty Warranty
		{
			get
			{
				return this._Warranty.Entity;
			}
			set
			{
				Warranty previousValue = this._Warranty.Entity;
				// As in the detail's association setters, the body also runs when the same object
				// is assigned to a reference that has never been loaded. Assigning null on a new
				// header therefore marks the reference as assigned and sets WarrantyID to 0.
				if (((previousValue != value) 
							|| (this._Warranty.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						// The reference is cleared before this header is removed from the old
						// warranty's collection, so a callback that sets Warranty back to null
						// finds nothing to do.
						this._Warranty.Entity = null;
						previousValue.SerialNumberHeaders.Remove(this);
					}
					// The reference is stored before Add, so a callback from the warranty's
					// collection that assigns this header's Warranty again sees the same object
					// and stops.
					this._Warranty.Entity = value;
					if ((value != null))
					{
						value.SerialNumberHeaders.Add(this);
						// The key is written straight to the field, skipping the WarrantyID setter
						// along with its guard, events and hooks.
						this._WarrantyID = value.WarrantyID;
					}
					else
					{
						// With no warranty, WarrantyID falls back to 0, because the column is NOT
						// NULL and the field is a plain int.
						this._WarrantyID = default(int);
					}
					this.SendPropertyChanged("Warranty");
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
		/// Runs when a detail is added to the collection. It raises this header's PropertyChanging,
		/// then sets the detail's SerialNumberHeader, whose setter unlinks the detail from any
		/// previous header and copies this header's SerialID into it.
		/// </summary>
		private void attach_SerialNumberDetails(SerialNumberDetail entity)
		{
			this.SendPropertyChanging();
			entity.SerialNumberHeader = this;
		}
		
		/// <summary>
		/// Runs when a detail is removed from the collection. Setting the detail's
		/// SerialNumberHeader to null also sets the detail's SerialID to null, and raising
		/// PropertyChanging first lets a listener snapshot this header beforehand.
		/// </summary>
		private void detach_SerialNumberDetails(SerialNumberDetail entity)
		{
			this.SendPropertyChanging();
			entity.SerialNumberHeader = null;
		}
	}
}
