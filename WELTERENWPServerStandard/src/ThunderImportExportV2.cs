/*
 * Defines the XML-serializable records for imported sales and customers, and a COM-visible
 * periodic service that syncs point-of-sale stations and then runs an import. On each activation
 * the service loads a configuration, and for every POS it exports pending updates. It then clears
 * or unflags that POS's rows in POS_Update, either locally or through a distributed table. After
 * the loop it runs the import, truncates error and backup files, and reports ready or error
 * status. ExecuteImport runs only the import step with caller-supplied data. The service keeps
 * state in _config, _success and ThunderFitData.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Xml.Serialization;
using WELTEREN.WPServer.Common;

namespace WELTEREN.WPServer.Standard
{
    #region Serializable Structures
      /// <summary>
      /// Root record for one imported sale. Each XmlArray/XmlArrayItem pair names a wrapper element
      /// and its children, e.g. Discounts serializes as SaleDiscounts containing SaleDiscount
      /// elements. IsNullable=true makes XmlSerializer write a null array as a nil element instead
      /// of omitting it.
      /// </summary>
      [Serializable]
        public class ImportSale
        {
            public string Cashier { get; set; }
            public string RegisterUniqueId { get; set; }
            public string PostVoidName { get; set; }
            public string Name { get; set; }
            public int PosId { get; set; }
            public DateTime CreateDate { get; set; }
            public bool IsAborted { get; set; }
            public Guid UniqueId { get; set; }
            public string TransactionType { get; set; }
            public string Note { get; set; }
            public string Signature { get; set; }
            /// <summary>
            /// Reference-typed members such as Customer stay null when their element is absent from
            /// the XML.
            /// </summary>
            public ImportCustomer Customer { get; set; }
            public string TaxExemptNumber { get; set; }
            public int CashDrawer { get; set; }
            [XmlArray(ElementName = "SaleDiscounts", IsNullable = true)]
            [XmlArrayItem(ElementName = "SaleDiscount", Type = typeof(ImportSaleDiscount))]
            public ImportSaleDiscount[] Discounts { get; set; }
            [XmlArrayItem(ElementName = "SaleItem", Type = typeof(ImportSaleItem))]
            [XmlArray(ElementName = "SaleItems", IsNullable = true)]
            public ImportSaleItem[] Items { get; set; }
            [XmlArray(ElementName = "SaleTenders", IsNullable = true)]
            [XmlArrayItem(ElementName = "SaleTender", Type = typeof(ImportSaleTender))]
            public ImportSaleTender[] Tenders { get; set; }
            [XmlArrayItem(ElementName = "SaleTax", Type = typeof(ImportSaleTax))]
            [XmlArray(ElementName = "SaleTaxes", IsNullable = true)]
            public ImportSaleTax[] Taxes { get; set; }
        }

        /// <summary>
        /// Card-number-only tender detail, referenced from ImportTender.CampusDebit.
        /// </summary>
        [Serializable]
        public class ImportSaleTenderCampusDebit
        {
            public string CardNumber { get; set; }
        }

        /// <summary>
        /// Common tender shape shared by sale-level and item-level tenders. The nested detail
        /// objects hold per-kind data and remain null when the XML doesn't supply them.
        /// </summary>
        [Serializable]
        public class ImportTender
        {
            public string UniqueId { get; set; }
            public decimal Amount { get; set; }
            public string PosTenderUniqueId { get; set; }
            public ImportCreditCard CreditCard { get; set; }
            public ImportCheck Check { get; set; }
            public ImportSaleTenderAr Ar { get; set; }
            public ImportSaleTenderCampusDebit CampusDebit { get; set; }
            public ImportBankDebit BankDebit { get; set; }
            public bool IsGuarantee { get; set; }
        }

        /// <summary>
        /// Tender applied to the whole sale; it adds the change given and the list of
        /// authorizations.
        /// </summary>
        [Serializable]
        public class ImportSaleTender : ImportTender
        {
            public decimal ChangeDue { get; set; }
            [XmlArrayItem(ElementName = "SaleTenderAuth", Type = typeof(ImportSaleTenderAuth))]
            [XmlArray(ElementName = "SaleTenderAuths", IsNullable = true)]
            public ImportSaleTenderAuth[] SaleTenderAuths { get; set; }
        }

        /// <summary>
        /// Tender applied to a single sale item; it carries the taxes attributed to that tender.
        /// </summary>
        [Serializable]
        public class ImportSaleItemTender : ImportTender
        {
            [XmlArrayItem(ElementName = "TenderItemTax", Type = typeof(ImportTenderItemTax))]
            [XmlArray(ElementName = "TenderItemTaxes", IsNullable = true)]
            public ImportTenderItemTax[] SaleTenderItemTaxes { get; set; }
        }

        /// <summary>
        /// Account-style tender detail that combines a balance record, a gift card and a free-text
        /// reference number.
        /// </summary>
        [Serializable]
        public class ImportSaleTenderAr
        {
            public ImportSaleBalance Balance { get; set; }
            public ImportGiftCard GiftCard { get; set; }
            public string ReferenceNumber { get; set; }
        }

        /// <summary>
        /// Nullable Limit, StartDate and EndDate let an absent element stay distinct from zero or a
        /// default date.
        /// </summary>
        [Serializable]
        public class ImportSaleBalance
        {
            public string Number { get; set; }
            public decimal Balance { get; set; }
            public decimal? Limit { get; set; }
            public DateTime? StartDate { get; set; }
            public DateTime? EndDate { get; set; }
        }

        [Serializable]
        public class ImportGiftCard
        {
            public string Number { get; set; }
        }

        /// <summary>
        /// One authorization on a sale tender, with the authorized amount, change due, date and
        /// returned code.
        /// </summary>
        [Serializable]
        public class ImportSaleTenderAuth
        {
            public decimal Amount { get; set; }
            public decimal ChangeDue { get; set; }
            public DateTime Date { get; set; }
            public string AuthorizationCode { get; set; }
        }

        [Serializable]
        public class ImportSaleTax
        {
            public string TaxCodeUniqueId { get; set; }
            public decimal Amount { get; set; }
        }

        /// <summary>
        /// Adds nothing to ImportSaleTax. It exists so item-tender taxes share the
        /// TaxCodeUniqueId/Amount shape while appearing as a distinct type in XmlArrayItem.
        /// </summary>
        [Serializable]
        public class ImportTenderItemTax : ImportSaleTax
        {
        }

        /// <summary>
        /// One line of a sale. The nullable value types (Weight, Sku, IsPriceOverride,
        /// TaxItemOverrideId) stay null when omitted, so they can be told apart from 0 or false.
        /// </summary>
        [Serializable]
        public class ImportSaleItem
        {
            /// <summary>
            /// Qty is a whole count, while Weight is a separate optional decimal with its own
            /// UnitOfMeasure.
            /// </summary>
            public int Qty { get; set; }
            public decimal? Weight { get; set; }
            public string UnitOfMeasure { get; set; }
            public decimal Price { get; set; }
            public Guid UniqueId { get; set; }
            public int? Sku { get; set; }
            public bool? IsPriceOverride { get; set; }
            public int? TaxItemOverrideId { get; set; }
            public string Note { get; set; }
            /// <summary>
            /// Optional per-item detail objects. Each stays null when its element is missing.
            /// </summary>
            public ImportSaleItemGiftCard GiftCard { get; set; }
            public ImportSaleItemNonMerch NonMerch { get; set; }
            public ImportSaleItemDcc DccSale { get; set; }
            public string BasketId { get; set; }
            public string SerialXref { get; set; }
            public string WebTransactionId { get; set; }
            public ImportSaleSaleEvent SalesEvent { get; set; }
            public ImportPayIn PayIn { get; set; }
            public ImportPayOut PayOut { get; set; }
            /// <summary>
            /// Per-item collections: discounts, item tenders, taxes, rentals and memberships, each
            /// wrapped in its own named element.
            /// </summary>
            [XmlArrayItem(ElementName = "ItemDiscount", Type = typeof(ImportSaleItemDiscount))]
            [XmlArray(ElementName = "ItemDiscounts", IsNullable = true)]
            public ImportSaleItemDiscount[] Discounts { get; set; }
            [XmlArray(ElementName = "ItemTenders", IsNullable = true)]
            [XmlArrayItem(ElementName = "ItemTender", Type = typeof(ImportSaleItemTender))]
            public ImportSaleItemTender[] ItemTenders { get; set; }
            [XmlArray(ElementName = "ItemTaxes", IsNullable = true)]
            [XmlArrayItem(ElementName = "ItemTax", Type = typeof(ImportSaleItemTax))]
            public ImportSaleItemTax[] ItemTaxes { get; set; }
            [XmlArray(ElementName = "Rentals", IsNullable = true)]
            [XmlArrayItem(ElementName = "Rental", Type = typeof(ImportSaleRental))]
            public ImportSaleRental[] Rentals { get; set; }
            [XmlArrayItem(ElementName = "ItemMembership", Type = typeof(ImportItemMembership))]
            [XmlArray(ElementName = "ItemMemberships", IsNullable = true)]
            public ImportItemMembership[] ItemMemberships { get; set; }
        }

        /// <summary>
        /// Amount applied to a membership account for one item.
        /// </summary>
        [Serializable]
        public class ImportItemMembership
        {
            public string AccountNumber { get; set; }
            public decimal Amount { get; set; }
        }

        /// <summary>
        /// Both fields are nullable, so a sale item can reference an event without an amount or
        /// carry neither.
        /// </summary>
        [Serializable]
        public class ImportSaleSaleEvent
        {
            public int? UniqueId { get; set; }
            public decimal? Amount { get; set; }
        }

        /// <summary>
        /// Gift card sold on an item, with its card number and linked account number.
        /// </summary>
        [Serializable]
        public class ImportSaleItemGiftCard
        {
            public string Number { get; set; }
            public string AccountNumber { get; set; }
        }

        /// <summary>
        /// Account shape shared by pay-in and pay-out. The two subclasses below add no members and
        /// differ only by type.
        /// </summary>
        [Serializable]
        public class ImportPayInOutAccount
        {
            public string Number { get; set; }
            public decimal Balance { get; set; }
            public decimal? Limit { get; set; }
            public DateTime? StartDate { get; set; }
            public DateTime? EndDate { get; set; }
        }

        [Serializable]
        public class ImportPayInAccount : ImportPayInOutAccount
        {
        }

        [Serializable]
        public class ImportPayOutAccount : ImportPayInOutAccount
        {
        }

        /// <summary>
        /// Pay-in line detail: an identifier plus the account record it affects.
        /// </summary>
        [Serializable]
        public class ImportPayIn
        {
            public string Id { get; set; }
            public ImportPayInAccount Balance { get; set; }
        }

        /// <summary>
        /// Pay-out line detail: an identifier plus an account record.
        /// </summary>
        [Serializable]
        public class ImportPayOut
        {
            public string Id { get; set; }
            public ImportPayInAccount Balance { get; set; }
        }

        /// <summary>
        /// Pairs the Dcc string with its numeric DccId.
        /// </summary>
        [Serializable]
        public class ImportSaleItemDcc
        {
            public string Dcc { get; set; }
            public int DccId { get; set; }
        }

        [Serializable]
        public class ImportSaleItemNonMerch
        {
            public string NonMerchId { get; set; }
        }

        /// <summary>
        /// Same two members as ImportSaleTax but not derived from it, so the two are not
        /// interchangeable in code.
        /// </summary>
        [Serializable]
        public class ImportSaleItemTax
        {
            public string TaxCodeUniqueId { get; set; }
            public decimal Amount { get; set; }
        }

        /// <summary>
        /// Rental attached to a sale item. RentedDate, DueDate and RefundExpDate are required;
        /// ReturnDate and ReturnStatus stay null until a return is recorded.
        /// </summary>
        [Serializable]
        public class ImportSaleRental
        {
            public string RentalXref { get; set; }
            public string RentalXrefComment { get; set; }
            public Guid RentalPeriodUniqueId { get; set; }
            public string PosTenderUniqueId { get; set; }
            public DateTime RentedDate { get; set; }
            public DateTime DueDate { get; set; }
            public DateTime RefundExpDate { get; set; }
            public DateTime? ReturnDate { get; set; }
            public int? ReturnStatus { get; set; }
            public decimal Price { get; set; }
            public decimal NonReturnCost { get; set; }
            public decimal NonReturnFee { get; set; }
            public string Comment { get; set; }
            public int? BatchId { get; set; }
            public int? RfndBatchId { get; set; }
            public Guid? UniqueId { get; set; }
            public string AccountNumber { get; set; }
            public ImportCreditCard CreditCard { get; set; }
        }

        /// <summary>
        /// Card data for a tender or rental. DateExpires is kept as a string rather than a
        /// DateTime, and Length is an integer.
        /// </summary>
        [Serializable]
        public class ImportCreditCard
        {
            public string PrismNumber { get; set; }
            public string WinPrismNumber { get; set; }
            public int? CidReason { get; set; }
            public string FirstName { get; set; }
            public string MiddleInitial { get; set; }
            public string LastName { get; set; }
            public string DateExpires { get; set; }
            public int Length { get; set; }
            public bool IsSwiped { get; set; }
            public bool IsSignatureMissing { get; set; }
            public string ResponseInvoice { get; set; }
        }

        /// <summary>
        /// Check tender detail holding only the check number.
        /// </summary>
        [Serializable]
        public class ImportCheck
        {
            public string CheckNumber { get; set; }
        }

        /// <summary>
        /// Bank debit detail; it mirrors the number, expiry and length fields of ImportCreditCard.
        /// </summary>
        [Serializable]
        public class ImportBankDebit
        {
            public string PrismNumber { get; set; }
            public string WinPrismNumber { get; set; }
            public string DateExpires { get; set; }
            public int Length { get; set; }
        }

        /// <summary>
        /// Customer record that can appear on a sale or in FitData.Customers. Its four arrays hold
        /// addresses, phones, account balances and memberships.
        /// </summary>
        [Serializable]
        public class ImportCustomer
        {
            public DateTime CreateDate { get; set; }
            public string StudentAccount { get; set; }
            public string Salutation { get; set; }
            public string FirstName { get; set; }
            public string LastName { get; set; }
            public string Alias { get; set; }
            public string Email { get; set; }
            public bool CanRent { get; set; }
            public string Number { get; set; }
            public string GovernmentIdNumber { get; set; }
            public string IssuingAgency { get; set; }
            public DateTime? BirthDate { get; set; }
            [XmlArray(ElementName = "Addresses", IsNullable = true)]
            [XmlArrayItem(ElementName = "Address", Type = typeof(ImportAddress))]
            public ImportAddress[] Addresses { get; set; }
            [XmlArray(ElementName = "Phones", IsNullable = true)]
            [XmlArrayItem(ElementName = "Phone", Type = typeof(ImportPhone))]
            public ImportPhone[] Phones { get; set; }
            [XmlArray(ElementName = "CustomerAccounts", IsNullable = true)]
            [XmlArrayItem(ElementName = "CustomerAccount", Type = typeof(ImportCustomerAccount))]
            public ImportCustomerAccount[] CustomerAccounts { get; set; }
            [XmlArrayItem(ElementName = "CustomerMembership", Type = typeof(ImportCustomerMembership))]
            [XmlArray(ElementName = "CustomerMemberships", IsNullable = true)]
            public ImportCustomerMembership[] CustomerMemberships { get; set; }
        }

        /// <summary>
        /// Postal address identified by its own Guid.
        /// </summary>
        [Serializable]
        public class ImportAddress
        {
            public string Description { get; set; }
            public string Address { get; set; }
            public string City { get; set; }
            public string PostalCode { get; set; }
            public string State { get; set; }
            public string Country { get; set; }
            public Guid UniqueId { get; set; }
        }

        /// <summary>
        /// Phone number with an optional extension, identified by a Guid.
        /// </summary>
        [Serializable]
        public class ImportPhone
        {
            public string Number { get; set; }
            public string Extension { get; set; }
            public Guid UniqueId { get; set; }
        }

        /// <summary>
        /// Links a customer id and balance id to a membership account number.
        /// </summary>
        [Serializable]
        public class ImportCustomerMembership
        {
            public int CustomerMembershipBalanceId { get; set; }
            public int CustomerId { get; set; }
            public string MembershipAccountNumber { get; set; }
        }

        /// <summary>
        /// Account balance record. Limit, Starts and Expires are nullable and are null when not
        /// supplied.
        /// </summary>
        [Serializable]
        public class ImportCustomerAccount
        {
            public int AccountBalanceId { get; set; }
            public string AccountNumber { get; set; }
            public decimal Balance { get; set; }
            public decimal? Limit { get; set; }
            public bool IsActive { get; set; }
            public DateTime? Starts { get; set; }
            public DateTime? Expires { get; set; }
        }

        /// <summary>
        /// Sale-level discount, given as the total amount taken off.
        /// </summary>
        [Serializable]
        public class ImportSaleDiscount
        {
            public string DiscountUniqueId { get; set; }
            public decimal TotalOff { get; set; }
        }

        /// <summary>
        /// Item-level discount, carrying amount, percent and fixed changes plus a flag for
        /// account-based discounts.
        /// </summary>
        [Serializable]
        public class ImportSaleItemDiscount
        {
            public string DiscountUniqueId { get; set; }
            public decimal AmountOff { get; set; }
            public decimal PercentChange { get; set; }
            public decimal FixedChange { get; set; }
            public bool IsAccountDccDiscount { get; set; }
        }
    #endregion

    /// <summary>
    /// COM registration: ProgId gives the creatable name, and ClassInterfaceType.None exposes no
    /// automatically generated class interface. As a ServicePeriodic subclass, its work is driven
    /// through the OnActivate override.
    /// </summary>
    [ProgId("WELTEREN.Wpserver.ThunderImportExport")]
    [ClassInterface(ClassInterfaceType.None)]
    [GuidAttribute("755B9451-A119-4EEC-9054-EE5DCF98F454")]
    [ComVisible(true)]
    public sealed class ThunderImportExport : ServicePeriodic
    {
        #region Private Members
            /// <summary>
            /// Created in OnActivate and disposed when that method's using block ends. The private
            /// helpers read _config.Log and _config.GetSqlConnection, so they must run inside that
            /// block.
            /// </summary>
            private ThunderConfig _config;
            /// <summary>
            /// POS_Update Type code for inventory changes. A pending row of this type lets a
            /// distributed POS skip the item-update procedure.
            /// </summary>
            private const int UpdateTypeInventoryChanges = 10000;
            /// <summary>
            /// POS_Update Type code for database updates. When pending, it narrows export and
            /// cleanup to rows of this type only.
            /// </summary>
            private const int UpdateTypeDatabase = 10002;
            #endregion

        #region Protected Overrides
        /// <summary>
        /// Returns the fixed string "Thunder_" to the base class.
        /// </summary>
        protected override string Prefix
        {
            get
            {
                return "Thunder_";
            }
        }
        #endregion

        #region PUBLIC METHODS
        /// <summary>
        /// Runs only the import, outside the periodic cycle. It keeps fitData in ThunderFitData, so
        /// later activations pass the same data to their own import. It uses its own log and
        /// configuration, disposed when the import finishes, and returns ThunderImport.Execute's
        /// result.
        /// </summary>
        public bool ExecuteImport( string connection, int nRoutingId, FitData fitData )
        {
            ThunderFitData = fitData;

            ServerLog log = new ServerLog();
            log.Initialize( connection );

            using ( ThunderConfig config = new ThunderConfig( connection, log, nRoutingId ) )
            {
                config.Initialize();
                ThunderImport thunderImport = new ThunderImport( config, ThunderFitData );
                return thunderImport.Execute();
            }
        }
        #endregion

        /// <summary>
        /// Input handed to ThunderImport: a file name, parsed sales and customers, and a checkpoint
        /// string. Backup creation and file deletion are both on unless the caller turns them off.
        /// </summary>
        public class FitData
        {
            public string FileName { get; set; }
            public List< ImportSale > Sales { get; set; }
            public List< ImportCustomer > Customers { get; set; }
            public string CheckPoint;
            public bool MakeBackupFile = true;
            public bool DeleteFile = true;
        }

        #region Protected Overrides

        /// <summary>
        /// One periodic pass. It sets status to enabled, initializes configuration, processes every
        /// POS, imports, and truncates error and backup files. Status ends as ready if every step
        /// succeeded, otherwise error. Any exception is logged and also ends in error status.
        /// </summary>
        protected override void OnActivate(int nRoutingId)
        {
            base.OnActivate(nRoutingId);
            // Declared outside the POS loop, so once set for one POS it stays true for every later
            // POS in the same pass.
            bool force = false;

            #region Exception Handler
            try
            {
                WebSetTranStatus(WELTEREN.WPServer.Common.ServicePeriodic.StatusTypes.STATUS_ENABLED, false);

                //Make object to handle configuration
                _config = new ThunderConfig( Connection, Log, nRoutingId );
                using ( _config )
                {
                    // A failed configuration load stops the pass before any POS is touched. The
                    // status is set to error first.
                    if ( _config.Initialize() == false )
                    {
                        WebSetTranStatus(WELTEREN.WPServer.Common.ServicePeriodic.StatusTypes.STATUS_ERROR, false);
                        return;
                    }

                    // Distributed Database detection
                    if(_config.IsDistributedDb())
                        WinPrismDisableSqlJobs();
                    
                    // The field outlives a single activation, and the &= below can only clear it,
                    // so it must be reset at the start of each pass.
                    _success = true;
                    //Loop through Pos to update
                    foreach ( ThunderConfigPos pos in _config.PosList )
                    {
                        using ( ThunderExport export = new ThunderExport( pos ) )
                        {
                            // GetPosUpdatesWaiting fills PosUpdatesWaiting. Export runs only if
                            // that call succeeds and at least one update is pending.
                            if ( pos.GetPosUpdatesWaiting() && pos.PosUpdatesWaiting.Count > 0 )
                            {
                                // When a database update is pending, every other row is dropped
                                // from the in-memory list, so the export handles only that update.
                                // force then limits the POS_Update cleanup to Type 10002 rows.
                                if ( pos.PosUpdatesWaiting.Any( u => u.Type == UpdateTypeDatabase ) )
                                {
                                    pos.PosUpdatesWaiting.RemoveAll( u => u.Type != UpdateTypeDatabase );
                                    force = true;
                                }

                                // Using &= records a failure without stopping the remaining steps,
                                // e.g. true & false gives false and later calls still run.
                                _success &= export.Execute();
                            }

                            // A distributed POS is cleaned up through the remote POS_Update table
                            // rather than the local one.
                            if ( pos.IsDistributedDb )
                            {
                                _success &= ThunderDistributedPosUpdate( pos, force );
                                // Short-circuit: if any pending row is an inventory change, this
                                // step counts as successful and the stored procedure is not
                                // called; otherwise WinPrismItemUpdate runs.
                                if(!force) //This will pull changes down from WPics
                                    _success &= pos.PosUpdatesWaiting.Any( posUpdateRow => posUpdateRow.Type == UpdateTypeInventoryChanges ) || WinPrismItemUpdate( pos );
                            }
                            else
                            {
                                // A non-distributed POS clears its flags in the POS_Update table
                                // reached through pos.GetSqlConnection.
                                _success &= ThunderItemUpdate( pos, force );
                            }
                        }
                    }

                    //Import
                    _success &= new ThunderImport( _config, ThunderFitData ).Execute();
                    // The import runs after all POS processing, followed by error-file and
                    // backup-file truncation. Each result is folded into _success.
                    _success &= new ThunderFile( _config ).TruncateErrorFiles();
                    _success &= new ThunderFile(_config).TruncateBackupFiles();
                    // The final status reflects every step: a single false anywhere above yields
                    // error.
                    WebSetTranStatus(_success ? WELTEREN.WPServer.Common.ServicePeriodic.StatusTypes.STATUS_READY : WELTEREN.WPServer.Common.ServicePeriodic.StatusTypes.STATUS_ERROR, false);
                }
            }
            catch (Exception ex)
            {
                // Exceptions not caught by the helpers end the pass here, and _success is not
                // consulted.
                Log.WriteLog(ex);
                WebSetTranStatus(WELTEREN.WPServer.Common.ServicePeriodic.StatusTypes.STATUS_ERROR, false);
            }
            #endregion
        }
        #endregion

        #region Private Functions
        /// <summary>
        /// Releases this POS's claim on POS_Update rows up to its last processed timestamp, for
        /// this location only. The delete removes rows whose Pos_Flag has no bits other than this
        /// POS's. The update then clears this POS's bits from rows still shared. Example with
        /// PosNum 4: a flag of 4 gives 4 &amp; ~4 = 0 and the row is deleted, while a flag of 6
        /// gives 2 and becomes 2.
        /// </summary>
        private bool ThunderItemUpdate( ThunderConfigPos pos, bool isDbUpdate = false )
        {
            System.Data.SqlClient.SqlConnection srvSqlCon = null;
            try
            {
                // convert(varbinary(max), x, 1) parses a 0x-prefixed hex string.
                // LastPosUpdateTimeStamp is inserted as literal text, so it must already be in
                // that form.
                string sqlStatement = string.Format( "delete from POS_Update where LocationID = {0} and (Pos_Flag & ~({1})) = 0 and tmDate <= convert(varbinary(max), {2}, 1)", pos.LocationId, pos.PosNum, pos.LastPosUpdateTimeStamp );
                //for SVI, DB update needs to come last
                if ( isDbUpdate ) sqlStatement += " and Type = " + UpdateTypeDatabase;

                // The connection is closed in the finally block whether the commands succeed or
                // throw.
                srvSqlCon = pos.GetSqlConnection();
                // CommandTimeout = 0 lets the statement run with no time limit.
                System.Data.SqlClient.SqlCommand Command = new System.Data.SqlClient.SqlCommand( sqlStatement, srvSqlCon ) { CommandType = System.Data.CommandType.Text, CommandTimeout = 0 };
                Command.ExecuteNonQuery();

                // Bits are cleared with Pos_Flag & ~PosNum, so other stations' flags on the same
                // row are preserved.
                sqlStatement = string.Format( "update Pos_Update set Pos_Flag = Pos_Flag & ~({0}) where LocationID = {1} and (Pos_Flag & {2}) <> 0 and tmDate <= convert(varbinary(max), {3}, 1)", pos.PosNum, pos.LocationId, pos.PosNum, pos.LastPosUpdateTimeStamp );
                //for SVI, DB update needs to come last
                if ( isDbUpdate ) sqlStatement += " and Type = " + UpdateTypeDatabase;

                Command = new System.Data.SqlClient.SqlCommand( sqlStatement, srvSqlCon ) { CommandType = System.Data.CommandType.Text, CommandTimeout = 0 };
                Command.ExecuteNonQuery();

                return true;
            }
            catch ( Exception e )
            {
                // Failures are logged and reported as false, which the caller folds into _success
                // instead of aborting the pass.
                _config.Log.LogError( e );
                _config.Log.LogError( "ThunderImportExport Exception in ThunderItemUpdate" );
                return false;
            }
            finally
            {
                //Close connection
                if ( srvSqlCon != null )
                    srvSqlCon.Close();
            }
        }

        /// <summary>
        /// Same delete-then-unflag pair as ThunderItemUpdate, but it targets the four-part name
        /// wpics.prism.dbo.POS_Update and only rows with Type above 100. With isDbUpdate, the extra
        /// filter narrows this to Type 10002 alone.
        /// </summary>
        private bool ThunderDistributedPosUpdate( ThunderConfigPos pos, bool isDbUpdate = false )
        {
            System.Data.SqlClient.SqlConnection srvSqlCon = null;
            try
            {
                string sqlStatement = string.Format( "delete from wpics.prism.dbo.POS_Update where LocationID = {0} and (Pos_Flag & ~({1})) = 0 and tmDate <= convert(varbinary(max), {2}, 1) and Type > {3}", 
                    pos.LocationId, pos.PosNum, pos.LastPosUpdateTimeStamp, 100);
                //for SVI, DB update needs to come last
                if ( isDbUpdate ) sqlStatement += " and Type = " + UpdateTypeDatabase;

                // Closed in finally, as in ThunderItemUpdate.
                srvSqlCon = pos.GetSqlConnection();
                System.Data.SqlClient.SqlCommand command = new System.Data.SqlClient.SqlCommand( sqlStatement, srvSqlCon ) { CommandType = System.Data.CommandType.Text, CommandTimeout = 0 };
                command.ExecuteNonQuery();

                sqlStatement = string.Format( "update wpics.prism.dbo.Pos_Update set Pos_Flag = Pos_Flag & ~({0}) where LocationID = {1} and (Pos_Flag & {2}) <> 0 and tmDate <= convert(varbinary(max), {3}, 1) and Type > {4}", 
                    pos.PosNum, pos.LocationId, pos.PosNum, pos.LastPosUpdateTimeStamp, 100 );
                //for SVI, DB update needs to come last
                if ( isDbUpdate ) sqlStatement += " and Type = " + UpdateTypeDatabase;

                command = new System.Data.SqlClient.SqlCommand( sqlStatement, srvSqlCon ) { CommandType = System.Data.CommandType.Text, CommandTimeout = 0 };
                command.ExecuteNonQuery();

                return true;
            }
            catch ( Exception e )
            {
                _config.Log.LogError( e );
                _config.Log.LogError( "ThunderImportExport Exception in ThunderDistributedPOSUpdate" );
                return false;
            }
            finally
            {
                //Close connection
                if ( srvSqlCon != null )
                    srvSqlCon.Close();
            }
        }

        private void WinPrismDisableSqlJobs()
        {
            try
            {
                System.Data.SqlClient.SqlCommand cmd = new System.Data.SqlClient.SqlCommand(
                    "select name from msdb.dbo.sysjobs job "
                    + "join msdb.dbo.sysjobsteps steps on job.job_id = steps.job_id "
                    + "where command like '%SP_POSTRN_ItemUpdate%' or command like '%SP_POSTRN_ARUpdate%'",
                    _config.GetSqlConnection() ) { CommandType = System.Data.CommandType.Text, CommandTimeout = 0 };
                System.Data.SqlClient.SqlDataReader reader = cmd.ExecuteReader();

                // No matching jobs: nothing to disable.
                if ( !reader.HasRows ) return;

                // Names are buffered and the reader closed before any update runs. On a connection
                // without multiple active result sets, a command can't execute while a reader is
                // open.
                List<string> jobNames = new List<string>();
                // The join yields one row per matching step, so a job with several such steps is
                // listed, and disabled, more than once.
                while ( reader.Read() )
                    jobNames.Add( reader[0].ToString() );

                reader.Close();
                foreach ( string jobName in jobNames )
                {
                    // Empty names are skipped rather than passed to sp_update_job.
                    if ( jobName.Length > 0 )
                    {
                        System.Data.SqlClient.SqlCommand updateSql = new System.Data.SqlClient.SqlCommand(
                            "[msdb].[dbo].sp_update_job",
                            _config.GetSqlConnection() ) { CommandType = System.Data.CommandType.StoredProcedure, CommandTimeout = 0 };
                        updateSql.Parameters.Add( new System.Data.SqlClient.SqlParameter( "@job_name", jobName ) );
                        updateSql.Parameters.Add( new System.Data.SqlClient.SqlParameter( "@enabled", (object)0 ) );
                        updateSql.ExecuteNonQuery();
                    }
                }
            }
            catch ( Exception e )
            {
                _config.Log.LogError( e );
            }
        }

        /// <summary>
        /// Calls SP_POSTRN_ItemUpdate for this POS, passing RegisterID -1 and fRunARUpdate 1.
        /// Returns true on success, or false after logging the exception.
        /// </summary>
        private bool WinPrismItemUpdate( ThunderConfigPos pos, bool isDbUpdate = false )
        {
            try
            {
                System.Data.SqlClient.SqlCommand Command = new System.Data.SqlClient.SqlCommand( "SP_POSTRN_ItemUpdate", _config.GetSqlConnection() ) { CommandType = System.Data.CommandType.StoredProcedure, CommandTimeout = 0 };
                Command.Parameters.Add( new System.Data.SqlClient.SqlParameter( "@POSID", pos.PosId ) );
                Command.Parameters.Add( new System.Data.SqlClient.SqlParameter( "@RegisterID", -1 ) );
                Command.Parameters.Add( new System.Data.SqlClient.SqlParameter( "@fRunARUpdate", 1 ) );
                Command.ExecuteNonQuery();

                return true;
            }
            catch ( Exception e )
            {
                _config.Log.LogError( e );
                _config.Log.LogError( "ThunderImportExport Exception in WinPrismItemUpdate" );
                return false;
            }
        }

        // private members
        private bool _success = true;

        /// <summary>
        /// Assigned by ExecuteImport and read by each OnActivate import. It holds whatever was last
        /// supplied until replaced.
        /// </summary>
        public FitData ThunderFitData;
        #endregion
    }
}
