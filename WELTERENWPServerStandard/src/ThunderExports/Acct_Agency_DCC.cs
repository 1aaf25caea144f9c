/*
 * LINQ to SQL entity for one row of dbo.Acct_Agency_DCC, holding an identity key, agency and DCC
 * ids, a mask, a Decimal(7,4) discount and a foreign-key link to an Acct_Agency. A setter does
 * nothing when the new value equals the old one. Otherwise it raises PropertyChanging before the
 * write and PropertyChanged after it. The AgencyID column and the Acct_Agency reference are kept
 * in step: assigning the reference rewrites the key field and the parents' Acct_Agency_DCCs
 * collections, and the key cannot be set directly once the reference is loaded or assigned.
 */
#pragma warning disable 1591

namespace WELTEREN.WPServer.Standard.ThunderExports
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Data;
	using System.Collections.Generic;
	using System.Linq.Expressions;
	using System.ComponentModel;
	using System;

	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.Acct_Agency_DCC")]
	public class Acct_Agency_DCC : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		/// <summary>
		/// One shared args instance with an empty property name serves every PropertyChanging
		/// raise, so that event never names the property about to change.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private int _AgencyDCCID;
		
		private System.Nullable<int> _AgencyID;
		
		private System.Nullable<int> _DCCID;
		
		private System.Nullable<int> _DCCMask;
		
		private System.Nullable<decimal> _Discount;
		
		private EntityRef<Acct_Agency> _Acct_Agency;

		public Acct_Agency_DCC()
		{
			this._Acct_Agency = default(EntityRef<Acct_Agency>);
		}
		
		/// <summary>
		/// The database generates this identity value, and AutoSync.OnInsert reads it back into the
		/// field after an insert.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_AgencyDCCID", AutoSync=AutoSync.OnInsert, DbType="Int NOT NULL IDENTITY", IsPrimaryKey=true, IsDbGenerated=true)]
		public int AgencyDCCID
		{
			get
			{
				return this._AgencyDCCID;
			}
			set
			{
				if ((this._AgencyDCCID != value))
				{
					this.SendPropertyChanging();
					this._AgencyDCCID = value;
					this.SendPropertyChanged("AgencyDCCID");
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
				if ((this._AgencyID != value))
				{
					// Once the reference is loaded or assigned, the key must change through
					// Acct_Agency, so a direct write throws rather than letting the id and the
					// reference disagree.
					if (this._Acct_Agency.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._AgencyID = value;
					this.SendPropertyChanged("AgencyID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_DCCID", DbType="Int")]
		public System.Nullable<int> DCCID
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_DCCMask", DbType="Int")]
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
		/// Decimal(7,4) holds up to three integer digits and four fractional digits, for example
		/// 123.4567.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Discount", DbType="Decimal(7,4)")]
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
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Acct_Agency_Acct_Agency_DCC", Storage="_Acct_Agency", ThisKey="AgencyID", OtherKey="AgencyID", IsForeignKey=true)]
		public Acct_Agency Acct_Agency
		{
			get
			{
				return this._Acct_Agency.Entity;
			}
			set
			{
				Acct_Agency previousValue = this._Acct_Agency.Entity;
				// Also runs when the same entity is assigned while the reference is not yet loaded
				// or assigned, so the first assignment is always recorded.
				if (((previousValue != value) 
							|| (this._Acct_Agency.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						// The row is taken out of the old parent's collection before it is added
						// to the new parent's collection.
						this._Acct_Agency.Entity = null;
						previousValue.Acct_Agency_DCCs.Remove(this);
					}
					this._Acct_Agency.Entity = value;
					if ((value != null))
					{
						value.Acct_Agency_DCCs.Add(this);
						// Writes the backing field directly, which skips the AgencyID setter and
						// its exception. For example, assigning an agency whose AgencyID is 7 sets
						// AgencyID to 7, and assigning null sets it to null.
						this._AgencyID = value.AgencyID;
					}
					else
					{
						this._AgencyID = default(Nullable<int>);
					}
					this.SendPropertyChanged("Acct_Agency");
				}
			}
		}

    public event PropertyChangingEventHandler PropertyChanging;

    public event PropertyChangedEventHandler PropertyChanged;

    /// <summary>
    /// Called before any field write, always with the shared empty-name args.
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
#pragma warning restore 1591
