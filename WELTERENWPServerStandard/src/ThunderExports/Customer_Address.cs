/*
 * Maps one row of the dbo.Customer_Address table for LINQ to SQL. Each column is held in a private
 * field behind a mapped property. Every setter that receives a different value raises
 * PropertyChanging before the write and PropertyChanged after it, so a tracking DataContext can
 * note the change. The Customer_Table association and the CustomerID column share one foreign key:
 * assigning the association rewrites CustomerID and moves this row between parents'
 * Customer_Addresses collections, while setting CustomerID directly is refused once the
 * association has been loaded or assigned.
 */
using System;
using System.Linq.Expressions;
using System.ComponentModel;
using System.Data;
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace WELTEREN.WPServer.Standard.ThunderExports
{
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.Customer_Address")]
	public class Customer_Address : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		/// <summary>
		/// One shared instance with an empty property name is sent with every PropertyChanging
		/// event, so nothing is allocated per change, but handlers cannot tell from it which
		/// property is about to change.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private int _CustomerAddrID;
		
		private System.Nullable<int> _CustomerID;
		
		private System.Nullable<int> _WebShopperID;
		
		private string _AddrDesc;
		
		private string _Address;
		
		private string _City;
		
		private string _State;
		
		private string _Zipcode;
		
		private string _Country;
		
		private string _Phone1;
		
		private string _Phone2;
		
		private string _Phone3;
		
		private string _Ext1;
		
		private string _Ext2;
		
		private string _Ext3;
		
		private System.Nullable<byte> _fBillAddr;
		
		private System.Nullable<byte> _fDefault;
		
		private System.Nullable<System.Guid> _GuidAddress;
		
		private System.Nullable<System.Guid> _GuidPhone1;
		
		private System.Nullable<System.Guid> _GuidPhone2;
		
		private System.Nullable<System.Guid> _GuidPhone3;
		
		/// <summary>
		/// Holds the parent Customer_Table row; its HasLoadedOrAssignedValue flag is what the
		/// CustomerID setter checks before allowing a raw key change.
		/// </summary>
		private EntityRef<Customer_Table> _Customer_Table;
		
		public Customer_Address()
		{
			// The default EntityRef has no entity and HasLoadedOrAssignedValue false, so
			// CustomerID can be set freely until the association is read or assigned.
			this._Customer_Table = default(EntityRef<Customer_Table>);
		}
		
		/// <summary>
		/// The database generates this identity; AutoSync.OnInsert copies the generated value back
		/// into the field after insert, so a new object holds 0 until then.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CustomerAddrID", AutoSync=AutoSync.OnInsert, DbType="Int NOT NULL IDENTITY", IsPrimaryKey=true, IsDbGenerated=true)]
		public int CustomerAddrID
		{
			get
			{
				return this._CustomerAddrID;
			}
			set
			{
				// Comparing first means assigning the same value raises no events, so the change
				// tracker does not see an update.
				if ((this._CustomerAddrID != value))
				{
					this.SendPropertyChanging();
					this._CustomerAddrID = value;
					this.SendPropertyChanged("CustomerAddrID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CustomerID", DbType="Int")]
		public System.Nullable<int> CustomerID
		{
			get
			{
				return this._CustomerID;
			}
			set
			{
				if ((this._CustomerID != value))
				{
					// Once the parent entity is loaded or assigned, a new raw key would disagree
					// with it, so the change must go through Customer_Table instead. For example,
					// after linking a parent whose CustomerID is 5, setting CustomerID to 7
					// throws.
					if (this._Customer_Table.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._CustomerID = value;
					this.SendPropertyChanged("CustomerID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_WebShopperID", DbType="Int")]
		public System.Nullable<int> WebShopperID
		{
			get
			{
				return this._WebShopperID;
			}
			set
			{
				if ((this._WebShopperID != value))
				{
					this.SendPropertyChanging();
					this._WebShopperID = value;
					this.SendPropertyChanged("WebShopperID");
				}
			}
		}
		
		/// <summary>
		/// The Char column types are fixed width, and the setter compares strings exactly, so
		/// "Home" and the same text padded with trailing spaces count as different values and raise
		/// change events.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_AddrDesc", DbType="Char(100)")]
		public string AddrDesc
		{
			get
			{
				return this._AddrDesc;
			}
			set
			{
				if ((this._AddrDesc != value))
				{
					this.SendPropertyChanging();
					this._AddrDesc = value;
					this.SendPropertyChanged("AddrDesc");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Address", DbType="Char(255)")]
		public string Address
		{
			get
			{
				return this._Address;
			}
			set
			{
				if ((this._Address != value))
				{
					this.SendPropertyChanging();
					this._Address = value;
					this.SendPropertyChanged("Address");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_City", DbType="Char(50)")]
		public string City
		{
			get
			{
				return this._City;
			}
			set
			{
				if ((this._City != value))
				{
					this.SendPropertyChanging();
					this._City = value;
					this.SendPropertyChanged("City");
				}
			}
		}
		
		/// <summary>
		/// The DbType length is not checked here; an over-long value is accepted by the setter and
		/// only meets the column limit when written.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_State", DbType="Char(4)")]
		public string State
		{
			get
			{
				return this._State;
			}
			set
			{
				if ((this._State != value))
				{
					this.SendPropertyChanging();
					this._State = value;
					this.SendPropertyChanged("State");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Zipcode", DbType="Char(20)")]
		public string Zipcode
		{
			get
			{
				return this._Zipcode;
			}
			set
			{
				if ((this._Zipcode != value))
				{
					this.SendPropertyChanging();
					this._Zipcode = value;
					this.SendPropertyChanged("Zipcode");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Country", DbType="Char(24)")]
		public string Country
		{
			get
			{
				return this._Country;
			}
			set
			{
				if ((this._Country != value))
				{
					this.SendPropertyChanging();
					this._Country = value;
					this.SendPropertyChanged("Country");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Phone1", DbType="Char(16)")]
		public string Phone1
		{
			get
			{
				return this._Phone1;
			}
			set
			{
				if ((this._Phone1 != value))
				{
					this.SendPropertyChanging();
					this._Phone1 = value;
					this.SendPropertyChanged("Phone1");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Phone2", DbType="Char(16)")]
		public string Phone2
		{
			get
			{
				return this._Phone2;
			}
			set
			{
				if ((this._Phone2 != value))
				{
					this.SendPropertyChanging();
					this._Phone2 = value;
					this.SendPropertyChanged("Phone2");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Phone3", DbType="Char(16)")]
		public string Phone3
		{
			get
			{
				return this._Phone3;
			}
			set
			{
				if ((this._Phone3 != value))
				{
					this.SendPropertyChanging();
					this._Phone3 = value;
					this.SendPropertyChanged("Phone3");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Ext1", DbType="Char(6)")]
		public string Ext1
		{
			get
			{
				return this._Ext1;
			}
			set
			{
				if ((this._Ext1 != value))
				{
					this.SendPropertyChanging();
					this._Ext1 = value;
					this.SendPropertyChanged("Ext1");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Ext2", DbType="Char(6)")]
		public string Ext2
		{
			get
			{
				return this._Ext2;
			}
			set
			{
				if ((this._Ext2 != value))
				{
					this.SendPropertyChanging();
					this._Ext2 = value;
					this.SendPropertyChanged("Ext2");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Ext3", DbType="Char(6)")]
		public string Ext3
		{
			get
			{
				return this._Ext3;
			}
			set
			{
				if ((this._Ext3 != value))
				{
					this.SendPropertyChanging();
					this._Ext3 = value;
					this.SendPropertyChanged("Ext3");
				}
			}
		}
		
		/// <summary>
		/// Nullable byte, so null and 0 are distinct states; the lifted != treats a change between
		/// them as a real change.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_fBillAddr", DbType="TinyInt")]
		public System.Nullable<byte> fBillAddr
		{
			get
			{
				return this._fBillAddr;
			}
			set
			{
				if ((this._fBillAddr != value))
				{
					this.SendPropertyChanging();
					this._fBillAddr = value;
					this.SendPropertyChanged("fBillAddr");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_fDefault", DbType="TinyInt")]
		public System.Nullable<byte> fDefault
		{
			get
			{
				return this._fDefault;
			}
			set
			{
				if ((this._fDefault != value))
				{
					this.SendPropertyChanging();
					this._fDefault = value;
					this.SendPropertyChanged("fDefault");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_GuidAddress", DbType="UniqueIdentifier")]
		public System.Nullable<System.Guid> GuidAddress
		{
			get
			{
				return this._GuidAddress;
			}
			set
			{
				// Lifted != on Guid? is false only when both sides are null or both hold equal
				// values.
				if ((this._GuidAddress != value))
				{
					this.SendPropertyChanging();
					this._GuidAddress = value;
					this.SendPropertyChanged("GuidAddress");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_GuidPhone1", DbType="UniqueIdentifier")]
		public System.Nullable<System.Guid> GuidPhone1
		{
			get
			{
				return this._GuidPhone1;
			}
			set
			{
				if ((this._GuidPhone1 != value))
				{
					this.SendPropertyChanging();
					this._GuidPhone1 = value;
					this.SendPropertyChanged("GuidPhone1");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_GuidPhone2", DbType="UniqueIdentifier")]
		public System.Nullable<System.Guid> GuidPhone2
		{
			get
			{
				return this._GuidPhone2;
			}
			set
			{
				if ((this._GuidPhone2 != value))
				{
					this.SendPropertyChanging();
					this._GuidPhone2 = value;
					this.SendPropertyChanged("GuidPhone2");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_GuidPhone3", DbType="UniqueIdentifier")]
		public System.Nullable<System.Guid> GuidPhone3
		{
			get
			{
				return this._GuidPhone3;
			}
			set
			{
				if ((this._GuidPhone3 != value))
				{
					this.SendPropertyChanging();
					this._GuidPhone3 = value;
					this.SendPropertyChanged("GuidPhone3");
				}
			}
		}
		
		/// <summary>
		/// ThisKey and OtherKey join this row's CustomerID to the parent's CustomerID, and
		/// IsForeignKey marks this side as the child that owns the key.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Customer_Table_Customer_Address", Storage="_Customer_Table", ThisKey="CustomerID", OtherKey="CustomerID", IsForeignKey=true)]
		public Customer_Table Customer_Table
		{
			get
			{
				return this._Customer_Table.Entity;
			}
			set
			{
				Customer_Table previousValue = this._Customer_Table.Entity;
				// The second condition lets the first assignment through even when it matches the
				// current entity, such as null onto an untouched reference. The reference then
				// counts as assigned and CustomerID is brought in line.
				if (((previousValue != value) 
							|| (this._Customer_Table.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						// The link is cleared before the old parent's collection drops this row,
						// so the row is already detached when that collection changes.
						this._Customer_Table.Entity = null;
						previousValue.Customer_Addresses.Remove(this);
					}
					this._Customer_Table.Entity = value;
					if ((value != null))
					{
						value.Customer_Addresses.Add(this);
						// Writing the field directly skips the CustomerID setter, whose guard
						// would now throw, and raises no separate CustomerID event. For example,
						// linking a parent with CustomerID 12 leaves this row's CustomerID at 12.
						this._CustomerID = value.CustomerID;
					}
					else
					{
						// Detaching from any parent also sets the foreign key to null.
						this._CustomerID = default(Nullable<int>);
					}
					this.SendPropertyChanged("Customer_Table");
				}
			}
		}
		
		public event PropertyChangingEventHandler PropertyChanging;
		
		public event PropertyChangedEventHandler PropertyChanged;
		
		/// <summary>
		/// Runs before each field write so a tracker can capture the old state; subclasses may
		/// override it.
		/// </summary>
		protected virtual void SendPropertyChanging()
		{
			if ((this.PropertyChanging != null))
			{
				this.PropertyChanging(this, emptyChangingEventArgs);
			}
		}
		
		/// <summary>
		/// Runs after the write. The name comes from a string literal in each setter, so renaming a
		/// property requires updating that string too.
		/// </summary>
		protected virtual void SendPropertyChanged(String propertyName)
		{
			if ((this.PropertyChanged != null))
			{
				// A new args object is built per call because the name differs for each property.
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
	}
}
