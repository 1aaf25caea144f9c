/*
 * Maps the dbo.CR_Term and dbo.CR_Locations tables to LINQ to SQL entity classes whose property
 * setters raise PropertyChanging before a write and PropertyChanged after it, so a DataContext
 * change tracker can record edits. CR_Term owns EntitySet collections of child rows, and
 * CR_Location holds EntityRef parents. The association setters and the EntitySet attach and detach
 * callbacks call each other to keep both ends of a link in step. Once a parent reference is loaded
 * or assigned, its foreign key column can only change through the reference property, never
 * directly.
 */
namespace WELTEREN.WPServer.Standard.ThunderExports
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Data;
	using System.Collections.Generic;
	using System.Linq.Expressions;
	using System.ComponentModel;
	using System;

	/// <summary>
	/// Row of dbo.CR_Term; parent of CR_Location and Rental_Term rows through TermID, and child of
	/// a CR_Campus through CampusID.
	/// </summary>
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.CR_Term")]
	public class CR_Term : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		/// <summary>
		/// One shared instance with an empty property name serves every PropertyChanging call, so
		/// raising the event allocates nothing but also does not say which property is about to
		/// change.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private decimal _TermID;
		
		private decimal _CampusID;
		
		private string _TermName;
		
		private string _TermDesc;
		
		private System.Nullable<byte> _fEnrollTerm;
		
		private string _bTemplate;
		
		private int _bSequence;
		
		private System.Nullable<bool> _fESTIncludeTerm;
		
		/// <summary>
		/// Rows whose TermID matches this term's TermID; the callbacks wired in the constructor
		/// keep each member's CR_Term pointing here.
		/// </summary>
		private EntitySet<CR_Location> _CR_Locations;
		
		private EntitySet<Rental_Term> _Rental_Terms;
		
		/// <summary>
		/// Campus reference; its HasLoadedOrAssignedValue flag decides whether the CampusID setter
		/// may still run.
		/// </summary>
		private EntityRef<CR_Campus> _CR_Campus;

		public event PropertyChangingEventHandler PropertyChanging;

		public event PropertyChangedEventHandler PropertyChanged;
				
		public CR_Term()
		{
			// Adding a location to this set runs attach_CR_Locations, which sets that location's
			// CR_Term and so its TermID; removing one runs detach_CR_Locations, which clears it.
			this._CR_Locations = new EntitySet<CR_Location>(new Action<CR_Location>(this.attach_CR_Locations), new Action<CR_Location>(this.detach_CR_Locations));
			this._Rental_Terms = new EntitySet<Rental_Term>(new Action<Rental_Term>(this.attach_Rental_Terms), new Action<Rental_Term>(this.detach_Rental_Terms));
			// A default EntityRef has nothing loaded or assigned, so CampusID can be set directly
			// until CR_Campus is assigned or loaded.
			this._CR_Campus = default(EntityRef<CR_Campus>);
		}
		
		/// <summary>
		/// Identity key: IsDbGenerated leaves the value to the database on insert, and
		/// AutoSync.OnInsert copies the generated number back into this property afterwards.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_TermID", AutoSync=AutoSync.OnInsert, DbType="Decimal(10,0) NOT NULL IDENTITY", IsPrimaryKey=true, IsDbGenerated=true)]
		public decimal TermID
		{
			get
			{
				return this._TermID;
			}
			set
			{
				// Assigning the current value raises no events, so the entity is not reported as
				// changed.
				if ((this._TermID != value))
				{
					// Changing is raised before the field is written so listeners see the object
					// while it still holds the old value.
					this.SendPropertyChanging();
					this._TermID = value;
					this.SendPropertyChanged("TermID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CampusID", DbType="Decimal(10,0) NOT NULL")]
		public decimal CampusID
		{
			get
			{
				return this._CampusID;
			}
			set
			{
				if ((this._CampusID != value))
				{
					// With a campus loaded or assigned, a bare key change would disagree with the
					// referenced object, so it throws ForeignKeyReferenceAlreadyHasValueException;
					// assign CR_Campus instead.
					if (this._CR_Campus.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._CampusID = value;
					this.SendPropertyChanged("CampusID");
				}
			}
		}
		
		/// <summary>
		/// Char(10) is fixed-width, so SQL Server pads stored values with trailing spaces and
		/// values read back may carry that padding.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_TermName", DbType="Char(10)")]
		public string TermName
		{
			get
			{
				return this._TermName;
			}
			set
			{
				// String != compares contents, so a null and an empty string count as different
				// values and raise events.
				if ((this._TermName != value))
				{
					this.SendPropertyChanging();
					this._TermName = value;
					this.SendPropertyChanged("TermName");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_TermDesc", DbType="Char(80)")]
		public string TermDesc
		{
			get
			{
				return this._TermDesc;
			}
			set
			{
				if ((this._TermDesc != value))
				{
					this.SendPropertyChanging();
					this._TermDesc = value;
					this.SendPropertyChanged("TermDesc");
				}
			}
		}
		
		/// <summary>
		/// Lifted != on a nullable byte is true when exactly one side is null, so null to 0 is a
		/// change.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_fEnrollTerm", DbType="TinyInt")]
		public System.Nullable<byte> fEnrollTerm
		{
			get
			{
				return this._fEnrollTerm;
			}
			set
			{
				if ((this._fEnrollTerm != value))
				{
					this.SendPropertyChanging();
					this._fEnrollTerm = value;
					this.SendPropertyChanged("fEnrollTerm");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_bTemplate", DbType="VarChar(25)")]
		public string bTemplate
		{
			get
			{
				return this._bTemplate;
			}
			set
			{
				if ((this._bTemplate != value))
				{
					this.SendPropertyChanging();
					this._bTemplate = value;
					this.SendPropertyChanged("bTemplate");
				}
			}
		}
		
		/// <summary>
		/// NOT NULL int; a new instance holds 0 until set.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_bSequence", DbType="Int NOT NULL")]
		public int bSequence
		{
			get
			{
				return this._bSequence;
			}
			set
			{
				if ((this._bSequence != value))
				{
					this.SendPropertyChanging();
					this._bSequence = value;
					this.SendPropertyChanged("bSequence");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_fESTIncludeTerm", DbType="Bit")]
		public System.Nullable<bool> fESTIncludeTerm
		{
			get
			{
				return this._fESTIncludeTerm;
			}
			set
			{
				if ((this._fESTIncludeTerm != value))
				{
					this.SendPropertyChanging();
					this._fESTIncludeTerm = value;
					this.SendPropertyChanged("fESTIncludeTerm");
				}
			}
		}
		
		/// <summary>
		/// The same association name appears on CR_Location.CR_Term, pairing this collection with
		/// that reference as two ends of one link on TermID.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="CR_Term_CR_Location", Storage="_CR_Locations", ThisKey="TermID", OtherKey="TermID")]
		public EntitySet<CR_Location> CR_Locations
		{
			get
			{
				return this._CR_Locations;
			}
			set
			{
				// Assign replaces the contents of the existing set rather than the field, so the
				// attach and detach callbacks wired in the constructor stay in place.
				this._CR_Locations.Assign(value);
			}
		}
		
		/// <summary>
		/// OtherKey names the member TermId on Rental_Term, with the spelling used there.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="CR_Term_Rental_Term", Storage="_Rental_Terms", ThisKey="TermID", OtherKey="TermId")]
		public EntitySet<Rental_Term> Rental_Terms
		{
			get
			{
				return this._Rental_Terms;
			}
			set
			{
				this._Rental_Terms.Assign(value);
			}
		}
		
		/// <summary>
		/// IsForeignKey marks this side as holding the key; CampusID is the column copied from the
		/// referenced campus.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="CR_Campus_CR_Term", Storage="_CR_Campus", ThisKey="CampusID", OtherKey="CampusID", IsForeignKey=true)]
		public CR_Campus CR_Campus
		{
			get
			{
				return this._CR_Campus.Entity;
			}
			set
			{
				CR_Campus previousValue = this._CR_Campus.Entity;
				// The second test lets a first assignment run even when the new value equals the
				// empty Entity, for example null, so the reference becomes marked as assigned.
				if (((previousValue != value) 
							|| (this._CR_Campus.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						// Entity is cleared before the old campus removes this term from its set;
						// any call back into this setter then finds no previous value and does
						// nothing.
						this._CR_Campus.Entity = null;
						previousValue.CR_Terms.Remove(this);
					}
					this._CR_Campus.Entity = value;
					if ((value != null))
					{
						value.CR_Terms.Add(this);
						// The key field is written directly, bypassing the CampusID setter, which
						// would throw now that a campus is assigned.
						this._CampusID = value.CampusID;
					}
					else
					{
						// Clearing the campus resets the key to 0, the default for decimal.
						this._CampusID = default(decimal);
					}
					this.SendPropertyChanged("CR_Campus");
				}
			}
		}

		/// <summary>
		/// Raised only when there are subscribers; the virtual methods let a derived class add its
		/// own handling around every property change.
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
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
		
		/// <summary>
		/// The changing event is raised on this term before the child's back-reference is set,
		/// because the set's membership is part of its state.
		/// </summary>
		private void attach_CR_Locations(CR_Location entity)
		{
			this.SendPropertyChanging();
			entity.CR_Term = this;
		}
		
		private void detach_CR_Locations(CR_Location entity)
		{
			this.SendPropertyChanging();
			entity.CR_Term = null;
		}
		
		private void attach_Rental_Terms(Rental_Term entity)
		{
			this.SendPropertyChanging();
			entity.CR_Term = this;
		}
		
		private void detach_Rental_Terms(Rental_Term entity)
		{
			this.SendPropertyChanging();
			entity.CR_Term = null;
		}
	}

	/// <summary>
	/// Row of dbo.CR_Locations; child of both a Location through LocationID and a CR_Term through
	/// TermID.
	/// </summary>
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.CR_Locations")]
	public class CR_Location : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private decimal _CRLUID;
		
		private decimal _LocationID;
		
		private decimal _TermID;
		
		private System.Nullable<int> _PostingOrder;
		
		private System.Nullable<System.DateTime> _FillBy;
		
		private System.Nullable<System.DateTime> _CloseOn;
		
		private System.Nullable<byte> _fOpenFlg;
		
		private System.Nullable<byte> _fOrderShortFlg;
		
		private System.Nullable<byte> _fPostSalesFlg;
		
		private System.Nullable<byte> _fReqEst;
		
		private System.Nullable<byte> _fBuybackType;
		
		private System.Nullable<byte> _fActiveFlg;
		
		private System.Nullable<byte> _fExportWebFlg;
		
		private System.Nullable<int> _WebRank;
		
		private System.Nullable<System.DateTime> _ReservationEnd;
		
		private System.Nullable<byte> _fSalesStatusFlg;
		
		private System.Nullable<byte> _fAdoptionStatusFlg;
		
		/// <summary>
		/// The three NOT NULL byte columns here hold 0 on a new instance until set.
		/// </summary>
		private byte _fAODTermIdentifier;
		
		private byte _fComputeAOD;
		
		private byte _fSubtractRentalReturns;
		
		private EntityRef<Location> _Location;
		
		private EntityRef<CR_Term> _CR_Term;

		public event PropertyChangingEventHandler PropertyChanging;

		public event PropertyChangedEventHandler PropertyChanged;

		public CR_Location()
		{
			// Neither reference is loaded or assigned, so LocationID and TermID can be set
			// directly until Location or CR_Term is assigned.
			this._Location = default(EntityRef<Location>);
			this._CR_Term = default(EntityRef<CR_Term>);
		}
		
		/// <summary>
		/// Identity key filled by the database on insert and copied back by AutoSync.OnInsert.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CRLUID", AutoSync=AutoSync.OnInsert, DbType="Decimal(10,0) NOT NULL IDENTITY", IsPrimaryKey=true, IsDbGenerated=true)]
		public decimal CRLUID
		{
			get
			{
				return this._CRLUID;
			}
			set
			{
				if ((this._CRLUID != value))
				{
					this.SendPropertyChanging();
					this._CRLUID = value;
					this.SendPropertyChanged("CRLUID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_LocationID", DbType="Decimal(10,0) NOT NULL")]
		public decimal LocationID
		{
			get
			{
				return this._LocationID;
			}
			set
			{
				if ((this._LocationID != value))
				{
					// Same guard as CR_Term.CampusID: once Location is loaded or assigned, change
					// the link through Location, not the key.
					if (this._Location.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._LocationID = value;
					this.SendPropertyChanged("LocationID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_TermID", DbType="Decimal(10,0) NOT NULL")]
		public decimal TermID
		{
			get
			{
				return this._TermID;
			}
			set
			{
				if ((this._TermID != value))
				{
					// Throws once CR_Term is loaded or assigned, because the key must follow the
					// referenced term.
					if (this._CR_Term.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._TermID = value;
					this.SendPropertyChanged("TermID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_PostingOrder", DbType="Int")]
		public System.Nullable<int> PostingOrder
		{
			get
			{
				return this._PostingOrder;
			}
			set
			{
				if ((this._PostingOrder != value))
				{
					this.SendPropertyChanging();
					this._PostingOrder = value;
					this.SendPropertyChanged("PostingOrder");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_FillBy", DbType="DateTime")]
		public System.Nullable<System.DateTime> FillBy
		{
			get
			{
				return this._FillBy;
			}
			set
			{
				if ((this._FillBy != value))
				{
					this.SendPropertyChanging();
					this._FillBy = value;
					this.SendPropertyChanged("FillBy");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CloseOn", DbType="DateTime")]
		public System.Nullable<System.DateTime> CloseOn
		{
			get
			{
				return this._CloseOn;
			}
			set
			{
				if ((this._CloseOn != value))
				{
					this.SendPropertyChanging();
					this._CloseOn = value;
					this.SendPropertyChanged("CloseOn");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_fOpenFlg", DbType="TinyInt")]
		public System.Nullable<byte> fOpenFlg
		{
			get
			{
				return this._fOpenFlg;
			}
			set
			{
				if ((this._fOpenFlg != value))
				{
					this.SendPropertyChanging();
					this._fOpenFlg = value;
					this.SendPropertyChanged("fOpenFlg");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_fOrderShortFlg", DbType="TinyInt")]
		public System.Nullable<byte> fOrderShortFlg
		{
			get
			{
				return this._fOrderShortFlg;
			}
			set
			{
				if ((this._fOrderShortFlg != value))
				{
					this.SendPropertyChanging();
					this._fOrderShortFlg = value;
					this.SendPropertyChanged("fOrderShortFlg");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_fPostSalesFlg", DbType="TinyInt")]
		public System.Nullable<byte> fPostSalesFlg
		{
			get
			{
				return this._fPostSalesFlg;
			}
			set
			{
				if ((this._fPostSalesFlg != value))
				{
					this.SendPropertyChanging();
					this._fPostSalesFlg = value;
					this.SendPropertyChanged("fPostSalesFlg");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_fReqEst", DbType="TinyInt")]
		public System.Nullable<byte> fReqEst
		{
			get
			{
				return this._fReqEst;
			}
			set
			{
				if ((this._fReqEst != value))
				{
					this.SendPropertyChanging();
					this._fReqEst = value;
					this.SendPropertyChanged("fReqEst");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_fBuybackType", DbType="TinyInt")]
		public System.Nullable<byte> fBuybackType
		{
			get
			{
				return this._fBuybackType;
			}
			set
			{
				if ((this._fBuybackType != value))
				{
					this.SendPropertyChanging();
					this._fBuybackType = value;
					this.SendPropertyChanged("fBuybackType");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_fActiveFlg", DbType="TinyInt")]
		public System.Nullable<byte> fActiveFlg
		{
			get
			{
				return this._fActiveFlg;
			}
			set
			{
				if ((this._fActiveFlg != value))
				{
					this.SendPropertyChanging();
					this._fActiveFlg = value;
					this.SendPropertyChanged("fActiveFlg");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_fExportWebFlg", DbType="TinyInt")]
		public System.Nullable<byte> fExportWebFlg
		{
			get
			{
				return this._fExportWebFlg;
			}
			set
			{
				if ((this._fExportWebFlg != value))
				{
					this.SendPropertyChanging();
					this._fExportWebFlg = value;
					this.SendPropertyChanged("fExportWebFlg");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_WebRank", DbType="Int")]
		public System.Nullable<int> WebRank
		{
			get
			{
				return this._WebRank;
			}
			set
			{
				if ((this._WebRank != value))
				{
					this.SendPropertyChanging();
					this._WebRank = value;
					this.SendPropertyChanged("WebRank");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ReservationEnd", DbType="DateTime")]
		public System.Nullable<System.DateTime> ReservationEnd
		{
			get
			{
				return this._ReservationEnd;
			}
			set
			{
				if ((this._ReservationEnd != value))
				{
					this.SendPropertyChanging();
					this._ReservationEnd = value;
					this.SendPropertyChanged("ReservationEnd");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_fSalesStatusFlg", DbType="TinyInt")]
		public System.Nullable<byte> fSalesStatusFlg
		{
			get
			{
				return this._fSalesStatusFlg;
			}
			set
			{
				if ((this._fSalesStatusFlg != value))
				{
					this.SendPropertyChanging();
					this._fSalesStatusFlg = value;
					this.SendPropertyChanged("fSalesStatusFlg");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_fAdoptionStatusFlg", DbType="TinyInt")]
		public System.Nullable<byte> fAdoptionStatusFlg
		{
			get
			{
				return this._fAdoptionStatusFlg;
			}
			set
			{
				if ((this._fAdoptionStatusFlg != value))
				{
					this.SendPropertyChanging();
					this._fAdoptionStatusFlg = value;
					this.SendPropertyChanged("fAdoptionStatusFlg");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_fAODTermIdentifier", DbType="TinyInt NOT NULL")]
		public byte fAODTermIdentifier
		{
			get
			{
				return this._fAODTermIdentifier;
			}
			set
			{
				if ((this._fAODTermIdentifier != value))
				{
					this.SendPropertyChanging();
					this._fAODTermIdentifier = value;
					this.SendPropertyChanged("fAODTermIdentifier");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_fComputeAOD", DbType="TinyInt NOT NULL")]
		public byte fComputeAOD
		{
			get
			{
				return this._fComputeAOD;
			}
			set
			{
				if ((this._fComputeAOD != value))
				{
					this.SendPropertyChanging();
					this._fComputeAOD = value;
					this.SendPropertyChanged("fComputeAOD");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_fSubtractRentalReturns", DbType="TinyInt NOT NULL")]
		public byte fSubtractRentalReturns
		{
			get
			{
				return this._fSubtractRentalReturns;
			}
			set
			{
				if ((this._fSubtractRentalReturns != value))
				{
					this.SendPropertyChanging();
					this._fSubtractRentalReturns = value;
					this.SendPropertyChanged("fSubtractRentalReturns");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Location_CR_Location", Storage="_Location", ThisKey="LocationID", OtherKey="LocationID", IsForeignKey=true)]
		public Location Location
		{
			get
			{
				return this._Location.Entity;
			}
			set
			{
				Location previousValue = this._Location.Entity;
				// Same pattern as CR_Term.CR_Campus: unlink from the old Location's set, link into
				// the new one, and copy its LocationID into the key field.
				if (((previousValue != value) 
							|| (this._Location.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._Location.Entity = null;
						previousValue.CR_Locations.Remove(this);
					}
					this._Location.Entity = value;
					if ((value != null))
					{
						value.CR_Locations.Add(this);
						this._LocationID = value.LocationID;
					}
					else
					{
						this._LocationID = default(decimal);
					}
					this.SendPropertyChanged("Location");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="CR_Term_CR_Location", Storage="_CR_Term", ThisKey="TermID", OtherKey="TermID", IsForeignKey=true)]
		public CR_Term CR_Term
		{
			get
			{
				return this._CR_Term.Entity;
			}
			set
			{
				// Moving from term T1 to T2: Entity becomes null, and T1's set removal runs
				// detach_CR_Locations, which sets CR_Term to null, a no-op because Entity is
				// already null and assigned. T2's Add then runs attach_CR_Locations, which sets
				// CR_Term to T2, a no-op because it already matches. Finally _TermID becomes
				// T2.TermID.
				CR_Term previousValue = this._CR_Term.Entity;
				if (((previousValue != value) 
							|| (this._CR_Term.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._CR_Term.Entity = null;
						previousValue.CR_Locations.Remove(this);
					}
					this._CR_Term.Entity = value;
					if ((value != null))
					{
						value.CR_Locations.Add(this);
						// Writes the field rather than TermID, whose setter would throw now that
						// CR_Term is assigned.
						this._TermID = value.TermID;
					}
					else
					{
						// Detaching from every term leaves TermID at 0.
						this._TermID = default(decimal);
					}
					this.SendPropertyChanged("CR_Term");
				}
			}
		}

		/// <summary>
		/// Same event helpers as in CR_Term, with the same shared empty-name argument for
		/// PropertyChanging.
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
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
	}
}
