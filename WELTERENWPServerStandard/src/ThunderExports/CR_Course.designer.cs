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

	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.CR_Course")]
	public partial class CR_Course : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private int _UCourseID;
		
		private System.Nullable<decimal> _TermID;
		
		private System.Nullable<decimal> _DeptID;
		
		private string _CourseName;
		
		private string _CourseDescr;

		private string _CourseComment;

		private EntityRef<CR_Department> _CR_Department;

		#region Extensibility Method Definitions
		partial void OnCreated();
		partial void OnUCourseIDChanging(int value);
		partial void OnUCourseIDChanged();
		partial void OnTermIDChanging(System.Nullable<decimal> value);
		partial void OnTermIDChanged();
		partial void OnDeptIDChanging(System.Nullable<decimal> value);
		partial void OnDeptIDChanged();
		partial void OnCourseNameChanging(string value);
		partial void OnCourseNameChanged();
		partial void OnCourseDescrChanging(string value);
		partial void OnCourseDescrChanged();
		partial void OnCourseCommentChanging(string value);
		partial void OnCourseCommentChanged();
		#endregion

		public CR_Course()
		{
			OnCreated();
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_UCourseID", AutoSync=AutoSync.OnInsert, DbType="Int NOT NULL IDENTITY", IsPrimaryKey=true, IsDbGenerated=true)]
		public int UCourseID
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_TermID", DbType="Decimal(10,0)")]
		public System.Nullable<decimal> TermID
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_DeptID", DbType="Decimal(10,0)")]
		public System.Nullable<decimal> DeptID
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CourseName", DbType="Char(20)")]
		public string CourseName
		{
			get
			{
				return this._CourseName;
			}
			set
			{
				if ((this._CourseName != value))
				{
					this.OnCourseNameChanging(value);
					this.SendPropertyChanging();
					this._CourseName = value;
					this.SendPropertyChanged("CourseName");
					this.OnCourseNameChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CourseDescr", DbType="Char(80)")]
		public string CourseDescr
		{
			get
			{
				return this._CourseDescr;
			}
			set
			{
				if ((this._CourseDescr != value))
				{
					this.OnCourseDescrChanging(value);
					this.SendPropertyChanging();
					this._CourseDescr = value;
					this.SendPropertyChanged("CourseDescr");
					this.OnCourseDescrChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CourseComment", DbType="Char(80)")]
		public string CourseComment
		{
			get
			{
				return this._CourseComment;
			}
			set
			{
				if ((this._CourseComment != value))
				{
					this.OnCourseCommentChanging(value);
					this.SendPropertyChanging();
					this._CourseComment = value;
					this.SendPropertyChanged("CourseComment");
					this.OnCourseCommentChanged();
				}
			}
		}

		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="CR_Department_CR_Course", Storage="_CR_Department", ThisKey="DeptID", OtherKey="DeptID", IsForeignKey=true)]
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
						previousValue.CR_Courses.Remove(this);
					}
					this._CR_Department.Entity = value;
					if ((value != null))
					{
						value.CR_Courses.Add(this);
						this._DeptID = value.DeptID;
					}
					else
					{
						this._DeptID = default(Nullable<decimal>);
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
