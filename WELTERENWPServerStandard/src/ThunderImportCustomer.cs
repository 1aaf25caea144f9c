/*
 * Turns a list of ImportCustomer records into five in-memory tables and sends them in one call to
 * stored procedure ThunderImportCustomerOnly as table-valued parameters. The base Execute runs
 * CreateImportTable, LoadImportTable, ValidateImportTable and ApplyImportTable in that order and
 * stops at the first false. Rows of one customer are tied together across tables by a GUID pair
 * made in LoadExportCustomer. Each failure or duplicate finding raises ErrorCount, which
 * ThunderImport.ImportCustomer checks after Execute. An instance serves one run, because
 * CreateImportTable adds its columns to the same tables each time it runs.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.ServiceModel;
using System.ServiceModel.Description;
using System.ServiceModel.Security;
using System.Text;


namespace WELTEREN.WPServer.Standard
{
    class ThunderImportCustomer : ThunderImportBase
    {
        /// <summary>
        /// When its CheckPoint is "Code", ApplyImportTable returns true before touching the
        /// database, while table creation, loading and validation still run.
        /// </summary>
        private readonly ThunderImportExport.FitData _fitData;

        /// <summary>
        /// Filled by the caller after construction. Null entries are skipped when rows are loaded.
        /// </summary>
        public List<ImportCustomer> Customers = new List<ImportCustomer>();
        #region Methods

        /// <summary>
        /// Tables start with no columns. Rows are added by position, so the column order set in
        /// CreateImportTable must match the object arrays built in LoadExportCustomer.
        /// </summary>
        private readonly DataTable _importTableCustomer = new DataTable("ThunderCustomer");
        private readonly DataTable _importTableCustomerAddress = new DataTable("ThunderCustomerAddress");
        private readonly DataTable _importTableCustomerPhone = new DataTable("ThunderCustomerPhone");
        private readonly DataTable _importTableCustomerMembership = new DataTable("ThunderCustomerMembership");
        private readonly DataTable _importTableCustomerAccounts = new DataTable("ThunderCustomerAccounts");

        public ThunderImportCustomer(ThunderConfig config, string fileName, ThunderImportExport.FitData fitData)
            : base(config, fileName)
        {
            _fitData = fitData;
        }

        public void Thisisatest()
        {
        }
        protected override Boolean CreateImportTable()
        {
            try
            {
                // A second call on the same instance would add columns whose names already exist,
                // which the column collection rejects with an exception; that exception is caught,
                // logged and counted here.
                _importTableCustomer.Columns.AddRange(new DataColumn[] 
                {
                    new DataColumn("CreateDate", typeof(DateTime)) {AllowDBNull = false},
                    new DataColumn("StudentAccount", typeof(String)) {AllowDBNull = true},
                    new DataColumn("Salutation", typeof(String)) {AllowDBNull = true},
                    new DataColumn("FirstName", typeof(String)) {AllowDBNull = true},
                    new DataColumn("LastName", typeof(String)) {AllowDBNull = true},
                    new DataColumn("Alias", typeof(String)) {AllowDBNull = true},
                    new DataColumn("Email", typeof(String)) {AllowDBNull = true},
                    new DataColumn("CanRent", typeof(Boolean)) {AllowDBNull = true},
                    new DataColumn("Number", typeof(String)) {AllowDBNull = false},
                    new DataColumn("GovernmentIdNumber", typeof(String)) {AllowDBNull = true},
                    new DataColumn("IssuingAgency", typeof(String)) {AllowDBNull = true},
                    new DataColumn("BirthDate", typeof(DateTime)) {AllowDBNull = true},
                    new DataColumn("GuidMaster", typeof(Guid)) {AllowDBNull = false},
                    new DataColumn("GuidCustomer", typeof(Guid)) {AllowDBNull = false},
                });

                _importTableCustomerAddress.Columns.AddRange(new DataColumn[]
                {
                    new DataColumn("Description", typeof(String)) {AllowDBNull = true},
                    new DataColumn("Address1", typeof(String)) {AllowDBNull = true},
                    new DataColumn("City", typeof(String)) {AllowDBNull = true},
                    new DataColumn("State", typeof(String)) {AllowDBNull = true},
                    new DataColumn("Country", typeof(String)) {AllowDBNull = true},
                    new DataColumn("PostalCode", typeof(String)) {AllowDBNull = true},
                    new DataColumn("GuidMaster", typeof(Guid)) {AllowDBNull = false},
                    new DataColumn("GuidCustomer", typeof(Guid)) {AllowDBNull = false},
                    new DataColumn("GuidCustomerAddress", typeof(Guid)) {AllowDBNull = false}
                });

                // Each phone row names its address through GuidCustomerAddress, which
                // LoadExportCustomer always fills, using a placeholder address when needed.
                _importTableCustomerPhone.Columns.AddRange(new DataColumn[]
                {
                    new DataColumn("Number", typeof(String)) {AllowDBNull = true},
                    new DataColumn("Extension", typeof(String)) {AllowDBNull = true},
                    new DataColumn("GuidMaster", typeof(Guid)) {AllowDBNull = false},
                    new DataColumn("GuidCustomer", typeof(Guid)) {AllowDBNull = false},
                    new DataColumn("GuidCustomerAddress", typeof(Guid)) {AllowDBNull = false},
                    new DataColumn("GuidCustomerPhone", typeof(Guid)) {AllowDBNull = false}
                });

                // Accounts link only to the customer, through GuidMaster and GuidCustomer, and
                // AccountBalanceId is kept as text.
                _importTableCustomerAccounts.Columns.AddRange(new DataColumn[]
                {
                    new DataColumn("AccountBalanceId", typeof(String)) {AllowDBNull = false},
                    new DataColumn("AccountNumber", typeof(String)) {AllowDBNull = false},
                    new DataColumn("Balance", typeof(Decimal)) {AllowDBNull = false},
                    new DataColumn("Limit", typeof(Decimal)) {AllowDBNull = true},
                    new DataColumn("IsActive", typeof(Boolean)) {AllowDBNull = false},
                    new DataColumn("Starts", typeof(DateTime)) {AllowDBNull = true},
                    new DataColumn("Expires", typeof(DateTime)) {AllowDBNull = true},
                    new DataColumn("GuidMaster", typeof(Guid)) {AllowDBNull = false},
                    new DataColumn("GuidCustomer", typeof(Guid)) {AllowDBNull = false}
                });

                // Besides the GUID pair, membership rows carry the customer's Number as
                // CustomerNumber.
                _importTableCustomerMembership.Columns.AddRange(new DataColumn[]
                {
                    new DataColumn("AccountNumber", typeof(String)) {AllowDBNull = false},
                    new DataColumn("CustomerNumber", typeof(String)) {AllowDBNull = false},
                    new DataColumn("MembershipAccountNumber", typeof(String)) {AllowDBNull = false},
                    new DataColumn("GuidMaster", typeof(Guid)) {AllowDBNull = false},
                    new DataColumn("GuidCustomer", typeof(Guid)) {AllowDBNull = false}
                });


                return true;
            }
            catch (Exception e)
            {
                LogException(e);

                ErrorCount++;
                return false;
            }
        }

        /// <summary>
        /// One exception stops loading. Rows already added stay in the tables, but Execute stops
        /// before ApplyImportTable, so they are never sent.
        /// </summary>
        protected override Boolean LoadImportTable()
        {
            Int32 rowCount = 0;
            try
            {
                foreach (ImportCustomer cust in Customers)
                {
                    rowCount = 0;
                    LoadExportCustomer(cust);
                    rowCount++;
                }

                return true;
            }
            catch (Exception e)
            {
                LogException(e);
                ErrorCount++;
                return false;
            }
        }

        protected override Boolean ValidateImportTable()
        {
            try
            {
                // Calls ThunderImportSaleValidate without parameters, and a CommandTimeout of 0
                // lets the call run without a time limit. Convert.ToInt32 maps a null scalar (no
                // rows) to 0, which passes.
                SqlCommand command = new SqlCommand("ThunderImportSaleValidate", Config.GetSqlConnection())
                                         {
                                             CommandType = CommandType.StoredProcedure,
                                             CommandTimeout = 0
                                         };

                switch (Convert.ToInt32(command.ExecuteScalar()))
                {
                    case 0:
                        return true;
                    // Result 1 means duplicates. Their ids from ThunderImportSaleGetDuplicates are
                    // logged and ErrorCount rises, yet true is returned so ApplyImportTable still
                    // sends the remaining records. Any value other than 0 or 1 also passes.
                    case 1:
                        Config.Log.LogError(FileName);
                        Config.Log.LogError("-Duplicate Transaction/s Found");
                        Config.Log.LogError("-Duplicate Transaction/s Ignored");
                        Config.Log.LogError("-Duplicate List:");

                        command = new SqlCommand("ThunderImportSaleGetDuplicates", Config.GetSqlConnection())
                                      {
                                          CommandType = CommandType.StoredProcedure,
                                          CommandTimeout = 0
                                      };

                        SqlDataReader dataReader = command.ExecuteReader();

                        while (dataReader.Read())
                        {
                            // Each duplicate is read from the first column as a string, so that
                            // column must hold text.
                            Config.Log.LogError("-" + dataReader.GetString(0));
                        }

                        // The reader is closed before any later command runs on the connection
                        // from Config.GetSqlConnection.
                        dataReader.Close();
                        Config.Log.LogError("-Any remaining Transactions processed.");
                        ErrorCount++;
                        return true;
                    default:
                        return true;
                }
            }
            catch (Exception e)
            {
                LogException(e);
                ErrorCount++;
                return false;
            }
        }

        protected override Boolean ApplyImportTable()
        {
            
            if (_fitData != null)
            {
                if (_fitData.CheckPoint == "Code")
                    return true;
            }

            try
            {
                SqlCommand command = new SqlCommand("ThunderImportCustomerOnly", Config.GetSqlConnection())
                                         {
                                             CommandType = CommandType.StoredProcedure,
                                             CommandTimeout = 0
                                         };

                // A DataTable given as a SqlParameter value is sent as a table-valued parameter,
                // so all five tables go in this one call. Such parameters are matched by column
                // order, so the order set in CreateImportTable matters here too.
                command.Parameters.Add(new SqlParameter("@ImportCustomer", _importTableCustomer));
                command.Parameters.Add(new SqlParameter("@ImportCustomerAddress", _importTableCustomerAddress));
                command.Parameters.Add(new SqlParameter("@ImportCustomerPhone", _importTableCustomerPhone));
                command.Parameters.Add(new SqlParameter("@ImportCustomerAccounts", _importTableCustomerAccounts));
                command.Parameters.Add(new SqlParameter("@ImportCustomerMemberships", _importTableCustomerMembership));

                command.ExecuteNonQuery();
            }
            catch (Exception e)
            {
                LogException(e);
                ErrorCount++;
                return false;
            }
            return true;
        }

        /// <summary>
        /// Each call adds one customer row, at most one address row and one phone row, and one row
        /// per account and per membership, all stamped with two new GUIDs. For example, a customer
        /// with two addresses, no phones and one account gives one customer row, one address row
        /// (the first address), no phone row and one account row.
        /// </summary>
        protected void LoadExportCustomer(ImportCustomer cust)
        {
            if (cust == null) return;

            Guid guidMaster = Guid.NewGuid();
            Guid guidCustomer = Guid.NewGuid();

            // A null BirthDate is written as DBNull.Value; the other values go in as given.
            _importTableCustomer.Rows.Add(new Object[] 
            {
                cust.CreateDate,
                cust.StudentAccount,
                cust.Salutation,
                cust.FirstName,
                cust.LastName,
                cust.Alias,
                cust.Email,
                cust.CanRent,
                cust.Number,
                cust.GovernmentIdNumber,
                cust.IssuingAgency,
                cust.BirthDate == null ? (Object)DBNull.Value : cust.BirthDate,
                guidMaster,
                guidCustomer
            });

            // A customer with neither addresses nor phones gets no address or phone row.
            if (cust.Addresses != null || cust.Phones != null)
            {
                Guid guidCustomerAddress;
                // When Addresses is null or empty but Phones is not null, a placeholder address
                // row holding only GUIDs is added so the phone row has an address GUID to point
                // at. An empty Addresses list with null Phones adds the same placeholder.
                if (cust.Addresses == null || !cust.Addresses.Any())
                {
                    guidCustomerAddress = Guid.NewGuid();
                    _importTableCustomerAddress.Rows.Add(new Object[]
                    {
                        DBNull.Value,
                        DBNull.Value,
                        DBNull.Value,
                        DBNull.Value,
                        DBNull.Value,
                        DBNull.Value,
                        guidMaster,
                        guidCustomer,
                        guidCustomerAddress
                    });          
                }
                else
                {
                    // Addresses holds at least one entry here.
                    ImportAddress cAddress = cust.Addresses.FirstOrDefault();
                    // The address GUID comes from the record's UniqueId rather than from a new
                    // GUID. Any addresses after the first are not loaded.
                    guidCustomerAddress = cAddress.UniqueId;
                    _importTableCustomerAddress.Rows.Add(new Object[]
                    {
                        cAddress.Description,
                        cAddress.Address,
                        cAddress.City,
                        cAddress.State,
                        cAddress.Country,
                        cAddress.PostalCode,    
                        guidMaster,
                        guidCustomer,
                        guidCustomerAddress
                    });  
                    
                }

                // Only the first phone is added, when there is one.
                ImportPhone phone = cust.Phones == null ? null : cust.Phones.FirstOrDefault();
                // The phone is linked to whichever address GUID was chosen above, real or
                // placeholder, and keeps its own UniqueId.
                if (phone != null)
                {
                    _importTableCustomerPhone.Rows.Add(new Object[]
                    {
                        phone.Number,
                        phone.Extension,
                        guidMaster,
                        guidCustomer,
                        guidCustomerAddress,
                        phone.UniqueId
                    });
                }
            }

            ImportCustomerAccount[] customerAccounts = cust.CustomerAccounts;
            // A null CustomerAccounts array adds nothing; otherwise each account becomes one row.
            if (customerAccounts != null)
            {
                foreach (ImportCustomerAccount customerAccount in customerAccounts)
                {
                    _importTableCustomerAccounts.Rows.Add(new Object[]
                    {
                        customerAccount.AccountBalanceId,
                        customerAccount.AccountNumber,
                        customerAccount.Balance,
                        customerAccount.Limit,
                        customerAccount.IsActive,
                        customerAccount.Starts,
                        customerAccount.Expires,
                        guidMaster,
                        guidCustomer
                    });
                }
            }

            if (cust.CustomerMemberships == null) return;
            ImportCustomerMembership[] customerMemberships = cust.CustomerMemberships;
            if (customerMemberships == null) return;
            // The membership's CustomerMembershipBalanceId fills the AccountNumber column, and the
            // customer's Number fills CustomerNumber.
            foreach (ImportCustomerMembership customerMembership in customerMemberships)
            {
                _importTableCustomerMembership.Rows.Add(new Object[]
                {
                    customerMembership.CustomerMembershipBalanceId,
                    cust.Number,
                    customerMembership.MembershipAccountNumber,
                    guidMaster,
                    guidCustomer
                    
                });
            }
        }

        /// <summary>
        /// Strips CR, LF and tab from the message, then logs it in pieces of at most 250
        /// characters. For example, 600 characters become lines of 250, 250 and 100, and an empty
        /// message logs nothing. An exception raised while logging is itself logged.
        /// </summary>
        protected void LogException(Exception e)
        {
            try
            {
                String xLine = e.Message;
                xLine = xLine.Replace("\r", "");
                xLine = xLine.Replace("\n", "");
                xLine = xLine.Replace("\t", "");

                Int32 p = xLine.Length;
                while (p > 0)
                {
                    String x = xLine.Substring(0, (p < 250) ? p : 250);
                    Config.Log.LogError(x);
                    xLine = xLine.Substring((p < 250) ? p : 250);
                    p = xLine.Length;
                }
            }
            catch (Exception ex)
            {
                Config.Log.LogError(ex);
            }
        }
        #endregion
    }
}
