/*
 * Declares the COM dispatch interfaces through which a late-bound caller drives a rental program:
 * IRentalProgram holds the operations, and every other interface describes a data object passed to
 * one of them or nested inside one. Each operation takes one argument and returns a bool. Most
 * data objects pair write-only inputs such as Token, PeriodId or Label with read-only results such
 * as HasError, ErrorMessage, IsReceived or a count. Result lists in ICentralReturnData,
 * IPeriodsData and ITitlesByIsbnData come back as a count plus an indexed getter rather than as
 * arrays. Every interface carries a fixed Guid and InterfaceIsIDispatch, so COM callers bind by
 * these ids and names.
 */
namespace WELTEREN.WPServer.Standard.TelrolixRental
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Token is write-only here, so a caller can hand a token in but never read it back;
    /// TitlesStream returns the titles as raw bytes whose format this interface does not state.
    /// </summary>
    [ComVisible(true), InterfaceType(ComInterfaceType.InterfaceIsIDispatch), Guid("34538410-0230-433B-8692-D91BCD73663E")]
    public interface IAllTitleData
    {
        bool HasError { get; }

        string Token { set; }

        byte[] TitlesStream { get; }
    }

    /// <summary>
    /// Reverse of most data interfaces: UserName and Password can only be written and Token can
    /// only be read, so this is the one interface here whose Token is read-only rather than
    /// write-only or read-write.
    /// </summary>
    [Guid("2DBEB57C-80BD-402D-863F-C41EA3FD8CB2"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch), ComVisible(true)]
    public interface IAuthenticationData
    {
        bool HasError { get; }

        string Password { set; }

        string Token { get; }

        string UserName { set; }
    }

    [ComVisible(true), InterfaceType(ComInterfaceType.InterfaceIsIDispatch), Guid("333F0F7A-1BD1-482D-9172-0CC8C64AA64D")]
    public interface ICentralReturnData
    {
        bool HasError { get; }

        int ItemCount { get; }

        int PeriodId { set; }

        string Token { set; }

        /// <summary>
        /// pos indexes the items counted by ItemCount; the valid range of pos is set by the
        /// implementing class, not by this interface.
        /// </summary>
        WELTEREN.WPServer.Standard.TelrolixRental.CentralReturnItem GetReturnItem(int pos);

        string ErrorMessage { get; }
    }

    [ComVisible(true), InterfaceType(ComInterfaceType.InterfaceIsIDispatch), Guid("D5A949DC-3B05-4974-AD25-2BCC8BE9621D")]
    public interface ICentralReturnItem
    {
        int ReturnCount { get; set; }

        string XRef { get; set; }
    }

    /// <summary>
    /// Unlike most data interfaces, Token here is read-write; IsReceived, HasError and ErrorMessage
    /// are the only read-only members.
    /// </summary>
    [ComVisible(true), InterfaceType(ComInterfaceType.InterfaceIsIDispatch), Guid("45DEB62C-C017-4EB1-9869-3A3A4D5CC8B7")]
    public interface ICustomerData
    {
        System.DateTime DateOfBirth { get; set; }

        string Email { get; set; }

        string ErrorMessage { get; }

        string GovtIdAgency { get; set; }

        string GovtIdNumber { get; set; }

        bool HasError { get; }

        bool IsReceived { get; }

        string Phone { get; set; }

        /// <summary>
        /// StudentAddress is typed as the concrete AddressData class, not IAddressData, so a value
        /// assigned here must be an instance of that class.
        /// </summary>
        WELTEREN.WPServer.Standard.TelrolixRental.AddressData StudentAddress { get; set; }

        string StudentId { get; set; }

        string Token { get; set; }
    }

    /// <summary>
    /// EncryptionKey is read-write while Token is write-only, so the interface alone does not say
    /// whether the key is sent or received.
    /// </summary>
    [ComVisible(true), Guid("20C2D75E-5AAB-4F2E-AC99-96DFFFCF0E34"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IEncryptionKeyData
    {
        string EncryptionKey { get; set; }

        string ErrorMessage { get; }

        bool HasError { get; }

        string Token { set; }
    }

    /// <summary>
    /// Both OpenSession and CloseSession take this shape: Label is the only input besides Token,
    /// and IsOpened is the only result flag besides HasError.
    /// </summary>
    [Guid("0C4AB9AF-99B6-48AF-9ECE-2CA39C5463FF"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch), ComVisible(true)]
    public interface IOpenPeriodData
    {
        string ErrorMessage { get; }

        bool HasError { get; }

        bool IsOpened { get; }

        string Label { set; }

        string Token { set; }
    }

    /// <summary>
    /// Every member is a read-only string, dates and percentages included, so any parsing into
    /// DateTime or numbers falls to whoever reads them; IPeriodSummaryData, by contrast, types its
    /// dates as DateTime.
    /// </summary>
    [Guid("0440FB28-1373-401C-97AC-7C6CF2D41C98"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch), ComVisible(true)]
    public interface IPeriodData
    {
        string DateClosed { get; }

        string DateOpened { get; }

        string EndDate { get; }

        string Label { get; }

        string Name { get; }

        string NewRentAllPercentage { get; }

        string RentalAgreement { get; }

        string ReturnDueDate { get; }

        string StartDate { get; }

        string UsedRentAllPercentage { get; }
    }

    /// <summary>
    /// Dates are DateTime and unit counts are int, but RentedDollars and RentedPayments are
    /// strings, so money amounts travel as text rather than as numbers.
    /// </summary>
    [ComVisible(true), InterfaceType(ComInterfaceType.InterfaceIsIDispatch), Guid("EA75DDC4-9577-473D-B28B-9399134C5C7F")]
    public interface IPeriodSummaryData
    {
        DateTime DateClosed { get; set; }

        System.DateTime DateOpened { get; set; }

        string ErrorMessage { get; }

        bool HasError { get; }

        bool IsReceived { get; }

        int LostUnits { get; set; }

        bool Open { get; set; }

        bool Completed { get; set; }

        int PeriodId { get; set; }

        int RentedUnits { get; set; }

        string RentedDollars { get; set; }

        string RentedPayments { get; set; }

        int ReturnedToTelrolix { get; set; }

        int ReturnedToStore { get; set; }

        int StoreShippedToTelrolix { get; set; }

        string Token { get; set; }
    }

    [Guid("9F86CB40-D3DB-465C-97B2-8554B7310810"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch), ComVisible(true)]
    public interface IPeriodsData
    {
        string ErrorMessage { get; }

        bool HasError { get; }

        int PeriodCount { get; }

        string Token { set; }

        /// <summary>
        /// GetPeriod indexes the periods counted by PeriodCount, the same count-and-getter pattern
        /// as GetReturnItem and GetTitle.
        /// </summary>
        WELTEREN.WPServer.Standard.TelrolixRental.PeriodData GetPeriod(int pos);
    }

    [Guid("1506D08F-5583-48E1-8789-38E1FD853A88"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch), ComVisible(true)]
    public interface IRentalAgreementData
    {
        string ErrorMessage { get; }

        bool HasError { get; }

        string RentalAgreement { get; }

        string Token { set; }
    }

    /// <summary>
    /// ServiceUrl and WebTransferId are write-only settings without a DispId, so COM interop
    /// assigns their dispatch ids itself; the 18 operations below carry explicit DispIds 1 through
    /// 18, each used once.
    /// </summary>
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch), Guid("C3613159-B12D-4526-8FC1-2AA6F6696511"), ComVisible(true)]
    public interface IRentalProgram
    {
        string ServiceUrl { set; }

        int WebTransferId { set; }

        [DispId(2)]
        bool GetAllTitles(WELTEREN.WPServer.Standard.TelrolixRental.AllTitleData data);
        [DispId(1)]
        bool GetAuthenticationCode(WELTEREN.WPServer.Standard.TelrolixRental.AuthenticationData authData);
        /// <summary>
        /// 0x10 is 16, following GetEncryptionKey's 15; reusing an id already taken here would make
        /// two operations share one dispatch id.
        /// </summary>
        [DispId(0x10)]
        bool GetCentralReturns(WELTEREN.WPServer.Standard.TelrolixRental.CentralReturnData data);
        [DispId(15)]
        bool GetEncryptionKey(WELTEREN.WPServer.Standard.TelrolixRental.EncryptionKeyData data);
        /// <summary>
        /// 0x12 is 18, the highest DispId here, so a new operation would need an unused id such as
        /// 19.
        /// </summary>
        [DispId(0x12)]
        bool GetRentalAgreement(WELTEREN.WPServer.Standard.TelrolixRental.RentalAgreementData data);
        [DispId(3)]
        bool GetRentalSessions(WELTEREN.WPServer.Standard.TelrolixRental.PeriodsData data);
        [DispId(6)]
        bool GetTitlesByIsbn(WELTEREN.WPServer.Standard.TelrolixRental.TitlesByIsbnData data);
        [DispId(5)]
        bool IsAuthenticated(WELTEREN.WPServer.Standard.TelrolixRental.IsAuthenticatedData data);
        /// <summary>
        /// Alone among the operations, this one takes the token as a plain string rather than
        /// inside a data object, so its bool return is the only result it can give.
        /// </summary>
        [DispId(17)]
        bool ValidateAuthenticationCode(string token);
        /// <summary>
        /// OpenSession and CloseSession take the same OpenPeriodData type and differ only in name
        /// and DispId, 4 versus 13.
        /// </summary>
        [DispId(4)]
        bool OpenSession(WELTEREN.WPServer.Standard.TelrolixRental.OpenPeriodData data);
        [DispId(13)]
        bool CloseSession(WELTEREN.WPServer.Standard.TelrolixRental.OpenPeriodData data);
        [DispId(11)]
        bool SendCustomerUpdate(WELTEREN.WPServer.Standard.TelrolixRental.CustomerData data);
        [DispId(7)]
        bool SendSan(WELTEREN.WPServer.Standard.TelrolixRental.SanData data);
        [DispId(12)]
        bool SendSessionSummary(WELTEREN.WPServer.Standard.TelrolixRental.PeriodSummaryData data);
        [DispId(14)]
        bool SendShipmentDetails(WELTEREN.WPServer.Standard.TelrolixRental.ShipmentData data);
        [DispId(8)]
        bool SendTransaction(WELTEREN.WPServer.Standard.TelrolixRental.TransactionData data);
        [DispId(10)]
        bool SendTransactionBillingUpdate(WELTEREN.WPServer.Standard.TelrolixRental.TransactionUpdateBillingData data);
        [DispId(9)]
        bool SendTransactionStatusUpdate(WELTEREN.WPServer.Standard.TelrolixRental.TransactionUpdateStatusData data);
    }

    /// <summary>
    /// Items are not exposed as a list: AddShipmentItem adds one ShipmentItem at a time, ClearItems
    /// empties them and GetItemCount reports how many are held, with no member to read an item
    /// back. Unlike most data interfaces, HasError, ErrorMessage and IsReceived are settable here.
    /// </summary>
    [ComVisible(true), InterfaceType(ComInterfaceType.InterfaceIsIDispatch), Guid("774F5FF0-7C8D-4938-93E8-A8F249426250")]
    public interface IShipmentData
    {
        void AddShipmentItem(WELTEREN.WPServer.Standard.TelrolixRental.ShipmentItem item);
        void ClearItems();
        int GetItemCount();

        string ErrorMessage { get; set; }

        bool HasError { get; set; }

        bool IsReceived { get; set; }

        int PeriodId { get; set; }

        string Token { get; set; }
    }

    /// <summary>
    /// Isbns is a write-only array input while results come back through TitleCount with GetTitle,
    /// so request and reply use different shapes.
    /// </summary>
    [ComVisible(true), InterfaceType(ComInterfaceType.InterfaceIsIDispatch), Guid("C3C97F23-3697-4AFA-9564-3EDA901D47D1")]
    public interface ITitlesByIsbnData
    {
        string ErrorMessage { get; }

        string[] Isbns { set; }

        bool HasError { get; }

        int TitleCount { get; }

        string Token { set; }

        WELTEREN.WPServer.Standard.TelrolixRental.TitleData GetTitle(int pos);
    }

    /// <summary>
    /// Money fields such as UnitRentalPrice are strings while Sku, Quantity, Status and PeriodId
    /// are ints; Customer nests a whole CustomerData, so one transaction carries the customer
    /// record with it. Its read-only flag is named Received, not IsReceived as in the other data
    /// interfaces.
    /// </summary>
    [Guid("0FE4C7B2-1FCB-4B40-9218-3517F3D9C579"), ComVisible(true), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface ITransactionData
    {
        string Author { get; set; }

        System.DateTime AdoptionDate { get; set; }

        string Binding { get; set; }

        string CCExpirationDate { get; set; }

        string CCNumber { get; set; }

        string Copyright { get; set; }

        WELTEREN.WPServer.Standard.TelrolixRental.CustomerData Customer { get; set; }

        string Edition { get; set; }

        string ErrorMessage { get; }

        bool HasError { get; }

        string Isbn { get; set; }

        bool IsRentAll { get; set; }

        bool IsUsed { get; set; }

        string Publisher { get; set; }

        System.DateTime ProcessDate { get; set; }

        int PeriodId { get; set; }

        int Quantity { get; set; }

        string RentalXRef { get; set; }

        System.DateTime ReturnDueDate { get; set; }

        bool Received { get; }

        int Sku { get; set; }

        /// <summary>
        /// Status is a plain int with no enum attached in this interface, so its meaning is fixed
        /// only by the code that reads and writes it.
        /// </summary>
        int Status { get; set; }

        string StoreUniqueTransItemId { get; set; }

        string Title { get; set; }

        string Token { get; set; }

        string TransactionNumber { get; set; }

        string UnitTelrolixPayment { get; set; }

        string UnitNonReturnFee { get; set; }

        string UnitNonReturnPenalty { get; set; }

        string UnitRentalPrice { get; set; }

        string UnitStoreRetail { get; set; }
    }

    /// <summary>
    /// Carries only the card fields plus the keys RentalXRef, StoreUniqueTransItemId and
    /// TransactionNumber, so a billing change can be sent without a full ITransactionData; HasError
    /// is settable here.
    /// </summary>
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch), Guid("6BC2F559-3608-4D4A-B3FA-8A38F31CAE1A"), ComVisible(true)]
    public interface ITransactionUpdateBillingData
    {
        string CCExpirationDate { get; set; }

        string CCNumber { get; set; }

        string ErrorMessage { get; }

        bool HasError { get; set; }

        string RentalXRef { get; set; }

        string StoreUniqueTransItemId { get; set; }

        string Token { get; set; }

        string TransactionNumber { get; set; }
    }

    /// <summary>
    /// Uses the same three transaction keys as the billing update, adds PeriodId and an int Status,
    /// and reports IsReceived as its read-only result.
    /// </summary>
    [Guid("AA2F3117-3515-4B7D-8B35-1B0E1C9FFA05"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch), ComVisible(true)]
    public interface ITransactionUpdateStatusData
    {
        string ErrorMessage { get; }

        bool HasError { get; }

        bool IsReceived { get; }

        int PeriodId { get; set; }

        string RentalXRef { get; set; }

        int Status { get; set; }

        string StoreUniqueTransItemId { get; set; }

        string Token { get; set; }

        string TransactionNumber { get; set; }
    }

    [ComVisible(true), InterfaceType(ComInterfaceType.InterfaceIsIDispatch), Guid("C837526A-19B6-491F-9948-A2B250337587")]
    public interface IAddressData
    {
        string Address1 { get; set; }

        string Address2 { get; set; }

        string City { get; set; }

        string Country { get; set; }

        string Name { get; set; }

        string Postal { get; set; }

        string State { get; set; }
    }

    /// <summary>
    /// IsAuthenticated is reported separately from HasError, so a call that failed and a token that
    /// is not authenticated are told apart by checking both.
    /// </summary>
    [ComVisible(true), InterfaceType(ComInterfaceType.InterfaceIsIDispatch), Guid("7C649F31-2A04-4980-9594-1DB05641A795")]
    public interface IIsAuthenticatedData
    {
        bool HasError { get; }

        bool IsAuthenticated { get; }

        string Token { set; }
    }

    /// <summary>
    /// San is read-write, and the outcome is split between IsSuccessful and HasError.
    /// </summary>
    [ComVisible(true), InterfaceType(ComInterfaceType.InterfaceIsIDispatch), Guid("3EBDFDD9-52CA-4480-A537-F19B49705AF3")]
    public interface ISanData
    {
        string ErrorMessage { get; }

        bool HasError { get; }

        bool IsSuccessful { get; }

        string San { get; set; }

        string Token { set; }
    }

    /// <summary>
    /// One line of a shipment, keyed by Isbn: quantities are whole-unit ints, and RentAll is a flag
    /// set per line.
    /// </summary>
    [ComVisible(true), InterfaceType(ComInterfaceType.InterfaceIsIDispatch), Guid("80CAC49B-6FA4-42C1-BB37-CD23A06E5AA0")]
    public interface IShipmentItem
    {
        string Isbn { get; set; }

        bool RentAll { get; set; }

        int TotalDue { get; set; }

        int TotalShipped { get; set; }
    }

    /// <summary>
    /// Every member is read-only and prices are decimal, unlike the string amounts of
    /// ITransactionData, so a title read back needs no text parsing.
    /// </summary>
    [ComVisible(true), InterfaceType(ComInterfaceType.InterfaceIsIDispatch), Guid("2473336C-C889-43C7-95E1-B1FF51CC2614")]
    public interface ITitleData
    {
        string Isbn { get; }

        bool IsRentAll { get; }

        decimal MaxNewRetailPrice { get; }

        decimal MaxUsedRetailPrice { get; }

        decimal NewRentalPrice { get; }

        string Requirement { get; }

        decimal UsedRentalPrice { get; }
    }
}
