/*
 * Declares the enumerations that classify receipt content: kinds of detail element, text
 * justification, template kinds, receipt kinds and special item kinds. No logic lives here; each
 * member's meaning to other code comes only through the integer value the language gives it.
 */
namespace WELTEREN.WPServer.Standard
{
    /// <summary>
    /// Members without an initializer count up from the one before, so NewLine is 0 and each
    /// following name adds 1, through ItemDcc at 147. Inserting or reordering a name before
    /// SerialWarranty renumbers every later implicit member up to ItemDcc, which changes the
    /// integer that any stored or compared value maps to.
    /// </summary>
    public enum ReceiptDetailType
    {
        NewLine,
        Label,
        LocationShortName,
        LocationAddress,
        LocationCityStateZip,
        LocationPhone,
        PageCut,
        SaleName,
        SaleStoreNumber,
        SalePosNumber,
        SaleCashier,
        SaleCreateDate,
        SaleNote,
        HorizontalRule,
        Indent,
        ItemContainer,
        ItemQty,
        ContainerEnd,
        ItemDescription,
        ItemSku,
        ItemCatIsbn,
        ItemTaxIndicator,
        ItemSaleIndicator,
        ItemPrice,
        ItemSalesEventContainer,
        ItemSalesEventName,
        ItemSalesEventAmount,
        ItemDiscountContainer,
        ItemDiscountAmount,
        ItemDiscountName,
        ItemRentalContainer,
        ItemRentalXref,
        ItemRentalNonReturnCost,
        ItemRentalNonReturnFee,
        ItemRentalDueDate,
        ItemNote,
        SaleDiscountContainer,
        SaleDiscountName,
        SaleDiscountAmount,
        SaleSubtotal,
        SaleTaxContainer,
        TaxCode,
        TaxCodeAmount,
        SaleTaxTotal,
        SolidLine,
        SaleTotal,
        SaleTenderContainer,
        TenderName,
        TenderAmount,
        TenderDisplayDetail,
        TenderDisplayDetailLabel,
        TenderDisplayDetailLine,
        TenderArTaxExemptLabel,
        TenderArTaxExempt,
        TenderArTaxExemptLine,
        TenderArBalanceLabel,
        TenderArBalance,
        TenderArBalanceLine,
        TenderAuthorizationCodeLabel,
        TenderAuthorizationCode,
        TenderAuthorizationCodeLine,
        TenderAuthNotes,
        SaleChangeDue,
        SalePosSignature,
        SaleNameBarcode,
        JumpbookInstruction,
        SalePostVoidedLine,
        SalePostVoidedLabel,
        SaleReprintedLine,
        SaleReprintedLabel,
        SaleSuspendedLine,
        SaleSuspendedLabel,
        InsertPrompt,
        RentalAgreement,
        RentalAgreementItem,
        SaleCustomerContainer,
        SaleCustomerId,
        SaleCustomerName,
        SaleCustomerEmail,
        SaleRegisterDescription,
        SalePosDescription,
        SignatureContainer,
        CreditCardName,
        TaxExemptLabel,
        SaleCustomerCreateDate,
        SaleCustomerActiveDate,
        SaleCustomerStudentAcctNum,
        SaleCustomerAcctNum,
        SaleCustomerSalutation,
        SaleCustomerFirstName,
        SaleCustomerLastName,
        SaleCustomerAlias,
        SaleCustomerAddrDesc,
        SaleCustomerAddress,
        SaleCustomerCity,
        SaleCustomerState,
        SaleCustomerZip,
        SaleCustomerCountry,
        SaleCustomerPhone1,
        SaleCustomerPhone2,
        SaleCustomerPhone3,
        SaleCustomerPhoneExt1,
        SaleCustomerPhoneExt2,
        SaleCustomerPhoneExt3,
        SaleAcctContainer,
        SaleAcctName,
        SaleAcctNumber,
        SaleAcctTaxExemptNumber,
        SaleAcctContact,
        SaleAcctComment,
        SaleAcctAddress,
        SaleAcctCity,
        SaleAcctState,
        SaleAcctZip,
        SaleAcctCountry,
        SaleAcctPhone1,
        SaleAcctPhone2,
        SaleAcctPhone3,
        SaleAcctPhoneExt1,
        SaleAcctPhoneExt2,
        SaleAcctPhoneExt3,
        SaleAcctCommentLabel,
        SaleDateofRequisitionLabel,
        SaleDateofVoucherLabel,
        SaleDateofChargeLabel,
        SaleDateofRequisition,
        SaleDateofVoucher,
        SaleDateofCharge,
        SaleCampusAccountBalance,
        SalePageContainer,
        SalePageLinesToSkip,
        SalePageLength,
        SalePageNumberLabel,
        SalePageNumberWhenOnePage,
        SalePageNumberWhenMultiPage,
        SalePageOfPageLabel,
        SalePaddingCharacter,
        SalePageGap,
        SalePageContainerEnd,
        SaleNonMerchItemContainer,
        SaleCancelledLine,
        SaleCancelledLabel,
        NonMerchItemContainer,
        MembershipContainer,
        MembershipSpent,
        SaleAcctArBalance,
        SaleCheckAccountNumber,
        ItemDcc,
        /// <summary>
        /// The explicit 155 leaves 148 through 154 without a name, so casting one of those integers
        /// gives an unnamed value. SerialNumberLabel and SerialNumber follow as 156 and 157.
        /// </summary>
        SerialWarranty = 155,
        SerialNumberLabel,
        SerialNumber,
        /// <summary>
        /// Numbering restarts at 10000, so Header through ContainerStop take 10000 to 10006. This
        /// keeps them well apart from the element range, so names appended after SerialNumber stay
        /// clear of them.
        /// </summary>
        Header = 10000,
        Footer,
        LinesToSkip,
        LineStart,
        LineStop,
        ContainerStart,
        ContainerStop,
    }

    /// <summary>
    /// Left is 0, so a default or uninitialized justification is Left.
    /// </summary>
    public enum ReceiptJustification
    {
        Left,
        Right,
        Center,
    }

    /// <summary>
    /// Numbered by position from Customer as 0 to RegisterReports as 18, so adding a name in the
    /// middle shifts every later value.
    /// </summary>
    public enum ReceiptTemplateTypes
    {
        Customer,
        Merchant,
        Gift,
        NoSale,
        RentalHs,
        PrintCheck,
        Buyback,
        CourseLookup,
        PdaBuybackLinebuster,
        PdaCourseLookup,
        NonMerchandiseInsert,
        Endorse,
        TenderHs,
        TransactionInsert,
        ElectronicJournal,
        PdaPosLinebuster,
        PymtProcessorReceipt,
        CashierReports,
        RegisterReports,
    }

    /// <summary>
    /// Starts at 1, so default(ReceiptTypes), which is 0, matches no named member.
    /// </summary>
    public enum ReceiptTypes
    {
        Sales = 1,
    }

    /// <summary>
    /// Internal, so only this assembly can use it. Like ReceiptTypes it starts at 1, which leaves 0
    /// as an unnamed default, and its seven members run from 1 to 7 in order.
    /// </summary>
    internal enum SpecialItemType
    {
        PayIn = 1,
        PayOut = 2,
        Buyback = 3,
        NonMerchandise = 4,
        Merchandise = 5,
        SalesTax = 6,
        Discount = 7,
    }
}
