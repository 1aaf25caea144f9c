/*
 * Maps the dbo.CR_Enrollment table to a LINQ to SQL entity that owns a set of CR_Enrollment_Detail
 * rows linked on EnrollmentID. Scalar setters skip equal values; otherwise they run the hook,
 * changing event, field write, changed event and hook, in that order. Adding a detail to
 * CR_Enrollment_Details calls attach_CR_Enrollment_Details, which sets the detail's CR_Enrollment
 * property. That setter copies EnrollmentID into the detail, so the foreign key follows the
 * collection.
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

	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.CR_Enrollment")]
	public partial class CR_Enrollment : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private int _EnrollmentID;
		
		private int _CustomerID;
		
		private System.Nullable<byte> _fStatus;
		
		private System.Nullable<byte> _fExportToWeb;
		
		/// <summary>
		/// Created once in the constructor with its callbacks; the property setter only changes its
		/// contents.
		/// </summary>
		private EntitySet<CR_Enrollment_Detail> _CR_Enrollment_Details;

		public CR_Enrollment()
		{
			this._CR_Enrollment_Details = new EntitySet<CR_Enrollment_Detail>(new Action<CR_Enrollment_Detail>(this.attach_CR_Enrollment_Details), new Action<CR_Enrollment_Detail>(this.detach_CR_Enrollment_Details));
			OnCreated();
		}
		
		/// <summary>
		/// The database sets this int identity, and AutoSync.OnInsert copies the new key back after
		/// insert. A detail attached before then copies the value held at that moment, which is 0
		/// for a new object.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_EnrollmentID", AutoSync=AutoSync.OnInsert, DbType="Int NOT NULL IDENTITY", IsPrimaryKey=true, IsDbGenerated=true)]
		public int EnrollmentID
		{
			get
			{
				return this._EnrollmentID;
			}
			set
			{
				if ((this._EnrollmentID != value))
				{
					this.OnEnrollmentIDChanging(value);
					this.SendPropertyChanging();
					this._EnrollmentID = value;
					this.SendPropertyChanged("EnrollmentID");
					this.OnEnrollmentIDChanged();
				}
			}
		}
		
		/// <summary>
		/// Plain NOT NULL int with no association declared, so it starts at 0 on a new object and
		/// is not checked against another table here.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CustomerID", DbType="Int NOT NULL")]
		public int CustomerID
		{
			get
			{
				return this._CustomerID;
			}
			set
			{
				if ((this._CustomerID != value))
				{
					this.OnCustomerIDChanging(value);
					this.SendPropertyChanging();
					this._CustomerID = value;
					this.SendPropertyChanged("CustomerID");
					this.OnCustomerIDChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_fStatus", DbType="TinyInt")]
		public System.Nullable<byte> fStatus
		{
			get
			{
				return this._fStatus;
			}
			set
			{
				// Null against null is equal and skipped, while null against any byte counts as a
				// change.
				if ((this._fStatus != value))
				{
					this.OnfStatusChanging(value);
					this.SendPropertyChanging();
					this._fStatus = value;
					this.SendPropertyChanged("fStatus");
					this.OnfStatusChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_fExportToWeb", DbType="TinyInt")]
		public System.Nullable<byte> fExportToWeb
		{
			get
			{
				return this._fExportToWeb;
			}
			set
			{
				if ((this._fExportToWeb != value))
				{
					this.OnfExportToWebChanging(value);
					this.SendPropertyChanging();
					this._fExportToWeb = value;
					this.SendPropertyChanged("fExportToWeb");
					this.OnfExportToWebChanged();
				}
			}
		}
		
		/// <summary>
		/// ThisKey and OtherKey pair this EnrollmentID with the detail's EnrollmentID. The detail
		/// side declares the foreign key.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="CR_Enrollment_CR_Enrollment_Detail", Storage="_CR_Enrollment_Details", ThisKey="EnrollmentID", OtherKey="EnrollmentID")]
		public EntitySet<CR_Enrollment_Detail> CR_Enrollment_Details
		{
			get
			{
				return this._CR_Enrollment_Details;
			}
			set
			{
				// Assign fills the existing set, so attach and detach still run for each detail.
				this._CR_Enrollment_Details.Assign(value);
			}
		}

		#region Changed Handlers
		partial void OnCreated();
		partial void OnEnrollmentIDChanging(int value);
		partial void OnEnrollmentIDChanged();
		partial void OnCustomerIDChanging(int value);
		partial void OnCustomerIDChanged();
		partial void OnfStatusChanging(System.Nullable<byte> value);
		partial void OnfStatusChanged();
		partial void OnfExportToWebChanging(System.Nullable<byte> value);
		partial void OnfExportToWebChanged();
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
		/// Setting the detail's CR_Enrollment to this enrollment also copies EnrollmentID into the
		/// detail's foreign key field.
		/// </summary>
		private void attach_CR_Enrollment_Details(CR_Enrollment_Detail entity)
		{
			this.SendPropertyChanging();
			entity.CR_Enrollment = this;
		}
		
		/// <summary>
		/// Clearing the detail's reference also resets its EnrollmentID to null, as that setter
		/// shows.
		/// </summary>
		private void detach_CR_Enrollment_Details(CR_Enrollment_Detail entity)
		{
			this.SendPropertyChanging();
			entity.CR_Enrollment = null;
		}
	}
}
#pragma warning restore 1591
