/*
 * Runs the rental client and the WebPrismExport job against two local SOAP services started as
 * separate dotnet processes over HTTPS. SoapStandIns, the collection fixture, creates a
 * certificate with openssl, installs a process-wide ServicePointManager callback that accepts only
 * that certificate's thumbprint, finds the solution root and starts both services on free ports;
 * Dispose clears the callback and kills the processes. xUnit builds the fixture once for the
 * "Services" collection and runs those tests without parallelism. Each ServiceJobsTests instance
 * authenticates in its constructor and keeps the token for its test. S5 writes routing rows
 * through ServerObjectTests.Sql and deletes them afterwards.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography.X509Certificates;
using System.ServiceModel;
using System.Text;
using System.Xml;
using WELTEREN.WPServer.Common;
using WELTEREN.WPServer.Standard;
using WELTEREN.WPServer.Standard.nbcservices.WholesaleServices;
using WELTEREN.WPServer.Standard.TelrolixRental;
using Xunit;

namespace WELTEREN.Tests
{
    /// <summary>
    /// The stand-ins of the outside SOAP services (stubs/RentalService, stubs/DIService), started on 127.0.0.1
    /// with a certificate of this run that the clients trust by its thumbprint.
    /// </summary>
    public sealed class SoapStandIns : IDisposable
    {
        /// <summary>
        /// One fresh folder per fixture holds the certificate, the key, the rental service's
        /// store.json and the DI service's files; tests also read and write there.
        /// </summary>
        public readonly string Dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
        public readonly int RentalPort, DiPort;
        readonly Process _rental, _di;

        public SoapStandIns()
        {
            Directory.CreateDirectory(Dir);
            string cert = Path.Combine(Dir, "c.pem"), key = Path.Combine(Dir, "k.pem");
            Process.Start("openssl", "req -x509 -newkey rsa:2048 -nodes -days 1 -subj /CN=127.0.0.1 -addext subjectAltName=IP:127.0.0.1 -keyout "
                + key + " -out " + cert).WaitForExit(30000);
            string thumbprint = new X509Certificate2(cert).GetCertHashString();
            // Process-wide: while the fixture lives, every HTTPS certificate this process checks
            // is accepted only if its hash matches this run's certificate.
            ServicePointManager.ServerCertificateValidationCallback = (s, c, chain, e) => c.GetCertHashString() == thumbprint;
            string root = AppDomain.CurrentDomain.BaseDirectory;
            // Walks up from the test binary folder until one contains WELTEREN.sln. TrimEnd('/')
            // makes GetDirectoryName drop a whole level, not just a trailing slash.
            while (!File.Exists(Path.Combine(root, "WELTEREN.sln")))
                root = Path.GetDirectoryName(root.TrimEnd('/'));
            // The port fields are assigned inside the argument lists, so each service listens on
            // the port its field keeps. The DI service gets "12=secret", matching SiteId 12 and
            // Password "secret" in S5.
            _rental = Start(root, "RentalService", RentalPort = HostJobsTests.FreePort(), cert, key, Path.Combine(Dir, "store.json"));
            _di = Start(root, "DIService", DiPort = HostJobsTests.FreePort(), cert, key, Dir, "12=secret");
        }

        static Process Start(string root, string name, int port, params string[] args)
        {
            // Runs the built service dll under stubs/<name>/bin/Debug with the port first, then
            // the remaining arguments separated by spaces.
            var p = Process.Start(new ProcessStartInfo("dotnet", string.Format("{0} {1} {2}", Path.Combine(root, "stubs", name, "bin", "Debug", name + ".dll"), port, string.Join(" ", args)))
                { UseShellExecute = false, RedirectStandardOutput = true });
            // Redirected output is read and discarded so the child process doesn't block on a full
            // pipe.
            p.OutputDataReceived += (s, e) => { };
            p.BeginOutputReadLine();
            // Up to 100 attempts 200 ms apart (about 20 seconds). The first successful connection
            // means the service is listening; otherwise a TimeoutException is thrown.
            for (int i = 0; i < 100; i++)
            {
                using (var c = new TcpClient())
                    try
                    {
                        c.Connect(IPAddress.Loopback, port);
                        return p;
                    }
                    catch (SocketException)
                    {
                        System.Threading.Thread.Sleep(200);
                    }
            }
            throw new TimeoutException(name + " did not start");
        }

        public void Dispose()
        {
            ServicePointManager.ServerCertificateValidationCallback = null;
            _rental.Kill();
            _di.Kill();
        }
    }

    /// <summary>Alone, after the other tests: the certificate is trusted through ServicePointManager's
    /// process-wide callback, which 004's ComWebRequest sets too.</summary>
    [CollectionDefinition("Services", DisableParallelization = true)]
    public class ServicesCollection : ICollectionFixture<SoapStandIns>
    {
    }

    /// <summary>007's TelrolixRentalProgram (T1-T6) and WebPrismExport (S5) against the stand-ins.</summary>
    [Collection("Services")]
    public class ServiceJobsTests
    {
        readonly SoapStandIns _services;
        readonly TelrolixRentalProgram _rental;
        readonly string _token;

        /// <summary>
        /// Each test gets a new instance with the shared fixture, so every test authenticates
        /// afresh; GetAuthenticationCode writes the token into auth.Token.
        /// </summary>
        public ServiceJobsTests(SoapStandIns services)
        {
            _services = services;
            _rental = new TelrolixRentalProgram { ServiceUrl = "https://127.0.0.1:" + services.RentalPort + "/WinPrismRentalService.svc" };
            var auth = new AuthenticationData { UserName = "store", Password = "store-password" };
            Assert.True(_rental.GetAuthenticationCode(auth));
            _token = auth.Token;
        }

        TransactionData Rent(string item, string xref)
        {
            var t = new TransactionData { Token = _token, PeriodId = 1, TransactionNumber = "T" + item, StoreUniqueTransItemId = item, RentalXRef = xref,
                Isbn = "9780000000019", Title = "Cell Biology", Quantity = 2, Status = 0, CCNumber = "4111111111111111", UnitTelrolixPayment = "20.00",
                UnitNonReturnFee = "5.00", UnitNonReturnPenalty = "60.00", UnitRentalPrice = "48.00", UnitStoreRetail = "120.00",
                Customer = new CustomerData { StudentId = "S" + item, Email = "student@example.test", StudentAddress = new AddressData { Name = "A Student", City = "Springfield" } } };
            // OpenSession and SendTransaction return true when the call completes. Refusals by the
            // service show up in HasError instead, as T3 and T4 check.
            Assert.True(_rental.OpenSession(new OpenPeriodData { Token = _token, Label = "FA26" }));
            Assert.True(_rental.SendTransaction(t));
            return t;
        }

        [Fact]
        public void T1_AuthenticateGivesATokenThatValidatesAndRefusesAWrongPassword()
        {
            // Prefixing "0" yields an invalid token: the call succeeds but IsAuthenticated comes
            // back false. A wrong password gives HasError, while a client without a ServiceUrl
            // makes GetAuthenticationCode return false.
            Assert.False(string.IsNullOrEmpty(_token));
            Assert.True(_rental.ValidateAuthenticationCode(_token));
            var check = new IsAuthenticatedData { Token = "0" + _token };
            Assert.True(_rental.IsAuthenticated(check));
            Assert.False(check.IsAuthenticated);
            var wrong = new AuthenticationData { UserName = "store", Password = "guess" };
            Assert.True(_rental.GetAuthenticationCode(wrong));
            Assert.True(wrong.HasError);
            Assert.False(new TelrolixRentalProgram().GetAuthenticationCode(wrong));
        }

        [Fact]
        public void T2_TitlesByIsbnAndTheTitleFile()
        {
            var titles = new TitlesByIsbnData { Token = _token, Isbns = new[] { "9780000000026", "9789999999991" } };
            Assert.True(_rental.GetTitlesByIsbn(titles));
            // Only the first of the two ISBNs is known, so one title comes back. The title file
            // has four non-empty CRLF-separated lines.
            Assert.Equal(1, titles.TitleCount);
            Assert.Equal(32.20m, titles.GetTitle(0).NewRentalPrice);
            Assert.Equal("Recommended", titles.GetTitle(0).Requirement);
            var all = new AllTitleData { Token = _token };
            Assert.True(_rental.GetAllTitles(all));
            Assert.Equal(4, Encoding.UTF8.GetString(all.TitlesStream).Split(new[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries).Length);
        }

        [Fact]
        public void T3_PeriodsOpenAndCloseWithTheirSummary()
        {
            var periods = new PeriodsData { Token = _token };
            Assert.True(_rental.GetRentalSessions(periods));
            Assert.Equal("Spring 2027", periods.GetPeriod(1).Name);
            var period = new OpenPeriodData { Token = _token, Label = "SP27" };
            Assert.True(_rental.OpenSession(period));
            Assert.True(period.IsOpened);
            var agreement = new RentalAgreementData { Token = _token };
            Assert.True(_rental.GetRentalAgreement(agreement));
            Assert.Contains(".\nA book not returned", agreement.RentalAgreement);
            var summary = new PeriodSummaryData { Token = _token, PeriodId = 2, RentedUnits = 3, RentedDollars = "96.00", RentedPayments = "60.00" };
            Assert.True(_rental.SendSessionSummary(summary));
            Assert.True(summary.IsReceived);
            Assert.True(_rental.CloseSession(period));
            Assert.False(period.IsOpened);
            // Closing SP27 a second time still completes, but it is refused through HasError and
            // an error message naming the period.
            Assert.True(_rental.CloseSession(period));
            Assert.True(period.HasError);
            Assert.Contains("SP27 is not open", period.ErrorMessage);
        }

        [Fact]
        public void T4_SanCustomerAndBillingUpdates()
        {
            var san = new SanData { Token = _token, San = "1234567" };
            Assert.True(_rental.SendSan(san));
            Assert.True(san.IsSuccessful);
            // "1234567" is accepted and "12" refused. The same object is reused, so HasError is
            // read from the second call.
            san.San = "12";
            Assert.True(_rental.SendSan(san));
            Assert.True(san.HasError);
            var customer = new CustomerData { Token = _token, StudentId = "S77", Phone = "555-0100", StudentAddress = new AddressData { City = "Springfield" } };
            Assert.True(_rental.SendCustomerUpdate(customer));
            Assert.True(customer.IsReceived);
            Rent("B1", "X-B1");
            var billing = new TransactionUpdateBillingData { Token = _token, StoreUniqueTransItemId = "B1", TransactionNumber = "TB1", CCNumber = "5500000000000004", CCExpirationDate = "1229" };
            Assert.True(_rental.SendTransactionBillingUpdate(billing));
            Assert.False(billing.HasError);
            // Rent("B1") created transaction TB1 for the billing update to match. The stored card
            // number is masked to its last four digits.
            Assert.Contains("\"CCNumber\":\"****0004\"", File.ReadAllText(Path.Combine(_services.Dir, "store.json")));
            // No transaction T0 exists, so this update is refused.
            billing.TransactionNumber = "T0";
            Assert.True(_rental.SendTransactionBillingUpdate(billing));
            Assert.True(billing.HasError);
        }

        [Fact]
        public void T5_RentalTransactionsStatusAgreementKeyAndSettled()
        {
            var t = Rent("R1", "X-R1");
            Assert.True(t.Received);
            // Sending the same transaction a second time is refused through HasError.
            Assert.True(_rental.SendTransaction(t));
            Assert.True(t.HasError);
            var update = new TransactionUpdateStatusData { Token = _token, PeriodId = 1, StoreUniqueTransItemId = "R1", TransactionNumber = "TR1", Status = (int)NMRPRentalTransactionStatus.Returned };
            Assert.True(_rental.SendTransactionStatusUpdate(update));
            Assert.True(update.IsReceived);
            var agreement = new RentalAgreementData { Token = _token };
            Assert.True(_rental.GetRentalAgreement(agreement));
            Assert.StartsWith("Rented books are due back", agreement.RentalAgreement);
            var key = new EncryptionKeyData { Token = _token };
            Assert.True(_rental.GetEncryptionKey(key));
            // The key must be 44 characters long.
            Assert.Equal(44, key.EncryptionKey.Length);
            // A direct WCF client (transport security, MTOM encoding) reaches
            // GetNMRPSettledTransactions, which has no wrapper in the rental program. A valid
            // token returns null, while "0" returns an object whose Message asks to authenticate.
            var client = new WinPrismRentalServiceClient(new BasicHttpBinding { Security = { Mode = BasicHttpSecurityMode.Transport }, MessageEncoding = WSMessageEncoding.Mtom },
                new EndpointAddress("https://127.0.0.1:" + _services.RentalPort + "/WinPrismRentalService.svc"));
            bool hasError;
            Assert.Null(client.GetNMRPSettledTransactions(_token, out hasError));
            Assert.Equal("The token is not valid: authenticate first", client.GetNMRPSettledTransactions("0", out hasError).Message);
        }

        [Fact]
        public void T6_ShipmentsAndCentralReturns()
        {
            var shipment = new ShipmentData { Token = _token, PeriodId = 1 };
            shipment.AddShipmentItem(new ShipmentItem { Isbn = "9780000000019", TotalDue = 4, TotalShipped = 3 });
            Assert.True(_rental.SendShipmentDetails(shipment));
            Assert.True(shipment.IsReceived);
            // C1 is rented with quantity 2 and then given the central return status. The returns
            // list therefore holds that one item with its cross-reference and a count of 2.
            Rent("C1", "X-C1");
            Assert.True(_rental.SendTransactionStatusUpdate(new TransactionUpdateStatusData { Token = _token, PeriodId = 1, StoreUniqueTransItemId = "C1", TransactionNumber = "TC1", Status = (int)NMRPRentalTransactionStatus.ReturnToTelrolix }));
            var returns = new CentralReturnData { Token = _token, PeriodId = 1 };
            Assert.True(_rental.GetCentralReturns(returns));
            Assert.Equal(1, returns.ItemCount);
            Assert.Equal("X-C1", returns.GetReturnItem(0).XRef);
            Assert.Equal(2, returns.GetReturnItem(0).ReturnCount);
        }

        /// <summary>Runs the SQL with its values as @p0, @p1, ...</summary>
        static object Sql(string sql, params object[] values)
        {
            return ServerObjectTests.Sql(sql, values);
        }

        /// <summary>
        /// Transfer_Type_Id 1 marks the rows S5's cleanup deletes. The command line is
        /// CRLF-separated key=value pairs giving the DI endpoint, timeout, site id and password.
        /// Initialize then Activate runs the job as the host would. The newest Web_Transfer row for
        /// the routing is read, since each run can add one.
        /// </summary>
        int RunExport(string password)
        {
            int routing = Convert.ToInt32(Sql("insert into Web_Routing (ProgId, Transfer_Type_Id, Routing_Type, WeekDays) values ('WELTEREN.Wpserver.WebPrismExport', 1, 1, 0); select scope_identity()"));
            Sql("insert into Web_CommandLine (Type, Routing_Id, CommandLine) values (0, @p0, @p1)", routing,
                string.Format("Endpoint=https://127.0.0.1:{0}/DIService/\r\nTimeout=1\r\nSiteId=12\r\nPassword={1}", _services.DiPort, password));
            IServicePeriodic export = new WebPrismExport();
            export.Initialize(routing, null);
            export.Activate();
            return Convert.ToInt32(Sql("select Status from Web_Transfer where WebTransferId = (select max(WebTransferId) from Web_Transfer where Routing_Id = @p0)", routing));
        }

        [Fact]
        public void S5_WebPrismExportStagesMediaAndUploadsItsXml()
        {
            // The export must copy the queued media file into the stage folder, named as its Media
            // id, an underscore and the original file name.
            string media = Path.Combine(_services.Dir, "cover.jpg"), stage = Path.Combine(_services.Dir, "stage");
            Directory.CreateDirectory(stage);
            File.WriteAllText(media, "jpeg");
            Sql("insert into SystemParameters (ParamType, ParamValue) values (5031, @p0)", stage);
            int id = Convert.ToInt32(Sql("insert into Media (FilePath) values (@p0); select scope_identity()", media));
            Sql("insert into CatalogMediaQueue (MediaId) values (@p0)", id);
            try
            {
                // Success with the password the DI service was started with. The XML it uploaded
                // is then downloaded with the same site id and password and must list the staged
                // file.
                Assert.Equal((int)ServicePeriodic.StatusTypes.Success, RunExport("secret"));
                Assert.True(File.Exists(Path.Combine(stage, id + "_cover.jpg")));
                XmlReader uploaded;
                using (var di = new DiFileStreamWrapper(new Uri("https://127.0.0.1:" + _services.DiPort + "/DIService/"), 1) { SiteId = 12, Password = "secret" })
                    uploaded = di.DownloadFile();
                uploaded.MoveToContent();
                Assert.Contains(string.Format("<File Id=\"{0}\" Name=\"{0}_cover.jpg\" />", id), uploaded.ReadOuterXml());
                // The same export with a wrong password must end in the Error status.
                Assert.Equal((int)ServicePeriodic.StatusTypes.Error, RunExport("wrong"));
            }
            finally
            {
                // Removes this test's rows so later runs and tests start without them.
                Sql("delete from SystemParameters where ParamType = 5031; delete from CatalogMediaQueue; delete from Media; delete from Web_CommandLine where Routing_Id in "
                    + "(select Routing_Id from Web_Routing where Transfer_Type_Id = 1); delete from Web_Routing where Transfer_Type_Id = 1");
            }
        }
    }
}
