#pragma warning disable 1591

namespace WELTEREN.WPServer.Standard.ThunderExports
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Data;
	using System.Linq.Expressions;
	using System.ComponentModel;
	using System;

	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.CR_Department")]
	public partial class CR_Department : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private decimal _DeptID;
		
		private string _DeptName;
		
		private string _DeptDesc;
		
		private System.Nullable<int> _CampusID;
		
		private string _DeptCode;
		
		private EntitySet<CR_Course> _CR_Courses;

		private EntitySet<CR_Header> _CR_Headers;

		#region Extensibility Method Definitions
		partial void OnCreated();
		partial void OnDeptIDChanging(decimal value);
		partial void OnDeptIDChanged();
		partial void OnDeptNameChanging(string value);
		partial void OnDeptNameChanged();
		partial void OnDeptDescChanging(string value);
		partial void OnDeptDescChanged();
		partial void OnCampusIDChanging(System.Nullable<int> value);
		partial void OnCampusIDChanged();
		partial void OnDeptCodeChanging(string value);
		partial void OnDeptCodeChanged();
		#endregion

		public CR_Department()
		{
			this._CR_Courses = new EntitySet<CR_Course>(new Action<CR_Course>(this.attach_CR_Courses), new Action<CR_Course>(this.detach_CR_Courses));
			this._CR_Headers = new EntitySet<CR_Header>(new Action<CR_Header>(this.attach_CR_Headers), new Action<CR_Header>(this.detach_CR_Headers));
			OnCreated();
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_DeptID", AutoSync=AutoSync.OnInsert, DbType="Decimal(10,0) NOT NULL IDENTITY", IsPrimaryKey=true, IsDbGenerated=true)]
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
					this.OnDeptIDChanging(value);
					this.SendPropertyChanging();
					this._DeptID = value;
					this.SendPropertyChanged("DeptID");
					this.OnDeptIDChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_DeptName", DbType="Char(20)")]
		public string DeptName
		{
			get
			{
				return this._DeptName;
			}
			set
			{
				if ((this._DeptName != value))
				{
					this.OnDeptNameChanging(value);
					this.SendPropertyChanging();
					this._DeptName = value;
					this.SendPropertyChanged("DeptName");
					this.OnDeptNameChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_DeptDesc", DbType="Char(80)")]
		public string DeptDesc
		{
			get
			{
				return this._DeptDesc;
			}
			set
			{
				if ((this._DeptDesc != value))
				{
					this.OnDeptDescChanging(value);
					this.SendPropertyChanging();
					this._DeptDesc = value;
					this.SendPropertyChanged("DeptDesc");
					this.OnDeptDescChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CampusID", DbType="Int")]
		public System.Nullable<int> CampusID
		{
			get
			{
				return this._CampusID;
			}
			set
			{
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_DeptCode", DbType="Char(10)")]
		public string DeptCode
		{
			get
			{
				return this._DeptCode;
			}
			set
			{
				if ((this._DeptCode != value))
				{
					this.OnDeptCodeChanging(value);
					this.SendPropertyChanging();
					this._DeptCode = value;
					this.SendPropertyChanged("DeptCode");
					this.OnDeptCodeChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="CR_Department_CR_Course", Storage="_CR_Courses", ThisKey="DeptID", OtherKey="DeptID")]
		public EntitySet<CR_Course> CR_Courses
		{
			get
			{
				return this._CR_Courses;
			}
			set
			{
				this._CR_Courses.Assign(value);
			}
		}

		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="CR_Department_CR_Header", Storage="_CR_Headers", ThisKey="DeptID", OtherKey="DeptID")]
		public EntitySet<CR_Header> CR_Headers
		{
			get
			{
				return this._CR_Headers;
			}
			set
			{
				this._CR_Headers.Assign(value);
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

		private void attach_CR_Courses(CR_Course entity)
		{
			this.SendPropertyChanging();
			entity.CR_Department = this;
		}
		private void detach_CR_Courses(CR_Course entity)
		{
			this.SendPropertyChanging();
			entity.CR_Department = null;
		}

		private void attach_CR_Headers(CR_Header entity)
		{
			this.SendPropertyChanging();
			entity.CR_Department = this;
		}
		private void detach_CR_Headers(CR_Header entity)
		{
			this.SendPropertyChanging();
			entity.CR_Department = null;
		}
	}
}
#pragma warning restore 1591
