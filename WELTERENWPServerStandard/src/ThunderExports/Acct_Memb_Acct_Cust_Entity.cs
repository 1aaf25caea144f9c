/*
 * Maps one row of the dbo.Acct_Memb_Acct_Cust table to a LINQ to SQL entity that links a
 * Customer_Table row and an Acct_Memb_Account row, and carries dates, limits, balances and flags
 * for that link. Every column setter follows one sequence: return early when the value is
 * unchanged, call the matching partial Changing hook, raise PropertyChanging, store the field,
 * raise PropertyChanged with the property name, then call the Changed hook. The two association
 * properties keep both ends of each relationship in step. They move this object between the
 * parents' Acct_Memb_Acct_Custs collections and copy the parent's key into the foreign-key field.
 * Once an association has been loaded or assigned, the matching raw key setter refuses changes, so
 * keys must be set before parent objects are attached.
 */
#pragma warning disable 1591

using System;
using System.ComponentModel;
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace WELTEREN.WPServer.Standard.ThunderExports
{
    [global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.Acct_Memb_Acct_Cust")]
    public partial class Acct_Memb_Acct_Cust : INotifyPropertyChanging, INotifyPropertyChanged
    {

        /// <summary>
        /// Every instance and every property share this object. The changing notification therefore
        /// carries an empty property name, so subscribers learn only that some value on this object
        /// is about to change, and no new args object is allocated per call.
        /// </summary>
        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(string.Empty);

        /// <summary>
        /// Backing field for the identity key; it holds 0 on a new object until the row is inserted
        /// and the generated value is synced back.
        /// </summary>
        private int _MemAcctCustID;

        /// <summary>
        /// The foreign-key fields are written by their own setters and also directly by the
        /// association setters below, which bypass the notifications for these two properties.
        /// </summary>
        private int _MemAcctID;

        private int _CustomerID;

        /// <summary>
        /// The nullable fields map to nullable DateTime, Money and TinyInt columns, with null
        /// standing for SQL NULL.
        /// </summary>
        private System.Nullable<System.DateTime> _StartDate;

        private System.Nullable<System.DateTime> _ExpDate;

        private System.Nullable<System.DateTime> _StatusDate;

        private System.Nullable<System.DateTime> _IssueDate;

        private System.Nullable<System.DateTime> _LastTranDate;

        private System.Nullable<decimal> _AccountLimit;

        private System.Nullable<byte> _fAccountLimit;

        private System.Nullable<decimal> _TotalBalance;

        private System.Nullable<byte> _fStatus;

        /// <summary>
        /// This field is non-nullable because the column is Money NOT NULL, so a new object starts
        /// at 0m and is inserted as 0 unless set.
        /// </summary>
        private decimal _UsedAmount;

        /// <summary>
        /// The references to the parent rows; HasLoadedOrAssignedValue on each decides whether the
        /// matching key property may still be changed.
        /// </summary>
        private EntityRef<Customer_Table> _Customer_Table;

        private EntityRef<Acct_Memb_Account> _Acct_Memb_Account;

        #region Extensibility Method Definitions
        /// <summary>
        /// These partial hooks have no body here, so if no other part of this partial class
        /// implements one, calling it does nothing. Each Changing hook receives the incoming value
        /// before the field is updated.
        /// </summary>
        partial void OnCreated();
        partial void OnMemAcctCustIDChanging(int value);
        partial void OnMemAcctCustIDChanged();
        partial void OnMemAcctIDChanging(int value);
        partial void OnMemAcctIDChanged();
        partial void OnCustomerIDChanging(int value);
        partial void OnCustomerIDChanged();
        partial void OnStartDateChanging(System.Nullable<System.DateTime> value);
        partial void OnStartDateChanged();
        partial void OnExpDateChanging(System.Nullable<System.DateTime> value);
        partial void OnExpDateChanged();
        partial void OnStatusDateChanging(System.Nullable<System.DateTime> value);
        partial void OnStatusDateChanged();
        partial void OnIssueDateChanging(System.Nullable<System.DateTime> value);
        partial void OnIssueDateChanged();
        partial void OnLastTranDateChanging(System.Nullable<System.DateTime> value);
        partial void OnLastTranDateChanged();
        partial void OnAccountLimitChanging(System.Nullable<decimal> value);
        partial void OnAccountLimitChanged();
        partial void OnfAccountLimitChanging(System.Nullable<byte> value);
        partial void OnfAccountLimitChanged();
        partial void OnTotalBalanceChanging(System.Nullable<decimal> value);
        partial void OnTotalBalanceChanged();
        partial void OnfStatusChanging(System.Nullable<byte> value);
        partial void OnfStatusChanged();
        partial void OnUsedAmountChanging(decimal value);
        partial void OnUsedAmountChanged();
        #endregion

        public Acct_Memb_Acct_Cust()
        {
            // Default EntityRef values start with nothing loaded or assigned, so MemAcctID and
            // CustomerID stay writable until a parent is attached or loaded.
            this._Customer_Table = default(EntityRef<Customer_Table>);
            this._Acct_Memb_Account = default(EntityRef<Acct_Memb_Account>);
            // OnCreated runs last, so any implementation sees both references already initialised.
            OnCreated();
        }

        /// <summary>
        /// This is the identity primary key. The database generates it, and AutoSync.OnInsert
        /// copies the generated value back into this property after an insert, so callers normally
        /// leave it unset.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_MemAcctCustID", AutoSync = AutoSync.OnInsert, DbType = "Int NOT NULL IDENTITY", IsPrimaryKey = true, IsDbGenerated = true)]
        public int MemAcctCustID
        {
            get
            {
                return this._MemAcctCustID;
            }
            set
            {
                // Equal values return early, so assigning the current value raises no events and
                // calls no hooks.
                if ((this._MemAcctCustID != value))
                {
                    this.OnMemAcctCustIDChanging(value);
                    this.SendPropertyChanging();
                    this._MemAcctCustID = value;
                    this.SendPropertyChanged("MemAcctCustID");
                    this.OnMemAcctCustIDChanged();
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_MemAcctID", DbType = "Int NOT NULL")]
        public int MemAcctID
        {
            get
            {
                return this._MemAcctID;
            }
            set
            {
                if ((this._MemAcctID != value))
                {
                    // Changing the raw key while Acct_Memb_Account holds a loaded or assigned
                    // parent would let the key and the reference disagree, so the setter throws
                    // instead. To change it, set the association property, which updates this key
                    // itself.
                    if (this._Acct_Memb_Account.HasLoadedOrAssignedValue)
                    {
                        throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
                    }
                    this.OnMemAcctIDChanging(value);
                    this.SendPropertyChanging();
                    this._MemAcctID = value;
                    this.SendPropertyChanged("MemAcctID");
                    this.OnMemAcctIDChanged();
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_CustomerID", DbType = "Int NOT NULL")]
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
                    // This is the same guard for the Customer_Table reference: once a customer
                    // object is loaded or assigned, the key can only change by assigning a
                    // different Customer_Table.
                    if (this._Customer_Table.HasLoadedOrAssignedValue)
                    {
                        throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
                    }
                    this.OnCustomerIDChanging(value);
                    this.SendPropertyChanging();
                    this._CustomerID = value;
                    this.SendPropertyChanged("CustomerID");
                    this.OnCustomerIDChanged();
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_StartDate", DbType = "DateTime")]
        public System.Nullable<System.DateTime> StartDate
        {
            get
            {
                return this._StartDate;
            }
            set
            {
                // The lifted != on nullable values treats null and null as equal, and null versus
                // any date as different. For example, setting null when the field already holds
                // null does nothing, while setting a date over null raises both events and calls
                // both hooks.
                if ((this._StartDate != value))
                {
                    this.OnStartDateChanging(value);
                    this.SendPropertyChanging();
                    this._StartDate = value;
                    this.SendPropertyChanged("StartDate");
                    this.OnStartDateChanged();
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_ExpDate", DbType = "DateTime")]
        public System.Nullable<System.DateTime> ExpDate
        {
            get
            {
                return this._ExpDate;
            }
            set
            {
                if ((this._ExpDate != value))
                {
                    this.OnExpDateChanging(value);
                    this.SendPropertyChanging();
                    this._ExpDate = value;
                    this.SendPropertyChanged("ExpDate");
                    this.OnExpDateChanged();
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_StatusDate", DbType = "DateTime")]
        public System.Nullable<System.DateTime> StatusDate
        {
            get
            {
                return this._StatusDate;
            }
            set
            {
                if ((this._StatusDate != value))
                {
                    this.OnStatusDateChanging(value);
                    this.SendPropertyChanging();
                    this._StatusDate = value;
                    this.SendPropertyChanged("StatusDate");
                    this.OnStatusDateChanged();
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_IssueDate", DbType = "DateTime")]
        public System.Nullable<System.DateTime> IssueDate
        {
            get
            {
                return this._IssueDate;
            }
            set
            {
                if ((this._IssueDate != value))
                {
                    this.OnIssueDateChanging(value);
                    this.SendPropertyChanging();
                    this._IssueDate = value;
                    this.SendPropertyChanged("IssueDate");
                    this.OnIssueDateChanged();
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_LastTranDate", DbType = "DateTime")]
        public System.Nullable<System.DateTime> LastTranDate
        {
            get
            {
                return this._LastTranDate;
            }
            set
            {
                if ((this._LastTranDate != value))
                {
                    this.OnLastTranDateChanging(value);
                    this.SendPropertyChanging();
                    this._LastTranDate = value;
                    this.SendPropertyChanged("LastTranDate");
                    this.OnLastTranDateChanged();
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_AccountLimit", DbType = "Money")]
        public System.Nullable<decimal> AccountLimit
        {
            get
            {
                return this._AccountLimit;
            }
            set
            {
                if ((this._AccountLimit != value))
                {
                    this.OnAccountLimitChanging(value);
                    this.SendPropertyChanging();
                    this._AccountLimit = value;
                    this.SendPropertyChanged("AccountLimit");
                    this.OnAccountLimitChanged();
                }
            }
        }

        /// <summary>
        /// The nullable byte mirrors TinyInt, so the value is null or in the range 0 to 255.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_fAccountLimit", DbType = "TinyInt")]
        public System.Nullable<byte> fAccountLimit
        {
            get
            {
                return this._fAccountLimit;
            }
            set
            {
                if ((this._fAccountLimit != value))
                {
                    this.OnfAccountLimitChanging(value);
                    this.SendPropertyChanging();
                    this._fAccountLimit = value;
                    this.SendPropertyChanged("fAccountLimit");
                    this.OnfAccountLimitChanged();
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_TotalBalance", DbType = "Money")]
        public System.Nullable<decimal> TotalBalance
        {
            get
            {
                return this._TotalBalance;
            }
            set
            {
                if ((this._TotalBalance != value))
                {
                    this.OnTotalBalanceChanging(value);
                    this.SendPropertyChanging();
                    this._TotalBalance = value;
                    this.SendPropertyChanged("TotalBalance");
                    this.OnTotalBalanceChanged();
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_fStatus", DbType = "TinyInt")]
        public System.Nullable<byte> fStatus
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

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_UsedAmount", DbType = "Money NOT NULL")]
        public decimal UsedAmount
        {
            get
            {
                return this._UsedAmount;
            }
            set
            {
                if ((this._UsedAmount != value))
                {
                    this.OnUsedAmountChanging(value);
                    this.SendPropertyChanging();
                    this._UsedAmount = value;
                    this.SendPropertyChanged("UsedAmount");
                    this.OnUsedAmountChanged();
                }
            }
        }

        /// <summary>
        /// The association joins on CustomerID in both tables, and IsForeignKey marks this side as
        /// the one holding the key.
        /// </summary>
        [global::System.Data.Linq.Mapping.AssociationAttribute(Name = "Customer_Table_Acct_Memb_Acct_Cust", Storage = "_Customer_Table", ThisKey = "CustomerID", OtherKey = "CustomerID", IsForeignKey = true)]
        public Customer_Table Customer_Table
        {
            get
            {
                // On first access, reading Entity may load the parent when this object is attached
                // to a DataContext with deferred loading; otherwise it returns whatever was
                // assigned, or null.
                return this._Customer_Table.Entity;
            }
            set
            {
                Customer_Table previousValue = this._Customer_Table.Entity;
                // The second test lets the first assignment through even when it equals the
                // current value. For example, assigning null on a new object marks the reference
                // as assigned, and CustomerID is locked from then on.
                if (((previousValue != value)
                            || (this._Customer_Table.HasLoadedOrAssignedValue == false)))
                {
                    this.SendPropertyChanging();
                    if ((previousValue != null))
                    {
                        // Entity is cleared before the old parent's collection drops this object.
                        // If that removal calls back into this setter with null, the check above
                        // then finds nothing to change, so the call does not loop.
                        this._Customer_Table.Entity = null;
                        previousValue.Acct_Memb_Acct_Custs.Remove(this);
                    }
                    this._Customer_Table.Entity = value;
                    if ((value != null))
                    {
                        // Adding to the new parent's collection keeps the other side in step.
                        // Entity already holds value, so a call back into this setter with the
                        // same parent has nothing to do.
                        value.Acct_Memb_Acct_Custs.Add(this);
                        // The key is copied straight into the field rather than through
                        // CustomerID, whose setter would throw now that the reference has a value,
                        // so no CustomerID change event is raised.
                        this._CustomerID = value.CustomerID;
                    }
                    else
                    {
                        // Detaching sets the key to 0, and because the column is NOT NULL, a row
                        // saved in this state carries key 0.
                        this._CustomerID = default(int);
                    }
                    // Only the association name is reported as changed, not CustomerID.
                    this.SendPropertyChanged("Customer_Table");
                }
            }
        }

        [global::System.Data.Linq.Mapping.AssociationAttribute(Name = "Acct_Memb_Account_Acct_Memb_Acct_Cust", Storage = "_Acct_Memb_Account", ThisKey = "MemAcctID", OtherKey = "MemAcctID", IsForeignKey = true)]
        public Acct_Memb_Account Acct_Memb_Account
        {
            get
            {
                return this._Acct_Memb_Account.Entity;
            }
            set
            {
                // This follows the same sequence as Customer_Table, applied to Acct_Memb_Account
                // and MemAcctID. It detaches from the old parent's collection with Entity cleared
                // first, attaches to the new one, then copies MemAcctID, or resets it to 0 when
                // value is null.
                Acct_Memb_Account previousValue = this._Acct_Memb_Account.Entity;
                if (((previousValue != value)
                            || (this._Acct_Memb_Account.HasLoadedOrAssignedValue == false)))
                {
                    this.SendPropertyChanging();
                    if ((previousValue != null))
                    {
                        this._Acct_Memb_Account.Entity = null;
                        previousValue.Acct_Memb_Acct_Custs.Remove(this);
                    }
                    this._Acct_Memb_Account.Entity = value;
                    if ((value != null))
                    {
                        value.Acct_Memb_Acct_Custs.Add(this);
                        this._MemAcctID = value.MemAcctID;
                    }
                    else
                    {
                        this._MemAcctID = default(int);
                    }
                    this.SendPropertyChanged("Acct_Memb_Account");
                }
            }
        }

        public event PropertyChangingEventHandler PropertyChanging;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// This is called before each field write, so a change tracker subscribed here can record
        /// the old state first; with no subscribers nothing is raised.
        /// </summary>
        protected virtual void SendPropertyChanging()
        {
            if ((this.PropertyChanging != null))
            {
                this.PropertyChanging(this, emptyChangingEventArgs);
            }
        }

        /// <summary>
        /// A new args object is created per call carrying the given name, and that name must match
        /// the public property name for bindings to pick it up; with no subscribers nothing is
        /// raised.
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
