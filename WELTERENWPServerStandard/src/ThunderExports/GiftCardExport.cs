/*
 * Builds gift card lists from customer rows whose fARGiftCertificate is 1. It can return every
 * such card or only the cards queued as changes for one location and register. Each export opens
 * its own data context, turns tracking off and eager-loads Acct_Agency_Customers. It then pulls
 * the rows into memory and converts each one through Map. The filters given at construction are
 * read again on every call.
 */
using System;
using System.Collections.Generic;
using System.Data.Linq;
using System.Linq;
using WELTEREN.WPServer.Standard.ThunderExports.Dto;

namespace WELTEREN.WPServer.Standard.ThunderExports
{
    public class GiftCardExport
    {
        /// <summary>
        /// Supplies the connection for both exports, plus the location, register bit mask and
        /// cutoff time that only the change export uses.
        /// </summary>
        private readonly PosUpdateFilters _filters;

        public GiftCardExport(PosUpdateFilters filters)
        {
            _filters = filters;
        }

        public List<GiftCard> ExportAll()
        {
            using (var data = new PrismDataContext(_filters.Connection))
            {
                // Rows are only read, so change tracking is off. LoadOptions must be assigned
                // before the context runs its first query.
                data.ObjectTrackingEnabled = false;
                var loadOptions = new DataLoadOptions();
                loadOptions.LoadWith<Customer_Table>(o => o.Acct_Agency_Customers);
                data.LoadOptions = loadOptions;

                // The first ToList runs the SQL. Map is a local method the query provider cannot
                // translate, so it is applied in memory, sorted by account number.
                return data.Customer_Tables
                    .Where(c => c.fARGiftCertificate == 1)
                    .OrderBy(c => c.AccountNumber)
                    .ToList()
                    .Select(Map)
                    .ToList();
            }
        }

        public List<GiftCard> ExportChanges()
        {
            using (var data = new PrismDataContext(_filters.Connection))
            {
                data.ObjectTrackingEnabled = false;
                var loadOptions = new DataLoadOptions();
                loadOptions.LoadWith<Customer_Table>(o => o.Acct_Agency_Customers);
                data.LoadOptions = loadOptions;
                // Only queue rows for this location, for a register whose bit is set in Pos_Flag,
                // and dated at or before LastRecord are taken.
                var update =
                     (from u in data.Pos_Updates
                      where (u.LocationID == _filters.LocationId) &&
                            (u.Pos_Flag & _filters.PosNum) > 0 &&
                            Util.Compare(_filters.LastRecord, u.tmDate) >= 0
                      select u)
                        .Where(u => u.Type == (int)ThunderExportType.CustomerAndGiftCard)
                        .GroupJoin(data.Customer_Tables, u => u.Code, c => c.CustomerID,
                                   (u, c) => new { u, c = c.FirstOrDefault() })
                        .Where(a => (a.c == null && a.u.fDelete == 1) || a.c.fARGiftCertificate == 1)
                        .ToList()
                        .Select(a =>
                        {
                            // A delete entry becomes a card holding only DeleteKey, because the
                            // customer row may no longer exist. This check comes first, so it wins
                            // even when a customer row was joined.
                            if (a.u.Type == (int)ThunderExportType.CustomerAndGiftCard && a.u.fDelete == 1)
                                return new GiftCard
                                           {
                                               IsDelete = true,
                                               Number = a.u.DeleteKey
                                           };

                            // Any other entry is mapped from its joined customer when one was
                            // found.
                            if ((a.u.Type == (int)ThunderExportType.CustomerAndGiftCard || a.u.Type == (int)ThunderExportType.ArCustomerAddress) && a.c != null)
                            {
                                return Map(a.c);
                            }

                            // Entries matching neither branch give null, and the next Where
                            // removes them.
                            return null;
                        })
                        .Where(x => x != null)
                        .ToList();

                return update;
            }
        }

        /// <summary>
        /// A null AccountNumber becomes an empty string, and trailing padding is trimmed, so "1234
        /// " gives "1234".
        /// </summary>
        private GiftCard Map(Customer_Table c)
        {
            var gc = new GiftCard
                        {
                            CreateDate = Convert.ToDateTime(c.CreateDate),
                            Number = (c.AccountNumber ?? "").TrimEnd(),
                        };

            return gc;

        }
    }
}
