/*
 * Defines data carriers that COM clients can create from each class's ProgId, and
 * ClassInterfaceType.None means clients see only the interface each class implements. Most of them
 * carry a Token and report results through HasError and ErrorMessage, some with an extra received
 * or success flag. ShipmentData and TitlesByIsbnData hold internal collections that clients reach
 * only through their methods and counts. TitleData matches the NMRPTitle properties by name and
 * type, and TransactionUpdateStatusData can be built directly from an NMRPRentalTransactionUpdate.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace WELTEREN.WPServer.Standard.TelrolixRental
{
    /// <summary>
    /// Holds the RentalAgreement string returned for a request, together with the usual Token and
    /// error pair.
    /// </summary>
    [ComVisible(true)]
    [Guid("DB05C6B4-668C-45EB-BDE8-FD24367C2F70")]
    [ClassInterface(ClassInterfaceType.None)]
    [ProgId("WELTEREN.Wpserver.RentalAgreementData")]
    public class RentalAgreementData: IRentalAgreementData
    {
        #region Implementation of IRentalAgreementData

        public string RentalAgreement { get; set; }
        public string Token { get; set; }
        public bool HasError { get; set; }
        public string ErrorMessage {get;set;}

        #endregion
    }

    /// <summary>
    /// IsSuccessful is separate from HasError and nothing here links the two, so whoever fills the
    /// object sets each flag.
    /// </summary>
    [ComVisible(true)]
    [Guid("B6E4074A-A791-4A61-86FF-80E6BD82DF67")]
    [ClassInterface(ClassInterfaceType.None)]
    [ProgId("WELTEREN.Wpserver.SanData")]
    public class SanData: ISanData
    {
        #region Implementation of ISanData

        public string Token { get; set; }
        public string San { get; set; }
        public bool HasError { get; set; }
        public bool IsSuccessful { get;set;}
        public string ErrorMessage {get;set;}

        #endregion
    }

    /// <summary>
    /// One shipment line with due and shipped quantities as ints; unlike the other carriers it has
    /// no Token or error fields.
    /// </summary>
    [ComVisible(true)]
    [Guid("A0F78E0D-AB22-40E9-BC89-3656473B409D")]
    [ClassInterface(ClassInterfaceType.None)]
    [ProgId("WELTEREN.Wpserver.ShipmentItem")]
    public class ShipmentItem: IShipmentItem
    {
        public string Isbn{get;set;}
        public int TotalDue{get;set;}
        public int TotalShipped{get;set;}
        public bool RentAll{get;set;}
    }


    [ComVisible(true)]
    [Guid("54939707-E72B-4ACA-8815-69D5DB3292AB")]
    [ClassInterface(ClassInterfaceType.None)]
    [ProgId("WELTEREN.Wpserver.ShipmentData")]
    public class ShipmentData:IShipmentData
    {
        /// <summary>
        /// Creating the list here lets AddShipmentItem, ClearItems and GetItemCount work on a fresh
        /// instance without a null check.
        /// </summary>
        public ShipmentData()
        {
            Items = new List<ShipmentItem>();
        }
        
        /// <summary>
        /// Internal, so COM clients cannot reach the list directly and must go through the three
        /// methods below.
        /// </summary>
        internal List<ShipmentItem> Items { get; set; }
        public int PeriodId { get; set; }
        public string Token { get; set; }

        public bool HasError{get;set;}
        public bool IsReceived { get; set; }
        public string ErrorMessage { get;set; }
        public void AddShipmentItem(ShipmentItem item)
        {
            Items.Add(item);
        }

        public void ClearItems()
        {
            Items.Clear();
        }

        public int GetItemCount()
        {
            return Items.Count;
        }
    }

    [ComVisible(true)]
    [Guid("D46230A7-103C-4D46-B23A-BF1551CFE232")]
    [ClassInterface(ClassInterfaceType.None)]
    [ProgId("WELTEREN.Wpserver.TitleData")]
    public class TitleData:ITitleData
    {
        /// <summary>
        /// A public parameterless constructor lets COM create the object from its ProgId.
        /// </summary>
        public TitleData()
        {
            
        }
        public string Isbn { get; set; }
        public bool IsRentAll { get; set; }
        public decimal MaxNewRetailPrice { get; set; }
        public decimal MaxUsedRetailPrice { get; set; }
        public decimal NewRentalPrice { get; set; }
        public string Requirement { get; set; }
        public decimal UsedRentalPrice { get; set; }
    }

    [ComVisible(true)]
    [Guid("7DE82B09-DB89-425D-B7E0-37C6D3A607B9")]
    [ClassInterface(ClassInterfaceType.None)]
    [ProgId("WELTEREN.Wpserver.TitlesByIsbnData")]
    public class TitlesByIsbnData:ITitlesByIsbnData
    {
        /// <summary>
        /// Internal and may be null; TitleCount then reports 0.
        /// </summary>
        internal TitleData[] Titles { get; set; }
        public string[] Isbns { get; set; }
        public string Token { get; set; }
        public bool HasError { get; set; }
        public string ErrorMessage { get; set; }
        public int TitleCount { get { 
            if (Titles != null) {
                return Titles.Length;
            }
            return 0;
        } }

        /// <summary>
        /// Returns null instead of throwing for a position outside 0 to Length-1; with 3 titles,
        /// positions 0 to 2 return entries and 3 or -1 return null.
        /// </summary>
        public TitleData GetTitle(int pos)
        {
            if (pos >= Titles.Length || pos < 0)
            {
                return null;
            }
            return Titles[pos];
        }
    }

    [ComVisible(true)]
    [Guid("9023E7D5-CE99-4F91-978C-26A09F896F02")]
    [ClassInterface(ClassInterfaceType.None)]
    [ProgId("WELTEREN.Wpserver.TransactionData")]
    public class TransactionData:ITransactionData
    {
        public TransactionData()
        {
            
        }
        public string Token { get; set; }
        public string TransactionNumber { get; set; }
        public string Author { get; set; }
        public string Binding { get; set; }
        public string CCExpirationDate { get; set; }
        public string CCNumber { get; set; }
        public string Copyright { get; set; }
        public CustomerData Customer { get; set; }
        public string Edition { get; set; }
        public string Isbn { get; set; }
        public bool IsUsed { get; set; }
        public DateTime AdoptionDate { get; set; }
        public DateTime ProcessDate { get; set; }
        public bool IsRentAll { get; set; }
        public int PeriodId { get; set; }
        public string Publisher { get; set; }
        public int Quantity { get; set; }
        public DateTime ReturnDueDate { get; set; }
        public int Sku { get; set; }
        public int Status { get; set; }
        public string StoreUniqueTransItemId { get; set; }
        public string Title { get; set; }
        /// <summary>
        /// These unit amounts are held as strings, whereas TitleData keeps its prices as decimals.
        /// </summary>
        public string UnitTelrolixPayment { get; set; }
        public string UnitNonReturnFee { get; set; }
        public string UnitNonReturnPenalty { get; set; }
        public string UnitRentalPrice { get; set; }
        public string UnitStoreRetail { get; set; }
        public string RentalXRef { get; set; }
        public bool HasError { get; set; }
        public bool Received { get; set; }
        public string ErrorMessage { get; set; }
    }

    /// <summary>
    /// Identifies one transaction item by its store item id, transaction number and RentalXRef,
    /// together with card number and expiration strings.
    /// </summary>
    [ComVisible(true)]
    [Guid("8C2A3443-352F-4209-BE2A-3A393C5EA7D5")]
    [ClassInterface(ClassInterfaceType.None)]
    [ProgId("WELTEREN.Wpserver.TransactionUpdateBillingData")]
    public class TransactionUpdateBillingData:ITransactionUpdateBillingData
    {
        #region Implementation of ITransactionUpdateBillingData

        public string Token { get; set; }
        public string StoreUniqueTransItemId { get; set; }
        public string TransactionNumber { get; set; }
        public string RentalXRef { get; set; }
        public string CCExpirationDate { get; set; }
        public string CCNumber { get; set; }
        public bool HasError { get; set; }
        public string ErrorMessage { get; set; }

        #endregion
    }

    [ComVisible(true)]
    [Guid("9957740D-12CB-48A0-86A7-AA07AAE00E54")]
    [ClassInterface(ClassInterfaceType.None)]
    [ProgId("WELTEREN.Wpserver.TransactionUpdateStatusData")]
    public class TransactionUpdateStatusData:ITransactionUpdateStatusData
    {
        /// <summary>
        /// Kept beside the converting constructor so that COM, which cannot pass constructor
        /// arguments, can still create an instance.
        /// </summary>
        public TransactionUpdateStatusData()
        {
        }

        /// <summary>
        /// Copies only the item id and the status, converted to int; Token, PeriodId and the other
        /// fields keep their defaults until set.
        /// </summary>
        public TransactionUpdateStatusData(nbcservices.WholesaleServices.NMRPRentalTransactionUpdate tran)
        {
            StoreUniqueTransItemId = tran.StoreUniqueTransItemId;
            Status = (int) tran.Status;
        }

        public string Token { get; set; }
        public int PeriodId { get; set; }
        public string StoreUniqueTransItemId { get; set; }
        public int Status { get; set; }
        public string TransactionNumber { get; set; }
        public string RentalXRef { get; set; }
        public bool HasError { get; set; }
        public bool IsReceived { get; set; }
        public string ErrorMessage { get; set; }
    }
}
