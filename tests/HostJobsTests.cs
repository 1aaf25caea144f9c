/*
 * Drives host-side helpers through xUnit: SQL CLR procedures and functions reached under the
 * sqlclr extern alias (hashing, UPC-E expansion, money rounding), a WinForms swatch dialog worked
 * by a timer, an SMTP client against a loopback server built here, a decryptor generator, machine
 * information, registry-configured file logging, an event logger sent to a temp directory, an HTTP
 * client against an HttpListener, an SSL transport against an openssl s_server, and URL encoding.
 * TempDir and FreePort give each test its own scratch folder and loopback port. Tests that change
 * process-wide state (a registry key, an environment variable) undo it in finally blocks.
 */
extern alias sqlclr;
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Security;
using System.Net.Sockets;
using System.Reflection;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Forms;
using Microsoft.Win32;
using WELTEREN.Utility;
using Xunit;
using StoredProcedures = sqlclr::StoredProcedures;
using UserDefinedFunctions = sqlclr::UserDefinedFunctions;

namespace WELTEREN.Tests
{
    public class HostJobsTests
    {
        /// <summary>
        /// Names the folder by a fresh GUID in "N" form (32 hex digits, no dashes) so separate
        /// tests and runs don't share files; nothing here deletes it afterwards.
        /// </summary>
        static string TempDir()
        {
            string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }

        /// <summary>
        /// Port 0 lets the OS choose a free loopback port, which is read back and then released.
        /// Another process could take it before the caller binds, so callers here start their
        /// server on it right away.
        /// </summary>
        internal static int FreePort()
        {
            var l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            int port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            return port;
        }

        /// <summary>
        /// The SHA1 variant compares against one fixed Base64 string. WP_HashString is checked only
        /// through VerifyHash, which must accept "password" and reject "passwore", one letter off.
        /// </summary>
        [Fact]
        public void Q1_HashStringIsSaltedSha256AndSha1HasNoSalt()
        {
            string hash;
            StoredProcedures.WP_HashStringSHA1("password", out hash);
            Assert.Equal("W6ph5Mm5Pz8GgiULbPgzG37mj9g=", hash);
            StoredProcedures.WP_HashString("password", out hash);
            Assert.True(new StringHashWrapper().VerifyHash("password", hash));
            Assert.False(new StringHashWrapper().VerifyHash("passwore", hash));
        }

        /// <summary>
        /// Wraps the out-parameter procedure so each assertion below is a single expression
        /// returning whatever the procedure wrote.
        /// </summary>
        static string Upca(string upce)
        {
            string upca;
            StoredProcedures.WP_UncompressUPCE(upce, out upca);
            return upca;
        }

        /// <summary>
        /// "01234565" and "123456" both expand to "012345000065", so six bare digits are taken with
        /// number system 0 and a computed check digit. A non-digit gives an empty string rather
        /// than an exception. The seven-digit "0425261" expands, but the seven-digit "1234565" must
        /// throw.
        /// </summary>
        [Fact]
        public void Q2_UncompressUpceByParityDigitAndRejectsBadInput()
        {
            Assert.Equal("012345000065", Upca("01234565"));
            Assert.Equal("012345000065", Upca("123456"));
            Assert.Equal("042100005264", Upca("0425261"));
            Assert.Equal("", Upca("12A456"));
            Assert.ThrowsAny<System.Exception>(() => Upca("1234565"));
        }

        /// <summary>
        /// The third argument picks the direction: 1.23 with mode 1 gives 1.25, 1.21 with mode 2
        /// gives 1.25 (upward), and 1.24 with mode 3 gives 1.20 (downward), all to steps of 0.05.
        /// With 0 as the second argument, 1.237 comes back unchanged. A zero amount yields zero
        /// tax.
        /// </summary>
        [Fact]
        public void Q3_RoundMoneyByDirectionAndNoTaxOnZero()
        {
            Assert.Equal(1.25m, UserDefinedFunctions.fnRoundMoney(1.23, 5, 1).Value);
            Assert.Equal(1.25m, UserDefinedFunctions.fnRoundMoney(1.21, 5, 2).Value);
            Assert.Equal(1.20m, UserDefinedFunctions.fnRoundMoney(1.24, 5, 3).Value);
            Assert.Equal(1.237m, UserDefinedFunctions.fnRoundMoney(1.237, 0, 1).Value);
            Assert.Equal(0m, UserDefinedFunctions.fnCalculateTax(0, 0.08, 1, 1, 1).Value);
        }

        [Fact]
        public void U5_SwatchDialogGivesTheClickedPointInPercent()
        {
            // A blank 800 x 600 PNG written to a temp file gives the dialog an image to show.
            string image = Path.Combine(TempDir(), "swatch.png");
            using (var bmp = new Bitmap(800, 600))
                bmp.Save(image);
            var swatch = new COMSwatchSelection();
            // SwatchDialog is modal and blocks this thread, so a WinForms timer, whose ticks run
            // in the dialog's own message loop, polls for the formSwatch form and operates it from
            // inside.
            var timer = new Timer { Interval = 100 };
            Exception error = null;
            timer.Tick += (s, e) =>
            {
                // Until the form exists each tick returns and polling continues every 100 ms.
                Form form = Application.OpenForms.OfType<formSwatch>().FirstOrDefault();
                if (form == null)
                    return;
                // Stopping first keeps a later tick from clicking again while this one is closing
                // the dialog.
                timer.Stop();
                // OnMouseDown is protected on Control, so it is invoked through reflection to
                // simulate the click without a real mouse.
                try
                {
                    // a click at (100, 150) of the image shown at 400 x 300, then OK
                    typeof(Control).GetMethod("OnMouseDown", BindingFlags.NonPublic | BindingFlags.Instance)
                        .Invoke(form, new object[] { new MouseEventArgs(MouseButtons.Left, 1, 100, 150, 0) });
                    ((Button)form.Controls["OKButton"]).PerformClick();
                }
                catch (Exception ex)
                {
                    // The error is kept and the form closed so SwatchDialog returns and the test
                    // can report the failure instead of hanging.
                    error = ex;
                    form.Close();
                }
            };
            timer.Start();
            // Returns only after OK is pressed or the form is closed by the tick handler.
            swatch.SwatchDialog(image, 50, 25);
            Assert.Null(error);
            // 100 of the 400-pixel width is 25 percent and 150 of the 300-pixel height is 50
            // percent.
            Assert.Equal(25, swatch.GetX());
            Assert.Equal(50, swatch.GetY());
            swatch.CleanUp();
        }

        /// <summary>An SMTP server on 127.0.0.1 for that many mails: the text of the mails it receives.</summary>
        internal static Task<string> SmtpServer(TcpListener listener, int mails = 1)
        {
            // The listener is started before Task.Run so the port is bound and LocalEndpoint
            // readable as soon as this returns; U6 reads it immediately.
            listener.Start();
            return Task.Run(() =>
            {
                var data = new StringBuilder();
                // One accepted connection per expected mail; the task completes only after that
                // many sessions, so callers wait on it with a timeout.
                for (int i = 0; i < mails; i++)
                    using (TcpClient client = listener.AcceptTcpClient())
                    {
                        // With a 10-second receive timeout, ReadLine throws instead of blocking
                        // forever on a stalled client, which faults the task.
                        client.ReceiveTimeout = 10000;
                        var r = new StreamReader(client.GetStream());
                        // AutoFlush sends each reply at once and "\r\n" is SMTP's line ending;
                        // without flushing the client would wait for a greeting that never leaves
                        // the buffer.
                        var w = new StreamWriter(client.GetStream()) { AutoFlush = true, NewLine = "\r\n" };
                        bool inData = false;
                        w.WriteLine("220 test");
                        // The session ends at end of stream or when the client sends QUIT, which
                        // is then answered with 221.
                        for (string line; (line = r.ReadLine()) != null && !line.StartsWith("QUIT");)
                        {
                            // In data mode every line except the lone "." is message text, headers
                            // included. Any other line is a command: DATA gets 354 and switches to
                            // data mode, everything else gets 250. The "." line also lands here,
                            // setting inData back to false and replying 250.
                            if (inData && line != ".")
                                data.AppendLine(line);
                            else
                            {
                                inData = line == "DATA";
                                w.WriteLine(inData ? "354 go on" : "250 ok");
                            }
                        }
                        w.WriteLine("221 bye");
                    }
                // The text of all mails, concatenated in the order received.
                return data.ToString();
            });
        }

        [Fact]
        public void U6_SmtpEmailArrivesAtTheServer()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            Task<string> server = SmtpServer(listener);
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            try
            {
                var mail = new COMSmtpEmail();
                mail.AddFromAddress("store@example.test", "Store");
                mail.AddRecipients("buyer@example.test", "");
                mail.AddSubject("Your receipt");
                mail.AddBody("Thank you for shopping");
                // After Send returns true, the server task must finish within 10 seconds with the
                // subject header and body in the received text.
                Assert.True(mail.Send("127.0.0.1:" + port, "", "", false));
                Assert.True(server.Wait(10000));
                Assert.Contains("Subject: Your receipt", server.Result);
                Assert.Contains("Thank you for shopping", server.Result);
                // With the listener stopped, the same Send must return false rather than throw.
                listener.Stop();
                Assert.False(mail.Send("127.0.0.1:" + port, "", "", false));
            }
            finally
            {
                // Covers assertion failures before the first Stop.
                listener.Stop();
            }
        }

        [Fact]
        public void U8_DecryptorComesFromTheSeedSumAndModeZeroHashesIt()
        {
            // 1000 + 234 and 1234 + 0 give the same output while 1000 + 235 does not, so only the
            // sum of the first two arguments matters. Mode 1 output is Base64 of 56 bytes, and
            // mode 0 output verifies against it through VerifyHash.
            var dec = new Decryptor63Wrapper();
            string plain = dec.GenerateDecryptor(1000, 234, 1);
            Assert.Equal(56, Convert.FromBase64String(plain).Length);
            Assert.Equal(plain, dec.GenerateDecryptor(1234, 0, 1));
            Assert.NotEqual(plain, dec.GenerateDecryptor(1000, 235, 1));
            Assert.True(new StringHashWrapper().VerifyHash(plain, dec.GenerateDecryptor(1000, 234, 0)));
        }

        [Fact]
        public void U11_MachineAndUserNameOutsideARemoteSession()
        {
            var info = new GetInfo();
            // The user name takes the form domain, backslash, user.
            Assert.Equal(Environment.MachineName, info.GetMachineName());
            Assert.Equal(Environment.UserDomainName + "\\" + Environment.UserName, info.GetMachineUserName());
        }

        [Fact]
        public void U11_MacAddressIsOneOfThisMachinesInterfacesInWmiForm()
        {
            // The pattern requires six upper-case hex pairs joined by colons. Lower-cased, the
            // result must equal one interface's address file under /sys/class/net, so this check
            // depends on Linux sysfs.
            string mac = new GetInfo().GetMacAddress();
            Assert.Matches("^([0-9A-F]{2}:){5}[0-9A-F]{2}$", mac);
            Assert.Contains(mac.ToLower(), Directory.GetDirectories("/sys/class/net").Select(d => File.ReadAllText(Path.Combine(d, "address")).Trim()));
        }

        [Fact]
        public void U12_CodeSiteLogsToTheFileTheRegistryNames()
        {
            const string keyPath = @"Software\Valvitec Book Company\WPPOSReg\Config\CodeSite";
            string dir = TempDir();
            // InitCodesiteManager reads these values, so the key must be written before it is
            // called. Logging is enabled, the viewer is off, and the file is dir/test.csl.
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(keyPath))
            {
                key.SetValue("Enabled", 1);
                key.SetValue("Viewer.Active", 0);
                key.SetValue("File.Path", dir);
                key.SetValue("File.Name", "test.csl");
            }
            try
            {
                CodeSiteLogging.InitCodesiteManager();
                var log = new CodeSiteLogging();
                log.Send("sale started");
                // With IsEnabled set to 0, Send is suppressed but SendError still writes, as the
                // assertions below require.
                log.IsEnabled = 0;
                log.Send("not logged");
                log.SendError("logged while off");
                string text = File.ReadAllText(Path.Combine(dir, "test.csl"));
                Assert.DoesNotContain("failed to initialize", text);
                Assert.Contains("sale started", text);
                Assert.DoesNotContain("not logged", text);
                Assert.Contains("logged while off", text);
            }
            finally
            {
                // Deleting the key and reinitializing restores the logging configuration for code
                // that runs afterwards.
                Registry.LocalMachine.DeleteSubKeyTree(keyPath);
                CodeSiteLogging.InitCodesiteManager();
            }
        }

        [Fact]
        public void U13_EventLoggerKeepsTheLastSource()
        {
            string dir = TempDir();
            // "local:" plus a directory makes Mono's EventLog write entries as files under that
            // directory's Application folder; the variable is cleared in finally.
            Environment.SetEnvironmentVariable("MONO_EVENTLOG_TYPE", "local:" + dir);
            try
            {
                var logger = new WindowsEventLogger();
                logger.LogEvent("WELTEREN Test", "register opened");
                // Has no source argument, so it must reuse "WELTEREN Test" from the previous call,
                // as the assertion over both entries checks.
                logger.LogEvent("register closed");
            }
            finally
            {
                Environment.SetEnvironmentVariable("MONO_EVENTLOG_TYPE", null);
            }
            string[] entries = Directory.GetFiles(Path.Combine(dir, "Application")).Select(File.ReadAllText).ToArray();
            Assert.Equal(2, entries.Length);
            Assert.All(entries, e => Assert.Contains("Source: WELTEREN Test", e));
            Assert.Contains(entries, e => e.Contains("register closed"));
        }

        [Fact]
        public void U14_WebRequestPostsAndReportsHttpErrors()
        {
            string url = "http://127.0.0.1:" + FreePort() + "/";
            var http = new HttpListener();
            http.Prefixes.Add(url);
            http.Start();
            // The first request is answered with its method, X-Register header and body joined by
            // spaces; the second gets a bare 404.
            Task served = Task.Run(() =>
            {
                HttpListenerContext ctx = http.GetContext();
                string body = new StreamReader(ctx.Request.InputStream).ReadToEnd();
                byte[] reply = Encoding.UTF8.GetBytes(ctx.Request.HttpMethod + " " + ctx.Request.Headers["X-Register"] + " " + body);
                ctx.Response.OutputStream.Write(reply, 0, reply.Length);
                ctx.Response.Close();
                ctx = http.GetContext();
                ctx.Response.StatusCode = 404;
                ctx.Response.Close();
            });
            try
            {
                var web = new ComWebRequest();
                web.SetConnection(url, 5000);
                web.ContentType = "text/plain";
                web.AddHeader("X-Register", "7");
                Assert.True(web.Send("sku=12345678"));
                Assert.Equal(200, web.Receive());
                // "POST 7 sku=12345678" shows the body went as a POST and the added header was
                // sent.
                Assert.Equal("POST 7 sku=12345678", web.Response);
                Assert.True(web.Send("sku=1"));
                // Send still succeeds, but Receive returns -1 for the 404 status and puts the code
                // in LastError.
                Assert.Equal(-1, web.Receive());
                Assert.Contains("404", web.LastError);
                // Completing within 10 seconds proves the server received both requests.
                Assert.True(served.Wait(10000));
            }
            finally
            {
                // Frees the listener's prefix even when an assertion fails.
                http.Close();
            }
        }

        class PinnedSslTransport : SimpleSslTransport
        {
            public string Thumbprint;

            /// <summary>
            /// Accepts a peer only when its certificate hash string equals Thumbprint, whatever the
            /// chain errors, which pins the self-signed certificate made by the test.
            /// </summary>
            public override bool NoCertificateValidation(object sender, X509Certificate cert, X509Chain chain, SslPolicyErrors errors)
            {
                return cert.GetCertHashString() == Thumbprint;
            }
        }

        [Fact]
        public void U15_SslTransportRefusesAnUntrustedPeerAndTalksToATrustedOne()
        {
            string dir = TempDir(), cert = Path.Combine(dir, "c.pem"), key = Path.Combine(dir, "k.pem");
            int port = FreePort();
            Process.Start("openssl", "req -x509 -newkey rsa:2048 -nodes -days 1 -subj /CN=127.0.0.1 -addext subjectAltName=IP:127.0.0.1 -keyout "
                + key + " -out " + cert).WaitForExit(30000);
            // s_server with -rev answers each line it receives reversed; the streams are
            // redirected so the process doesn't write to the test console.
            var peer = Process.Start(new ProcessStartInfo("openssl", "s_server -rev -quiet -accept 127.0.0.1:" + port + " -cert " + cert + " -key " + key)
                { UseShellExecute = false, RedirectStandardInput = true, RedirectStandardOutput = true, RedirectStandardError = true });
            try
            {
                // Polls up to 50 times, 200 ms apart (plus up to 1 second per connect attempt),
                // until the server accepts connections.
                for (int i = 0; i < 50 && !CanConnect(port); i++)
                    System.Threading.Thread.Sleep(200);
                // Default validation rejects the self-signed certificate, so Open_c returns
                // nonzero. IsOpen_c returns 1 here and again after Close_c, so 1 marks the closed
                // state.
                ISimpleNetworkTransport untrusted = new SimpleSslTransport();
                untrusted.SetPortNumber_c(port);
                Assert.NotEqual(0, untrusted.Open_c());
                Assert.Equal(1, untrusted.IsOpen_c());

                ISimpleNetworkTransport tls = new PinnedSslTransport { Thumbprint = new X509Certificate2(cert).GetCertHashString(), PortNumber = port, Timeout = 5000 };
                Assert.Equal(0, tls.Open_c());
                Assert.Equal(0, tls.WriteString_c("Hello register\n"));
                string reply = null;
                Assert.Equal(0, tls.ReadString_c(ref reply));
                // "Hello register" reversed is "retsiger olleH"; TrimEnd drops the trailing line
                // break.
                Assert.Equal("retsiger olleH", reply.TrimEnd());
                Assert.Equal(0, tls.Close_c());
                Assert.Equal(1, tls.IsOpen_c());
            }
            finally
            {
                // Stops s_server even when an assertion fails.
                peer.Kill();
            }
        }

        static bool CanConnect(int port)
        {
            try
            {
                using (var c = new TcpClient())
                    return c.ConnectAsync(IPAddress.Loopback, port).Wait(1000) && c.Connected;
            }
            catch (Exception)
            {
                return false;
            }
        }

        [Fact]
        public void U16_UrlEncodeRoundTrips()
        {
            var url = new COMURLEncode();
            // Spaces become "+", escapes are lower-case, and non-ASCII text is escaped by its
            // UTF-8 bytes: é becomes %c3%a9. Decode reverses this, and a null input returns null.
            Assert.Equal("a+b%26c%2f%c3%a9", url.Encode("a b&c/é"));
            Assert.Equal("a b&c/é", url.Decode("a+b%26c%2f%c3%a9"));
            Assert.Null(url.Encode(null));
        }
    }
}
