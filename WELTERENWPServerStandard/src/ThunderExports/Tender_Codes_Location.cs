/*
 * Maps one row of the dbo.Tender_Codes_Location table to a LINQ to SQL entity, with each column
 * held in a private field and exposed through a property. Every scalar setter compares the new
 * value with the stored one and, only when they differ, raises PropertyChanging before the write
 * and PropertyChanged with the property name after it, so a change tracker can capture the old
 * state first. The row links to one parent Tender_Code through TenderCodeID and to many
 * Rental_History rows through TenderCodeLocID. Assigning either end of these links also updates
 * the other end, so the key fields and the object references stay in agreement.
 */
using System;
using System.Data;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.ServiceModel.Description;
using System.Xml.Linq;
using System.Linq.Expressions;
using System.ComponentModel;
using System.Collections.Generic;

namespace WELTEREN.WPServer.Standard.ThunderExports
{
	/// <summary>
	/// Each Column attribute below names its private field as Storage, so LINQ to SQL reads and
	/// writes that field directly when it materializes rows, and these setters and their
	/// notifications do not run during a load.
	/// </summary>
	[Table(Name="dbo.Tender_Codes_Location")]
	public class Tender_Codes_Location : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		/// <summary>
		/// One shared args object with an empty property name is reused for every PropertyChanging
		/// event, so no allocation happens per setter call; subscribers learn only that some
		/// property is about to change, not which one.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private int _TenderCodeLocID;
		
		private int _TenderCodeID;
		
		private int _POSID;
		
		private int _TenderAuthID;
		
		private int _GLCodeID;
		
		private int _WebRank;
		
		private int _TenderCredTypeID;
		
		private int _POSInsertID;
		
		private int _MSRID;
		
		private int _AuthTimeout;
		
		private decimal _ExchRate;
		
		private decimal _MaxChangeDue;
		
		private byte _fDisable;
		
		private byte _fWebFlag;
		
		private byte _fAmtRequired;
		
		private byte _fChangeDue;
		
		private byte _fAcctRequired;
		
		private byte _fOpenRegister;
		
		private byte _fPrintInsert;
		
		private byte _fDualReceipt;
		
		private byte _fMaskAcctNumber;
		
		private int _SignatureTypeID;
		
		/// <summary>
		/// Nullable fields match the columns declared without NOT NULL, and null in them stands for
		/// a database NULL.
		/// </summary>
		private System.Nullable<int> _TenderQueID;
		
		private byte _fBalInCashCnt;
		
		private int _HalfReceiptTemplateID;
		
		private int _FullReceiptTemplateID;
		
		private int _ChkEndrsReceiptTemplateID;
		
		private System.Nullable<byte> _fSigCapture;
		
		private System.Nullable<int> _CurrencyExID;
		
		private int _PrtChkReceiptTemplateID;

        /// <summary>
        /// Both prompts map to fixed-length Char(50) columns, so values read back from the database
        /// can carry trailing spaces up to 50 characters, and the setters compare them with ordinal
        /// string equality.
        /// </summary>
        private string _Prompt1;

        private string _Prompt2;
		
		private System.Nullable<byte> _fPrompt1Req;
		
		private System.Nullable<byte> _fPrompt2Req;
		
		private System.Nullable<byte> _fTaxExempt;
		
		private byte _fAvs;
		
		/// <summary>
		/// Holds the Rental_History rows whose TenderCodeLocId matches this row's TenderCodeLocID.
		/// </summary>
		private EntitySet<Rental_History> _Rental_Histories;
		
		/// <summary>
		/// Holds the single parent Tender_Code, either loaded from the database or assigned in
		/// code.
		/// </summary>
		private EntityRef<Tender_Code> _Tender_Code;
		
		public Tender_Codes_Location()
		{
			// The attach and detach callbacks run when items enter or leave the set, and each one
			// sets or clears that item's back-reference to this row.
			this._Rental_Histories = new EntitySet<Rental_History>(new Action<Rental_History>(this.attach_Rental_Histories), new Action<Rental_History>(this.detach_Rental_Histories));
			// A default EntityRef reports HasLoadedOrAssignedValue as false until something is
			// loaded or assigned, and both the TenderCodeID and Tender_Code setters depend on that
			// state.
			this._Tender_Code = default(EntityRef<Tender_Code>);
		}
		
		/// <summary>
		/// The database assigns this identity key on insert, and AutoSync.OnInsert copies the new
		/// value back after SubmitChanges, so a new object reads 0 until it has been inserted.
		/// </summary>
		[Column(Storage="_TenderCodeLocID", AutoSync=AutoSync.OnInsert, DbType="Int NOT NULL IDENTITY", IsPrimaryKey=true, IsDbGenerated=true)]
		public int TenderCodeLocID
		{
			get
			{
				return this._TenderCodeLocID;
			}
			set
			{
				// Skipping equal values means assigning the current value raises no events and
				// does not mark the entity as modified; the setters below all follow the same
				// pattern.
				if ((this._TenderCodeLocID != value))
				{
                    // PropertyChanging has to fire before the field is overwritten so a tracker
                    // can still read the original value.
                    this.SendPropertyChanging();
					this._TenderCodeLocID = value;
                    this.SendPropertyChanged("TenderCodeLocID");
				}
			}
		}
		
		[Column(Storage="_TenderCodeID", DbType="Int NOT NULL")]
		public int TenderCodeID
		{
			get
			{
				return this._TenderCodeID;
			}
			set
			{
				if ((this._TenderCodeID != value))
				{
					// Once the parent reference is loaded or assigned, changing only the raw key
					// would let the key and the object disagree, so this throws. For example, with
					// a loaded parent whose key is 5, setting 7 throws, while setting 5 is stopped
					// by the equality check first. Change Tender_Code instead, which rewrites this
					// field itself.
					if (this._Tender_Code.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
                    this.SendPropertyChanging();
					this._TenderCodeID = value;
                    this.SendPropertyChanged("TenderCodeID");
				}
			}
		}
		
		[Column(Storage="_POSID", DbType="Int NOT NULL")]
		public int POSID
		{
			get
			{
				return this._POSID;
			}
			set
			{
				if ((this._POSID != value))
				{
                    this.SendPropertyChanging();
					this._POSID = value;
                    this.SendPropertyChanged("POSID");
				}
			}
		}
		
		[Column(Storage="_TenderAuthID", DbType="Int NOT NULL")]
		public int TenderAuthID
		{
			get
			{
				return this._TenderAuthID;
			}
			set
			{
				if ((this._TenderAuthID != value))
				{
                    this.SendPropertyChanging();
					this._TenderAuthID = value;
                    this.SendPropertyChanged("TenderAuthID");
				}
			}
		}
		
		[Column(Storage="_GLCodeID", DbType="Int NOT NULL")]
		public int GLCodeID
		{
			get
			{
				return this._GLCodeID;
			}
			set
			{
				if ((this._GLCodeID != value))
				{
                    this.SendPropertyChanging();
					this._GLCodeID = value;
                    this.SendPropertyChanged("GLCodeID");
				}
			}
		}
		
		[Column(Storage="_WebRank", DbType="Int NOT NULL")]
		public int WebRank
		{
			get
			{
				return this._WebRank;
			}
			set
			{
				if ((this._WebRank != value))
				{
                    this.SendPropertyChanging();
					this._WebRank = value;
                    this.SendPropertyChanged("WebRank");
				}
			}
		}
		
		[Column(Storage="_TenderCredTypeID", DbType="Int NOT NULL")]
		public int TenderCredTypeID
		{
			get
			{
				return this._TenderCredTypeID;
			}
			set
			{
				if ((this._TenderCredTypeID != value))
				{
                    this.SendPropertyChanging();
					this._TenderCredTypeID = value;
                    this.SendPropertyChanged("TenderCredTypeID");
				}
			}
		}
		
		[Column(Storage="_POSInsertID", DbType="Int NOT NULL")]
		public int POSInsertID
		{
			get
			{
				return this._POSInsertID;
			}
			set
			{
				if ((this._POSInsertID != value))
				{
                    this.SendPropertyChanging();
					this._POSInsertID = value;
                    this.SendPropertyChanged("POSInsertID");
				}
			}
		}

		[Column(Storage="_MSRID", DbType="Int NOT NULL")]
		public int MSRID
		{
			get
			{
				return this._MSRID;
			}
			set
			{
				if ((this._MSRID != value))
				{
                    this.SendPropertyChanging();
					this._MSRID = value;
                    this.SendPropertyChanged("MSRID");
				}
			}
		}
		
		[Column(Storage="_AuthTimeout", DbType="Int NOT NULL")]
		public int AuthTimeout
		{
			get
			{
				return this._AuthTimeout;
			}
			set
			{
				if ((this._AuthTimeout != value))
				{
                    this.SendPropertyChanging();
					this._AuthTimeout = value;
                    this.SendPropertyChanged("AuthTimeout");
				}
			}
		}
		
		/// <summary>
		/// Precision 10 with scale 8 leaves two integer digits, so the column holds magnitudes up
		/// to 99.99999999; for example, 1.25 is stored as 1.25000000.
		/// </summary>
		[Column(Storage="_ExchRate", DbType="Decimal(10,8) NOT NULL")]
		public decimal ExchRate
		{
			get
			{
				return this._ExchRate;
			}
			set
			{
				if ((this._ExchRate != value))
				{
                    this.SendPropertyChanging();
					this._ExchRate = value;
                    this.SendPropertyChanged("ExchRate");
				}
			}
		}
		
		/// <summary>
		/// The Money column keeps four decimal places, so the database stores this value at that
		/// scale.
		/// </summary>
		[Column(Storage="_MaxChangeDue", DbType="Money NOT NULL")]
		public decimal MaxChangeDue
		{
			get
			{
				return this._MaxChangeDue;
			}
			set
			{
				if ((this._MaxChangeDue != value))
				{
                    this.SendPropertyChanging();
					this._MaxChangeDue = value;
                    this.SendPropertyChanged("MaxChangeDue");
				}
			}
		}
		
		/// <summary>
		/// The TinyInt flag columns accept any byte from 0 to 255; nothing in this class limits
		/// them to 0 and 1.
		/// </summary>
		[Column(Storage="_fDisable", DbType="TinyInt NOT NULL")]
		public byte fDisable
		{
			get
			{
				return this._fDisable;
			}
			set
			{
				if ((this._fDisable != value))
				{
                    this.SendPropertyChanging();
					this._fDisable = value;
                    this.SendPropertyChanged("fDisable");
				}
			}
		}
		
		[Column(Storage="_fWebFlag", DbType="TinyInt NOT NULL")]
		public byte fWebFlag
		{
			get
			{
				return this._fWebFlag;
			}
			set
			{
				if ((this._fWebFlag != value))
				{
                    this.SendPropertyChanging();
					this._fWebFlag = value;
                    this.SendPropertyChanged("fWebFlag");
				}
			}
		}
		
		[Column(Storage="_fAmtRequired", DbType="TinyInt NOT NULL")]
		public byte fAmtRequired
		{
			get
			{
				return this._fAmtRequired;
			}
			set
			{
				if ((this._fAmtRequired != value))
				{
                    this.SendPropertyChanging();
					this._fAmtRequired = value;
                    this.SendPropertyChanged("fAmtRequired");
				}
			}
		}
		
		[Column(Storage="_fChangeDue", DbType="TinyInt NOT NULL")]
		public byte fChangeDue
		{
			get
			{
				return this._fChangeDue;
			}
			set
			{
				if ((this._fChangeDue != value))
				{
                    this.SendPropertyChanging();
					this._fChangeDue = value;
                    this.SendPropertyChanged("fChangeDue");
				}
			}
		}
		
		[Column(Storage="_fAcctRequired", DbType="TinyInt NOT NULL")]
		public byte fAcctRequired
		{
			get
			{
				return this._fAcctRequired;
			}
			set
			{
				if ((this._fAcctRequired != value))
				{
                    this.SendPropertyChanging();
					this._fAcctRequired = value;
                    this.SendPropertyChanged("fAcctRequired");
				}
			}
		}
		
		[Column(Storage="_fOpenRegister", DbType="TinyInt NOT NULL")]
		public byte fOpenRegister
		{
			get
			{
				return this._fOpenRegister;
			}
			set
			{
				if ((this._fOpenRegister != value))
				{
                    this.SendPropertyChanging();
					this._fOpenRegister = value;
                    this.SendPropertyChanged("fOpenRegister");
				}
			}
		}
		
		[Column(Storage="_fPrintInsert", DbType="TinyInt NOT NULL")]
		public byte fPrintInsert
		{
			get
			{
				return this._fPrintInsert;
			}
			set
			{
				if ((this._fPrintInsert != value))
				{
                    this.SendPropertyChanging();
					this._fPrintInsert = value;
                    this.SendPropertyChanged("fPrintInsert");
				}
			}
		}
		
		[Column(Storage="_fDualReceipt", DbType="TinyInt NOT NULL")]
		public byte fDualReceipt
		{
			get
			{
				return this._fDualReceipt;
			}
			set
			{
				if ((this._fDualReceipt != value))
				{
                    this.SendPropertyChanging();
					this._fDualReceipt = value;
                    this.SendPropertyChanged("fDualReceipt");
				}
			}
		}
		
		[Column(Storage="_fMaskAcctNumber", DbType="TinyInt NOT NULL")]
		public byte fMaskAcctNumber
		{
			get
			{
				return this._fMaskAcctNumber;
			}
			set
			{
				if ((this._fMaskAcctNumber != value))
				{
                    this.SendPropertyChanging();
					this._fMaskAcctNumber = value;
                    this.SendPropertyChanged("fMaskAcctNumber");
				}
			}
		}
		
		[Column(Storage="_SignatureTypeID", DbType="Int NOT NULL")]
		public int SignatureTypeID
		{
			get
			{
				return this._SignatureTypeID;
			}
			set
			{
				if ((this._SignatureTypeID != value))
				{
                    this.SendPropertyChanging();
					this._SignatureTypeID = value;
                    this.SendPropertyChanged("SignatureTypeID");
				}
			}
		}
		
		[Column(Storage="_TenderQueID", DbType="Int")]
		public System.Nullable<int> TenderQueID
		{
			get
			{
				return this._TenderQueID;
			}
			set
			{
				// The lifted != treats two nulls as equal and null against any number as
				// different, so setting null over null raises nothing, while setting 3 over null
				// notifies.
				if ((this._TenderQueID != value))
				{
                    this.SendPropertyChanging();
					this._TenderQueID = value;
                    this.SendPropertyChanged("TenderQueID");
				}
			}
		}
		
		[Column(Storage="_fBalInCashCnt", DbType="TinyInt NOT NULL")]
		public byte fBalInCashCnt
		{
			get
			{
				return this._fBalInCashCnt;
			}
			set
			{
				if ((this._fBalInCashCnt != value))
				{
                    this.SendPropertyChanging();
					this._fBalInCashCnt = value;
                    this.SendPropertyChanged("fBalInCashCnt");
				}
			}
		}
		
		[Column(Storage="_HalfReceiptTemplateID", DbType="Int NOT NULL")]
		public int HalfReceiptTemplateID
		{
			get
			{
				return this._HalfReceiptTemplateID;
			}
			set
			{
				if ((this._HalfReceiptTemplateID != value))
				{
                    this.SendPropertyChanging();
					this._HalfReceiptTemplateID = value;
                    this.SendPropertyChanged("HalfReceiptTemplateID");
				}
			}
		}
		
		[Column(Storage="_FullReceiptTemplateID", DbType="Int NOT NULL")]
		public int FullReceiptTemplateID
		{
			get
			{
				return this._FullReceiptTemplateID;
			}
			set
			{
				if ((this._FullReceiptTemplateID != value))
				{
                    this.SendPropertyChanging();
					this._FullReceiptTemplateID = value;
                    this.SendPropertyChanged("FullReceiptTemplateID");
				}
			}
		}
		
		[Column(Storage="_ChkEndrsReceiptTemplateID", DbType="Int NOT NULL")]
		public int ChkEndrsReceiptTemplateID
		{
			get
			{
				return this._ChkEndrsReceiptTemplateID;
			}
			set
			{
				if ((this._ChkEndrsReceiptTemplateID != value))
				{
                    this.SendPropertyChanging();
					this._ChkEndrsReceiptTemplateID = value;
                    this.SendPropertyChanged("ChkEndrsReceiptTemplateID");
				}
			}
		}
		
		[Column(Storage="_fSigCapture", DbType="TinyInt")]
		public System.Nullable<byte> fSigCapture
		{
			get
			{
				return this._fSigCapture;
			}
			set
			{
				if ((this._fSigCapture != value))
				{
                    this.SendPropertyChanging();
					this._fSigCapture = value;
                    this.SendPropertyChanged("fSigCapture");
				}
			}
		}
		
		[Column(Storage="_CurrencyExID", DbType="Int")]
		public System.Nullable<int> CurrencyExID
		{
			get
			{
				return this._CurrencyExID;
			}
			set
			{
				if ((this._CurrencyExID != value))
				{
                    this.SendPropertyChanging();
					this._CurrencyExID = value;
                    this.SendPropertyChanged("CurrencyExID");
				}
			}
		}
		
		[Column(Storage="_PrtChkReceiptTemplateID", DbType="Int NOT NULL")]
		public int PrtChkReceiptTemplateID
		{
			get
			{
				return this._PrtChkReceiptTemplateID;
			}
			set
			{
				if ((this._PrtChkReceiptTemplateID != value))
				{
                    this.SendPropertyChanging();
					this._PrtChkReceiptTemplateID = value;
                    this.SendPropertyChanged("PrtChkReceiptTemplateID");
				}
			}
		}
		
		[Column(Storage="_Prompt1", DbType="Char(50)")]
		public string Prompt1
		{
			get
			{
				return this._Prompt1;
			}
			set
			{
				if ((this._Prompt1 != value))
				{
                    this.SendPropertyChanging();
					this._Prompt1 = value;
                    this.SendPropertyChanged("Prompt1");
				}
			}
		}
		
		[Column(Storage="_Prompt2", DbType="Char(50)")]
		public string Prompt2
		{
			get
			{
				return this._Prompt2;
			}
			set
			{
				if ((this._Prompt2 != value))
				{
                    this.SendPropertyChanging();
					this._Prompt2 = value;
                    this.SendPropertyChanged("Prompt2");
				}
			}
		}
		
		[Column(Storage="_fPrompt1Req", DbType="TinyInt")]
		public System.Nullable<byte> fPrompt1Req
		{
			get
			{
				return this._fPrompt1Req;
			}
			set
			{
				if ((this._fPrompt1Req != value))
				{
                    this.SendPropertyChanging();
					this._fPrompt1Req = value;
                    this.SendPropertyChanged("fPrompt1Req");
				}
			}
		}
		
		[Column(Storage="_fPrompt2Req", DbType="TinyInt")]
		public System.Nullable<byte> fPrompt2Req
		{
			get
			{
				return this._fPrompt2Req;
			}
			set
			{
				if ((this._fPrompt2Req != value))
				{
                    this.SendPropertyChanging();
					this._fPrompt2Req = value;
                    this.SendPropertyChanged("fPrompt2Req");
				}
			}
		}
		
		[Column(Storage="_fTaxExempt", DbType="TinyInt")]
		public System.Nullable<byte> fTaxExempt
		{
			get
			{
				return this._fTaxExempt;
			}
			set
			{
				if ((this._fTaxExempt != value))
				{
                    this.SendPropertyChanging();
					this._fTaxExempt = value;
                    this.SendPropertyChanged("fTaxExempt");
				}
			}
		}
		
		[Column(Storage="_fAvs", DbType="TinyInt NOT NULL")]
		public byte fAvs
		{
			get
			{
				return this._fAvs;
			}
			set
			{
				if ((this._fAvs != value))
				{
                    this.SendPropertyChanging();
					this._fAvs = value;
                    this.SendPropertyChanged("fAvs");
				}
			}
		}
		
		/// <summary>
		/// The other key is spelled TenderCodeLocId on Rental_History and is matched against this
		/// row's TenderCodeLocID.
		/// </summary>
		[Association(Name="Tender_Codes_Location_Rental_History", Storage="_Rental_Histories", ThisKey="TenderCodeLocID", OtherKey="TenderCodeLocId")]
		public EntitySet<Rental_History> Rental_Histories
		{
			get
			{
				return this._Rental_Histories;
			}
			set
			{
				// Assign replaces the contents rather than the set object, so the attach and
				// detach callbacks stay wired; each removed item goes through detach and each
				// added item through attach.
				this._Rental_Histories.Assign(value);
			}
		}
		
		/// <summary>
		/// IsForeignKey marks this side as the one holding the key, TenderCodeID, that points at
		/// the parent row.
		/// </summary>
		[Association(Name="Tender_Code_Tender_Codes_Location", Storage="_Tender_Code", ThisKey="TenderCodeID", OtherKey="TenderCodeID", IsForeignKey=true)]
		public Tender_Code Tender_Code
		{
			get
			{
				return this._Tender_Code.Entity;
			}
			set
			{
				Tender_Code previousValue = this._Tender_Code.Entity;
				// The second condition lets the first assignment through even when the value
				// equals the empty previous one, including null, so after it the reference counts
				// as assigned.
				if (((previousValue != value) 
							|| (this._Tender_Code.HasLoadedOrAssignedValue == false)))
				{
                    this.SendPropertyChanging();
					// The reference is cleared before the old parent's collection removal runs, so
					// any call back into this setter during that removal finds null equal to null
					// with a value already assigned, and returns without recursing.
					if ((previousValue != null))
					{
						this._Tender_Code.Entity = null;
						previousValue.Tender_Codes_Locations.Remove(this);
					}
					// Storing the new parent before the Add call means any callback that assigns
					// this same parent finds previousValue equal to value and stops.
					this._Tender_Code.Entity = value;
					if ((value != null))
					{
						value.Tender_Codes_Locations.Add(this);
						// The key is written to the field directly because the TenderCodeID setter
						// would now throw, since the reference has a value. A parent whose key is
						// 12 sets _TenderCodeID to 12, and null resets it to 0.
						this._TenderCodeID = value.TenderCodeID;
					}
					else
					{
						this._TenderCodeID = default(int);
					}
                    // Only Tender_Code is announced here, even though _TenderCodeID also changed;
                    // no TenderCodeID notification is raised.
                    this.SendPropertyChanged("Tender_Code");
				}
			}
		}
		
		public event PropertyChangingEventHandler PropertyChanging;
		
		public event PropertyChangedEventHandler PropertyChanged;
		
		/// <summary>
		/// Both notifiers are virtual so subclasses can override them, and with no subscribers they
		/// do nothing.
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
				// Unlike the changing event, each changed event allocates fresh args that carry
				// the property name.
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
		
		/// <summary>
		/// Runs when a Rental_History is added to Rental_Histories. It announces the change on this
		/// row, then points the child's reference back at this row.
		/// </summary>
		private void attach_Rental_Histories(Rental_History entity)
		{
            this.SendPropertyChanging();
			entity.Tender_Codes_Location = this;
		}
		
		/// <summary>
		/// Runs when a Rental_History leaves Rental_Histories. It announces the change on this row,
		/// then sets the child's reference to null.
		/// </summary>
		private void detach_Rental_Histories(Rental_History entity)
		{
            this.SendPropertyChanging();
			entity.Tender_Codes_Location = null;
		}
	}
}
#pragma warning restore 1591
