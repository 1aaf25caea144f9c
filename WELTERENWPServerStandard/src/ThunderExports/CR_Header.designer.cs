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

	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.CR_Header")]
	public partial class CR_Header : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private decimal _CourseReqID;
		
		private decimal _TermID;
		
		private decimal _DeptID;
		
		private System.Nullable<decimal> _InstructorID;
		
		private System.Nullable<int> _EstEnrolled;
		
		private System.Nullable<int> _ActualEnrolled;
		
		private string _CourseSection;
		
		private System.Nullable<byte> _fDisableFlg;
		
		private System.Nullable<byte> _fAdoptStatus;
		
		private System.Nullable<int> _UCourseID;

		private string _SectionID;

		private string _SectionComment;

		private byte _fStatus;

		private System.Nullable<int> _CourseLevelID;

		private byte _fContinuing;

		private string _WebComment;

		private EntityRef<CR_Department> _CR_Department;

		#region Extensibility Method Definitions
		partial void OnCreated();
		partial void OnCourseReqIDChanging(decimal value);
		partial void OnCourseReqIDChanged();
		partial void OnTermIDChanging(decimal value);
		partial void OnTermIDChanged();
		partial void OnDeptIDChanging(decimal value);
		partial void OnDeptIDChanged();
		partial void OnInstructorIDChanging(System.Nullable<decimal> value);
		partial void OnInstructorIDChanged();
		partial void OnEstEnrolledChanging(System.Nullable<int> value);
		partial void OnEstEnrolledChanged();
		partial void OnActualEnrolledChanging(System.Nullable<int> value);
		partial void OnActualEnrolledChanged();
		partial void OnCourseSectionChanging(string value);
		partial void OnCourseSectionChanged();
		partial void OnfDisableFlgChanging(System.Nullable<byte> value);
		partial void OnfDisableFlgChanged();
		partial void OnfAdoptStatusChanging(System.Nullable<byte> value);
		partial void OnfAdoptStatusChanged();
		partial void OnUCourseIDChanging(System.Nullable<int> value);
		partial void OnUCourseIDChanged();
		partial void OnSectionIDChanging(string value);
		partial void OnSectionIDChanged();
		partial void OnSectionCommentChanging(string value);
		partial void OnSectionCommentChanged();
		partial void OnfStatusChanging(byte value);
		partial void OnfStatusChanged();
		partial void OnCourseLevelIDChanging(System.Nullable<int> value);
		partial void OnCourseLevelIDChanged();
		partial void OnfContinuingChanging(byte value);
		partial void OnfContinuingChanged();
		partial void OnWebCommentChanging(string value);
		partial void OnWebCommentChanged();
		#endregion

		public CR_Header()
		{
			OnCreated();
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CourseReqID", AutoSync=AutoSync.OnInsert, DbType="Decimal(10,0) NOT NULL IDENTITY", IsPrimaryKey=true, IsDbGenerated=true)]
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
					this.OnTermIDChanging(value);
					this.SendPropertyChanging();
					this._TermID = value;
					this.SendPropertyChanged("TermID");
					this.OnTermIDChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_DeptID", DbType="Decimal(10,0) NOT NULL")]
		public decimal DeptID
		{
			get
			{
				return this._DeptID;
			}
			set
			{
				if ((this._DeptID != value))
				{
					if (this._CR_Department.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.OnDeptIDChanging(value);
					this.SendPropertyChanging();
					this._DeptID = value;
					this.SendPropertyChanged("DeptID");
					this.OnDeptIDChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_InstructorID", DbType="Decimal(10,0)")]
		public System.Nullable<decimal> InstructorID
		{
			get
			{
				return this._InstructorID;
			}
			set
			{
				if ((this._InstructorID != value))
				{
					this.OnInstructorIDChanging(value);
					this.SendPropertyChanging();
					this._InstructorID = value;
					this.SendPropertyChanged("InstructorID");
					this.OnInstructorIDChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_EstEnrolled", DbType="Int")]
		public System.Nullable<int> EstEnrolled
		{
			get
			{
				return this._EstEnrolled;
			}
			set
			{
				if ((this._EstEnrolled != value))
				{
					this.OnEstEnrolledChanging(value);
					this.SendPropertyChanging();
					this._EstEnrolled = value;
					this.SendPropertyChanged("EstEnrolled");
					this.OnEstEnrolledChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ActualEnrolled", DbType="Int")]
		public System.Nullable<int> ActualEnrolled
		{
			get
			{
				return this._ActualEnrolled;
			}
			set
			{
				if ((this._ActualEnrolled != value))
				{
					this.OnActualEnrolledChanging(value);
					this.SendPropertyChanging();
					this._ActualEnrolled = value;
					this.SendPropertyChanged("ActualEnrolled");
					this.OnActualEnrolledChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CourseSection", DbType="Char(10)")]
		public string CourseSection
		{
			get
			{
				return this._CourseSection;
			}
			set
			{
				if ((this._CourseSection != value))
				{
					this.OnCourseSectionChanging(value);
					this.SendPropertyChanging();
					this._CourseSection = value;
					this.SendPropertyChanged("CourseSection");
					this.OnCourseSectionChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_fDisableFlg", DbType="TinyInt")]
		public System.Nullable<byte> fDisableFlg
		{
			get
			{
				return this._fDisableFlg;
			}
			set
			{
				if ((this._fDisableFlg != value))
				{
					this.OnfDisableFlgChanging(value);
					this.SendPropertyChanging();
					this._fDisableFlg = value;
					this.SendPropertyChanged("fDisableFlg");
					this.OnfDisableFlgChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_fAdoptStatus", DbType="TinyInt")]
		public System.Nullable<byte> fAdoptStatus
		{
			get
			{
				return this._fAdoptStatus;
			}
			set
			{
				if ((this._fAdoptStatus != value))
				{
					this.OnfAdoptStatusChanging(value);
					this.SendPropertyChanging();
					this._fAdoptStatus = value;
					this.SendPropertyChanged("fAdoptStatus");
					this.OnfAdoptStatusChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_UCourseID", DbType="Int")]
		public System.Nullable<int> UCourseID
		{
			get
			{
				return this._UCourseID;
			}
			set
			{
				if ((this._UCourseID != value))
				{
					this.OnUCourseIDChanging(value);
					this.SendPropertyChanging();
					this._UCourseID = value;
					this.SendPropertyChanged("UCourseID");
					this.OnUCourseIDChanged();
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_SectionID", DbType="Char(20)")]
		public string SectionID
		{
			get
			{
				return this._SectionID;
			}
			set
			{
				if ((this._SectionID != value))
				{
					this.OnSectionIDChanging(value);
					this.SendPropertyChanging();
					this._SectionID = value;
					this.SendPropertyChanged("SectionID");
					this.OnSectionIDChanged();
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_SectionComment", DbType="Char(80)")]
		public string SectionComment
		{
			get
			{
				return this._SectionComment;
			}
			set
			{
				if ((this._SectionComment != value))
				{
					this.OnSectionCommentChanging(value);
					this.SendPropertyChanging();
					this._SectionComment = value;
					this.SendPropertyChanged("SectionComment");
					this.OnSectionCommentChanged();
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_fStatus", DbType="TinyInt NOT NULL")]
		public byte fStatus
		{
			get
			{
				return this._fStatus;
			}
			set
			{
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

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CourseLevelID", DbType="Int")]
		public System.Nullable<int> CourseLevelID
		{
			get
			{
				return this._CourseLevelID;
			}
			set
			{
				if ((this._CourseLevelID != value))
				{
					this.OnCourseLevelIDChanging(value);
					this.SendPropertyChanging();
					this._CourseLevelID = value;
					this.SendPropertyChanged("CourseLevelID");
					this.OnCourseLevelIDChanged();
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_fContinuing", DbType="TinyInt NOT NULL")]
		public byte fContinuing
		{
			get
			{
				return this._fContinuing;
			}
			set
			{
				if ((this._fContinuing != value))
				{
					this.OnfContinuingChanging(value);
					this.SendPropertyChanging();
					this._fContinuing = value;
					this.SendPropertyChanged("fContinuing");
					this.OnfContinuingChanged();
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_WebComment", DbType="VarChar(500)")]
		public string WebComment
		{
			get
			{
				return this._WebComment;
			}
			set
			{
				if ((this._WebComment != value))
				{
					this.OnWebCommentChanging(value);
					this.SendPropertyChanging();
					this._WebComment = value;
					this.SendPropertyChanged("WebComment");
					this.OnWebCommentChanged();
				}
			}
		}

		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="CR_Department_CR_Header", Storage="_CR_Department", ThisKey="DeptID", OtherKey="DeptID", IsForeignKey=true)]
		public CR_Department CR_Department
		{
			get
			{
				return this._CR_Department.Entity;
			}
			set
			{
				CR_Department previousValue = this._CR_Department.Entity;
				if (((previousValue != value) 
							|| (this._CR_Department.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._CR_Department.Entity = null;
						previousValue.CR_Headers.Remove(this);
					}
					this._CR_Department.Entity = value;
					if ((value != null))
					{
						value.CR_Headers.Add(this);
						this._DeptID = value.DeptID;
					}
					else
					{
						this._DeptID = default(decimal);
					}
					this.SendPropertyChanged("CR_Department");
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
