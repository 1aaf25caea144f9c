/*
 * Groups one export for a given PosId and LocationId. It holds a Version, open and full-download
 * flags, one IncludesAll or IncludeAll flag per data category, and a list for each kind of DTO. No
 * property here links a flag to its list; the two are set independently.
 */
using System;
using System.Collections.Generic;

namespace WELTEREN.WPServer.Standard.ThunderExports.Dto
{
    public class ChangeSet
    {
        public int Version { get; set; }
        public int PosId { get; set; }
        public int LocationId { get; set; }
        public bool IsOpen { get; set; }
        public bool IsFullDownload { get; set; }
        /// <summary>
        /// Each flag is a separate bool beside its list, and setting one neither fills nor clears
        /// that list.
        /// </summary>
        public bool IncludesAllAccounts { get; set; }
        public bool IncludesAllCustomers { get; set; }
        public bool IncludesAllItems { get; set; }
        public bool IncludesAllSaleEvents { get; set; }
        public bool IncludesAllAgreements { get; set; }
        public bool IncludesAllSpecialItems { get; set; }
        public bool IncludesAllDccs { get; set; }
        public bool IncludesAllRentals { get; set; }
        public bool IncludesAllTenders { get; set; }
        public bool IncludesAllCashiers { get; set; }
        public bool IncludesAllRegisters { get; set; }
        public bool IncludesAllSerials { get; set; }
        public bool IncludesAllMembershipTiers { get; set; }
        public bool IncludesAllDiscounts { get; set; }
        public bool IncludesAllRentalSetups { get; set; }
        public bool IncludesAllReceipts { get; set; }
        /// <summary>
        /// The last three flags are spelled IncludeAll rather than IncludesAll.
        /// </summary>
        public bool IncludeAllMembershipAccounts { get; set; }
        public bool IncludeAllMembershipAccountDccs { get; set; }
        public bool IncludeAllEnrollments { get; set; }

        /// <summary>
        /// No constructor initializes these lists, so each stays null until it is assigned, unlike
        /// the lists that Account and Customer create.
        /// </summary>
        public List<Account> Accounts { get; set; }
        public List<Customer> Customers { get; set; }
        /// <summary>
        /// Customer, membership and gift card balances share the AccountBalance type and are told
        /// apart only by which list holds them.
        /// </summary>
        public List<AccountBalance> CustomerAccountBalances { get; set; }
        public List<AccountBalance> MembershipAccountBalances { get; set; }
        public List<MembershipAccount> MembershipAccounts { get; set; }
        public List<GiftCard> GiftCards { get; set; }
        public List<AccountBalance> GiftCardAccountBalances { get; set; }
        public List<Item> Items { get; set; }
        public List<Barcode> Barcodes { get; set; }
        public List<SalesEvent> SaleEvents { get; set; }
        public List<Agreement> Agreements { get; set; }
        public List<SpecialItem> SpecialItems { get; set; }
        public List<TaxItem> TaxItems { get; set; }
        public List<Register> Registers { get; set; }
        public List<RegisterReceiptTemplate> RegisterReceiptTemplates { get; set; }
        /// <summary>
        /// Same element type as the List&lt;Dcc&gt; returned by DccExport.ExportAll and
        /// ExportChanges.
        /// </summary>
        public List<Dcc> Dccs { get; set; }
        public List<RentalPeriod> RentalPeriods { get; set; }
        public List<RentalItem> RentalItems { get; set; }
        public List<RentalItemPeriod> RentalItemPeriods { get; set; }
        public List<RentalXref> RentalXrefs { get; set; }
        public List<RentalHistory> RentalHistories { get; set; }
        public List<PosImport> PosList { get; set; }
        public List<Location> Locations { get; set; }
        public List<Tender> Tenders { get; set; }
        public List<Cashier> Cashiers { get; set; }
        public List<Serial> Serials { get; set; }
        public List<SerialCustomer> SerialCustomers { get; set; }
        public List<MembershipTier> MembershipTiers { get; set; }
        public List<Discount> Discounts { get; set; }
        public List<RentalSetup> RentalSetups { get; set; }
        public List<Receipt> Receipts { get; set; }
        /// <summary>
        /// Receipts and ReceiptDetails are separate flat lists rather than one nested structure.
        /// </summary>
        public List<ReceiptDetail> ReceiptDetails { get; set; }
        public List<CustomerMerge> CustomerMerges { get; set; }

        /// <summary>
        /// Of the course-related lists, only Enrollments has a matching flag,
        /// IncludeAllEnrollments.
        /// </summary>
        public List<Course> Courses { get; set; }
        public List<Term> Terms { get; set; }
        public List<Campus> Campuses { get; set; }
        public List<CourseRequest> CourseRequests { get; set; }
        public List<Enrollment> Enrollments { get; set; }

        #region WebPrism

        /// <summary>
        /// These two lists likewise have no IncludeAll flag of their own.
        /// </summary>
        public List<CourseDepartment> CourseDepartments { get; set; }
        public List<CourseRequestBook> CourseRequestBooks { get; set; }

        #endregion
    }
}
