namespace WELTEREN.WPServer.Standard.ThunderExports
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Data;
	using System.Collections.Generic;
	using System.Linq.Expressions;
	using System.ComponentModel;
	using System;

	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.Tax_Code_Group")]
	public partial class Tax_Code_Group : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private int _TaxGroupID;
		
		private string _TaxGroupDesc;
		
		private EntitySet<Item_Tax_Type_Grouping> _Item_Tax_Type_Groupings;
		
		private EntitySet<Tax_Code_Grouping> _Tax_Code_Groupings;
		
		private EntitySet<Tax_Codes_Location> _Tax_Codes_Locations;
		
		private EntitySet<Tax_Jurisdiction> _Tax_Jurisdictions;
		
    #region Extensibility Method Definitions
    partial void OnLoaded();
    partial void OnValidate(System.Data.Linq.ChangeAction action);
    partial void OnCreated();
    partial void OnTaxGroupIDChanging(int value);
    partial void OnTaxGroupIDChanged();
    partial void OnTaxGroupDescChanging(string value);
    partial void OnTaxGroupDescChanged();
    #endregion
		
		public Tax_Code_Group()
		{
			this._Item_Tax_Type_Groupings = new EntitySet<Item_Tax_Type_Grouping>(new Action<Item_Tax_Type_Grouping>(this.attach_Item_Tax_Type_Groupings), new Action<Item_Tax_Type_Grouping>(this.detach_Item_Tax_Type_Groupings));
			this._Tax_Code_Groupings = new EntitySet<Tax_Code_Grouping>(new Action<Tax_Code_Grouping>(this.attach_Tax_Code_Groupings), new Action<Tax_Code_Grouping>(this.detach_Tax_Code_Groupings));
			this._Tax_Codes_Locations = new EntitySet<Tax_Codes_Location>(new Action<Tax_Codes_Location>(this.attach_Tax_Codes_Locations), new Action<Tax_Codes_Location>(this.detach_Tax_Codes_Locations));
			this._Tax_Jurisdictions = new EntitySet<Tax_Jurisdiction>(new Action<Tax_Jurisdiction>(this.attach_Tax_Jurisdictions), new Action<Tax_Jurisdiction>(this.detach_Tax_Jurisdictions));
			OnCreated();
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_TaxGroupID", AutoSync=AutoSync.OnInsert, DbType="Int NOT NULL IDENTITY", IsPrimaryKey=true, IsDbGenerated=true)]
		public int TaxGroupID
		{
			get
			{
				return this._TaxGroupID;
			}
			set
			{
				if ((this._TaxGroupID != value))
				{
					this.OnTaxGroupIDChanging(value);
					this.SendPropertyChanging();
					this._TaxGroupID = value;
					this.SendPropertyChanged("TaxGroupID");
					this.OnTaxGroupIDChanged();
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_TaxGroupDesc", DbType="Char(80)")]
		public string TaxGroupDesc
		{
			get
			{
				return this._TaxGroupDesc;
			}
			set
			{
				if ((this._TaxGroupDesc != value))
				{
					this.OnTaxGroupDescChanging(value);
					this.SendPropertyChanging();
					this._TaxGroupDesc = value;
					this.SendPropertyChanged("TaxGroupDesc");
					this.OnTaxGroupDescChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Tax_Code_Group_Item_Tax_Type_Grouping", Storage="_Item_Tax_Type_Groupings", ThisKey="TaxGroupID", OtherKey="TaxGroupID")]
		public EntitySet<Item_Tax_Type_Grouping> Item_Tax_Type_Groupings
		{
			get
			{
				return this._Item_Tax_Type_Groupings;
			}
			set
			{
				this._Item_Tax_Type_Groupings.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Tax_Code_Group_Tax_Code_Grouping", Storage="_Tax_Code_Groupings", ThisKey="TaxGroupID", OtherKey="TaxGroupID")]
		public EntitySet<Tax_Code_Grouping> Tax_Code_Groupings
		{
			get
			{
				return this._Tax_Code_Groupings;
			}
			set
			{
				this._Tax_Code_Groupings.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Tax_Code_Group_Tax_Codes_Location", Storage="_Tax_Codes_Locations", ThisKey="TaxGroupID", OtherKey="TaxGroupID")]
		public EntitySet<Tax_Codes_Location> Tax_Codes_Locations
		{
			get
			{
				return this._Tax_Codes_Locations;
			}
			set
			{
				this._Tax_Codes_Locations.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Tax_Code_Group_Tax_Jurisdiction", Storage="_Tax_Jurisdictions", ThisKey="TaxGroupID", OtherKey="TaxGroupID")]
		public EntitySet<Tax_Jurisdiction> Tax_Jurisdictions
		{
			get
			{
				return this._Tax_Jurisdictions;
			}
			set
			{
				this._Tax_Jurisdictions.Assign(value);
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
		
		private void attach_Item_Tax_Type_Groupings(Item_Tax_Type_Grouping entity)
		{
			this.SendPropertyChanging();
			entity.Tax_Code_Group = this;
		}
		
		private void detach_Item_Tax_Type_Groupings(Item_Tax_Type_Grouping entity)
		{
			this.SendPropertyChanging();
			entity.Tax_Code_Group = null;
		}
		
		private void attach_Tax_Code_Groupings(Tax_Code_Grouping entity)
		{
			this.SendPropertyChanging();
			entity.Tax_Code_Group = this;
		}
		
		private void detach_Tax_Code_Groupings(Tax_Code_Grouping entity)
		{
			this.SendPropertyChanging();
			entity.Tax_Code_Group = null;
		}
		
		private void attach_Tax_Codes_Locations(Tax_Codes_Location entity)
		{
			this.SendPropertyChanging();
			entity.Tax_Code_Group = this;
		}
		
		private void detach_Tax_Codes_Locations(Tax_Codes_Location entity)
		{
			this.SendPropertyChanging();
			entity.Tax_Code_Group = null;
		}
		
		private void attach_Tax_Jurisdictions(Tax_Jurisdiction entity)
		{
			this.SendPropertyChanging();
			entity.Tax_Code_Group = this;
		}
		
		private void detach_Tax_Jurisdictions(Tax_Jurisdiction entity)
		{
			this.SendPropertyChanging();
			entity.Tax_Code_Group = null;
		}
	}
	
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.Tax_Codes")]
	public partial class Tax_Code : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private int _TaxCodeID;
		
		private System.Nullable<int> _ShipTaxCodeID;
		
		private System.Nullable<int> _TaxTypeID;
		
		private System.Nullable<int> _TaxTableID;
		
		private System.Nullable<int> _CountryCodeID;
		
		private System.Nullable<int> _StateCodeID;
		
		private System.Nullable<decimal> _TaxRate;
		
		private string _TaxCodeDesc;
		
		private System.Nullable<System.DateTime> _BeginTaxDate;
		
		private System.Nullable<System.DateTime> _EndTaxDate;
		
		private System.Nullable<byte> _fTaxExempt;
		
		private System.Nullable<byte> _fRoundMethod;
		
		private System.Nullable<byte> _fTaxShipping;
		
		private System.Nullable<int> _POSTaxCode;
		
		private EntitySet<Tax_Code_Grouping> _Tax_Code_Groupings;
		
		private EntityRef<Tax_Table> _Tax_Table;
		
    #region Extensibility Method Definitions
    partial void OnLoaded();
    partial void OnValidate(System.Data.Linq.ChangeAction action);
    partial void OnCreated();
    partial void OnTaxCodeIDChanging(int value);
    partial void OnTaxCodeIDChanged();
    partial void OnShipTaxCodeIDChanging(System.Nullable<int> value);
    partial void OnShipTaxCodeIDChanged();
    partial void OnTaxTypeIDChanging(System.Nullable<int> value);
    partial void OnTaxTypeIDChanged();
    partial void OnTaxTableIDChanging(System.Nullable<int> value);
    partial void OnTaxTableIDChanged();
    partial void OnCountryCodeIDChanging(System.Nullable<int> value);
    partial void OnCountryCodeIDChanged();
    partial void OnStateCodeIDChanging(System.Nullable<int> value);
    partial void OnStateCodeIDChanged();
    partial void OnTaxRateChanging(System.Nullable<decimal> value);
    partial void OnTaxRateChanged();
    partial void OnTaxCodeDescChanging(string value);
    partial void OnTaxCodeDescChanged();
    partial void OnBeginTaxDateChanging(System.Nullable<System.DateTime> value);
    partial void OnBeginTaxDateChanged();
    partial void OnEndTaxDateChanging(System.Nullable<System.DateTime> value);
    partial void OnEndTaxDateChanged();
    partial void OnfTaxExemptChanging(System.Nullable<byte> value);
    partial void OnfTaxExemptChanged();
    partial void OnfRoundMethodChanging(System.Nullable<byte> value);
    partial void OnfRoundMethodChanged();
    partial void OnfTaxShippingChanging(System.Nullable<byte> value);
    partial void OnfTaxShippingChanged();
    partial void OnPOSTaxCodeChanging(System.Nullable<int> value);
    partial void OnPOSTaxCodeChanged();
    #endregion
		
		public Tax_Code()
		{
			this._Tax_Code_Groupings = new EntitySet<Tax_Code_Grouping>(new Action<Tax_Code_Grouping>(this.attach_Tax_Code_Groupings), new Action<Tax_Code_Grouping>(this.detach_Tax_Code_Groupings));
			this._Tax_Table = default(EntityRef<Tax_Table>);
			OnCreated();
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_TaxCodeID", AutoSync=AutoSync.OnInsert, DbType="Int NOT NULL IDENTITY", IsPrimaryKey=true, IsDbGenerated=true)]
		public int TaxCodeID
		{
			get
			{
				return this._TaxCodeID;
			}
			set
			{
				if ((this._TaxCodeID != value))
				{
					this.OnTaxCodeIDChanging(value);
					this.SendPropertyChanging();
					this._TaxCodeID = value;
					this.SendPropertyChanged("TaxCodeID");
					this.OnTaxCodeIDChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ShipTaxCodeID", DbType="Int")]
		public System.Nullable<int> ShipTaxCodeID
		{
			get
			{
				return this._ShipTaxCodeID;
			}
			set
			{
				if ((this._ShipTaxCodeID != value))
				{
					this.OnShipTaxCodeIDChanging(value);
					this.SendPropertyChanging();
					this._ShipTaxCodeID = value;
					this.SendPropertyChanged("ShipTaxCodeID");
					this.OnShipTaxCodeIDChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_TaxTypeID", DbType="Int")]
		public System.Nullable<int> TaxTypeID
		{
			get
			{
				return this._TaxTypeID;
			}
			set
			{
				if ((this._TaxTypeID != value))
				{
					this.OnTaxTypeIDChanging(value);
					this.SendPropertyChanging();
					this._TaxTypeID = value;
					this.SendPropertyChanged("TaxTypeID");
					this.OnTaxTypeIDChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_TaxTableID", DbType="Int")]
		public System.Nullable<int> TaxTableID
		{
			get
			{
				return this._TaxTableID;
			}
			set
			{
				if ((this._TaxTableID != value))
				{
					if (this._Tax_Table.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.OnTaxTableIDChanging(value);
					this.SendPropertyChanging();
					this._TaxTableID = value;
					this.SendPropertyChanged("TaxTableID");
					this.OnTaxTableIDChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CountryCodeID", DbType="Int")]
		public System.Nullable<int> CountryCodeID
		{
			get
			{
				return this._CountryCodeID;
			}
			set
			{
				if ((this._CountryCodeID != value))
				{
					this.OnCountryCodeIDChanging(value);
					this.SendPropertyChanging();
					this._CountryCodeID = value;
					this.SendPropertyChanged("CountryCodeID");
					this.OnCountryCodeIDChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_StateCodeID", DbType="Int")]
		public System.Nullable<int> StateCodeID
		{
			get
			{
				return this._StateCodeID;
			}
			set
			{
				if ((this._StateCodeID != value))
				{
					this.OnStateCodeIDChanging(value);
					this.SendPropertyChanging();
					this._StateCodeID = value;
					this.SendPropertyChanged("StateCodeID");
					this.OnStateCodeIDChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_TaxRate", DbType="Decimal(7,4)")]
		public System.Nullable<decimal> TaxRate
		{
			get
			{
				return this._TaxRate;
			}
			set
			{
				if ((this._TaxRate != value))
				{
					this.OnTaxRateChanging(value);
					this.SendPropertyChanging();
					this._TaxRate = value;
					this.SendPropertyChanged("TaxRate");
					this.OnTaxRateChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_TaxCodeDesc", DbType="Char(80)")]
		public string TaxCodeDesc
		{
			get
			{
				return this._TaxCodeDesc;
			}
			set
			{
				if ((this._TaxCodeDesc != value))
				{
					this.OnTaxCodeDescChanging(value);
					this.SendPropertyChanging();
					this._TaxCodeDesc = value;
					this.SendPropertyChanged("TaxCodeDesc");
					this.OnTaxCodeDescChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_BeginTaxDate", DbType="DateTime")]
		public System.Nullable<System.DateTime> BeginTaxDate
		{
			get
			{
				return this._BeginTaxDate;
			}
			set
			{
				if ((this._BeginTaxDate != value))
				{
					this.OnBeginTaxDateChanging(value);
					this.SendPropertyChanging();
					this._BeginTaxDate = value;
					this.SendPropertyChanged("BeginTaxDate");
					this.OnBeginTaxDateChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_EndTaxDate", DbType="DateTime")]
		public System.Nullable<System.DateTime> EndTaxDate
		{
			get
			{
				return this._EndTaxDate;
			}
			set
			{
				if ((this._EndTaxDate != value))
				{
					this.OnEndTaxDateChanging(value);
					this.SendPropertyChanging();
					this._EndTaxDate = value;
					this.SendPropertyChanged("EndTaxDate");
					this.OnEndTaxDateChanged();
				}
			}
		}
		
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
					this.OnfTaxExemptChanging(value);
					this.SendPropertyChanging();
					this._fTaxExempt = value;
					this.SendPropertyChanged("fTaxExempt");
					this.OnfTaxExemptChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_fRoundMethod", DbType="TinyInt")]
		public System.Nullable<byte> fRoundMethod
		{
			get
			{
				return this._fRoundMethod;
			}
			set
			{
				if ((this._fRoundMethod != value))
				{
					this.OnfRoundMethodChanging(value);
					this.SendPropertyChanging();
					this._fRoundMethod = value;
					this.SendPropertyChanged("fRoundMethod");
					this.OnfRoundMethodChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_fTaxShipping", DbType="TinyInt")]
		public System.Nullable<byte> fTaxShipping
		{
			get
			{
				return this._fTaxShipping;
			}
			set
			{
				if ((this._fTaxShipping != value))
				{
					this.OnfTaxShippingChanging(value);
					this.SendPropertyChanging();
					this._fTaxShipping = value;
					this.SendPropertyChanged("fTaxShipping");
					this.OnfTaxShippingChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_POSTaxCode", DbType="Int")]
		public System.Nullable<int> POSTaxCode
		{
			get
			{
				return this._POSTaxCode;
			}
			set
			{
				if ((this._POSTaxCode != value))
				{
					this.OnPOSTaxCodeChanging(value);
					this.SendPropertyChanging();
					this._POSTaxCode = value;
					this.SendPropertyChanged("POSTaxCode");
					this.OnPOSTaxCodeChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Tax_Code_Tax_Code_Grouping", Storage="_Tax_Code_Groupings", ThisKey="TaxCodeID", OtherKey="TaxCodeID")]
		public EntitySet<Tax_Code_Grouping> Tax_Code_Groupings
		{
			get
			{
				return this._Tax_Code_Groupings;
			}
			set
			{
				this._Tax_Code_Groupings.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Tax_Table_Tax_Code", Storage="_Tax_Table", ThisKey="TaxTableID", OtherKey="TaxTableID", IsForeignKey=true)]
		public Tax_Table Tax_Table
		{
			get
			{
				return this._Tax_Table.Entity;
			}
			set
			{
				Tax_Table previousValue = this._Tax_Table.Entity;
				if (((previousValue != value) 
							|| (this._Tax_Table.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._Tax_Table.Entity = null;
						previousValue.Tax_Codes.Remove(this);
					}
					this._Tax_Table.Entity = value;
					if ((value != null))
					{
						value.Tax_Codes.Add(this);
						this._TaxTableID = value.TaxTableID;
					}
					else
					{
						this._TaxTableID = default(Nullable<int>);
					}
					this.SendPropertyChanged("Tax_Table");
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
		
		private void attach_Tax_Code_Groupings(Tax_Code_Grouping entity)
		{
			this.SendPropertyChanging();
			entity.Tax_Code = this;
		}
		
		private void detach_Tax_Code_Groupings(Tax_Code_Grouping entity)
		{
			this.SendPropertyChanging();
			entity.Tax_Code = null;
		}
	}
	
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.Tax_Code_Grouping")]
	public partial class Tax_Code_Grouping : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private int _TaxCodeGroupingID;
		
		private int _TaxGroupID;
		
		private int _TaxCodeID;
		
		private int _StackOnTxCdID;
		
		private EntityRef<Tax_Code_Group> _Tax_Code_Group;
		
		private EntityRef<Tax_Code> _Tax_Code;
		
    #region Extensibility Method Definitions
    partial void OnLoaded();
    partial void OnValidate(System.Data.Linq.ChangeAction action);
    partial void OnCreated();
    partial void OnTaxCodeGroupingIDChanging(int value);
    partial void OnTaxCodeGroupingIDChanged();
    partial void OnTaxGroupIDChanging(int value);
    partial void OnTaxGroupIDChanged();
    partial void OnTaxCodeIDChanging(int value);
    partial void OnTaxCodeIDChanged();
    partial void OnStackOnTxCdIDChanging(int value);
    partial void OnStackOnTxCdIDChanged();
    #endregion
		
		public Tax_Code_Grouping()
		{
			this._Tax_Code_Group = default(EntityRef<Tax_Code_Group>);
			this._Tax_Code = default(EntityRef<Tax_Code>);
			OnCreated();
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_TaxCodeGroupingID", AutoSync=AutoSync.OnInsert, DbType="Int NOT NULL IDENTITY", IsPrimaryKey=true, IsDbGenerated=true)]
		public int TaxCodeGroupingID
		{
			get
			{
				return this._TaxCodeGroupingID;
			}
			set
			{
				if ((this._TaxCodeGroupingID != value))
				{
					this.OnTaxCodeGroupingIDChanging(value);
					this.SendPropertyChanging();
					this._TaxCodeGroupingID = value;
					this.SendPropertyChanged("TaxCodeGroupingID");
					this.OnTaxCodeGroupingIDChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_TaxGroupID", DbType="Int NOT NULL")]
		public int TaxGroupID
		{
			get
			{
				return this._TaxGroupID;
			}
			set
			{
				if ((this._TaxGroupID != value))
				{
					if (this._Tax_Code_Group.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.OnTaxGroupIDChanging(value);
					this.SendPropertyChanging();
					this._TaxGroupID = value;
					this.SendPropertyChanged("TaxGroupID");
					this.OnTaxGroupIDChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_TaxCodeID", DbType="Int NOT NULL")]
		public int TaxCodeID
		{
			get
			{
				return this._TaxCodeID;
			}
			set
			{
				if ((this._TaxCodeID != value))
				{
					if (this._Tax_Code.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.OnTaxCodeIDChanging(value);
					this.SendPropertyChanging();
					this._TaxCodeID = value;
					this.SendPropertyChanged("TaxCodeID");
					this.OnTaxCodeIDChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_StackOnTxCdID", DbType="Int NOT NULL")]
		public int StackOnTxCdID
		{
			get
			{
				return this._StackOnTxCdID;
			}
			set
			{
				if ((this._StackOnTxCdID != value))
				{
					this.OnStackOnTxCdIDChanging(value);
					this.SendPropertyChanging();
					this._StackOnTxCdID = value;
					this.SendPropertyChanged("StackOnTxCdID");
					this.OnStackOnTxCdIDChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Tax_Code_Group_Tax_Code_Grouping", Storage="_Tax_Code_Group", ThisKey="TaxGroupID", OtherKey="TaxGroupID", IsForeignKey=true)]
		public Tax_Code_Group Tax_Code_Group
		{
			get
			{
				return this._Tax_Code_Group.Entity;
			}
			set
			{
				Tax_Code_Group previousValue = this._Tax_Code_Group.Entity;
				if (((previousValue != value) 
							|| (this._Tax_Code_Group.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._Tax_Code_Group.Entity = null;
						previousValue.Tax_Code_Groupings.Remove(this);
					}
					this._Tax_Code_Group.Entity = value;
					if ((value != null))
					{
						value.Tax_Code_Groupings.Add(this);
						this._TaxGroupID = value.TaxGroupID;
					}
					else
					{
						this._TaxGroupID = default(int);
					}
					this.SendPropertyChanged("Tax_Code_Group");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Tax_Code_Tax_Code_Grouping", Storage="_Tax_Code", ThisKey="TaxCodeID", OtherKey="TaxCodeID", IsForeignKey=true)]
		public Tax_Code Tax_Code
		{
			get
			{
				return this._Tax_Code.Entity;
			}
			set
			{
				Tax_Code previousValue = this._Tax_Code.Entity;
				if (((previousValue != value) 
							|| (this._Tax_Code.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._Tax_Code.Entity = null;
						previousValue.Tax_Code_Groupings.Remove(this);
					}
					this._Tax_Code.Entity = value;
					if ((value != null))
					{
						value.Tax_Code_Groupings.Add(this);
						this._TaxCodeID = value.TaxCodeID;
					}
					else
					{
						this._TaxCodeID = default(int);
					}
					this.SendPropertyChanged("Tax_Code");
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
}
#pragma warning restore 1591
