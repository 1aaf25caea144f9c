/*
 * Maps the dbo.CR_Campus table to a LINQ to SQL entity with four column properties and a
 * one-to-many CR_Terms collection joined on CampusID. Each scalar setter returns early on an equal
 * value. Otherwise it calls its Changing hook, raises PropertyChanging, stores the field, raises
 * PropertyChanged and calls its Changed hook, in that order. Adding or removing a term through
 * CR_Terms runs attach_CR_Terms or detach_CR_Terms, which set or clear the term's CR_Campus back
 * reference.
 */
#pragma warning disable 1591

namespace WELTEREN.WPServer.Standard.ThunderExports
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Data;
	using System.Linq.Expressions;
	using System.ComponentModel;
	using System;

	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.CR_Campus")]
	public partial class CR_Campus : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		/// <summary>
		/// One shared instance with an empty name goes out on every PropertyChanging, so handlers
		/// learn that this entity is about to change but not which property.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private decimal _CampusID;
		
		private string _CampusName;
		
		private string _CampusDesc;
		
		private string _Abbreviation;
		
		private EntitySet<CR_Term> _CR_Terms;

		public CR_Campus()
		{
			// The EntitySet runs these callbacks when a term is added to or removed from the set,
			// which keeps each term's back reference in step.
			this._CR_Terms = new EntitySet<CR_Term>(new Action<CR_Term>(this.attach_CR_Terms), new Action<CR_Term>(this.detach_CR_Terms));
			OnCreated();
		}
		
		/// <summary>
		/// IsDbGenerated with AutoSync.OnInsert means the database assigns this identity and the
		/// value is read back into _CampusID after an insert. Decimal(10,0) holds only whole
		/// numbers.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CampusID", AutoSync=AutoSync.OnInsert, DbType="Decimal(10,0) NOT NULL IDENTITY", IsPrimaryKey=true, IsDbGenerated=true)]
		public decimal CampusID
		{
			get
			{
				return this._CampusID;
			}
			set
			{
				// Equal values skip everything, so no events fire and the entity is not reported
				// as changed.
				if ((this._CampusID != value))
				{
					this.OnCampusIDChanging(value);
					this.SendPropertyChanging();
					this._CampusID = value;
					this.SendPropertyChanged("CampusID");
					this.OnCampusIDChanged();
				}
			}
		}
		
		/// <summary>
		/// Char(20) is fixed width, so names read back may carry trailing spaces, and the ordinal
		/// != check treats "Main" and its padded form as different.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CampusName", DbType="Char(20)")]
		public string CampusName
		{
			get
			{
				return this._CampusName;
			}
			set
			{
				if ((this._CampusName != value))
				{
					this.OnCampusNameChanging(value);
					this.SendPropertyChanging();
					this._CampusName = value;
					this.SendPropertyChanged("CampusName");
					this.OnCampusNameChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CampusDesc", DbType="Char(80)")]
		public string CampusDesc
		{
			get
			{
				return this._CampusDesc;
			}
			set
			{
				if ((this._CampusDesc != value))
				{
					this.OnCampusDescChanging(value);
					this.SendPropertyChanging();
					this._CampusDesc = value;
					this.SendPropertyChanged("CampusDesc");
					this.OnCampusDescChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Abbreviation", DbType="Char(3)")]
		public string Abbreviation
		{
			get
			{
				return this._Abbreviation;
			}
			set
			{
				if ((this._Abbreviation != value))
				{
					this.OnAbbreviationChanging(value);
					this.SendPropertyChanging();
					this._Abbreviation = value;
					this.SendPropertyChanged("Abbreviation");
					this.OnAbbreviationChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="CR_Campus_CR_Term", Storage="_CR_Terms", ThisKey="CampusID", OtherKey="CampusID")]
		public EntitySet<CR_Term> CR_Terms
		{
			get
			{
				return this._CR_Terms;
			}
			set
			{
				// Assign fills the existing set instead of replacing it, so the attach and detach
				// callbacks stay wired.
				this._CR_Terms.Assign(value);
			}
		}

		#region Changed Handlers
		partial void OnCreated();
		partial void OnCampusIDChanging(decimal value);
		partial void OnCampusIDChanged();
		partial void OnCampusNameChanging(string value);
		partial void OnCampusNameChanged();
		partial void OnCampusDescChanging(string value);
		partial void OnCampusDescChanged();
		partial void OnAbbreviationChanging(string value);
		partial void OnAbbreviationChanged();
		#endregion
		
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
		/// Raises the campus's own changing notice before pointing the term at this campus.
		/// </summary>
		private void attach_CR_Terms(CR_Term entity)
		{
			this.SendPropertyChanging();
			entity.CR_Campus = this;
		}
		
		private void detach_CR_Terms(CR_Term entity)
		{
			this.SendPropertyChanging();
			entity.CR_Campus = null;
		}
	}
}
#pragma warning restore 1591
