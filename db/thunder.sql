-- The Thunder POS exchange (WELTEREN.WPServer.Standard.ThunderImportExport: ThunderExport with the exporters of
-- ThunderExports/, and ThunderImport): the prism tables and views that PrismDataContext maps, with the columns it
-- maps, the two functions it calls and the import procedures. Loaded after prism.sql (which makes the schema and
-- holds SystemParameters and POS_Open_History); conventions as there. A view whose sources this database does
-- not hold is a table of the same name.
set search_path = prism, public;

-- Pending changes for the registers of a location: Type what changed, Code its key, one bit of Pos_Flag per
-- POS (POS_Setup.POSNum) still to receive it. tmDate plays SQL Server's rowversion: a new 8-byte value on
-- every insert and update.
create sequence POS_Update_PUPDID;
create sequence POS_Update_tmDate;
create table POS_Update (
    PUPDID numeric(18,0) primary key default nextval('POS_Update_PUPDID'), LocationID numeric(10,0) not null,
    Pos_Flag int not null, Type int not null, Code int not null, fDelete tinyint not null default 0,
    DeleteKey varchar(50), tmDate bytea not null default int8send(nextval('POS_Update_tmDate'))
);
create function POS_Update_tmDate() returns trigger language plpgsql as $$
begin
    new.tmDate := int8send(nextval('POS_Update_tmDate'));
    return new;
end $$;
create trigger POS_Update_tmDate before update on POS_Update for each row execute function POS_Update_tmDate();

-- The store (its e-mail address and SMTP server: the e-mail queues, db/wpserver.sql), its POSs (POSNum: the POS's bit
-- in Pos_Flag), their registers and who may use them.
create table Location (
    LocationID numeric(10,0) primary key, Description text, ShortDescription text, Abbreviation text,
    StoreNumber int not null
);
create table Store_Information_Table (
    LocationID int primary key, MailState text, MailPostalCode text, EMailAddress text, EmailServer text
);
create table POS_Register (
    RegisterID int primary key, POSID int not null, RegisterName varchar(30), RegisterDescr varchar(80),
    fActive tinyint not null default 1, TerminalId varchar(30)
);
create table POS_Register_Access (
    RegAccessID int primary key, RegisterID int not null, UserID int not null
);
create view ThunderRegisterVW as
    select RegisterID, cast(RegisterID as varchar(10)) as UniqueId, POSID, RegisterName, RegisterDescr, fActive, TerminalId
    from POS_Register;

-- Receipt templates, their lines, and the template each register prints per receipt type.
create table POS_Receipt_Template (
    ReceiptTemplateID int primary key, Name varchar(80), ReceiptType int not null, ReceiptTemplateType int,
    HasGiftVersion int not null default 0
);
create view ThunderReceiptVW as
    select ReceiptTemplateID, Name, ReceiptType, cast(ReceiptTemplateID as varchar(10)) as UniqueId, HasGiftVersion,
        ReceiptTemplateType
    from POS_Receipt_Template;
create table POS_Register_Template (
    RegisterID int not null, ReceiptTypeID int not null, ReceiptTemplateID int not null,
    primary key (RegisterID, ReceiptTypeID)
);
create view ThunderRegisterTemplateVW as
    select RegisterID, ReceiptTypeID, ReceiptTemplateID, cast(ReceiptTemplateID as varchar(10)) as ReceiptUniqueID
    from POS_Register_Template;
create table ThunderReceiptTemplateVW (
    Id int primary key, ReceiptTemplateID int not null, ReceiptDetailType int, Justification int, Text text,
    GiftReceiptOption int not null, ReceiptTypeID int not null
);
create table POS_Receipt_Header (
    ReceiptTemplateID int not null, Seq int not null, Line text, primary key (ReceiptTemplateID, Seq)
);
create table POS_Receipt_Footer (
    ReceiptTemplateID int not null, Seq int not null, Line text, primary key (ReceiptTemplateID, Seq)
);
create table POS_Receipt_Insert_Prompts (
    ReceiptTemplateID int not null, PromptText text
);

-- Items, their stock at each location, their descriptions and bar codes; agreement texts.
create table Item (
    SKU int primary key, UUID uuid not null, Subsystem int, TypeID int, DCCID int not null,
    CreateDate timestamp, txComment text, ItemTaxTypeID int, BarCode text
);
create table Inventory (
    SKU int not null, LocationID int not null, Retail numeric(19,4), Cost numeric(19,4), StatusCodeID int,
    StockOnHand int, fRentOnly tinyint, primary key (SKU, LocationID)
);
create table Inventory_NonMerch (
    InvNonMerchId int primary key, SKU int not null, FeeCodeId int not null
);
create table Textbook (
    SKU int primary key, BindingID int, Title text, Author text, ISBN text, Imprint text, Edition text,
    Copyright text
);
create table Tradebook (
    SKU int primary key, BindingID int, Title text, Author text, ISBN text, Imprint text, Edition text,
    Copyright text
);
create table GeneralMerchandise (
    SKU int primary key, ColorID int, SizeID int, Description text, CatalogNumber text,
    UseScaleInterface boolean, Tare numeric(19,4)
);
create table PackageHeader (
    SKU int primary key, Name text, CatalogNumber text
);
create table DigitalTxtHeader (
    DigitalTxtID int primary key, SKU int not null, DigitalInstrID int
);
create table Color (
    ColorID int primary key, Description text
);
create table GMSize (
    SizeID int primary key, Description text
);
create table Binding (
    BindingID int primary key, Name text
);
create table VW_ITM_BARCODE_THUNDER (
    SKU int not null, BarCode text, SortOrder int, ItemXRefIdActual int not null
);
create table ThunderItemDiscontiuedVW (
    ParamValue text, LocationID int not null, Subsystem int
);
create table Warranty (
    WarrantyID int primary key, WarName text, WarText text, CreateDate timestamp, ModifyDate timestamp,
    MfgID int, IsRental tinyint
);
create table DigitalTxtInstruction (
    DigitalInstrID int primary key, Name text, Text text, CreateDate timestamp, ModifyDate timestamp
);
create table SerialNumberHeader (
    SerialID int primary key, Description varchar(26), LocationID int, WarrantyID int not null,
    ProductIDCode int, SKU int not null, WarrantyDays int, KeepUntil timestamp, fRental tinyint,
    POSPrice numeric(19,4), Template varchar(20), fDEP tinyint
);
create table SerialNumberDetail (
    SerialDID int primary key, SerialID int, CustomerID int, TrackingID int, ReceiveDate timestamp,
    SaleDate timestamp, WarrantyExpDate timestamp, ItemNumber int not null, txComment varchar(25),
    MfgSerialNumber varchar(25), fTrackingType tinyint, fTagPrint tinyint, XREF varchar(25), XREFType int,
    Price numeric(19,4), TranDtlID int
);

-- DCCs (department, class, category), fee codes, quick keys, sales events, discounts.
create table VW_DCC_LOOKUP (
    DCCID int primary key, Department int not null, Class int not null, Category int not null, DeptName text,
    ClassName text, CatName text, SalesCode int not null
);
create table VW_DCCITEMTAXTYPE (
    DCCID int not null, ItemTaxTypeID int not null, Priority int
);
create table VW_DCCLOCATION (
    DCCID int not null, LocationID int not null, fDiscountFlag tinyint not null
);
create table POS_Fee_Code (
    FeeCodeID int primary key, LocationID int, Description text, Price numeric(19,4), FeeCodeTypeID int,
    PayCodeTypeID int, TaxCodeID int, fDiscAllowed tinyint, fRefundable tinyint, fDualReceipt int,
    fAccount tinyint
);
create table POS_QuickSKU (
    QuickSKU int primary key, SKU int not null
);
create table Sales_Event (
    SalesEventID int primary key, Description text, StartDate timestamp not null, EndDate timestamp not null,
    fPosSource tinyint not null, fAutoGen tinyint not null, fMembership tinyint not null,
    fWebPrism tinyint not null, ChangeDirection int not null, FixedChange numeric(19,4) not null,
    PercentChange numeric(19,4) not null, RoundingDirectionID int not null,
    RoundingTarget numeric(19,4) not null, fFixedEnding tinyint not null
);
create table Sales_Event_Item (
    SalesEventItemID int primary key, SalesEventID int not null, SKU int not null, LocationID int not null,
    fActive tinyint not null, fAutoAdded tinyint not null, OverridePrice numeric(19,4)
);
create table Discount_Codes (
    DiscID int primary key, GroupID int, DiscTypeID int, CostMethodID int, SaleMethodID int, CreditTypeID int,
    DiscAmt numeric(19,4), PercentOff numeric(7,4), MinAmt numeric(19,4), Description varchar(40),
    fTranDisc tinyint, BuyNum int, GetNum int, fToICS tinyint, POSDiscountCode varchar(5)
);
create table Discount_Codes_Location (
    DiscLocID int primary key, DiscID int, POSID int, RoundMethod int not null, fStack tinyint not null,
    fSignatureLine tinyint not null, fTransStack tinyint not null
);
create table Discount_Codes_Type (
    DiscTypeID int primary key, Description varchar(50), fIsAvailTrans tinyint not null,
    fIsAvailItem tinyint not null, fIsFixed tinyint, fIsPercent tinyint
);
create table DiscountPlanDetail (
    DiscountPlanDtlID int primary key, DiscID int not null, DCCID int not null, DCCMask int,
    DiscTypeID int not null, Discount numeric(7,2), fStack tinyint not null, SaleMethodID int not null
);

-- Taxes: tax items, their groups per POS, the groups' codes and bracket tables.
create table Item_Tax_Type (
    ItemTaxTypeID int primary key, Description text
);
create table Item_Tax_Type_Grouping (
    ItemTaxTypeGroupingID int primary key, ItemTaxTypeID int not null, TaxGroupID int not null,
    LocationID int not null, POSID int not null
);
create table Tax_Code_Group (
    TaxGroupID int primary key, TaxGroupDesc varchar(80)
);
create table Tax_Code_Grouping (
    TaxCodeGroupingID int primary key, TaxGroupID int not null, TaxCodeID int not null,
    StackOnTxCdID int not null
);
create table Tax_Codes (
    TaxCodeID int primary key, ShipTaxCodeID int, TaxTypeID int, TaxTableID int, CountryCodeID int,
    StateCodeID int, TaxRate numeric(7,4), TaxCodeDesc varchar(80), BeginTaxDate timestamp,
    EndTaxDate timestamp, fTaxExempt tinyint, fRoundMethod tinyint, fTaxShipping tinyint, POSTaxCode int
);
create table Tax_Codes_Location (
    TaxCodeLocID int primary key, TaxGroupID int not null, LocationID int not null, fDisabled tinyint not null
);
create table Tax_Jurisdiction (
    TaxJurisdictionID int primary key, TaxGroupID int not null
);
create table Tax_Table (
    TaxTableID int primary key, TaxTableDesc text, TaxTable bytea
);
create table State_Code (
    StateCode int primary key, StateAbbrev text
);

-- Tenders and their settings per POS.
create table Tender_Codes (
    TenderCodeID int primary key, AgencyID int, Description varchar(80), AcctMinLen int, AcctMaxLen int,
    Pattern varchar(40), fDisable tinyint, fAgencyTender tinyint, CashCheck int, GroupID int,
    CashCntGroupID int not null, PosTendCode varchar(10), DisplayOrder int
);
create table Tender_Codes_Location (
    TenderCodeLocID int primary key, TenderCodeID int not null, POSID int not null, TenderAuthID int not null,
    GLCodeID int not null, WebRank int not null, TenderCredTypeID int not null, POSInsertID int not null,
    MSRID int not null, AuthTimeout int not null, ExchRate numeric(10,8) not null,
    MaxChangeDue numeric(19,4) not null, fDisable tinyint not null, fWebFlag tinyint not null,
    fAmtRequired tinyint not null, fChangeDue tinyint not null, fAcctRequired tinyint not null,
    fOpenRegister tinyint not null, fPrintInsert tinyint not null, fDualReceipt tinyint not null,
    fMaskAcctNumber tinyint not null, SignatureTypeID int not null, TenderQueID int,
    fBalInCashCnt tinyint not null, HalfReceiptTemplateID int not null, FullReceiptTemplateID int not null,
    ChkEndrsReceiptTemplateID int not null, fSigCapture tinyint, CurrencyExID int,
    PrtChkReceiptTemplateID int not null, Prompt1 varchar(50), Prompt2 varchar(50), fPrompt1Req tinyint,
    fPrompt2Req tinyint, fTaxExempt tinyint, fAvs tinyint not null
);

-- Customers, A/R accounts and membership accounts.
create table Customer_Table (
    CustomerID int generated by default as identity primary key, CreateDate timestamp, ActiveDate timestamp, MemberAmt numeric(19,4),
    StudentAccount varchar(75), AccountNumber varchar(52), BadCheckNumber varchar(52), Salutation varchar(10),
    FirstName varchar(50), LastName varchar(50), Alias varchar(80), EMail varchar(128), CardCode varchar(3),
    fCustTypeFlag tinyint, fSysTypeFlag tinyint, txComment text, fAR tinyint, fARGiftCertificate tinyint,
    CurrencyExID int, MainCustomerID int, fCantRent boolean not null, BirthDate timestamp,
    GovernmentIDNumber varchar(24), GovernmentIDAgency varchar(8), NMRPStatus tinyint not null,
    DEPID varchar(10)
);
create table Customer_Address (
    CustomerAddrID int generated by default as identity primary key, CustomerID int, WebShopperID int, AddrDesc varchar(100), Address text,
    City varchar(50), State varchar(4), Zipcode varchar(20), Country varchar(24), Phone1 varchar(16),
    Phone2 varchar(16), Phone3 varchar(16), Ext1 varchar(6), Ext2 varchar(6), Ext3 varchar(6),
    fBillAddr tinyint, fDefault tinyint, GuidAddress uuid, GuidPhone1 uuid, GuidPhone2 uuid, GuidPhone3 uuid
);
create table Acct_Agency (
    AgencyID int primary key, AgencyBillingID int, MaxDays int, Priority int, StatementCodeID int,
    AcctTermID int, DiscountCodeID int, ChangeLimit numeric(19,4), CreditLimit numeric(19,4),
    MimimumCharge numeric(19,4), FinanceRate numeric(7,4), AgencyNumber varchar(26), FedTaxNumber varchar(15),
    Contact varchar(80), Name varchar(80), Address text, City varchar(40), State varchar(4),
    Country varchar(24), PostalCode varchar(20), Phone1 varchar(16), Phone2 varchar(16), Phone3 varchar(16),
    Ext1 varchar(6), Ext2 varchar(6), Ext3 varchar(6), txComment text, AgencyTypeID int not null,
    fTaxExempt tinyint, fBalanceType tinyint, fBilling tinyint, fSetCredLimit tinyint, fStatus tinyint,
    fDebit tinyint, fFinanceType tinyint, fFinanceCharge tinyint, fPageBreak tinyint, TenderCode int,
    DiscountType int, PrintInvoice int, fPermitChgDue tinyint, fOpenDrawer tinyint, fRefRequired tinyint,
    fAccessibleOnline tinyint, fAllowLimitChg tinyint, HalfReceiptTemplateID int not null,
    FullReceiptTemplateID int not null, fInvoiceInAR tinyint, NonMerchOptID int not null,
    fPrintBalance tinyint not null, fDispCustCmnt tinyint not null, fPrtCustCmnt tinyint not null,
    PrtStartExpDate tinyint not null, TextbookValidation int not null, ValidateTextbooksOnly tinyint not null
);
create table Acct_Agency_Customer (
    AgencyCustID int primary key, AgencyID int, CustomerID int, BillingRefID int, StartDate timestamp,
    ExpDate timestamp, PayDate timestamp, StatusDate timestamp, IssueDate timestamp, LastTranDate timestamp,
    LastInvDate timestamp, PayAmount numeric(19,4), CurrBalance numeric(19,4), CreditLimit numeric(19,4),
    TotalBalance numeric(19,4), FinanceRate numeric(7,4), Over30 numeric(19,4), Over60 numeric(19,4),
    Over90 numeric(19,4), Over120 numeric(19,4), fBalanceType tinyint, fStatus tinyint, fSetCredLimit tinyint,
    StatementCodeID int, AcctTermID int, PIN varchar(12), StandingPO varchar(50), OldStandingPO varchar(50),
    LastAgingDate timestamp
);
create table Acct_Agency_DCC (
    AgencyDCCID int primary key, AgencyID int, DCCID int, DCCMask int, Discount numeric(7,4)
);
create table Acct_Agency_NonMerch (
    AgencyNonMerchID int primary key, AgencyID int, FeeCodeDescr text
);
create table Acct_Memb_Account (
    MemAcctID int primary key, AccountCode varchar(50), Name varchar(80), Address text, City varchar(40),
    State varchar(4), Country varchar(24), PostalCode varchar(20), Phone1 varchar(16), Phone2 varchar(16),
    Phone3 varchar(16), Ext1 varchar(6), Ext2 varchar(6), Ext3 varchar(6), txComment text, DiscountCodeID int,
    DiscountType int, fAccountLimit tinyint, AccountLimit numeric(19,4), fStatus tinyint, Priority int,
    fPrintBalance tinyint not null, fDispCustCmnt tinyint not null, fPrtCustCmnt tinyint not null,
    PrtStartExpDate tinyint not null, fSetDiscountTender tinyint not null,
    DiscountTenderAmount numeric(19,4) not null, DiscountTenderCodeID int not null
);
create table Acct_Memb_Acct_Cust (
    MemAcctCustID int primary key, MemAcctID int not null, CustomerID int not null, StartDate timestamp,
    ExpDate timestamp, StatusDate timestamp, IssueDate timestamp, LastTranDate timestamp,
    AccountLimit numeric(19,4), fAccountLimit tinyint, TotalBalance numeric(19,4), fStatus tinyint,
    UsedAmount numeric(19,4) not null
);
create table Acct_Memb_Acct_DCC (
    MemAcctDCCID int primary key, MemAcctID int not null, DCCID int, DCCMask int, Discount numeric(19,4)
);
create table Acct_Memb_Tier (
    MemTierID int primary key, TierCode varchar(3), Description varchar(80), TierPriority int,
    fStatus tinyint not null
);
create table Acct_Memb_Tier_Detail (
    MemTierDtlID int primary key, MemTierID int not null, MemAcctID int not null, StartDate timestamp,
    EndDate timestamp, Priority int
);

-- Rentals: titles, their items and periods, copies and rentals; the rental settings.
create table Rental_Header (
    RentalId int primary key, WarrantyID int
);
create table Rental_Header_Item (
    RentalItemId int primary key, RentalId int not null, SKU int not null, fUsed tinyint not null
);
create table Rental_Header_Item_Period (
    RentalItemPeriodId int primary key, RentalItemId int not null, RentalPId int not null,
    Price numeric(19,4) not null, NonReturnCharge numeric(19,4) not null, NonReturnFee numeric(19,4) not null,
    fActive tinyint not null, fWELTERENRental tinyint not null, WELTERENBuybackPrice numeric(19,4),
    MaxQty int not null, fNMRPRental tinyint not null
);
create table Rental_Period (
    RentalPId int primary key, LocationId int not null, Description text, StartDate timestamp not null,
    EndDate timestamp not null, DueDate timestamp not null, RefundExpDate timestamp not null,
    WELTERENReturnDate timestamp, WELTERENPeriod text, WELTERENOpenBatch int
);
create table Rental_Term (
    TermId numeric(10,0) not null, RentalPId int not null, primary key (TermId, RentalPId)
);
create table Rental_Xref (
    RentalXrefId int primary key, SKU int not null, Xref text, Comment text
);
create table Rental_History (
    RentalHId int primary key, LocationID int, Xref text, RentalPId int not null, CustomerId int, AgencyId int,
    TenderCodeLocId int, RentedDate timestamp not null, DueDate timestamp not null,
    RefundExpDate timestamp not null, ReturnDate timestamp, ReturnStatus int, Price numeric(19,4) not null,
    NonReturnCost numeric(19,4) not null, NonReturnFee numeric(19,4) not null, Comment text
);
create table Rental_Setup_Pos (
    RentalSetupPosID int primary key, NBCPAgencyID int, NBCPCustomerID int, NBCPTenderCodeID int,
    fAllowARTender tinyint not null, fAllowCCTender tinyint not null, fDynamicRental tinyint not null,
    ItemTaxTypeID int, fAllowDiscounts tinyint not null, fAllowNullXref tinyint not null
);

-- Course requests: campuses, terms, departments, courses, sections, their books and enrollments.
create table CR_Campus (
    CampusID numeric(10,0) primary key, CampusName varchar(20), CampusDesc varchar(80), Abbreviation varchar(3)
);
create table CR_Term (
    TermID numeric(10,0) primary key, CampusID numeric(10,0) not null, TermName varchar(10),
    TermDesc varchar(80), fEnrollTerm tinyint, bTemplate varchar(25), bSequence int not null,
    fESTIncludeTerm boolean
);
create table CR_Locations (
    CRLUID numeric(10,0) primary key, LocationID numeric(10,0) not null, TermID numeric(10,0) not null,
    PostingOrder int, FillBy timestamp, CloseOn timestamp, fOpenFlg tinyint, fOrderShortFlg tinyint,
    fPostSalesFlg tinyint, fReqEst tinyint, fBuybackType tinyint, fActiveFlg tinyint, fExportWebFlg tinyint,
    WebRank int, ReservationEnd timestamp, fSalesStatusFlg tinyint, fAdoptionStatusFlg tinyint,
    fAODTermIdentifier tinyint not null, fComputeAOD tinyint not null, fSubtractRentalReturns tinyint not null
);
create table CR_Department (
    DeptID numeric(10,0) primary key, DeptName varchar(20), DeptDesc varchar(80), CampusID int,
    DeptCode varchar(10)
);
create table CR_Course (
    UCourseID int primary key, TermID numeric(10,0), DeptID numeric(10,0), CourseName varchar(20),
    CourseDescr varchar(80), CourseComment varchar(80)
);
create table CR_Header (
    CourseReqID numeric(10,0) primary key, TermID numeric(10,0) not null, DeptID numeric(10,0) not null,
    InstructorID numeric(10,0), EstEnrolled int, ActualEnrolled int, CourseSection varchar(10),
    fDisableFlg tinyint, fAdoptStatus tinyint, UCourseID int, SectionID varchar(20), SectionComment varchar(80),
    fStatus tinyint not null, CourseLevelID int, fContinuing tinyint not null, WebComment varchar(500)
);
create table CR_Detail (
    CRDUID numeric(10,0) primary key, CourseReqID numeric(10,0) not null, SKU int not null, ReqAmount int,
    Qtp int, ReqDate timestamp, fReqOptRec tinyint, fCancelFlg tinyint not null, CatISBN varchar(30),
    fNewOnly tinyint, ZSUID int, fPrntShlfTag tinyint, SubstitutionAllowed tinyint not null,
    fContinuation tinyint
);
create table Instructor (
    InstructorID numeric(10,0) primary key, InstructorName text, InstructorEmail text
);
create table CR_Enrollment (
    EnrollmentID int primary key, CustomerID int not null, fStatus tinyint, fExportToWeb tinyint
);
create table CR_Enrollment_Detail (
    EnrollmentDtlID int primary key, EnrollmentID int, CourseReqID int, Notes varchar(50)
);

-- Get360ARTender: the tender a sale on an A/R account is taken with.
create function Get360ARTender(AgencyID int) returns int language sql stable as
    'select TenderCode from Acct_Agency where AgencyID = $1';

-- fnThunderCashierGetPermissions: the permission groups of a cashier (PrismUser.SUID) on a POS, one row a group.
create table POS_Cashier_Permission (
    SUID int not null, LocationID int not null, POSID int not null, GroupName varchar(30), GroupDesc varchar(80),
    CanEditPrice int not null, CanEditTax int not null, CanEditCustomerName int not null,
    CanEditCustomerAddress int not null, CanInsertCustomer int not null, CanInsertCustomerAccount int not null
);
create function fnThunderCashierGetPermissions(LocationID int, POSID int, SUID int)
returns table (GroupName varchar(30), GroupDesc varchar(80), CanEditPrice int, CanEditTax int, CanEditCustomerName int,
    CanEditCustomerAddress int, CanInsertCustomer int, CanInsertCustomerAccount int) language sql stable as $$
    select GroupName, GroupDesc, CanEditPrice, CanEditTax, CanEditCustomerName, CanEditCustomerAddress,
        CanInsertCustomer, CanInsertCustomerAccount
    from POS_Cashier_Permission where LocationID = $1 and POSID = $2 and SUID = $3
$$;

-- SP_Wincom_Update_Fill: brings the location's changes into POS_Update; here they are written there directly.
create function SP_Wincom_Update_Fill(LocationId int) returns void language sql as '';

-- P_IsDistributedDB: 1 when the registers' data is kept on the linked server wpics; not so here.
create function P_IsDistributedDB() returns int language sql immutable as 'select 0';

-- The registers' sales (ThunderImportSales): each table is also the row type of the table-valued parameter of
-- the same data, so its columns follow the DataTable's. A sale already imported (by UniqueId) is left out.
create table ThunderSale (
    UniqueId uuid primary key, PosId int not null, Name varchar(50), Cashier varchar(50), RegisterUniqueId varchar(50),
    CreateDate timestamp not null, IsAborted boolean not null, TransactionType varchar(30), PostVoidName varchar(50),
    Note text, TaxExemptNumber varchar(30), CashDrawer int not null, CustomerNumber varchar(52)
);
create table ThunderSaleItem (
    SaleUniqueId uuid not null, UniqueId uuid not null, Sku int, Qty int not null, Price numeric(19,4) not null,
    IsPriceOverride boolean, TaxItemOverrideId int, DccId int, NonMerchId varchar(20), GiftCardNumber varchar(52),
    SerialXref varchar(25), Note text
);
create table ThunderSaleTender (
    SaleUniqueId uuid not null, PosTenderUniqueId varchar(20), Amount numeric(19,4) not null,
    ChangeDue numeric(19,4) not null, IsGuarantee boolean not null, AccountNumber varchar(52),
    ReferenceNumber varchar(50), CheckNumber varchar(20), AuthorizationCode varchar(20)
);
create table ThunderSaleTax (SaleUniqueId uuid not null, TaxCodeUniqueId varchar(20), Amount numeric(19,4) not null);
create table ThunderSaleDiscount (
    SaleUniqueId uuid not null, ItemUniqueId uuid, DiscountUniqueId varchar(20), Amount numeric(19,4) not null
);

-- 1 when a sale of the file was imported before (ThunderImportCustomer calls it with no sales: 0).
create function ThunderImportSaleValidate(ImportSale ThunderSale[] default '{}') returns int language sql stable as $$
    select case when exists (select 1 from unnest($1) s join ThunderSale t on t.UniqueId = s.UniqueId) then 1 else 0 end
$$;
create function ThunderImportSaleGetDuplicates(ImportSale ThunderSale[] default '{}') returns setof text language sql stable as $$
    select coalesce(s.Name, '') || ' ' || s.UniqueId from unnest($1) s join ThunderSale t on t.UniqueId = s.UniqueId
$$;
create function ThunderImportSale(ImportSale ThunderSale[], ImportSaleItem ThunderSaleItem[],
    ImportSaleTender ThunderSaleTender[], ImportSaleTax ThunderSaleTax[], ImportSaleDiscount ThunderSaleDiscount[])
returns void language plpgsql as $$
declare
    fresh uuid[] := array(select s.UniqueId from unnest(ImportSale) s
                          where not exists (select 1 from ThunderSale t where t.UniqueId = s.UniqueId));
begin
    insert into ThunderSale select * from unnest(ImportSale) s where s.UniqueId = any(fresh);
    insert into ThunderSaleItem select * from unnest(ImportSaleItem) i where i.SaleUniqueId = any(fresh);
    insert into ThunderSaleTender select * from unnest(ImportSaleTender) t where t.SaleUniqueId = any(fresh);
    insert into ThunderSaleTax select * from unnest(ImportSaleTax) t where t.SaleUniqueId = any(fresh);
    insert into ThunderSaleDiscount select * from unnest(ImportSaleDiscount) d where d.SaleUniqueId = any(fresh);
end $$;

-- Customers made or changed at the registers (ThunderImportCustomer), as row types of its table-valued parameters:
-- a customer by its number is updated or added, with its address and first phone. The balances of its accounts and
-- memberships stay the store's: the registers' copies are not taken back.
create type ThunderCustomer as (
    CreateDate timestamp, StudentAccount varchar(75), Salutation varchar(10), FirstName varchar(50), LastName varchar(50),
    Alias varchar(80), Email varchar(128), CanRent boolean, Number varchar(52), GovernmentIdNumber varchar(24),
    IssuingAgency varchar(8), BirthDate timestamp, GuidMaster uuid, GuidCustomer uuid
);
create type ThunderCustomerAddress as (
    Description varchar(100), Address1 varchar(255), City varchar(50), State varchar(4), Country varchar(24),
    PostalCode varchar(20), GuidMaster uuid, GuidCustomer uuid, GuidCustomerAddress uuid
);
create type ThunderCustomerPhone as (
    Number varchar(16), Extension varchar(6), GuidMaster uuid, GuidCustomer uuid, GuidCustomerAddress uuid,
    GuidCustomerPhone uuid
);
create type ThunderCustomerAccounts as (
    AccountBalanceId text, AccountNumber varchar(26), Balance numeric(19,4), "Limit" numeric(19,4), IsActive boolean,
    Starts timestamp, Expires timestamp, GuidMaster uuid, GuidCustomer uuid
);
create type ThunderCustomerMembership as (
    AccountNumber text, CustomerNumber varchar(52), MembershipAccountNumber varchar(50), GuidMaster uuid, GuidCustomer uuid
);
create function ThunderImportCustomerOnly(ImportCustomer ThunderCustomer[], ImportCustomerAddress ThunderCustomerAddress[],
    ImportCustomerPhone ThunderCustomerPhone[], ImportCustomerAccounts ThunderCustomerAccounts[],
    ImportCustomerMemberships ThunderCustomerMembership[]) returns void language plpgsql as $$
begin
    update Customer_Table t set StudentAccount = c.StudentAccount, Salutation = c.Salutation, FirstName = c.FirstName,
        LastName = c.LastName, Alias = c.Alias, EMail = c.Email, fCantRent = not c.CanRent,
        GovernmentIDNumber = c.GovernmentIdNumber, GovernmentIDAgency = c.IssuingAgency, BirthDate = c.BirthDate
    from unnest(ImportCustomer) c where t.AccountNumber = c.Number;
    insert into Customer_Table (CreateDate, StudentAccount, Salutation, FirstName, LastName, Alias, EMail, fCantRent,
        AccountNumber, GovernmentIDNumber, GovernmentIDAgency, BirthDate, NMRPStatus)
    select c.CreateDate, c.StudentAccount, c.Salutation, c.FirstName, c.LastName, c.Alias, c.Email, not c.CanRent,
        c.Number, c.GovernmentIdNumber, c.IssuingAgency, c.BirthDate, 0
    from unnest(ImportCustomer) c where not exists (select 1 from Customer_Table t where t.AccountNumber = c.Number);
    delete from Customer_Address a using unnest(ImportCustomerAddress) i where a.GuidAddress = i.GuidCustomerAddress;
    insert into Customer_Address (CustomerID, AddrDesc, Address, City, State, Country, Zipcode, GuidAddress, Phone1,
        Ext1, GuidPhone1, fBillAddr, fDefault)
    select t.CustomerID, a.Description, a.Address1, a.City, a.State, a.Country, a.PostalCode, a.GuidCustomerAddress,
        p.Number, p.Extension, p.GuidCustomerPhone, 0, 1
    from unnest(ImportCustomerAddress) a
    join unnest(ImportCustomer) c on c.GuidCustomer = a.GuidCustomer
    join Customer_Table t on t.AccountNumber = c.Number
    left join unnest(ImportCustomerPhone) p on p.GuidCustomerAddress = a.GuidCustomerAddress;
end $$;

-- Seed: store 2 with POS 5 (bit 1) open today and its register; POS 6 (bit 2) with a changed and a deleted
-- register. SystemParameters 171: the schema version the change sets carry.
insert into SystemParameters (ParamType, ParamValue) values (171, '12');
insert into Location values (2, 'College Store', 'College', 'CS', 12);
insert into POS_Setup values (5, 2, 1, 'Front POS'), (6, 2, 2, 'Back POS');
insert into POS_Open_History (POSID, OpenDate) values (5, current_date);
insert into POS_Receipt_Template values (30, 'Sale', 1, 0, 1);
insert into POS_Register values (7, 5, 'REG1', 'Front register', 1, 'T-100'), (8, 6, 'REG2', 'Back register', 0, null);
insert into POS_Register_Template values (7, 1, 30);
-- Waiting for POS 5: all registers and the location; for POS 6: register 8 changed, register 9 deleted.
insert into POS_Update (LocationID, Pos_Flag, Type, Code, fDelete, DeleteKey)
    values (2, 1, 209, 0, 0, null), (2, 1, 101, 2, 0, null), (2, 2, 22, 8, 0, null), (2, 2, 22, 9, 1, '9');
-- Store 3 with POS 8 (bit 1): a routing of location 3 (ThunderConfig) finds its POSs and folders here.
insert into Location values (3, 'Annex Store', 'Annex', 'AX', 13);
insert into POS_Setup values (8, 3, 1, 'Annex POS');
insert into SystemParameters (LocationID, ParamType, ParamValue) values (3, 18000, '8'),
    (3, 18001, '/tmp/welteren-thunder/in'), (3, 18002, '/tmp/welteren-thunder/out'),
    (3, 18003, '/tmp/welteren-thunder/backup'), (3, 18004, '7'), (3, 18005, '/tmp/welteren-thunder/error'), (3, 18006, '7');
