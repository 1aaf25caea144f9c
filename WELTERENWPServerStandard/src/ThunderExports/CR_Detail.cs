/*
 * Maps the dbo.CR_Detail table to a LINQ to SQL entity made only of column properties, with no
 * association to any other entity. Every setter follows one order: compare with the stored field
 * and stop if equal, call the OnXChanging hook with the new value, raise PropertyChanging, write
 * the field, raise PropertyChanged with the property name, then call the OnXChanged hook. The
 * hooks are partial methods, so any left without a body are removed along with their calls. NOT
 * NULL columns map to non-nullable C# types, and the others map to Nullable or string.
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

	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.CR_Detail")]
	public partial class CR_Detail : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		/// <summary>
		/// Shared by every instance, so PropertyChanging always carries an empty property name and
		/// listeners cannot tell which column is about to change.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		/// <summary>
		/// Holds the identity key, which stays 0 on a new object until the database assigns it on
		/// insert.
		/// </summary>
		private decimal _CRDUID;

		private decimal _CourseReqID;
		
		private int _SKU;
		
		private System.Nullable<int> _ReqAmount;
		
		private System.Nullable<int> _Qtp;
		
		private System.Nullable<System.DateTime> _ReqDate;
		
		private System.Nullable<byte> _fReqOptRec;
		
		private byte _fCancelFlg;
		
		private string _CatISBN;
		
		private System.Nullable<byte> _fNewOnly;
		
		private System.Nullable<int> _ZSUID;
		
		private System.Nullable<byte> _fPrntShlfTag;
		
		private byte _SubstitutionAllowed;
		
		private System.Nullable<byte> _fContinuation;

		/// <summary>
		/// There are no collections or references to set up, so the constructor only runs the
		/// OnCreated hook.
		/// </summary>
		public CR_Detail()
		{
			OnCreated();
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CRDUID", AutoSync=AutoSync.OnInsert, DbType="Decimal(10,0) NOT NULL IDENTITY", IsPrimaryKey=true, IsDbGenerated=true)]
		public decimal CRDUID
		{
			get
			{
				return this._CRDUID;
			}
			set
			{
				if ((this._CRDUID != value))
				{
					this.OnCRDUIDChanging(value);
					this.SendPropertyChanging();
					this._CRDUID = value;
					this.SendPropertyChanged("CRDUID");
					this.OnCRDUIDChanged();
				}
			}
		}
		
		/// <summary>
		/// Decimal(10,0) NOT NULL holds a whole number of up to ten digits. Nothing in this class
		/// links it to another table.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CourseReqID", DbType="Decimal(10,0) NOT NULL")]
		public decimal CourseReqID
		{
			get
			{
				return this._CourseReqID;
			}
			set
			{
				if ((this._CourseReqID != value))
				{
					this.OnCourseReqIDChanging(value);
					this.SendPropertyChanging();
					this._CourseReqID = value;
					this.SendPropertyChanged("CourseReqID");
					this.OnCourseReqIDChanged();
				}
			}
		}
		
		/// <summary>
		/// A non-nullable int starts at 0, so a new row carries SKU 0 unless the property is set.
		/// </summary>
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ReqAmount", DbType="Int")]
		public System.Nullable<int> ReqAmount
		{
			get
			{
				return this._ReqAmount;
			}
			set
			{
				// The nullable comparison is lifted. Null against null is equal and skipped, while
				// null against 5, or 5 against null, counts as a change and raises both events.
				if ((this._ReqAmount != value))
				{
					this.OnReqAmountChanging(value);
					this.SendPropertyChanging();
					this._ReqAmount = value;
					this.SendPropertyChanged("ReqAmount");
					this.OnReqAmountChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Qtp", DbType="Int")]
		public System.Nullable<int> Qtp
		{
			get
			{
				return this._Qtp;
			}
			set
			{
				if ((this._Qtp != value))
				{
					this.OnQtpChanging(value);
					this.SendPropertyChanging();
					this._Qtp = value;
					this.SendPropertyChanged("Qtp");
					this.OnQtpChanged();
				}
			}
		}
		
		/// <summary>
		/// The DateTime column maps to a nullable DateTime, so an unset date stays null rather than
		/// becoming DateTime.MinValue.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ReqDate", DbType="DateTime")]
		public System.Nullable<System.DateTime> ReqDate
		{
			get
			{
				return this._ReqDate;
			}
			set
			{
				if ((this._ReqDate != value))
				{
					this.OnReqDateChanging(value);
					this.SendPropertyChanging();
					this._ReqDate = value;
					this.SendPropertyChanged("ReqDate");
					this.OnReqDateChanged();
				}
			}
		}
		
		/// <summary>
		/// TinyInt maps to byte, so any value from 0 to 255 fits, and null is stored as SQL NULL.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_fReqOptRec", DbType="TinyInt")]
		public System.Nullable<byte> fReqOptRec
		{
			get
			{
				return this._fReqOptRec;
			}
			set
			{
				if ((this._fReqOptRec != value))
				{
					this.OnfReqOptRecChanging(value);
					this.SendPropertyChanging();
					this._fReqOptRec = value;
					this.SendPropertyChanged("fReqOptRec");
					this.OnfReqOptRecChanged();
				}
			}
		}
		
		/// <summary>
		/// Unlike the nullable TinyInt columns, this one is NOT NULL and maps to a plain byte that
		/// starts at 0 on a new object.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_fCancelFlg", DbType="TinyInt NOT NULL")]
		public byte fCancelFlg
		{
			get
			{
				return this._fCancelFlg;
			}
			set
			{
				if ((this._fCancelFlg != value))
				{
					this.OnfCancelFlgChanging(value);
					this.SendPropertyChanging();
					this._fCancelFlg = value;
					this.SendPropertyChanged("fCancelFlg");
					this.OnfCancelFlgChanged();
				}
			}
		}
		
		/// <summary>
		/// Char(30) is fixed width, so values read back may be padded with trailing spaces. An
		/// unpadded string set later compares unequal and marks the row changed.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CatISBN", DbType="Char(30)")]
		public string CatISBN
		{
			get
			{
				return this._CatISBN;
			}
			set
			{
				if ((this._CatISBN != value))
				{
					this.OnCatISBNChanging(value);
					this.SendPropertyChanging();
					this._CatISBN = value;
					this.SendPropertyChanged("CatISBN");
					this.OnCatISBNChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_fNewOnly", DbType="TinyInt")]
		public System.Nullable<byte> fNewOnly
		{
			get
			{
				return this._fNewOnly;
			}
			set
			{
				if ((this._fNewOnly != value))
				{
					this.OnfNewOnlyChanging(value);
					this.SendPropertyChanging();
					this._fNewOnly = value;
					this.SendPropertyChanged("fNewOnly");
					this.OnfNewOnlyChanged();
				}
			}
		}
		
		/// <summary>
		/// Nullable int column. Setting the same value, including null over null, raises no events.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ZSUID", DbType="Int")]
		public System.Nullable<int> ZSUID
		{
			get
			{
				return this._ZSUID;
			}
			set
			{
				if ((this._ZSUID != value))
				{
					this.OnZSUIDChanging(value);
					this.SendPropertyChanging();
					this._ZSUID = value;
					this.SendPropertyChanged("ZSUID");
					this.OnZSUIDChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_fPrntShlfTag", DbType="TinyInt")]
		public System.Nullable<byte> fPrntShlfTag
		{
			get
			{
				return this._fPrntShlfTag;
			}
			set
			{
				if ((this._fPrntShlfTag != value))
				{
					this.OnfPrntShlfTagChanging(value);
					this.SendPropertyChanging();
					this._fPrntShlfTag = value;
					this.SendPropertyChanged("fPrntShlfTag");
					this.OnfPrntShlfTagChanged();
				}
			}
		}
		
		/// <summary>
		/// NOT NULL byte, like fCancelFlg, so it starts at 0 and is never null.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_SubstitutionAllowed", DbType="TinyInt NOT NULL")]
		public byte SubstitutionAllowed
		{
			get
			{
				return this._SubstitutionAllowed;
			}
			set
			{
				if ((this._SubstitutionAllowed != value))
				{
					this.OnSubstitutionAllowedChanging(value);
					this.SendPropertyChanging();
					this._SubstitutionAllowed = value;
					this.SendPropertyChanged("SubstitutionAllowed");
					this.OnSubstitutionAllowedChanged();
				}
			}
		}
		
		/// <summary>
		/// Nullable byte column. The same lifted comparison rules as the other nullable columns
		/// decide when events fire.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_fContinuation", DbType="TinyInt")]
		public System.Nullable<byte> fContinuation
		{
			get
			{
				return this._fContinuation;
			}
			set
			{
				if ((this._fContinuation != value))
				{
					this.OnfContinuationChanging(value);
					this.SendPropertyChanging();
					this._fContinuation = value;
					this.SendPropertyChanged("fContinuation");
					this.OnfContinuationChanged();
				}
			}
		}

		#region Changed Handlers
		/// <summary>
		/// Each Changing hook gets the incoming value before the field is written, so a body here
		/// can inspect the value, or reject it by throwing, before any event fires.
		/// </summary>
		partial void OnCreated();
		partial void OnCRDUIDChanging(decimal value);
		partial void OnCRDUIDChanged();
		partial void OnCourseReqIDChanging(decimal value);
		partial void OnCourseReqIDChanged();
		partial void OnSKUChanging(int value);
		partial void OnSKUChanged();
		partial void OnReqAmountChanging(System.Nullable<int> value);
		partial void OnReqAmountChanged();
		partial void OnQtpChanging(System.Nullable<int> value);
		partial void OnQtpChanged();
		partial void OnReqDateChanging(System.Nullable<System.DateTime> value);
		partial void OnReqDateChanged();
		partial void OnfReqOptRecChanging(System.Nullable<byte> value);
		partial void OnfReqOptRecChanged();
		partial void OnfCancelFlgChanging(byte value);
		partial void OnfCancelFlgChanged();
		partial void OnCatISBNChanging(string value);
		partial void OnCatISBNChanged();
		partial void OnfNewOnlyChanging(System.Nullable<byte> value);
		partial void OnfNewOnlyChanged();
		partial void OnZSUIDChanging(System.Nullable<int> value);
		partial void OnZSUIDChanged();
		partial void OnfPrntShlfTagChanging(System.Nullable<byte> value);
		partial void OnfPrntShlfTagChanged();
		partial void OnSubstitutionAllowedChanging(byte value);
		partial void OnSubstitutionAllowedChanged();
		partial void OnfContinuationChanging(System.Nullable<byte> value);
		partial void OnfContinuationChanged();
		#endregion
		
		public event PropertyChangingEventHandler PropertyChanging;
		
		public event PropertyChangedEventHandler PropertyChanged;
		
		/// <summary>
		/// Called before each field write so a listener can capture the old state. The null check
		/// skips the call when nobody has subscribed.
		/// </summary>
		protected virtual void SendPropertyChanging()
		{
			if ((this.PropertyChanging != null))
			{
				this.PropertyChanging(this, emptyChangingEventArgs);
			}
		}
		
		/// <summary>
		/// Allocates new args on each call because, unlike the changing notice, this one names the
		/// property that changed.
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
#pragma warning restore 1591
