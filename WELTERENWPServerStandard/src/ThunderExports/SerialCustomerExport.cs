/*
 * Builds SerialCustomer records for one location, either from every serial number detail there or
 * only from details flagged in Pos_Updates for the POS number. Both exports open their own
 * PrismDataContext on the shared filters' connection, eager-load each detail's header and
 * customer, and pass each detail through Map. The change export also emits delete markers that
 * carry only the trimmed delete key.
 */
using System.Collections.Generic;
using System.Data.Linq;
using System.Linq;
using WELTEREN.WPServer.Standard.ThunderExports.Dto;

namespace WELTEREN.WPServer.Standard.ThunderExports
{
    /// <summary>
    /// Export that is used to create thunder export tables for linking serial numbers with customer accounts.
    /// </summary>
    public class SerialCustomerExport
    {
        /// <summary>
        /// Supplies the connection, location, POS bit mask and last-record value that both exports
        /// read; it is stored as given.
        /// </summary>
        private readonly PosUpdateFilters _filters;

        /// <summary>
        /// Setting requirement filters.
        /// </summary>
        /// <param name="filters"></param>
        public SerialCustomerExport(PosUpdateFilters filters)
        {
            _filters = filters;
        }

        /// <summary>
        /// returns a full export of all serial number details of the filtered location.
        /// </summary>
        /// <returns></returns>
        public List<SerialCustomer> ExportAll()
        {
            using (var dc = new PrismDataContext(_filters.Connection))
            {
                // With tracking off, LINQ to SQL also turns off deferred loading, so the LoadWith
                // options below are what make SerialNumberHeader and Customer_Table available to
                // Map.
                dc.ObjectTrackingEnabled = false;

                var options = new DataLoadOptions();
                options.LoadWith<SerialNumberDetail>(o => o.SerialNumberHeader);
                options.LoadWith<SerialNumberDetail>(o => o.Customer_Table);
                dc.LoadOptions = options;


                // ToList runs the query first, so Map works in memory on the loaded entities
                // rather than being translated into SQL.
                return (from d in dc.SerialNumberDetails
                        where d.SerialNumberHeader.LocationID == _filters.LocationId
                        select d).ToList().Select(d => Map(d)).ToList();
            }
        }

        /// <summary>
        /// This fetches all entities that have had thunder pos_updates flagged.
        /// </summary>
        /// <returns></returns>
        public List<SerialCustomer> ExportChanges()
        {
            using (var dc = new PrismDataContext(_filters.Connection))
            {
                dc.ObjectTrackingEnabled = false;

                var options = new DataLoadOptions();
                options.LoadWith<SerialNumberDetail>(o => o.SerialNumberHeader);
                options.LoadWith<SerialNumberDetail>(o => o.Customer_Table);
                dc.LoadOptions = options;

                // The group join with FirstOrDefault acts as a left join, keeping update rows that
                // have no matching detail. An update passes the POS filter when its flag shares a
                // bit with PosNum: with PosNum 4, a flag of 5 gives 4 and is kept, while a flag of
                // 2 gives 0 and is dropped.
                var toExport = (from u in dc.Pos_Updates
                                where u.LocationID == _filters.LocationId &&
                                      (u.Pos_Flag & _filters.PosNum) > 0 &&
                                      Util.Compare(_filters.LastRecord, u.tmDate) >= 0
                                where u.Type == (int)ThunderExportType.SerialDetail
                                join d in dc.SerialNumberDetails
                                    on u.Code equals d.SerialDID into p
                                select new
                                {
                                    u,
                                    d = p.FirstOrDefault()
                                }).ToList();

                var result = new List<SerialCustomer>();
                foreach (var row in toExport)
                {
                    // Delete rows become markers whether or not a detail still exists; other rows
                    // with no detail are skipped.
                    if (row.u.fDelete == 1)
                    {
                        result.Add(new SerialCustomer{IsDelete = true, Xref = row.u.DeleteKey.Trim()});
                    }
                    else if (row.d != null)
                    {
                        result.Add(Map(row.d));
                    }
                }

                return result;
            }
        }

        private static SerialCustomer Map(SerialNumberDetail detail)
        {
            // A missing customer leaves the account number null, which also marks the serial as
            // available.
            var accountNumber = detail.Customer_Table == null ? null : detail.Customer_Table.AccountNumber.Trim();
            var customer = new SerialCustomer
                               {
                                   MfgXref = detail.MfgSerialNumber.Trim(),
                                   LocationId = detail.SerialNumberHeader.LocationID ?? 0,
                                   Xref = detail.XREF.Trim(),
                                   Sku = detail.SerialNumberHeader.SKU,
                                   CustomerNumber = accountNumber,
                                   IsAvailable = accountNumber == null
                               };

            return customer;
        }

    }

}
