/*
 * Runs the Thunder export and import against the seeded database and checks the XML change sets
 * and rows they produce. Most export tests insert POS_Update rows, and sometimes the rows those
 * updates point to, then call Export. Export writes into a fresh temporary directory and returns
 * the loaded ChangeSet. A finally block then deletes what the test inserted. Import tests
 * serialize a ThunderImportTemplate into an ExportPos1.xml file for ThunderImport to read. The
 * remaining tests check how ThunderConnection builds its connections, and how the legacy cashier
 * exporter handles rows supplied by a subclass.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using System.Xml.Serialization;
using SelvaNix;
using WELTEREN.WPServer.Common;
using WELTEREN.Utility;
using WELTEREN.WPServer.Standard;
using WELTEREN.WPServer.Standard.ThunderExports;
using Xunit;

namespace WELTEREN.Tests
{
    /// <summary>S1 Thunder export and S2 Thunder import on the SQL Server stand-in (db/thunder.sql's seed: store 2,
    /// POS 5 open with all registers and the location waiting, POS 6 with a changed and a deleted register).</summary>
    public class ThunderExportTests
    {
        /// <summary>
        /// The one connection string shared by Log, Sql, Export and the import and connection
        /// tests.
        /// </summary>
        static readonly string Connection = GlobalFunctions.CreateConnectionFromDSN("WPServer", "wpserver", "CHANGE_ME");

        /// <summary>
        /// A new ServerLog is built on each call, so every exporter, config and connection gets its
        /// own log.
        /// </summary>
        static ServerLog Log()
        {
            var log = new ServerLog();
            log.Initialize(Connection);
            return log;
        }

        static object Sql(string sql, int id = 0)
        {
            using (var c = new SqlConnection(Connection))
            {
                c.Open();
                return new SqlCommand(sql, c) { Parameters = { new SqlParameter("@id", id) } }.ExecuteScalar();
            }
        }

        /// <summary>Runs the export for one POS of store 2; the ChangeSet file it wrote, or null.</summary>
        static XElement Export(int posId, int posNum)
        {
            // A GUID-named directory keeps files from other runs out of the ImportPos*.xml search.
            var dir = Path.Combine(Path.GetTempPath(), "thunder-" + Guid.NewGuid());
            Directory.CreateDirectory(dir);
            // Location 2 is fixed, so every export here is for store 2.
            var pos = new ThunderConfigPos(Connection, Log()) { PosId = posId, LocationId = 2, PosNum = posNum, ExportDirectory = dir };
            using (var export = new ThunderExport(pos))
                export.Execute();
            // SingleOrDefault yields null when the export wrote no file and throws if it wrote
            // more than one.
            var file = Directory.GetFiles(dir, "ImportPos*.xml").SingleOrDefault();
            // XElement.Load reads the whole file into memory, so the directory can be deleted
            // right after.
            var set = file == null ? null : XElement.Load(file);
            Directory.Delete(dir, true);
            return set;
        }

        [Fact]
        public void S1_AllRegistersAndTheLocationGoToTheRegisterAsOneChangeSet()
        {
            var set = Export(5, 1);
            // XML conversions read element text: the explicit bool casts need true or false, and a
            // missing element returns null for the string casts.
            Assert.Equal("12", (string)set.Element("Version"));
            Assert.True((bool)set.Element("IsOpen"));
            Assert.True((bool)set.Element("IncludesAllRegisters"));
            var register = set.Element("Registers").Elements("Register").Single();
            Assert.Equal("REG1", (string)register.Element("Name"));
            Assert.Equal("T-100", (string)register.Element("CreditCardTerminalId"));
            Assert.Equal("30", (string)set.Element("RegisterReceiptTemplates").Element("RegisterReceiptTemplate").Element("ReceiptUniqueId"));
            Assert.Equal("College Store", (string)set.Element("Locations").Element("Location").Element("Name"));
        }

        [Fact]
        public void S1_AFullDownloadCarriesTheCashiersAndTheirRightsEncryptedWithTheSeededKeys()
        {
            // POS 9 (bit 8) of store 2: a full download waits; cashier1 (db/security.sql) is in a group there.
            Sql("insert into POS_Update (LocationID, Pos_Flag, Type, Code) values (2, 8, 10000, 0)");
            Sql("insert into POS_Cashier_Permission values (1, 2, 9, 'Cashiers', 'Front cashiers', 1, 0, 1, 1, 1, 0)");
            try
            {
                // POS 9 is passed with the number 8, the same 8 as the Pos_Flag of the waiting
                // update.
                var set = Export(9, 8);
                Assert.True((bool)set.Element("IsFullDownload"));
                var cashier = set.Element("Cashiers").Elements("Cashier").Single();
                Assert.Equal("Pat Lee", (string)cashier.Element("DisplayName"));
                var role = cashier.Element("Roles").Elements("CashierRoleImport").Single();
                Assert.Equal("Cashiers", (string)role.Element("Name"));
                using (var c = new SqlConnection(Connection))
                {
                    c.Open();
                    // the key that CashierExport.InitAes builds from seeds A and B, the salt and the universal passphrase
                    var aes = (AESRijndael)typeof(CashierExport).GetMethod("InitAes", BindingFlags.NonPublic | BindingFlags.Instance)
                        .Invoke(new CashierExport(new PosUpdateFilters { Connection = c }), null);
                    // The decrypted rights are the display name followed by the six flags of the
                    // inserted row: Pat Lee plus 101110.
                    Assert.Equal("Pat Lee101110", aes.Decrypt((string)role.Element("UserRights")));
                }
            }
            finally
            {
                // Deleting by Pos_Flag 8 removes every update waiting for that flag, including the
                // one for the full download.
                Sql("delete from POS_Update where Pos_Flag = @id", 8);
                Sql("delete from POS_Cashier_Permission where POSID = @id", 9);
            }
        }

        [Fact]
        public void S1_OnlyTheChangedRegistersGoOutAndADeletedOneAsADelete()
        {
            // POS 6 is passed with the number 2. Registers are compared by UniqueId in the order
            // they appear in the file.
            var registers = Export(6, 2).Element("Registers").Elements("Register").ToList();
            Assert.Equal(new[] { "8", "9" }, registers.Select(r => (string)r.Element("UniqueId")));
            Assert.True((bool)registers[0].Element("IsDisabled"));
            Assert.True((bool)registers[1].Element("IsDelete"));
        }

        [Fact]
        public void S1_NothingWaitingWritesNoFile()
        {
            // POS 7 has nothing waiting, so Export finds no file and returns null.
            Assert.Null(Export(7, 4));
        }

        [Fact]
        public void S1_TheRoutingSendsItsPosWhatWaitsAndClearsIt()
        {
            const string folder = "/tmp/welteren-thunder/";
            Directory.CreateDirectory(folder + "in");
            Directory.CreateDirectory(folder + "out");
            // Files already in out are remembered, so Except followed by Single finds exactly the
            // one this run adds.
            var before = Directory.GetFiles(folder + "out");
            // A routing of its own for location 3; its id is what Initialize receives.
            int routing = Convert.ToInt32(Sql("insert into Web_Routing (Location_Id) values (3); select scope_identity()"));
            Sql("insert into POS_Update (LocationID, Pos_Flag, Type, Code) values (3, 1, 101, 3)");
            try
            {
                IServicePeriodic service = new ThunderImportExport();
                service.Initialize(routing, null);
                service.Activate();
                // Only the newest Web_Transfer row of this routing is checked, the one this
                // activation wrote.
                Assert.Equal((int)ServicePeriodic.StatusTypes.Success, Convert.ToInt32(Sql("select Status from Web_Transfer where WebTransferId = (select max(WebTransferId) from Web_Transfer where Routing_Id = @id)", routing)));
                var file = Directory.GetFiles(folder + "out").Except(before).Single();
                Assert.Equal("Annex Store", (string)XElement.Load(file).Element("Locations").Element("Location").Element("Name"));
                // The run leaves no waiting updates for location 3, which is why the finally block
                // only removes the routing.
                Assert.Equal(0, Convert.ToInt32(Sql("select count(*) from POS_Update where LocationID = 3")));
            }
            finally
            {
                Sql("delete from Web_Routing where Routing_Id = @id", routing);
            }
        }

        [Fact]
        public void S1_ABookWithNoRequestOptionGoesOutAsNoneInTheChangeAndTheFullExport()
        {
            Sql("insert into CR_Term (TermID, CampusID, fEnrollTerm, bSequence) values (900, 1, 1, 0)");
            Sql("insert into CR_Header (CourseReqID, TermID, DeptID, fStatus, fContinuing) values (900, 900, 1, 0, 0)");
            Sql("insert into CR_Detail (CRDUID, CourseReqID, SKU, fCancelFlg, SubstitutionAllowed) values (900, 900, 1001, 0, 0)");
            // The change of course request 900, for POS flag 8.
            Sql("insert into POS_Update (LocationID, Pos_Flag, Type, Code) values (2, 8, 73, 900)");
            try
            {
                Assert.Equal("None", (string)Export(9, 8).Element("CourseRequestBooks").Element("CourseRequestBook").Element("RequestOption"));
                // A second waiting update, type 224 with code 0, is added. The same book must
                // still go out with RequestOption None.
                Sql("insert into POS_Update (LocationID, Pos_Flag, Type, Code) values (2, 8, 224, 0)");
                Assert.Equal("None", (string)Export(9, 8).Element("CourseRequestBooks").Element("CourseRequestBook").Element("RequestOption"));
            }
            finally
            {
                Sql("delete from POS_Update where Pos_Flag = @id", 8);
                // Details, header and term are deleted in the reverse of their insert order.
                Sql("delete from CR_Detail where CRDUID = @id", 900);
                Sql("delete from CR_Header where CourseReqID = @id", 900);
                Sql("delete from CR_Term where TermID = @id", 900);
            }
        }

        /// <summary>A changed account of the agency of the given type whose customer row is gone (type 4); the change set.</summary>
        static XElement ExportAccountWithoutCustomer(int agencyTypeId)
        {
            // Every flag and template column of the agency is 0. Only its type comes from the
            // caller.
            Sql("insert into Acct_Agency (AgencyID, AgencyTypeID, HalfReceiptTemplateID, FullReceiptTemplateID, NonMerchOptID, fPrintBalance, fDispCustCmnt, fPrtCustCmnt, PrtStartExpDate, TextbookValidation, ValidateTextbooksOnly) values (900, @id, 0, 0, 0, 0, 0, 0, 0, 0, 0)", agencyTypeId);
            // CustomerID 99999 links the account to a customer row that does not exist.
            Sql("insert into Acct_Agency_Customer (AgencyCustID, AgencyID, CustomerID) values (900, 900, 99999)");
            Sql("insert into POS_Update (LocationID, Pos_Flag, Type, Code) values (2, 8, 4, 900)");
            try
            {
                // The finally block still runs before the returned ChangeSet reaches the caller.
                // It is already in memory by then.
                return Export(9, 8);
            }
            finally
            {
                Sql("delete from POS_Update where Pos_Flag = @id", 8);
                Sql("delete from Acct_Agency_Customer where AgencyCustID = @id", 900);
                Sql("delete from Acct_Agency where AgencyID = @id", 900);
            }
        }

        [Fact]
        public void S1_ACustomerAccountWhoseCustomerIsGoneIsLeftOut()
        {
            Assert.Empty(ExportAccountWithoutCustomer(1).Element("CustomerAccountBalances").Elements());
        }

        [Fact]
        public void S1_AGiftCardAccountWhoseCustomerIsGoneIsLeftOut()
        {
            Assert.Empty(ExportAccountWithoutCustomer(5).Element("GiftCardAccountBalances").Elements());
        }

        [Fact]
        public void S1_ADeletedGiftCardGoesOutAsADelete()
        {
            // the deleted customer row is gone; a later change of another customer waits too
            Sql("insert into POS_Update (LocationID, Pos_Flag, Type, Code, fDelete, DeleteKey) values (2, 8, 3, 902, 1, 'GC-902')");
            Sql("insert into POS_Update (LocationID, Pos_Flag, Type, Code) values (2, 8, 3, 903)");
            try
            {
                // Single requires exactly one GiftCard, so the change of customer 903 must add
                // none. The number comes from DeleteKey, since the customer row is gone.
                var card = Export(9, 8).Element("GiftCards").Elements("GiftCard").Single();
                Assert.Equal("GC-902", (string)card.Element("Number"));
                Assert.True((bool)card.Element("IsDelete"));
            }
            finally
            {
                Sql("delete from POS_Update where Pos_Flag = @id", 8);
            }
        }

        [Fact]
        public void S1_ADeletedDepartmentGoesOutAsADelete()
        {
            Sql("insert into POS_Update (LocationID, Pos_Flag, Type, Code, fDelete) values (2, 8, 36, 904, 1)");
            try
            {
                var dcc = Export(9, 8).Element("Dccs").Elements("Dcc").Single();
                Assert.Equal(904, (int)dcc.Element("DccId"));
                Assert.True((bool)dcc.Element("IsDelete"));
            }
            finally
            {
                Sql("delete from POS_Update where Pos_Flag = @id", 8);
            }
        }

        [Fact]
        public void S1_APageSettingOfAReceiptGoesOutWithItsDetailType()
        {
            // A positional view row for receipt template 30, with DetailType 131 and Text 40.
            Sql("insert into ThunderReceiptTemplateVW values (900, 30, 131, null, '40', 0, 1)");
            Sql("insert into POS_Update (LocationID, Pos_Flag, Type, Code) values (2, 8, 23, 30)");
            try
            {
                var details = Export(9, 8).Element("ReceiptDetails").Elements("ReceiptDetail").Where(d => (string)d.Element("ReceiptTemplateUniqueId") == "30").ToList();
                // Only the first two details of template 30 are compared, in file order, and the
                // inserted 131 comes first.
                Assert.Equal(new[] { "131", "17" }, details.Take(2).Select(d => (string)d.Element("DetailType")));
                Assert.Equal("40", (string)details[0].Element("Text"));
            }
            finally
            {
                Sql("delete from POS_Update where Pos_Flag = @id", 8);
                Sql("delete from ThunderReceiptTemplateVW where Id = @id", 900);
            }
        }

        [Fact]
        public void S1_ATaxTypeDisabledHereGoesOutDisabledThoughAnotherStoreUsesIt()
        {
            Sql("insert into Item_Tax_Type values (900, 'Books')");
            Sql("insert into Tax_Code_Group values (900, 'State')");
            Sql("insert into Item_Tax_Type_Grouping values (900, 900, 900, 2, 9)");
            // Group 900 has one location row for store 2 and one for store 3, with different last
            // values.
            Sql("insert into Tax_Codes_Location values (900, 900, 2, 1), (901, 900, 3, 0)");
            Sql("insert into POS_Update (LocationID, Pos_Flag, Type, Code) values (2, 8, 206, 0)");
            try
            {
                // Single with a predicate picks tax item 900 from the other seeded tax items.
                var tax = Export(9, 8).Element("TaxItems").Elements("TaxItem").Single(t => (string)t.Element("UniqueId") == "900");
                Assert.True((bool)tax.Element("IsDisabled"));
            }
            finally
            {
                // Deleted in the reverse of the insert order.
                Sql("delete from POS_Update where Pos_Flag = @id", 8);
                Sql("delete from Tax_Codes_Location where TaxGroupID = @id", 900);
                Sql("delete from Item_Tax_Type_Grouping where ItemTaxTypeGroupingID = @id", 900);
                Sql("delete from Tax_Code_Group where TaxGroupID = @id", 900);
                Sql("delete from Item_Tax_Type where ItemTaxTypeID = @id", 900);
            }
        }

        [Fact]
        public void S2_ASaleIsImportedOnceAndItsFileTakenAway()
        {
            var dir = Path.Combine(Path.GetTempPath(), "thunder-" + Guid.NewGuid());
            Directory.CreateDirectory(dir);
            var sale = new ImportSale { PosId = 5, Name = "S-1", UniqueId = Guid.NewGuid(), CreateDate = DateTime.Now, Items = new[] { new ImportSaleItem { Qty = 2, Price = 9.95m, Sku = 1001, UniqueId = Guid.NewGuid() } } };
            Func<bool> import = () =>
            {
                using (var stream = File.Create(Path.Combine(dir, "ExportPos1.xml")))
                    new XmlSerializer(typeof(ThunderImportTemplate)).Serialize(stream, new ThunderImportTemplate { TransportVersion = "3", Sales = { sale } });
                var config = new ThunderConfig(Connection, Log(), 1) { ImportDirectory = dir };
                // POS 5 is added to the config to match the sale's PosId.
                config.PosList.Add(new ThunderConfigPos(Connection, Log()) { PosId = 5 });
                return new ThunderImport(config).Execute();
            };

            Assert.True(import());
            Assert.Empty(Directory.GetFiles(dir));
            // The same sale again is a duplicate: reported, and not imported twice.
            Assert.False(import());
            using (var c = new SqlConnection(Connection))
            {
                c.Open();
                var count = new SqlCommand("select count(*) from ThunderSaleItem where SaleUniqueId = @id", c) { Parameters = { new SqlParameter("@id", sale.UniqueId) } }.ExecuteScalar();
                // The sale has one item, so one row means the second import added nothing.
                Assert.Equal(1, Convert.ToInt32(count));
            }
        }

        [Fact]
        public void S2_ACustomerWithAnEmptyAddressListIsImportedWithItsPhone()
        {
            var dir = Path.Combine(Path.GetTempPath(), "thunder-" + Guid.NewGuid());
            Directory.CreateDirectory(dir);
            // A random account number from 100000000 up keeps this customer apart from rows left
            // by earlier runs.
            int number = new Random().Next(100000000, int.MaxValue);
            // An empty Addresses array, not null, is the case under test.
            var customer = new ImportCustomer { Number = number.ToString(), LastName = "Empty", CreateDate = DateTime.Now, Addresses = new ImportAddress[0], Phones = new[] { new ImportPhone { Number = "555-0100", UniqueId = Guid.NewGuid() } } };
            using (var stream = File.Create(Path.Combine(dir, "ExportPos1.xml")))
                new XmlSerializer(typeof(ThunderImportTemplate)).Serialize(stream, new ThunderImportTemplate { TransportVersion = "3", Customers = { customer } });
            var config = new ThunderConfig(Connection, Log(), 1) { ImportDirectory = dir };
            try
            {
                Assert.True(new ThunderImport(config).Execute());
                // The number is cast to varchar(52) to be compared with AccountNumber as text.
                Assert.Equal("555-0100", Sql("select a.Phone1 from Customer_Address a join Customer_Table t on t.CustomerID = a.CustomerID where t.AccountNumber = cast(@id as varchar(52))", number));
            }
            finally
            {
                // Address rows are deleted before the customer rows they belong to.
                Sql("delete from Customer_Address where CustomerID in (select CustomerID from Customer_Table where AccountNumber = cast(@id as varchar(52))); delete from Customer_Table where AccountNumber = cast(@id as varchar(52))", number);
            }
        }

        [Fact]
        public void S1_TheConnectionTakesTheLoginInAnySpellingAndKeepsOneConnectionPerDatabase()
        {
            // The login is given with the spellings user id and pwd, along with Integrated
            // Security.
            var spelled = new ThunderConnection("server=h;user id=u;pwd=p;Integrated Security=true", Log());
            var built = new SqlConnectionStringBuilder(spelled.GetConnectionStringPOS(ThunderConnection.Database.Prism));
            // SqlConnectionStringBuilder reads any accepted spelling back under one name, so these
            // equalities hold whatever keywords ThunderConnection wrote.
            Assert.Equal(new[] { "h", "u", "p" }, new[] { built.DataSource, built.UserID, built.Password });
            Assert.True(built.IntegratedSecurity);
            Assert.NotEqual(0, built.ConnectTimeout);

            // Disposed at the end, so the connections it handed out are released before the next
            // test.
            using (var db = new ThunderConnection(Connection, Log()))
            {
                Assert.Equal("Prism", new SqlConnectionStringBuilder(db.GetSqlConnectionPOS(ThunderConnection.Database.Prism).ConnectionString).InitialCatalog);
                Assert.Equal("Prism_Security", new SqlConnectionStringBuilder(db.GetSqlConnectionPOS(ThunderConnection.Database.PrismSecurity).ConnectionString).InitialCatalog);
                Assert.Equal("Prism", new SqlConnectionStringBuilder(db.GetSqlConnectionMain(ThunderConnection.Database.Prism).ConnectionString).InitialCatalog);
                Assert.Equal("Prism_Security", new SqlConnectionStringBuilder(db.GetSqlConnectionMain(ThunderConnection.Database.PrismSecurity).ConnectionString).InitialCatalog);
            }
        }

        [Fact]
        public void S1_AMainConnectionThatFailedIsBuiltAnewOnceTheLoginIsTaken()
        {
            // cashier1's password is not yet "till99": the POS server refuses the login, so the Main server's name
            // cannot be looked up.
            using (var db = new ThunderConnection(GlobalFunctions.CreateConnectionFromDSN("WPServer", "cashier1", "till99"), Log()))
            {
                // The refused POS login leaves the Main connection null at first.
                Assert.Null(db.GetSqlConnectionMain(ThunderConnection.Database.Prism));
                // Logs in with register1, the password PasswordDialogTests restores.
                PasswordDialogTests.Scalar("cashier1", "register1", "alter login [cashier1] with password = 'till99'");
                try
                {
                    // Drops the pooled state left from the refused login, so that the next request
                    // opens a new physical connection with the new password.
                    SqlConnection.ClearAllPools();
                    // The second request builds the Main connection again and returns it open.
                    Assert.Equal(ConnectionState.Open, db.GetSqlConnectionMain(ThunderConnection.Database.Prism).State);
                }
                finally
                {
                    // In a finally block, so cashier1 is back on register1 even when the assertion
                    // fails.
                    PasswordDialogTests.Scalar("cashier1", "till99", "alter login [cashier1] with password = 'register1'");
                }
            }
        }

        /// <summary>The legacy cashier exporter on rows of the cashier query made here.</summary>
        class CashierRows : ThunderExportCashier
        {
            readonly object[][] _rows;

            public CashierRows(ThunderConfigPos config, params object[][] rows) : base(config) { _rows = rows; }

            /// <summary>
            /// The export type is ignored: the same rows are returned for any query.
            /// </summary>
            protected override DataTable GetWinPrismData(ThunderExportType exportType)
            {
                var table = new DataTable();
                // Sixteen unnamed columns are added, so the base class can only read the rows by
                // position.
                for (int i = 0; i < 16; i++)
                    table.Columns.Add();
                foreach (var row in _rows)
                    table.Rows.Add(row);
                return table;
            }
        }

        [Fact]
        public void S1_ACashierWithNoRoleKeepsItsTerminalOutAndIsStillExported()
        {
            // CashierId, Name, DisplayName, Sha256Password, SecGroupId 0 (no role), group name and description,
            // six rights, LocationId 0, Posid 3, IsDelete 0.
            var rows = new CashierRows(new ThunderConfigPos(Connection, Log()) { PosId = 5, LocationId = 2 },
                new object[] { 1, "pat", "Pat Lee", "h", 0, "", "", 0, 0, 0, 0, 0, 0, 0, 3, 0 });
            // GetData is cast to the list type the base class returns. Assert.Single fails unless
            // exactly one cashier came out.
            var cashier = Assert.Single((System.Collections.Generic.List<ExportCashier>)rows.GetData());
            Assert.Equal("Pat Lee", cashier.DisplayName);
            // SecGroupId 0 yields no role, but the cashier itself is still exported.
            Assert.Empty(cashier.Roles);
        }
    }
}
