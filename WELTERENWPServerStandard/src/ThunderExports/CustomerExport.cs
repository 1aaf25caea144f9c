using System;
using System.Collections.Generic;
using System.Linq;
using WELTEREN.WPServer.Standard.ThunderExports.Dto;

namespace WELTEREN.WPServer.Standard.ThunderExports
{
    public class CustomerExport
    {
        private readonly PosUpdateFilters _filters;
        private readonly ThunderConfigPos _config;

        public CustomerExport(PosUpdateFilters filters, ThunderConfigPos config)
        {
            _filters = filters;
            _config = config;
        }

        /// <summary>
        /// Used when we need to give a person their ENTIRE list of customers instead of just the ones that changed.
        /// </summary>
        /// <returns></returns>
        public List<Customer> ExportAll()
        {
            using (var db = new PrismDataContext(_filters.Connection))
            {
                db.ObjectTrackingEnabled = false;
                var load = new System.Data.Linq.DataLoadOptions();
                load.LoadWith<Customer_Table>(o => o.Customer_Addresses);
                db.LoadOptions = load;
                // We're going to batch this query up to prevent it blowing the memory on the SQL server
                var ids = db.Customer_Tables.Where(c => c.fARGiftCertificate != 1 && c.CustomerID > 0)
                    .OrderBy(c => c.CustomerID).Select(c => c.CustomerID).ToList();
                // Batches of 100 sorted IDs give each batch a contiguous min..max range. Each
                // query uses a simple range instead of a long IN list.
                var batches = Helpers.Batch(ids, 100);
                var customers = new List<Customer>();
                foreach (var batch in batches)
                {
                    var batchList = batch.ToList();
                    // IDs that fall inside the range but were not in the list are dropped by the
                    // repeated filters below. Because the batches do not overlap, no customer is
                    // returned twice.
                    var min = batchList.Min();
                    var max = batchList.Max();
                    // Using LINQ and a subtle feature of internal collections means this ToList will actually end our query BEFORE we hit the joins
                    // This will both actually make it query and return all of the results instead of trying to do lazy-loading as the framework
                    // attempts to loop through the results.
                    var results = db.Customer_Tables.Where(c => c.CustomerID >= min && c.CustomerID <= max)
                    .Where(c => c.fARGiftCertificate != 1 && c.CustomerID > 0)
                    .ToList().Select(Map).ToList();
                    customers.AddRange(results);
                }
                return customers;
            }
        }

        /// <summary>
        /// Customers changed (type 3) or whose address changed (type 38), Code being the
        /// CustomerID; a deleted customer is sent by its number (DeleteKey). Gift certificate
        /// holders go out through GiftCardExport.
        /// </summary>
        public List<Customer> ExportChanges()
        {
            using (var db = new PrismDataContext(_filters.Connection))
            {
                db.ObjectTrackingEnabled = false;
                var load = new System.Data.Linq.DataLoadOptions();
                load.LoadWith<Customer_Table>(o => o.Customer_Addresses);
                db.LoadOptions = load;
                var updates = db.Pos_Updates
                    .Where(u => u.LocationID == _filters.LocationId && (u.Pos_Flag & _filters.PosNum) > 0 && Util.Compare(_filters.LastRecord, u.tmDate) >= 0)
                    .Where(u => u.Type == (int)ThunderExportType.CustomerAndGiftCard || u.Type == (int)ThunderExportType.ArCustomerAddress)
                    .GroupJoin(db.Customer_Tables, u => u.Code, c => c.CustomerID, (u, c) => new { u, c = c.FirstOrDefault() })
                    .ToList();

                var customers = updates.Where(a => a.u.Type == (int)ThunderExportType.CustomerAndGiftCard && a.u.fDelete == 1)
                    .Select(a => new Customer { IsDelete = true, Number = (a.u.DeleteKey ?? "").TrimEnd() })
                    .ToList();
                customers.AddRange(updates.Where(a => a.u.fDelete != 1 && a.c != null && a.c.fARGiftCertificate != 1)
                    .GroupBy(a => a.c.CustomerID)
                    .Select(g => Map(g.First().c)));
                return customers;
            }
        }

        /// <summary>
        /// Only one address is sent, the first billing or shipping row, with the default ones
        /// ordered first. A customer with no such rows gets an empty address list.
        /// </summary>
        private Customer Map(Customer_Table c)
        {
            var addrs = c.Customer_Addresses
                     .Where(a => a.fBillAddr == (byte)ThunderAPI.Dto.AddressType.Billing ||
                                 a.fBillAddr == (byte)ThunderAPI.Dto.AddressType.Shipping)
                     .OrderByDescending(a => a.fDefault)
                     .Select(Map).FirstOrDefault();

            return new Customer()
            {
                CreateDate = Convert.ToDateTime(c.CreateDate),
                StudentAccount = (c.StudentAccount ?? "").TrimEnd(),
                Salutation = (c.Salutation ?? "").Trim(),
                FirstName = (c.FirstName ?? "").Trim(),
                LastName = (c.LastName ?? "").Trim(),
                Alias = (c.Alias ?? "").Trim(),
                Email = (c.EMail ?? "").Replace(((char)18).ToString(), "").Trim(),
                CanRent = !c.fCantRent,
                Number = (c.AccountNumber ?? "").TrimEnd(),
                GovernmentIdNumber = (c.GovernmentIDNumber ?? "").Trim(),
                IssuingAgency = (c.GovernmentIDAgency ?? "").Trim(),
                BirthDate = c.BirthDate,
                BadCheckNumber = (c.BadCheckNumber ?? "").Length == 0 ? null : (c.BadCheckNumber ?? "").Trim(),
                Addresses = (addrs == null) ? (new List<Address>()) : (new List<Address>() { addrs }),
                Phones = MapPhone1(c.Customer_Addresses)
            };
        }

        /// <summary>
        /// LF characters are removed, but a street that still contains text is sent with its
        /// original line breaks. For example "1 Main\r\n" becomes "1 Main", and "\r\n" becomes "".
        /// </summary>
        private Address Map(Customer_Address a)
        {
            // Early cleanup. This data might have newlines in it
            var address = (a.Address ?? "").Replace(((char)10).ToString(), "");
            // We want to preserve newlines, but we want to check the properties of the string to determine if it's non-blank
            // so we just remove the newlines and check length.
            var testAddress = address.Replace(((char)13).ToString(), "").Trim();
            // If we stripped out the extra characters and they weren't actually spaces, we want to make sure
            // we send the unadulterated string so the label gets printed properly.
            address = testAddress.Length == 0 ? "" : (a.Address ?? "").Trim();

            var ret = new Address()
            {
                CustomerNumber = (a.Customer_Table.AccountNumber ?? "").TrimEnd(),
                Description = (a.AddrDesc ?? "").Trim(),
                Street = address,
                City = (a.City ?? "").Trim(),
                PostalCode = (a.Zipcode ?? "").Trim(),
                StateAbbr = (a.State ?? "").Trim(),
                UniqueId = a.GuidAddress ?? Guid.Empty,
                IsDefault = (a.fDefault == 1)
            };
            return ret;
        }

        /// <summary>
        /// Only Phone1 of the first address row is exported, whatever its address type or default
        /// flag. No address rows means no phones.
        /// </summary>
        private List<Phone> MapPhone1(IEnumerable<Customer_Address> addresses)
        {
            if (!addresses.Any())
                return new List<Phone>();

            var ret = addresses.First();
            var phone1 = new Phone()
            {
                CustomerNumber = (ret.Customer_Table.AccountNumber ?? "").TrimEnd(),
                Number = (ret.Phone1 ?? "").Trim(),
                Extension = (ret.Ext1 ?? "").Trim(),
                UniqueId = ret.GuidPhone1 ?? Guid.Empty,
                IsDefault = (ret.fDefault == 1)
            };

            return new List<Phone>() { phone1 };
        }
    }
}
