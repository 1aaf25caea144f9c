/*
 * Turns one flat WinPrism result table into either a list of customers or a list of gift cards,
 * depending on the flag given to the constructor. Before reading rows, GetData fetches pending AR
 * account deletions through ThunderExportArAcctDeletion and keeps them in ArAccountDeletion. Rows
 * are walked in order. A gift card row yields at most one ExportGiftCard. Consecutive rows of one
 * customer are folded into one ExportCustomer with its addresses, phones, AR and membership
 * balances and deletion entries. Grouping compares each row with the previous one, so rows of one
 * customer must be adjacent, and columns are located by the ordinals of the nested Column enum.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;

namespace WELTEREN.WPServer.Standard
{
    /// <summary>
    /// Export customers.
    /// </summary>
    public class ThunderExportCustomer : ThunderExportBase
    {
        /// <summary>
        /// List of ar accounts.
        /// </summary>
        public List<ExportArAccountDeletion> ArAccountDeletion { get; set; }

        /// <summary>
        /// List of customers.
        /// </summary>
        public List<ExportCustomer> Customers;

        /// <summary>
        /// List of gift cards.
        /// </summary>
        public List<ExportGiftCard> GiftCards;

        /// <summary>
        /// Return customer info.
        /// </summary>
        public bool ReturnCustomer;
        /// <summary>
        /// Return ar account deletion info.
        /// </summary>
        public bool ReturnArAccountDeletion;

        /// <summary>
        /// Customer constructor.
        /// </summary>
        /// <param name="config">The pos configuration.</param>
        /// <param name="bCustomer">Get customers (true) or gift cards (false).</param>
        public ThunderExportCustomer(ThunderConfigPos config, bool bCustomer) : 
            base(config)
        {
            // This flag only chooses which list GetData returns; both lists are filled from the
            // same rows whatever its value.
            ReturnCustomer = bCustomer;
        }

        /// <summary>
        /// Get the data from WinPrism.
        /// </summary>
        /// <returns>Customers or gift cards.</returns>
        public override object GetData()
        {
            /// Load customer/giftcard information
            var sqlTableCustomers = GetWinPrismData(ThunderExportType.CustomerAndGiftCard);

            /// Look for ar account delete updates in config updates.
            var configUpdates = Config.PosUpdatesWaiting;
            var deletes = configUpdates
                .Join(configUpdates,
                      a => a.Type == (short)ThunderConfigUpdateType.ArAccount_DeleteAcct,
                      b => b.Type == (short)ThunderConfigUpdateType.Customer_Delete,
                      (a, b) => new { aracct = a, cust = b })
                .Where(a => a.aracct.Type == (short)ThunderConfigUpdateType.ArAccount_DeleteAcct &&
                            a.cust.Type == (short)ThunderConfigUpdateType.Customer_Delete &&
                            a.aracct.DeleteKey.Contains(a.cust.DeleteKey));

            /// Get ar account deletions if we have them.
            var arAcctDeletionExport = new ThunderExportArAcctDeletion(Config);
            // The deletions are fetched before the empty-table check below, so ArAccountDeletion
            // is set even when GetData returns null; the finally block disposes the exporter
            // whether or not its GetData throws.
            try
            {
                // The direct cast throws InvalidCastException if the exporter returns another
                // type; a null result casts fine and makes the deletion branch further down skip.
                ArAccountDeletion = (List<ExportArAccountDeletion>)arAcctDeletionExport.GetData();
            }
            finally
            {
                arAcctDeletionExport.Dispose();
            }

            /// Make sure we have data.
            if (sqlTableCustomers == null || sqlTableCustomers.Rows.Count == 0) return null;

            /// Read data rows.
            int nCustId = 0;
            bool isGiftCard = false;
            // Row-to-row state: nCustId1 is the last gift card id seen, nCustId3 the id of the
            // last customer added, nAddrId1b and nPhone1c the last address and phone keys, and
            // nLastAgencyId the final agency id of the previous deletion pass.
            int nCustId1 = 0;
            int nCustId2 = 0;
            int nCustId3 = 0;
            // Advanced only when a customer entry is added, so it points at the newest entry in
            // Customers, which all child lists below are appended to; -1 means no entry yet.
            int nCustIndex = -1;
            int nAddrId1 = 0;
            int nAddrId1b = 0;
            int nPhone1b = 0;
            int nPhone1c = 0;
            int nArAcctId = 0;
            int nMembAcctId = 0;
            int nAgencyId = 0;
            int nLastAgencyId = 0;

            // Each inner catch logs and rethrows, so a bad row is logged there and again here, and
            // the whole export stops: the caller gets the boxed bool false instead of a partial
            // list.
            try
            {
                int nRow = 0;
                // Each row is visited once, and one customer row can feed the customer record and
                // several child lists in the same pass.
                while (nRow < sqlTableCustomers.Rows.Count)
                {
                    // Values are read through ToString and Convert, so a DBNull id becomes an
                    // empty string and Convert.ToInt32 throws, ending the export through the outer
                    // catch.
                    nCustId = Convert.ToInt32(sqlTableCustomers.Rows[nRow][(int)Column.CustomerId].ToString());
                    // A row counts as a gift card only when this column converts to exactly 1; any
                    // other number routes it to the customer branch.
                    isGiftCard = Convert.ToInt32(sqlTableCustomers.Rows[nRow][(int)Column.IsGiftCard].ToString()) == 1;

                    /// Read gift card... there should be no addresses or phones. Want one gift card, we create one gift card record.
                    if (isGiftCard)
                    {
                        // The list is created on the first gift card row, so GiftCards stays null
                        // when the table holds none, and gift card mode then returns null.
                        if (GiftCards == null) GiftCards = new List<ExportGiftCard>();

                        /// If we're not the same as the last record, start a new entry.
                        if (nCustId != nCustId1)
                        {
                            // Only a change of id against the last gift card row adds an entry:
                            // ids 5, 5, 7 give two gift cards, and an id of 0 on the first gift
                            // card row matches the initial value and adds none. Balance, limit,
                            // dates and account number come from the same AR columns that
                            // customers use for their account balances.
                            try
                            {
                                GiftCards.Add(new ExportGiftCard
                                {
                                    Number = sqlTableCustomers.Rows[nRow][(int)Column.Number].ToString(),
                                    CreateDate = Convert.ToDateTime(sqlTableCustomers.Rows[nRow][(int)Column.CreateDate].ToString()),
                                    AccountBalance = new ExportAccountBalance
                                    {
                                        Balance = Convert.ToDecimal(sqlTableCustomers.Rows[nRow][(int)Column.Balance].ToString()),
                                        Limit = sqlTableCustomers.Rows[nRow][(int)Column.Limit] != DBNull.Value ?
                                    Convert.ToDecimal(sqlTableCustomers.Rows[nRow][(int)Column.Limit].ToString()) :
                                    (decimal?)null,
                                        IsActive = Convert.ToInt32(sqlTableCustomers.Rows[nRow][(int)Column.IsActive].ToString()) == 1,
                                        Starts = sqlTableCustomers.Rows[nRow][(int)Column.Starts] != DBNull.Value ?
                                    Convert.ToDateTime(sqlTableCustomers.Rows[nRow][(int)Column.Starts].ToString()) :
                                    (DateTime?)null,
                                        Expires = sqlTableCustomers.Rows[nRow][(int)Column.Expires] != DBNull.Value ?
                                    Convert.ToDateTime(sqlTableCustomers.Rows[nRow][(int)Column.Expires].ToString()) :
                                    (DateTime?)null,
                                        AccountNumber = sqlTableCustomers.Rows[nRow][(int)Column.AccountNumber].ToString()
                                    },
                                    IsDelete = Convert.ToInt32(sqlTableCustomers.Rows[nRow][(int)Column.IsDelete].ToString()) == 1
                                });
                            }
                            catch (Exception luError)
                            {
                                // The rethrow abandons all remaining rows; nothing from this row
                                // is added because the initializer failed before Add ran.
                                Config.Log.LogError(luError);
                                throw;
                            }
                        }
                        // Updated on every gift card row, added or not; customer rows never touch
                        // it, so gift card grouping spans any customer rows lying between gift
                        // card rows.
                        nCustId1 = nCustId;
                    }
                    else
                    {
                        // Created lazily like GiftCards, so Customers stays null when no customer
                        // rows exist.
                        if (Customers == null) Customers = new List<ExportCustomer>();

                        /// If we're not the same as the last record, start a new entry.
                        nCustId2 = nCustId;
                        // Customer id 0 never starts an entry, and a new entry starts only when
                        // the id differs from the last one added: ids 4, 4, 9 give two customers,
                        // the second row for 4 contributing only child data.
                        if (nCustId2 != 0 && nCustId2 != nCustId3)
                        {
                            try
                            {
                                // An empty BadCheckNumber becomes null rather than an empty
                                // string, and BirthDate is null when the column is DBNull.
                                Customers.Add(new ExportCustomer
                                {
                                    CreateDate = Convert.ToDateTime(sqlTableCustomers.Rows[nRow][(int)Column.CreateDate].ToString()),
                                    StudentAccount = sqlTableCustomers.Rows[nRow][(int)Column.StudentAccount].ToString(),
                                    Salutation = sqlTableCustomers.Rows[nRow][(int)Column.Salutation].ToString(),
                                    FirstName = sqlTableCustomers.Rows[nRow][(int)Column.FirstName].ToString(),
                                    LastName = sqlTableCustomers.Rows[nRow][(int)Column.LastName].ToString(),
                                    Alias = sqlTableCustomers.Rows[nRow][(int)Column.Alias].ToString(),
                                    Email = sqlTableCustomers.Rows[nRow][(int)Column.Email].ToString(),
                                    CanRent = Convert.ToInt32(sqlTableCustomers.Rows[nRow][(int)Column.CanRent].ToString()) == 1,
                                    GovernmentIdNumber = sqlTableCustomers.Rows[nRow][(int)Column.GovernmentNumber].ToString(),
                                    IssuingAgency = sqlTableCustomers.Rows[nRow][(int)Column.IssuingAgency].ToString(),
                                    BirthDate = sqlTableCustomers.Rows[nRow][(int)Column.BirthDate] != DBNull.Value ?
                                Convert.ToDateTime(sqlTableCustomers.Rows[nRow][(int)Column.BirthDate].ToString()) :
                                (DateTime?)null,
                                    BadCheckNumber = sqlTableCustomers.Rows[nRow][(int)Column.BadCheckNumber].ToString().Length == 0 ? null : sqlTableCustomers.Rows[nRow][(int)Column.BadCheckNumber].ToString(),
                                    Number = sqlTableCustomers.Rows[nRow][(int)Column.Number].ToString(),
                                    IsDelete = Convert.ToInt32(sqlTableCustomers.Rows[nRow][(int)Column.IsDelete].ToString()) == 1
                                });
                                // Both updates run only after Add succeeds, keeping nCustIndex on
                                // the entry just appended for the address, phone and balance steps
                                // below.
                                nCustId3 = nCustId2;
                                nCustIndex++;
                            }
                            catch (Exception luError)
                            {
                                Config.Log.LogError(luError);
                                throw;
                            }
                        }

                        /// Read addresses if we have them.
                        if (sqlTableCustomers.Rows[nRow][(int)Column.CustomerAddrId].ToString().Length > 0)
                        {
                            nAddrId1 = Convert.ToInt32(sqlTableCustomers.Rows[nRow][(int)Column.CustomerAddrId].ToString());
                            // Address id 0 is skipped, and an address is added only when its id
                            // differs from the last one added; that last id is not cleared when a
                            // new customer starts, so the check relies on address ids differing
                            // between neighbouring customers.
                            if (nAddrId1 != 0 && nAddrId1 != nAddrId1b)
                            {
                                try
                                {
                                    // GuidAddress is unboxed straight to Guid, so the column must
                                    // hold a Guid value, whereas the phone Guid below is parsed
                                    // from text; StateAbbr passes through
                                    // ThunderExportStateAbbreviationMapping before export.
                                    Customers[nCustIndex].Addresses.Add(
                                        new ExportAddress
                                        {
                                            Description = sqlTableCustomers.Rows[nRow][(int)Column.Description].ToString(),
                                            Address = sqlTableCustomers.Rows[nRow][(int)Column.Address1].ToString(),
                                            City = sqlTableCustomers.Rows[nRow][(int)Column.City].ToString(),
                                            PostalCode = sqlTableCustomers.Rows[nRow][(int)Column.PostalCode].ToString(),
                                            StateAbbr = ThunderExportStateAbbreviationMapping(sqlTableCustomers.Rows[nRow][(int)Column.StateAbbr].ToString()),
                                            UniqueId = (Guid)sqlTableCustomers.Rows[nRow][(int)Column.GuidAddress],
                                            IsDefault = Convert.ToInt32(sqlTableCustomers.Rows[nRow][(int)Column.IsDefaultAddress].ToString()) == 1
                                        }
                                    );
                                    // Recorded only after a successful add.
                                    nAddrId1b = nAddrId1;
                                }
                                catch (Exception luError)
                                {
                                    Config.Log.LogError(luError);
                                    throw;
                                }
                            }
                        }
                        /// Read phone number if we have them.
                        if (sqlTableCustomers.Rows[nRow][(int)Column.Phone1].ToString().Length > 0)
                        {
                            // The phone key is taken from the CustomerAddrId column, not from
                            // Phone1, so consecutive rows sharing one address id add one phone;
                            // two rows for address 12 that both carry a phone number give one
                            // phone.
                            nPhone1b = Convert.ToInt32(sqlTableCustomers.Rows[nRow][(int)Column.CustomerAddrId].ToString());
                            if (nPhone1b != 0 && nPhone1b != nPhone1c)
                            {
                                try
                                {
                                    // Every exported phone is marked as default, and its extension
                                    // is the Ext1 text even when that is empty.
                                    Customers[nCustIndex].Phones.Add(
                                        new ExportPhone
                                        {
                                            Number = sqlTableCustomers.Rows[nRow][(int)Column.Phone1].ToString(),
                                            Extension = sqlTableCustomers.Rows[nRow][(int)Column.Ext1].ToString(),
                                            UniqueId = new Guid(sqlTableCustomers.Rows[nRow][(int)Column.GuidPhone1].ToString()),
                                            IsDefault = true
                                        }
                                    );
                                }
                                catch (Exception luError)
                                {
                                    Config.Log.LogError(luError);
                                    throw;
                                }
                            }
                            // Unlike the address key, this is updated whether or not a phone was
                            // added, including when the key is 0.
                            nPhone1c = nPhone1b;
                        }
                        /// Read account balance if we have them.
                        if (sqlTableCustomers.Rows[nRow][(int)Column.AgencyCustId].ToString().Length > 0)
                        {
                            nArAcctId = Convert.ToInt32(sqlTableCustomers.Rows[nRow][(int)Column.AgencyCustId].ToString());
                            // If no customer has been added yet, index 0 is used. A balance is
                            // added only when none already on this customer carries the same
                            // AccountNumber, so the check covers all earlier balances, not only
                            // the last one.
                            if (nCustIndex == -1) nCustIndex = 0;
                            if (Customers[nCustIndex].AccountBalances.All(a => a.AccountNumber != sqlTableCustomers.Rows[nRow][(int)Column.AccountNumber].ToString()))
                            {
                                try
                                {
                                    Customers[nCustIndex].AccountBalances.Add(
                                        new ExportAccountBalance
                                        {
                                            Balance = Convert.ToDecimal(sqlTableCustomers.Rows[nRow][(int)Column.Balance].ToString()),
                                            Limit = sqlTableCustomers.Rows[nRow][(int)Column.Limit] != DBNull.Value ?
                                        Convert.ToDecimal(sqlTableCustomers.Rows[nRow][(int)Column.Limit].ToString()) :
                                        (decimal?)null,
                                            IsActive = Convert.ToInt32(sqlTableCustomers.Rows[nRow][(int)Column.IsActive].ToString()) == 1,
                                            Starts = sqlTableCustomers.Rows[nRow][(int)Column.Starts] != DBNull.Value ?
                                        Convert.ToDateTime(sqlTableCustomers.Rows[nRow][(int)Column.Starts].ToString()) :
                                        (DateTime?)null,
                                            Expires = sqlTableCustomers.Rows[nRow][(int)Column.Expires] != DBNull.Value ?
                                        Convert.ToDateTime(sqlTableCustomers.Rows[nRow][(int)Column.Expires].ToString()) :
                                        (DateTime?)null,
                                            AccountNumber = sqlTableCustomers.Rows[nRow][(int)Column.AccountNumber].ToString()
                                        }
                                    );
                                }
                                catch (Exception luError)
                                {
                                    Config.Log.LogError(luError);
                                    throw;
                                }
                            }
                        }
                        /// Read account deletions if we have them.
                        else if (ArAccountDeletion != null)
                        {
                            // Reached only for rows without an AR account id; it walks the whole
                            // ArAccountDeletion list fetched at the start, and no field of the
                            // current row is used to choose entries.
                            foreach (var account in ArAccountDeletion)
                            {
                                nAgencyId = account.AgencyId;
                                // An entry is added when its AgencyId is nonzero, not yet on this
                                // customer and not equal to nLastAgencyId, the id of the final
                                // list entry from the previous pass. With agency ids 3 and 8, the
                                // first pass adds both, while a later customer's pass adds 3 but
                                // not 8.
                                if (Customers[nCustIndex].ArAccountDeletions.All(a => a.AgencyId != account.AgencyId) &&
                                    nAgencyId != 0 && nAgencyId != nLastAgencyId)
                                {
                                    try
                                    {
                                        // Number keeps up to 25 characters whole, otherwise only
                                        // its first 24 characters, trimmed. Name keeps up to 25
                                        // characters whole, otherwise only the text after position
                                        // 25, trimmed, so a 40-character Name yields its last 15
                                        // characters.
                                        Customers[nCustIndex].ArAccountDeletions.Add(new ExportArAccountDeletion
                                        {
                                            Number = account.Number.Length <= 25 ? account.Number : account.Number.Substring(0, 24).Trim(),
                                            Name = account.Name.Length <= 25 ? account.Name : account.Name.Substring(25, account.Name.Length - 25).Trim(),
                                            IsActive = account.IsActive,
                                            IsDelete = account.IsDelete,
                                            AgencyId = account.AgencyId
                                        }
                                        );
                                    }
                                    catch (Exception luError)
                                    {
                                        Config.Log.LogError(luError);
                                        throw;
                                    }
                                }
                            }
                            // Set once per pass to the AgencyId of the last list entry handled; an
                            // empty list leaves the previous value in place.
                            nLastAgencyId = nAgencyId;
                        }

                        /// Read membership balance if we have them.
                        if (sqlTableCustomers.Rows[nRow][(int)Column.MembAcctId].ToString().Length > 0)
                        {
                            nMembAcctId = Convert.ToInt32(sqlTableCustomers.Rows[nRow][(int)Column.MembAcctId].ToString());
                            // Same index fallback and duplicate rule as for AR balances, keyed on
                            // MembAccountNumber and filled from the Memb columns instead.
                            if (nCustIndex == -1) nCustIndex = 0;
                            if (Customers[nCustIndex].MembershipBalances.All(a => a.AccountNumber != sqlTableCustomers.Rows[nRow][(int)Column.MembAccountNumber].ToString()))
                            {
                                try
                                {
                                    Customers[nCustIndex].MembershipBalances.Add(
                                        new ExportAccountBalance
                                        {
                                            Balance = Convert.ToDecimal(sqlTableCustomers.Rows[nRow][(int)Column.MembBalance].ToString()),
                                            Limit = sqlTableCustomers.Rows[nRow][(int)Column.MembLimit] != DBNull.Value ?
                                        Convert.ToDecimal(sqlTableCustomers.Rows[nRow][(int)Column.MembLimit].ToString()) :
                                        (decimal?)null,
                                            IsActive = Convert.ToInt32(sqlTableCustomers.Rows[nRow][(int)Column.MembIsActive].ToString()) == 1,
                                            Starts = sqlTableCustomers.Rows[nRow][(int)Column.MembStarts] != DBNull.Value ?
                                        Convert.ToDateTime(sqlTableCustomers.Rows[nRow][(int)Column.MembStarts].ToString()) :
                                        (DateTime?)null,
                                            Expires = sqlTableCustomers.Rows[nRow][(int)Column.MembExpires] != DBNull.Value ?
                                        Convert.ToDateTime(sqlTableCustomers.Rows[nRow][(int)Column.MembExpires].ToString()) :
                                        (DateTime?)null,
                                            AccountNumber = sqlTableCustomers.Rows[nRow][(int)Column.MembAccountNumber].ToString()
                                        }
                                    );
                                }
                                catch (Exception luError)
                                {
                                    Config.Log.LogError(luError);
                                    throw;
                                }
                            }

                        }

                        /// Read membership account deletions if we have them.
                        else if (sqlTableCustomers.Rows[nRow].ItemArray[44] != DBNull.Value &&
                            sqlTableCustomers.Rows[nRow].ItemArray[45] != DBNull.Value)
                        {
                            // Reached only when the row has no membership account id. Columns 44
                            // and 45 lie past the last Column member (MembAccountNumber is 43), so
                            // they are read by position, and both must be non-null. No duplicate
                            // check is made, so each such row adds one deletion.
                            try
                            {
                                // CustNumb and MembAcctNumb both come from column 45 with the same
                                // split rule as AR deletions: up to 25 characters go whole to
                                // both, otherwise CustNumb takes the first 24 characters and
                                // MembAcctNumb the text after position 25, each trimmed. Column 44
                                // must convert to an int.
                                Customers[nCustIndex].MembAcctDeletions.Add(
                                    new ExportMembAcctDeletion
                                    {
                                        CustNumb = sqlTableCustomers.Rows[nRow].ItemArray[45].ToString().Length <= 25 ?
                                            sqlTableCustomers.Rows[nRow].ItemArray[45].ToString() :
                                            sqlTableCustomers.Rows[nRow].ItemArray[45].ToString().Substring(0, 24).Trim(),
                                        MembAcctNumb = sqlTableCustomers.Rows[nRow].ItemArray[45].ToString().Length <= 25 ?
                                            sqlTableCustomers.Rows[nRow].ItemArray[45].ToString() :
                                            sqlTableCustomers.Rows[nRow].ItemArray[45].ToString().Substring(25, sqlTableCustomers.Rows[nRow].ItemArray[45].ToString().Length - 25).Trim(),
                                        IsActive = false,
                                        IsDelete = true,
                                        MembAcctId = Convert.ToInt32(sqlTableCustomers.Rows[nRow].ItemArray[44].ToString())
                                    }

                                );
                            }
                            catch (Exception luError)
                            {
                                Config.Log.LogError(luError);
                                throw;
                            }
                        }
                    }
                    // The counter advances after either branch, including rows that added nothing.
                    nRow++;
                }
                // Either list may be null when the table had no rows of that kind; returning
                // object lets both list types pass through the one override.
                return ReturnCustomer ? Customers : (object)GiftCards;
            }
            catch (Exception luError)
            {
                // Failure returns the bool false and raises ErrorCount, while an empty table
                // returns null, so the two outcomes differ in type.
                Config.Log.LogError("ThunderExportCustomer Exception in GetPosUpdateData()");
                Config.Log.LogError(luError);
                ErrorCount++;
                return false;
            }
        }

        /// <summary>
        /// Data columns.
        /// </summary>
        enum Column
        {
            /// <summary>
            /// Each member's value is the ordinal of a column in the result table, from CustomerId
            /// at 0 to MembAccountNumber at 43, so this order must match the table's column order;
            /// inserting a member shifts every later column.
            /// </summary>
            CustomerId,                 /// unique customer id
            IsGiftCard,                 /// customer is a gift card
            CreateDate,                 /// create date
            StudentAccount,             /// customer student account
            Salutation,                 /// customer salutation
            FirstName,                  /// first name
            LastName,                   /// last name
            Alias,                      /// alias/additional
            Email,                      /// email address
            CanRent,                    /// can rent
            GovernmentNumber,           /// government id number
            IssuingAgency,              /// issuing agency for govt id number
            BirthDate,                  /// customer birth date
            BadCheckNumber,             /// bad check number
            Number,                     /// customer number
            IsDelete,                   /// customer is deleted
            CustomerAddrId,             /// customer address id
            Description,                /// address description
            Address1,                   /// address 1
            City,                       /// city
            PostalCode,                 /// postal code
            StateAbbr,                  /// state abbreviation
            GuidAddress,                /// guid for address
            IsDefaultAddress,           /// Is it the default address?
            Phone1,                     /// phone number 1
            Ext1,                       /// phone extension
            GuidPhone1,                 /// guid for phone
            AgencyCustId,               /// Ar account id
            Balance,                    /// Ar account balance
            Limit,                      /// Ar account credit limit
            IsActive,                   /// Ar account is active
            Starts,                     /// Ar account starts date
            Expires,                    /// Ar account expires date
            AccountNumber,              /// Ar account number
            fARGiftCertificate,         /// Ar account is a gift card
            CustomerID,                 /// is delete key contains customerid
            fDefault,                   /// isDefault
            MembAcctId,                 /// Membership account id
            MembBalance,                /// Membership account balance
            MembLimit,                  /// Membership account credit limit
            MembIsActive,               /// Membership account is active
            MembStarts,                 /// Membership account starts date
            MembExpires,                /// Membership account expires date
            MembAccountNumber,          /// Membership account number
        }
    }
}
