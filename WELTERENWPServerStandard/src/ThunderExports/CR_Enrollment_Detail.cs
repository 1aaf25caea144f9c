/*
 * Maps the dbo.CR_Enrollment_Detail table to a LINQ to SQL entity holding a foreign-key reference
 * to one CR_Enrollment. The EnrollmentID column and the CR_Enrollment reference must agree, so
 * once the reference has been loaded or assigned, EnrollmentID can change only through
 * CR_Enrollment. That setter also keeps the parent's CR_Enrollment_Details set in step, removing
 * this detail from the old parent and adding it to the new one.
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

	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.CR_Enrollment_Detail")]
	public partial class CR_Enrollment_Detail : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private int _EnrollmentDtlID;
		
		private System.Nullable<int> _EnrollmentID;
		
		private System.Nullable<int> _CourseReqID;
		
		private string _Notes;
		
		/// <summary>
		/// Starts with no loaded or assigned value. The first assignment makes
		/// HasLoadedOrAssignedValue true, and that locks the EnrollmentID setter.
		/// </summary>
		private EntityRef<CR_Enrollment> _CR_Enrollment;

		public CR_Enrollment_Detail()
		{
			this._CR_Enrollment = default(EntityRef<CR_Enrollment>);
			OnCreated();
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_EnrollmentDtlID", AutoSync=AutoSync.OnInsert, DbType="Int NOT NULL IDENTITY", IsPrimaryKey=true, IsDbGenerated=true)]
		public int EnrollmentDtlID
		{
			get
			{
				return this._EnrollmentDtlID;
			}
			set
			{
				if ((this._EnrollmentDtlID != value))
				{
					this.OnEnrollmentDtlIDChanging(value);
					this.SendPropertyChanging();
					this._EnrollmentDtlID = value;
					this.SendPropertyChanged("EnrollmentDtlID");
					this.OnEnrollmentDtlIDChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_EnrollmentID", DbType="Int")]
		public System.Nullable<int> EnrollmentID
		{
			get
			{
				return this._EnrollmentID;
			}
			set
			{
				if ((this._EnrollmentID != value))
				{
					// Writing the raw key while a reference is present would leave the two
					// disagreeing, so this throws; assign CR_Enrollment instead.
					if (this._CR_Enrollment.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.OnEnrollmentIDChanging(value);
					this.SendPropertyChanging();
					this._EnrollmentID = value;
					this.SendPropertyChanged("EnrollmentID");
					this.OnEnrollmentIDChanged();
				}
			}
		}
		
		/// <summary>
		/// Nullable int with no association declared, and typed differently from the decimal
		/// CourseReqID in CR_Detail.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CourseReqID", DbType="Int")]
		public System.Nullable<int> CourseReqID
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Notes", DbType="VarChar(50)")]
		public string Notes
		{
			get
			{
				return this._Notes;
			}
			set
			{
				if ((this._Notes != value))
				{
					this.OnNotesChanging(value);
					this.SendPropertyChanging();
					this._Notes = value;
					this.SendPropertyChanged("Notes");
					this.OnNotesChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="CR_Enrollment_CR_Enrollment_Detail", Storage="_CR_Enrollment", ThisKey="EnrollmentID", OtherKey="EnrollmentID", IsForeignKey=true)]
		public CR_Enrollment CR_Enrollment
		{
			get
			{
				return this._CR_Enrollment.Entity;
			}
			set
			{
				CR_Enrollment previousValue = this._CR_Enrollment.Entity;
				// The second test lets the first assignment run even when the value equals the
				// current one, such as null on a new detail, so the reference becomes marked as
				// assigned.
				if (((previousValue != value) 
							|| (this._CR_Enrollment.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						// Clearing the reference before Remove matters. Remove runs the old
						// parent's detach callback, which sets CR_Enrollment to null again, and
						// because the reference is already null and assigned, that nested call
						// does nothing.
						this._CR_Enrollment.Entity = null;
						previousValue.CR_Enrollment_Details.Remove(this);
					}
					this._CR_Enrollment.Entity = value;
					if ((value != null))
					{
						// Add runs the new parent's attach callback, which assigns this same
						// parent back. The reference already holds it, so the nested call is
						// skipped.
						value.CR_Enrollment_Details.Add(this);
						// Writes the field directly, bypassing the throwing EnrollmentID setter,
						// its hooks and its change event; only CR_Enrollment is reported as
						// changed.
						this._EnrollmentID = value.EnrollmentID;
					}
					else
					{
						// A null parent leaves the foreign key null.
						this._EnrollmentID = default(Nullable<int>);
					}
					this.SendPropertyChanged("CR_Enrollment");
				}
			}
		}

		#region Changed Handlers
		partial void OnCreated();
		partial void OnEnrollmentDtlIDChanging(int value);
		partial void OnEnrollmentDtlIDChanged();
		partial void OnEnrollmentIDChanging(System.Nullable<int> value);
		partial void OnEnrollmentIDChanged();
		partial void OnCourseReqIDChanging(System.Nullable<int> value);
		partial void OnCourseReqIDChanged();
		partial void OnNotesChanging(string value);
		partial void OnNotesChanged();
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
	}
}
#pragma warning restore 1591
