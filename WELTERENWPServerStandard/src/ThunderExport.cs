/*
 * Builds one export file for a single POS terminal from pending update rows in the main database.
 * Execute first runs GetData, which loads the update rows whose flag bits match this terminal,
 * ordered by date. Those update types choose one of three paths: a database-upgrade request, a
 * full download of every table, or a change set where each table is exported in full or as changes
 * only. WriteFile then serializes either the upgrade request or the change set to a new uniquely
 * named XML file. The shared fields carry state from GetData to WriteFile, so the two must run in
 * that order on the same instance.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using WELTEREN.WPServer.Standard.ThunderExports;
using WELTEREN.WPServer.Standard.ThunderExports.Dto;

namespace WELTEREN.WPServer.Standard
{
    /// <summary>
    /// Holds the settings, filters, fetched updates and result objects between GetData and
    /// WriteFile. Dispose passes disposal on to the config object this instance was given, so the
    /// caller must not use that config afterwards.
    /// </summary>
    public class ThunderExport : IDisposable
    {
        /// <summary>
        /// Static and read-only, so each serializer is built once per process and shared by every
        /// instance instead of being rebuilt on each export.
        /// </summary>
        static readonly XmlSerializer ImportPosXmlSerializer = new XmlSerializer(typeof (ImportPos));
        static readonly XmlSerializer ChangeSetXmlSerializer = new XmlSerializer(typeof (ChangeSet));
        private readonly ThunderConfigPos _config;
        /// <summary>
        /// Replaced with a fresh instance at the start of each GetData. The exporters all receive
        /// this same object, so LastRecord and the connections set on it are what they see.
        /// </summary>
        private PosUpdateFilters _filters = new PosUpdateFilters();
        /// <summary>
        /// Only assigned by DoDatabaseUpgrade. It is written out instead of _changeset when
        /// _isDbUpdate is true.
        /// </summary>
        private ImportPos _importPos;
        private ChangeSet _changeset;
        private bool _isDbUpdate;
        /// <summary>
        /// Null until GetData has loaded it. AnyUpdateTypesIn reads it, so it must not be called
        /// before the query runs.
        /// </summary>
        private List<ThunderExports.Pos_Update> _updates;

        public ThunderExport(ThunderConfigPos config)
        {
            _config = config;
        }

        /// <summary>
        /// Short-circuits, so WriteFile only runs when GetData returns true. If there are no
        /// pending updates, or GetData fails, no file is written and the result is false.
        /// </summary>
        public bool Execute()
        {
            return GetData() && WriteFile();
        }

        /// <summary>
        /// Returns false when there are no matching updates or when any step throws. The finally
        /// block closes both connections on every one of these exits, including the early return
        /// for no updates.
        /// </summary>
        private bool GetData()
        {
            try
            {
                _changeset = new ChangeSet();
                // Reset on each run so a previous upgrade request cannot change which object
                // WriteFile serializes.
                _isDbUpdate = false;

                _filters = new PosUpdateFilters
                {
                    PosId = _config.PosId,
                    LocationId = _config.LocationId,
                    PosNum = _config.PosNum,
                    Connection = _config.GetSqlConnectionMain(),
                    SecurityConnection = _config.GetSqlConnectionSecurityMain()
                };
                _changeset.PosId = _config.PosId;
                _changeset.LocationId = _config.LocationId;

                // Object tracking is turned off because the context is only read from, never used
                // to submit changes.
                using (var ctx = new PrismDataContext(_filters.Connection))
                {
                    ctx.ObjectTrackingEnabled = false;
                    // Pos_Flag is a bit mask tested against PosNum. For example, with PosNum 4 a
                    // row with flag 6 matches (6 & 4 = 4), but a row with flag 3 does not (3 & 4 =
                    // 0). Ordering by tmDate makes the last element the newest row.
                    _updates = ctx.Pos_Updates
                        .Where(u => u.LocationID == _filters.LocationId && (u.Pos_Flag & _filters.PosNum) > 0)
                        .OrderBy(u => u.tmDate)
                        .ToList();
                    // Reads the first value returned for parameter type 171 and converts it to an
                    // integer. If no row exists, First throws. If the text is not numeric, the
                    // conversion throws. Either way the catch below logs the error and returns
                    // false.
                    _changeset.Version = Convert.ToInt32(
                        ctx.ExecuteQuery<string>("select paramvalue from SystemParameters where Paramtype = 171")
                            .First());
                }

                // With nothing pending there is nothing to send, so Execute stops before writing a
                // file.
                if (!_updates.Any())
                {
                    return false;
                }

                // Set before any exporter is created, because every exporter is handed this
                // _filters object. Its value is the date of the newest fetched update.
                _filters.LastRecord = _updates.Last().tmDate;

                // The three branches are ranked. Type 10002 wins over 10000, and either one skips
                // all per-table checks below. For example, a batch holding types 10000 and 3
                // produces a full download and ignores the 3.
                if (AnyUpdateTypesIn(10002))
                {
                    DoDatabaseUpgrade(_changeset);
                }
                else if (AnyUpdateTypesIn(10000))
                {
                    DoFullDownload(_changeset);
                }
                else
                {
                    // The terminal counts as open when a history row exists for it with OpenDate
                    // equal to DateTime.Today and no CloseDate.
                    using (var ctx = new PrismDataContext(_filters.Connection))
                    {
                        ctx.ObjectTrackingEnabled = false;
                        _changeset.IsOpen = ctx.POS_Open_Histories.Any(
                            x => 
                                x.POSID == _filters.PosId &&
                                x.OpenDate == DateTime.Today &&
                                x.CloseDate == null);
                    }

                    // Each block below follows the same pattern. A full-refresh type sets the
                    // matching IncludesAll flag and calls ExportAll. Otherwise a change type calls
                    // ExportChanges. Location and POS lists have no changes-only path.
                    if (AnyUpdateTypesIn(101, 214))
                    {
                        _changeset.Locations = new LocationExport(_filters).ExportAll();
                    }

                    if (AnyUpdateTypesIn(102, 215))
                    {
                        _changeset.PosList = new PosExport(_filters).ExportAll();
                    }

                    if (AnyUpdateTypesIn(203))
                    {
                        _changeset.IncludesAllAccounts = true;
                        _changeset.Accounts = new AccountExport(_filters).ExportAll();
                    }
                    else if (AnyUpdateTypesIn(6))
                    {
                        _changeset.Accounts = new AccountExport(_filters).ExportChanges();
                    }

                    // A full customer refresh also replaces account balances, membership balances,
                    // gift cards and gift card balances. In the else branch, each of these is
                    // exported only when its own type is present, and the ifs are independent, so
                    // several can apply together.
                    if (AnyUpdateTypesIn(202))
                    {
                        _changeset.IncludesAllCustomers = true;
                        _changeset.Customers = new CustomerExport(_filters, _config).ExportAll();

                        _changeset.CustomerAccountBalances = new CustomerAccountBalanceExport(_filters).ExportAll();
                        _changeset.MembershipAccountBalances = new MembershipAccountBalanceExport(_filters).ExportAll();
                        _changeset.GiftCards = new GiftCardExport(_filters).ExportAll();
                        _changeset.GiftCardAccountBalances = new GiftCardAccountBalanceExport(_filters).ExportAll();
                    }
                    else
                    {
                        // Customer changes and gift card changes are driven by the same type
                        // codes, so both are exported together.
                        if (AnyUpdateTypesIn(3, 38))
                        {
                            _changeset.Customers = new CustomerExport(_filters, _config).ExportChanges();
                            _changeset.GiftCards = new GiftCardExport(_filters).ExportChanges();
                        }

                        if (AnyUpdateTypesIn(4))
                        {
                            _changeset.CustomerAccountBalances = new CustomerAccountBalanceExport(_filters)
                                .ExportChanges();
                            _changeset.GiftCardAccountBalances = new GiftCardAccountBalanceExport(_filters)
                                .ExportChanges();
                        }

                        if (AnyUpdateTypesIn(13))
                        {
                            _changeset.MembershipAccountBalances = new MembershipAccountBalanceExport(_filters)
                                .ExportChanges();
                        }

                        if (AnyUpdateTypesIn(65))
                        {
                            _changeset.CustomerMerges = new CustomerMergeExport(_filters).ExportChanges();
                        }
                    }

                    if (AnyUpdateTypesIn(201))
                    {
                        _changeset.IncludesAllItems = true;
                        _changeset.Items = new ItemExport(_filters, _config).ExportAll();
                        _changeset.Barcodes = new BarcodeExport(_filters).ExportAll();
                    }
                    else if (AnyUpdateTypesIn(1, 49, 52, 35))
                    {
                        _changeset.Items = new ItemExport(_filters, _config).ExportChanges();
                        _changeset.Barcodes = new BarcodeExport(_filters).ExportChanges();
                    }

                    if (AnyUpdateTypesIn(205))
                    {
                        _changeset.IncludesAllSaleEvents = true;
                        _changeset.SaleEvents = new SaleEventExport(_filters).ExportAll();
                    }
                    else if (AnyUpdateTypesIn(10)) {
                        _changeset.SaleEvents = new SaleEventExport(_filters).ExportChanges();
                    }

                    if (AnyUpdateTypesIn(204, 219))
                    {
                        _changeset.IncludesAllAgreements = true;
                        _changeset.Agreements = new AgreementExport(_filters).ExportAll();
                    }
                    else if (AnyUpdateTypesIn(9, 50))
                    {
                        _changeset.Agreements = new AgreementExport(_filters).ExportChanges();
                    }

                    // Special items have no changes-only path. Any of the four listed types
                    // exports the whole set.
                    if (AnyUpdateTypesIn(210, 217, 24, 33))
                    {
                        _changeset.IncludesAllSpecialItems = true;
                        _changeset.SpecialItems = new SpecialItemsExport(_filters).ExportAll();
                    }

                    // Tax data is always sent whole when any of these types is present. No
                    // IncludesAll flag is set for it.
                    if (AnyUpdateTypesIn(206, 14, 15, 16, 17, 18))
                    {
                        _changeset.TaxItems = new TaxExport(_filters).ExportAll();
                    }

                    if (AnyUpdateTypesIn(212))
                    {
                        _changeset.IncludesAllDccs = true;
                        _changeset.Dccs = new DccExport(_filters).ExportAll();
                    }
                    else if (AnyUpdateTypesIn(36))
                    {
                        _changeset.Dccs = new DccExport(_filters).ExportChanges();
                        _changeset.Accounts = new AccountExport(_filters).ExportAll();
                    }

                    // Rental setups are exported with Export in every case, since that exporter
                    // has no all/changes split.
                    if (AnyUpdateTypesIn(213, 216))
                    {
                        _changeset.IncludesAllRentals = true;
                        _changeset.RentalSetups = new RentalSetupExport(_filters).Export();
                        _changeset.RentalPeriods = new RentalPeriodExport(_filters).ExportAll();
                        _changeset.RentalItems = new RentalItemExport(_filters).ExportAll();
                        _changeset.RentalItemPeriods = new RentalItemPeriodExport(_filters).ExportAll();
                        _changeset.RentalXrefs = new RentalXrefExport(_filters).ExportAll();
                        _changeset.RentalHistories = new RentalHistoryExport(_filters).ExportAll();
                    }
                    else
                    {
                        if (AnyUpdateTypesIn(60))
                        {
                            // A rental item change sends every rental period, but only the changed
                            // rental items and item periods.
                            _changeset.RentalPeriods = new RentalPeriodExport(_filters).ExportAll();
                            _changeset.RentalItems = new RentalItemExport(_filters).ExportChanges();
                            _changeset.RentalItemPeriods = new RentalItemPeriodExport(_filters).ExportChanges();
                        }

                        if (AnyUpdateTypesIn(61))
                        {
                            _changeset.RentalSetups = new RentalSetupExport(_filters).Export();
                        }

                        if (AnyUpdateTypesIn(62))
                        {
                            _changeset.RentalHistories = new RentalHistoryExport(_filters).ExportChanges();
                        }

                        if (AnyUpdateTypesIn(64))
                        {
                            _changeset.RentalXrefs = new RentalXrefExport(_filters).ExportChanges();
                        }
                    }

                    if (AnyUpdateTypesIn(208))
                    {
                        _changeset.IncludesAllTenders = true;
                        _changeset.Tenders = new TenderExport(_filters)
                            .ExportAll();
                    }
                    else if (AnyUpdateTypesIn(20))
                    {
                        _changeset.Tenders = new TenderExport(_filters)
                            .ExportChanges();
                    }

                    if (AnyUpdateTypesIn(218))
                    {
                        _changeset.IncludesAllReceipts = true;
                        _changeset.Receipts = new ReceiptExport(_filters).ExportAll();
                        // Receipt details are requested only for the UniqueIds of the receipts
                        // just exported. When the receipt list is empty, ReceiptDetails is left
                        // unassigned.
                        if (_changeset.Receipts.Any())
                        {
                            _changeset.ReceiptDetails =
                                new ReceiptDetailExport(_filters).ExportAll(_changeset.Receipts.Select(r => r.UniqueId).ToList());
                        }
                    }
                    else if (AnyUpdateTypesIn(23))
                    {
                        // The changes-only branch also fetches details through ExportAll,
                        // restricted to the UniqueIds of the changed receipts.
                        _changeset.Receipts = new ReceiptExport(_filters).ExportChanges();
                        if (_changeset.Receipts.Any())
                        {
                            _changeset.ReceiptDetails =
                                new ReceiptDetailExport(_filters).ExportAll(_changeset.Receipts.Select(r => r.UniqueId).ToList());
                        }
                    }

                    if (AnyUpdateTypesIn(223))
                    {
                        _changeset.IncludesAllSerials = true;
                        _changeset.Serials = new SerialExport(_filters).ExportAll();
                        _changeset.SerialCustomers = new SerialCustomerExport(_filters).ExportAll();
                    }
                    else if (AnyUpdateTypesIn(8))
                    {
                        _changeset.Serials = new SerialExport(_filters).ExportChanges();
                        _changeset.SerialCustomers = new SerialCustomerExport(_filters).ExportChanges();
                    }

                    if (AnyUpdateTypesIn(209))
                    {
                        _changeset.IncludesAllRegisters = true;
                        _changeset.Registers = new RegisterExport(_filters).ExportAll();
                        _changeset.RegisterReceiptTemplates = new RegisterReceiptTemplateExport(_filters).ExportAll();
                    }
                    else if (AnyUpdateTypesIn(22))
                    {
                        _changeset.Registers = new RegisterExport(_filters).ExportChanges();
                        _changeset.RegisterReceiptTemplates = new RegisterReceiptTemplateExport(_filters).ExportChanges();
                    }

                    if (AnyUpdateTypesIn(211))
                    {
                        _changeset.IncludesAllCashiers = true;
                        _changeset.Cashiers = new CashierExport(_filters).ExportAll();
                    }
                    else if (AnyUpdateTypesIn(32))
                    {
                        _changeset.Cashiers = new CashierExport(_filters).ExportChanges();
                    }

                    if (AnyUpdateTypesIn(221))
                    {
                        _changeset.IncludesAllMembershipTiers = true;
                        _changeset.MembershipTiers = new MembershipTierExport(_filters).ExportAll();
                    }
                    else if (AnyUpdateTypesIn(11))
                    {
                        _changeset.MembershipTiers = new MembershipTierExport(_filters).ExportChanges();
                    }

                    if (AnyUpdateTypesIn(207))
                    {
                        _changeset.IncludesAllDiscounts = true;
                        _changeset.Discounts = new DiscountExport(_filters).ExportAll();
                    }
                    else if (AnyUpdateTypesIn(19))
                    {
                        _changeset.Discounts = new DiscountExport(_filters).ExportChanges();
                    }

                    // Membership accounts have no IncludesAll flag, so a full export here is not
                    // marked as complete on the change set.
                    if (AnyUpdateTypesIn(222))
                    {
                        _changeset.MembershipAccounts = new MembershipAccountExport(_filters).ExportAll();
                    }
                    else if (AnyUpdateTypesIn(12))
                    {
                        _changeset.MembershipAccounts = new MembershipAccountExport(_filters).ExportChanges();
                    }

                    // The flag is named IncludeAllEnrollments, without the s used by the other
                    // flags. A full refresh covers campuses, terms, courses, requests,
                    // departments, request books and enrollments.
                    if (AnyUpdateTypesIn(224))
                    {
                        _changeset.IncludeAllEnrollments = true;
                        _changeset.Campuses = new CampusExport(_filters).ExportAll();
                        _changeset.Terms = new TermExport(_filters).ExportAll();
                        _changeset.Courses = new CourseExport(_filters).ExportAll();
                        _changeset.CourseRequests = new CourseRequestExport(_filters).ExportAll();
                        _changeset.CourseDepartments = new CourseDepartmentExport(_filters).ExportAll();
                        _changeset.CourseRequestBooks = new CourseRequestBookExport(_filters).ExportAll();
                        _changeset.Enrollments = new EnrollmentExport(_filters).ExportAll();
                    }
                    else
                    {
                        // Each enrollment-related table has its own change type, and these ifs are
                        // independent.
                        if (AnyUpdateTypesIn(66))
                        {
                            _changeset.Campuses = new CampusExport(_filters).ExportChanges();
                        }

                        if (AnyUpdateTypesIn(67))
                        {
                            _changeset.CourseDepartments = new CourseDepartmentExport(_filters).ExportChanges();
                        }

                        if (AnyUpdateTypesIn(68))
                        {
                            _changeset.Terms = new TermExport(_filters).ExportChanges();
                        }

                        if (AnyUpdateTypesIn(71))
                        {
                            _changeset.Courses = new CourseExport(_filters).ExportChanges();
                        }

                        if (AnyUpdateTypesIn(72))
                        {
                            _changeset.CourseRequests = new CourseRequestExport(_filters).ExportChanges();
                        }

                        if (AnyUpdateTypesIn(73))
                        {
                            _changeset.CourseRequestBooks = new CourseRequestBookExport(_filters).ExportChanges();
                        }

                        if (AnyUpdateTypesIn(75))
                        {
                            _changeset.Enrollments = new EnrollmentExport(_filters).ExportChanges();
                        }
                    }
                }

                return true;
            }
            catch (Exception ex)
            {
                _config.Log.LogError("ThunderExport Exception in GetData()");
                _config.Log.LogError(ex);
                return false;
            }
            finally
            {
                // Each connection's pool is cleared before the connection is closed. The null
                // checks let this cleanup run even if the config calls failed before both
                // connections were assigned.
                if (_filters != null && _filters.Connection != null)
                {
                    SqlConnection.ClearPool(_filters.Connection);
                    _filters.Connection.Close();
                }
                if (_filters != null && _filters.SecurityConnection != null)
                {
                    SqlConnection.ClearPool(_filters.SecurityConnection);
                    _filters.SecurityConnection.Close();
                }
            }
        }

        /// <summary>
        /// Returns true when at least one fetched update has a Type in the given list. Each call
        /// scans the whole list, and the order of the codes does not matter.
        /// </summary>
        private bool AnyUpdateTypesIn(params int[] types)
        {
            return _updates.Any(u => types.Contains(u.Type));
        }

        /// <summary>
        /// No table data is exported on this path. The request's Version is one below the system
        /// version and its target is the system version. For example, a system version of 57 gives
        /// Version 56 and Target 57.
        /// </summary>
        private void DoDatabaseUpgrade(ChangeSet changeSet)
        {
            _importPos = new ImportPos
                {
                    Version = changeSet.Version - 1,
                    DatabaseUpgrade = new DataBaseUpgrade {Target = changeSet.Version}
                };
            // This switch tells WriteFile to serialize _importPos instead of the change set.
            _isDbUpdate = true;
        }

        /// <summary>
        /// Exports every table with ExportAll and marks the change set as a full download. The
        /// per-table IncludesAll flags are not set on this path. The open-terminal check matches
        /// the one in the incremental branch.
        /// </summary>
        private void DoFullDownload(ChangeSet changeset)
        {
            changeset.IsFullDownload = true;
            using (var ctx = new PrismDataContext(_filters.Connection))
            {
                ctx.ObjectTrackingEnabled = false;
                changeset.IsOpen = ctx.POS_Open_Histories.Any(
                    x => 
                        x.POSID == _filters.PosId &&
                        x.OpenDate == DateTime.Today &&
                        x.CloseDate == null);
            }

            changeset.Agreements = new AgreementExport(_filters).ExportAll();

            changeset.Accounts = new AccountExport(_filters).ExportAll();
            changeset.Customers = new CustomerExport(_filters, _config).ExportAll();
            changeset.CustomerAccountBalances = new CustomerAccountBalanceExport(_filters).ExportAll();
            changeset.MembershipAccountBalances = new MembershipAccountBalanceExport(_filters).ExportAll();
            changeset.MembershipAccounts = new MembershipAccountExport(_filters).ExportAll();
            changeset.GiftCards = new GiftCardExport(_filters).ExportAll();
            changeset.GiftCardAccountBalances = new GiftCardAccountBalanceExport(_filters).ExportAll();

            changeset.Items = new ItemExport(_filters, _config).ExportAll();
            changeset.Barcodes = new BarcodeExport(_filters).ExportAll();

            changeset.SaleEvents = new SaleEventExport(_filters).ExportAll();
            changeset.SpecialItems = new SpecialItemsExport(_filters).ExportAll();
            changeset.TaxItems = new TaxExport(_filters).ExportAll();
            changeset.Dccs = new DccExport(_filters).ExportAll();

            changeset.RentalSetups = new RentalSetupExport(_filters).Export();
            changeset.RentalPeriods = new RentalPeriodExport(_filters).ExportAll();
            changeset.RentalItems = new RentalItemExport(_filters).ExportAll();
            changeset.RentalItemPeriods = new RentalItemPeriodExport(_filters).ExportAll();
            changeset.RentalXrefs = new RentalXrefExport(_filters).ExportAll();
            changeset.RentalHistories = new RentalHistoryExport(_filters).ExportAll();

            changeset.Locations = new LocationExport(_filters).ExportAll();
            changeset.PosList = new PosExport(_filters).ExportAll();
            changeset.Tenders = new TenderExport(_filters)
                    .ExportAll();
            changeset.Registers = new RegisterExport(_filters).ExportAll();
            changeset.RegisterReceiptTemplates = new RegisterReceiptTemplateExport(_filters).ExportAll();
            changeset.Cashiers = new CashierExport(_filters).ExportAll();
            changeset.Serials = new SerialExport(_filters).ExportAll();
            changeset.SerialCustomers = new SerialCustomerExport(_filters).ExportAll();
            changeset.Discounts = new DiscountExport(_filters).ExportAll();
            changeset.MembershipTiers = new MembershipTierExport(_filters).ExportAll();
            changeset.Receipts = new ReceiptExport(_filters).ExportAll();
            changeset.Enrollments = new EnrollmentExport(_filters).ExportAll();
            changeset.Campuses = new CampusExport(_filters).ExportAll();
            changeset.Terms = new TermExport(_filters).ExportAll();
            changeset.Courses = new CourseExport(_filters).ExportAll();
            changeset.CourseRequests = new CourseRequestExport(_filters).ExportAll();
            changeset.CourseDepartments = new CourseDepartmentExport(_filters).ExportAll();
            changeset.CourseRequestBooks = new CourseRequestBookExport(_filters).ExportAll();

            // Receipt details come last because they depend on the UniqueIds of the receipts
            // exported just above.
            if (changeset.Receipts.Any())
            {
                changeset.ReceiptDetails =
                    new ReceiptDetailExport(_filters).ExportAll(changeset.Receipts.Select(r => r.UniqueId).ToList());
            }
        }

        /// <summary>
        /// Writes a new file named ImportPos plus a fresh GUID into ExportDirectory, so repeated
        /// runs never overwrite each other's output. FileMode.Create would also replace a file if
        /// the name already existed.
        /// </summary>
        private bool WriteFile()
        {
            var filename = Path.Combine(_config.ExportDirectory, string.Format("ImportPos{0}.xml", Guid.NewGuid()));
            var fs = new FileStream(filename, FileMode.Create);
            try
            {
                // Output is indented, with each attribute on its own line and UTF-8 encoding.
                // Entitize writes line breaks inside values as character references, so they are
                // not normalized when the file is read back.
                var writer = XmlWriter.Create(fs,
                    new XmlWriterSettings
                    {
                        Indent = true,
                        NewLineOnAttributes = true,
                        Encoding = Encoding.UTF8,
                        NewLineHandling = NewLineHandling.Entitize
                    });
                // This switch mirrors the path GetData took. An upgrade run writes only the
                // ImportPos request, and every other run writes the change set.
                if (_isDbUpdate)
                {
                    ImportPosXmlSerializer.Serialize(writer, _importPos);
                }
                else
                {
                    ChangeSetXmlSerializer.Serialize(writer, _changeset);
                }
                fs.Close();
                return true;

            }
            catch (Exception ex)
            {
                // On failure, the stream is closed and the partial file deleted, so the directory
                // never keeps a half-written export. The error is then logged and false returned.
                fs.Close();
                File.Delete(filename);
                _config.Log.LogError("ThunderExport Exception in WriteFile()");
                _config.Log.LogError(ex);
                return false;
            }
            finally
            {
                // Runs whether or not writing succeeded. Dropping the change set releases the
                // exported data, and the forced collection reclaims it at once. After this call
                // the instance holds no change set until GetData builds a new one.
                _changeset = null;
                //force memory cleanup here to attempt to free up memory back to the OS
                GC.Collect();
            }
        }

        /// <summary>
        /// Disposes the config passed to the constructor, so this object owns that config for its
        /// whole lifetime.
        /// </summary>
        public void Dispose()
        {
            _config.Dispose();
        }
    }
}
