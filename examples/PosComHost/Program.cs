/*
 * Runs one job of the utility library's COM-visible classes per run, chosen by the first argument.
 * CreateObject finds the class whose ProgIdAttribute matches and instantiates it, as COM
 * activation would, and each job casts it to its COM interface and calls members in the order a
 * POS client would. The Sql helper opens a new connection from the WPServer DSN for every
 * statement. Jobs use it to set up rows the objects read, and to record the highest SystemLogID or
 * MediaId before a call so that only the rows written afterwards are printed. Bstr turns the raw
 * string pointers that the decrypt calls return into strings and frees them.
 */
using System;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using Microsoft.Win32;
using SelvaNix;
using WELTEREN.Utility;

namespace PosComHost
{
    /// <summary>
    /// Plays the POS program: creates 004's COM classes by ProgId, as CreateObject would, and calls
    /// them through their COM interfaces. One job a run: PosComHost.exe JOB ARGS...
    /// </summary>
    class Program
    {
        /// <summary>
        /// Single throws InvalidOperationException when no type, or more than one, in the loaded
        /// assembly carries the ProgId, so a misspelt ProgId ends the run there.
        /// </summary>
        static object CreateObject(string progId)
        {
            Type type = Assembly.Load("WELTERENUtility").GetTypes().Single(t =>
                t.GetCustomAttributes(typeof(ProgIdAttribute), false).Cast<ProgIdAttribute>().Any(p => p.Value == progId));
            // Activator.CreateInstance needs a public parameterless constructor on the found
            // class.
            return Activator.CreateInstance(type);
        }

        // A BSTR that the caller owns, as a COM client frees it
        static string Bstr(IntPtr bstr)
        {
            // PtrToStringBSTR copies the characters into a managed string before the finally block
            // runs. ZeroFreeBSTR then overwrites the buffer and frees it, so the decrypted text
            // does not stay in unmanaged memory, and the pointer must not be used again.
            try { return Marshal.PtrToStringBSTR(bstr); }
            finally { Marshal.ZeroFreeBSTR(bstr); }
        }

        // SQL on the database of the WPServer DSN; prints the rows if asked, returns the first value
        static object Sql(bool print, string sql, params object[] values)
        {
            // Each call opens and closes its own connection with the fixed user and password, so
            // separate Sql calls share no session. U1's scope_identity works only because the
            // insert and the select travel in one batch.
            using (var conn = new SqlConnection(GlobalFunctions.CreateConnectionFromDSN("WPServer", "pos", "pos")))
            {
                conn.Open();
                var cmd = new SqlCommand(sql, conn);
                // Values bind by position as @p0, @p1 and so on, so the SQL text must use those
                // names in the order the values are passed.
                for (int i = 0; i < values.Length; i++)
                    cmd.Parameters.AddWithValue("@p" + i, values[i]);
                // Only the first result set is read. In a batch such as U1's insert followed by a
                // select, the insert returns no rows, so the reader starts at the select.
                using (SqlDataReader r = cmd.ExecuteReader())
                {
                    object first = null;
                    while (r.Read())
                    {
                        // Keeps the first column of the first row only; later rows are still read
                        // so that they can be printed.
                        first = first ?? r[0];
                        if (print)
                            Console.WriteLine("  " + string.Join(", ", Enumerable.Range(0, r.FieldCount).Select(i => r[i])));
                    }
                    // Null when the query returned no rows; the coalesce in the max queries makes
                    // sure a row always comes back.
                    return first;
                }
            }
        }

        // A mail from the store, as the POS program fills it in
        static ISmtpEmail Compose(ISmtpEmail mail, string from, string to, string subject, string body)
        {
            // Fills sender (display name Store), recipient (empty name), subject and body in this
            // order and returns the same object, so SMTPEmail and the logging mail classes can be
            // filled by the one helper.
            mail.AddFromAddress(from, "Store");
            mail.AddRecipients(to, "");
            mail.AddSubject(subject);
            mail.AddBody(body);
            return mail;
        }

        /// <summary>
        /// An unknown job matches no case and the run ends without output; missing arguments throw
        /// IndexOutOfRangeException when the job reads them.
        /// </summary>
        static void Main(string[] args)
        {
            switch (args[0])
            {
                case "U1": // posId: the POS program opens the register, then closes the store twice
                    int posId = int.Parse(args[1]);
                    // scope_identity returns a numeric value, which Convert.ToInt32 turns into the
                    // POSHistoryID that CloseStore is given.
                    int hist = Convert.ToInt32(Sql(false, "insert into POS_Open_History (POSID, OpenDate) values (@p0, getdate()); select scope_identity()", posId));
                    Console.WriteLine("register {0} opened: POSHistoryID {1}", posId, hist);
                    var close = (ICloseStore)CreateObject("WELTEREN.Utility.CloseStore");
                    // CloseStore gets the DSN name, user, password, the register and the history
                    // row just opened.
                    Console.WriteLine("CloseStore = " + close.CloseStore("WPServer", "pos", "pos", posId, hist));
                    // Printed between the two calls, so the row shows what the first close wrote.
                    Sql(true, "select POSHistoryID, POSID, OpenDate, CloseDate from POS_Open_History where POSHistoryID = @p0", hist);
                    // the refusal comes in a message box
                    Console.WriteLine("CloseStore again = " + close.CloseStore("WPServer", "pos", "pos", posId, hist));
                    break;

                case "U2": // baseFolder catalogId productFamilyId itemId
                    // the media base folder of the store's settings (SystemParameters 5030)
                    Sql(false, "delete from SystemParameters where ParamType = 5030; insert into SystemParameters (ParamType, ParamValue) values (5030, @p0)", args[1]);
                    // Both snapshots are taken before LinkMedia. coalesce turns an empty table
                    // into 0, so every row then counts as new; with a highest MediaId of 17, only
                    // Media rows from 18 on are printed.
                    object media = Sql(false, "select coalesce(max(MediaId), 0) from Media"), logged = Sql(false, "select coalesce(max(SystemLogID), 0) from SystemLog");
                    var linker = (ICatalogMediaLinker)CreateObject("WELTEREN.Utility.CatalogMediaLinker");
                    // Given the same DSN credentials that Sql uses, so the linker works on the
                    // database the snapshots came from.
                    linker.SetConnection("WPServer", "pos", "pos");
                    // The catalog, product family and item ids come from the third to fifth
                    // arguments; int.Parse throws FormatException on text that is not a number.
                    linker.LinkMedia(int.Parse(args[2]), int.Parse(args[3]), int.Parse(args[4]));
                    Console.WriteLine("LinkMedia done; the media it linked (MediaSetId, FilePath) and the system log rows (ModuleID, AppText):");
                    Sql(true, "select MediaSetId, FilePath from Media where MediaId > @p0 order by MediaId", media);
                    Sql(true, "select ModuleID, AppText from SystemLog where SystemLogID > @p0", logged);
                    break;

                case "U3": // server dsn user message newPassword
                    var change = (IChangeUserPassword)CreateObject("WELTEREN.Utility.ChangeUserPassword");
                    change.Init(args[1], args[2], args[3], args[4]);
                    // Show's result decides whether the sign-in check below runs; only 1 goes on
                    // to it.
                    uint shown = change.Show();
                    Console.WriteLine("Show = " + shown);
                    change.CleanUp();
                    // The cashier's next sign-in, with the new password
                    if (shown != 1)
                        break;
                    // Signs in with the new password from the sixth argument, so Open throws
                    // SqlException if the password change did not take effect.
                    using (var conn = new SqlConnection(SelvaNix.GlobalFunctions.CreateConnectionFromDSN(args[2], args[3], args[5])))
                    {
                        conn.Open();
                        // Reads the stored Password and CryptPassword of the user from the
                        // security database, with the user name bound as a parameter.
                        var user = new SqlCommand("select Password, CryptPassword from prism_security.dbo.PrismUser where UserName = @user", conn) { Parameters = { new SqlParameter("@user", args[3]) } }.ExecuteReader();
                        user.Read();
                        // VerifyHash on a new StringHash object checks the new password against
                        // the stored Password value.
                        Console.WriteLine("Signed in as {0} with the new password. PrismUser: Password = {1} (VerifyHash of the new password = {2}), CryptPassword = {3}",
                            args[3], user[0], ((IStringHash)CreateObject("WELTERENUtility.StringHash")).VerifyHash(args[5], user[0].ToString()), user[1]);
                    }
                    break;

                case "U4": // server user password sysParamId
                    var secure = (ISecurePassword)CreateObject("WELTEREN.Utility.SecurePassword");
                    // Server, fixed database name and credentials come from the arguments, and the
                    // last int is the SystemParameters id the key belongs to.
                    secure.Init(args[1], "prism", false, args[2], args[3], int.Parse(args[4]), true);
                    secure.SystemKeyDlg(false);
                    Console.WriteLine("Show = " + secure.Show());
                    // WriteLine arguments are evaluated left to right, so GetOldKey and GetNewKey
                    // are read before Save runs.
                    Console.WriteLine("GetOldKey = {0}\nGetNewKey = {1}\nSave = {2}", secure.GetOldKey(), secure.GetNewKey(), secure.Save());
                    secure.CleanUp();
                    break;

                case "U5": // image x y
                    var swatch = (ISwatchSelection)CreateObject("WELTEREN.Utility.SwatchSelection");
                    // The dialog shows the image at the given position; GetX and GetY are read
                    // after it returns, and CleanUp comes last.
                    swatch.SwatchDialog(args[1], int.Parse(args[2]), int.Parse(args[3]));
                    Console.WriteLine("GetX = {0}, GetY = {1}", swatch.GetX(), swatch.GetY());
                    swatch.CleanUp();
                    break;

                case "U6": // server[:port] from to subject body [attachment]; then the two mails that log
                    ISmtpEmail mail = Compose((ISmtpEmail)CreateObject("WELTEREN.Utility.SMTPEmail"), args[2], args[3], args[4], args[5]);
                    // The attachment is added only when a seventh argument is given.
                    if (args.Length > 6)
                        mail.AddAttachment(args[6]);
                    Console.WriteLine("Send = " + mail.Send(args[1], "", "", false));

                    // The mails that log: the register's closing report to the system log (module 12, prefix "Register 7")
                    object serverLogged = Sql(false, "select coalesce(max(SystemLogID), 0) from SystemLog");
                    // Sent from the sender to itself; AddLogginInfo is called before Compose and
                    // Send, and the log rows above the snapshot taken just before are printed.
                    var serverMail = (ISmtpWPServerEmail)CreateObject("WELTEREN.Utility.SMTPWPServerEmail");
                    serverMail.AddLogginInfo("pos", "pos", "Register 7", 12);
                    Compose(serverMail, args[2], args[2], "Register 7 closed", "Closed at the end of the day");
                    Console.WriteLine("SMTPWPServerEmail Send = " + serverMail.Send(args[1], "", "", false));
                    Console.WriteLine("the system log rows (ModuleID, ReasonCodeID, AppText):");
                    Sql(true, "select ModuleID, ReasonCodeID, AppText from SystemLog where SystemLogID > @p0", serverLogged);

                    // a rental return notice of customer 42 to RentalProcessLog, sent, then to a port where nothing listens
                    var rental = (ISmtpRentalEmail)CreateObject("WELTEREN.Utility.SMTPRentalEmail");
                    // The same mail object is sent twice, to the given server and then to a closed
                    // port, so the log rows printed below cover both attempts.
                    rental.AddLogginInfo("pos", "pos", "9780000000011", 42);
                    Compose(rental, args[2], args[3], "Rental return", "Please return your books by 2026-12-31.");
                    Console.WriteLine("SMTPRentalEmail Send = " + rental.Send(args[1], "", "", false));
                    // Port 0 lets the operating system pick a free port; the listener is stopped
                    // right away, so connections to that port are refused unless another process
                    // takes it in between.
                    var unused = new TcpListener(IPAddress.Loopback, 0);
                    unused.Start();
                    int closed = ((IPEndPoint)unused.LocalEndpoint).Port;
                    unused.Stop();
                    Console.WriteLine("SMTPRentalEmail Send to 127.0.0.1:{0}, where nothing listens = {1}", closed, rental.Send("127.0.0.1:" + closed, "", "", false));
                    Console.WriteLine("the RentalProcessLog rows (Email, ISBN, CustomerId, Text, Error, RentalProcessTypeID):");
                    // Prints every row of the table, not only this run's, in id order.
                    Sql(true, "select Email, ISBN, CustomerId, Text, Error, RentalProcessTypeID from RentalProcessLog order by RentalProcessLogId");
                    break;

                case "U7": // passphrase text icvKey icvIV hubPassword file
                    var aes = (IAESRijndael)CreateObject("WELTERENUtility.AESRijndael");
                    // The same passphrase encrypts and decrypts; Decrypt returns a raw BSTR
                    // pointer, which Bstr converts and frees.
                    string cipher = aes.Encrypt(args[1], "", args[2], true);
                    Console.WriteLine("Encrypt (PCI) = {0}\nDecrypt = {1}", cipher, Bstr(aes.Decrypt(args[1], "", cipher, true)));
                    // Decryption has to use the same seed as encryption, 1234 here.
                    cipher = aes.EncryptWithInitSalt(args[1], args[2], 1234, false);
                    Console.WriteLine("EncryptWithInitSalt (seed 1234) = {0}\nDecryptWithInitSalt = {1}", cipher, Bstr(aes.DecryptWithInitSalt(args[1], cipher, 1234, false)));
                    // With seed -1 the salt text is passed instead, and it has to match on both
                    // sides.
                    cipher = aes.EncryptWithInitSalt(args[1], args[2], -1, true, "store salt");
                    Console.WriteLine("EncryptWithInitSalt (salt text, PCI) = {0}\nDecryptWithInitSalt = {1}", cipher, Bstr(aes.DecryptWithInitSalt(args[1], cipher, -1, true, "store salt")));
                    // The key and IV come from the third and fourth arguments; the input is the
                    // UTF-8 bytes of the text, and the result is printed as dash-separated hex.
                    byte[] icv = aes.ICVServerEncrypt(args[3], args[4], Encoding.UTF8.GetBytes(args[2]));
                    Console.WriteLine("ICVServerEncrypt = {0}\nICVServerDecrypt = {1}", BitConverter.ToString(icv), Encoding.UTF8.GetString(aes.ICVServerDecrypt(args[3], args[4], icv)));
                    cipher = aes.HUBEncrypt(args[2], args[5]);
                    Console.WriteLine("HUBEncrypt = {0}\nHUBDecrypt = {1}", cipher, aes.HUBDecrypt(cipher, args[5]));
                    // Writes the encrypted copy next to the input file with .enc added to its
                    // name.
                    Console.WriteLine("HUBEncryptFile = {0}", aes.HUBEncryptFile(args[6], args[6] + ".enc", args[5]));
                    // The call with the wrong password runs first and targets the same .dec file
                    // that the next line reads.
                    Console.WriteLine("HUBDecryptFile (wrong password) = {0}", aes.HUBDecryptFile(args[6] + ".enc", args[6] + ".dec", "wrong"));
                    // Arguments run left to right, so HUBDecryptFile writes the .dec file before
                    // File.ReadAllText reads it.
                    Console.WriteLine("HUBDecryptFile = {0}: {1}", aes.HUBDecryptFile(args[6] + ".enc", args[6] + ".dec", args[5]), File.ReadAllText(args[6] + ".dec"));
                    break;

                case "U8": // seedA seedB
                    var dec = (IDecryptor63)CreateObject("WELTERENUtility.Decryptor63");
                    int a = int.Parse(args[1]), b = int.Parse(args[2]);
                    // Both modes use the same two seeds; GenerateSeed takes no input.
                    Console.WriteLine("GenerateDecryptor mode 1 = {0}\nGenerateDecryptor mode 0 = {1}\nGenerateSeed = {2}",
                        dec.GenerateDecryptor(a, b, 1), dec.GenerateDecryptor(a, b, 0), dec.GenerateSeed());
                    break;

                case "U9": // text
                    var hash = (IStringHash)CreateObject("WELTERENUtility.StringHash");
                    string h = hash.ComputeHash(args[1]);
                    // VerifyHash is tried with the original text and with an x appended, so the
                    // two results can be compared.
                    Console.WriteLine("ComputeHash = {0}\nVerifyHash = {1}, with other text = {2}", h, hash.VerifyHash(args[1], h), hash.VerifyHash(args[1] + "x", h));
                    hash.UseStaticSalt(true);
                    // After UseStaticSalt(true) the same text is hashed twice, side by side, so it
                    // shows whether the two hashes match.
                    Console.WriteLine("ComputeHash (static salt) = {0}, again = {1}", hash.ComputeHash(args[1]), hash.ComputeHash(args[1]));
                    Console.WriteLine("HubComputeHashSHA256 = " + hash.HubComputeHashSHA256(args[1]));
                    break;

                case "U10": // key text
                    var licence = (ILicence)CreateObject("WELTEREN.Utility.COMObjLicenceKey");
                    Console.WriteLine("ValidateKey = " + licence.ValidateKey(args[1]));
                    // ReadInKey is wrapped so that an exception is printed with its type and
                    // message instead of ending the run.
                    try { licence.ReadInKey(args[1]); Console.WriteLine("ReadInKey done"); }
                    catch (Exception e) { Console.WriteLine("ReadInKey: {0}: {1}", e.GetType().Name, e.Message); }
                    // the key the database keeps (SystemParameters 4222), on a new object
                    licence = (ILicence)CreateObject("WELTEREN.Utility.COMObjLicenceKey");
                    ((COMObjLicenceKey)licence).LoadKeyFromDB(new SqlConnection(GlobalFunctions.CreateConnectionFromDSN("WPServer", "pos", "pos")));
                    // LoadKeyFromDB is called through the class type, not the COM interface, on a
                    // new object, so nothing from ReadInKey carries over.
                    Console.WriteLine("LoadKeyFromDB done\nGetProductsAsInt = " + licence.GetProductsAsInt());
                    // Each value of the product mask enum is cast to int and passed to
                    // IsMaskFlagSet.
                    foreach (PurchasedProductsMask product in Enum.GetValues(typeof(PurchasedProductsMask)))
                        Console.WriteLine("IsMaskFlagSet({0}) = {1}", product, licence.IsMaskFlagSet((int)product));
                    Console.WriteLine("GetDateCreated = {0}, GetIsKeyDateValid = {1}, GetNumberOfUsersAllowed = {2}",
                        licence.GetDateCreated(), licence.GetIsKeyDateValid(), licence.GetNumberOfUsersAllowed());
                    break;

                case "U11":
                    var info = (IGetInfo)CreateObject("WELTERENUtility.GetInfo");
                    Console.WriteLine("GetMachineName = {0}\nGetMachineUserName = {1}\nGetMacAddress = {2}", info.GetMachineName(), info.GetMachineUserName(), info.GetMacAddress());
                    break;

                case "U12": // logDir message
                    // The installer's part: CodeSite settings under HKLM (Mono keeps them in files)
                    using (RegistryKey key = Registry.LocalMachine.CreateSubKey(@"Software\Valvitec Book Company\WPPOSReg\Config\CodeSite"))
                    {
                        // The settings are written before the logging object is created, so they
                        // are in place whenever it reads them.
                        key.SetValue("Enabled", 1);
                        key.SetValue("Viewer.Active", 0);
                        key.SetValue("File.Path", args[1]);
                        key.SetValue("File.Name", "PosComHost.csl");
                    }
                    var log = (ICodeSiteLogging)CreateObject("WELTEREN.Utility.CodeSiteLogging");
                    // Category is set before the first call; EnterMethod and ExitMethod bracket
                    // the sale messages.
                    log.Category = "POS";
                    log.EnterMethod("Sale");
                    log.Send(args[2]);
                    log.Send("Total", 12.5);
                    log.SendWarning("Drawer open");
                    log.ExitMethod("Sale");
                    // After IsEnabled is set to 0, one Send and one SendError follow, and their
                    // texts state what each is expected to do.
                    log.IsEnabled = 0;
                    log.Send("not written: logging is off");
                    log.SendError("written although logging is off");
                    // The log file path is built from the same folder and file name that were
                    // written to the registry.
                    Console.WriteLine("IsEnabled = {0}, log file = {1}", log.IsEnabled, Path.Combine(args[1], "PosComHost.csl"));
                    break;

                case "U13": // source message
                    var events = (IWindowsEventLogger)CreateObject("WELTEREN.Utility.WindowsEventLogger");
                    // The source and the message both come from the arguments.
                    events.LogEvent(args[1], args[2]);
                    Console.WriteLine("LogEvent done");
                    break;

                case "U14": // url data
                    var web = (IWebRequest)CreateObject("WELTEREN.Utility.WebRequest");
                    // The URL and 5000 are passed; ContentType, UserAgent and the header are all
                    // set before Send.
                    web.SetConnection(args[1], 5000);
                    web.ContentType = "text/plain";
                    web.UserAgent = "PosComHost";
                    web.AddHeader("X-Register", "1");
                    Console.WriteLine("Send = " + web.Send(args[2]));
                    // Receive, Response and LastError are read after Send, in this order.
                    Console.WriteLine("Receive = {0}\nResponse = {1}\nLastError = {2}", web.Receive(), web.Response, web.LastError);
                    break;

                case "U15": // host port message
                    // Server, port and 5000 are set before Open_c; the calls' results are printed
                    // as eight-digit hex.
                    var tls = (ISimpleNetworkTransport)CreateObject("WELTEREN.Utility.SimpleSslTransport");
                    tls.SetServerName_c(args[1]);
                    tls.SetPortNumber_c(int.Parse(args[2]));
                    tls.SetTimeout_c(5000);
                    Console.WriteLine("Open_c = 0x{0:X8}, IsOpen_c = {1}", tls.Open_c(), tls.IsOpen_c());
                    string reply = null;
                    // A newline is appended to the message before it is written.
                    Console.WriteLine("WriteString_c = 0x{0:X8}", tls.WriteString_c(args[3] + "\n"));
                    // Arguments run left to right, so ReadString_c fills reply through ref before
                    // reply is read for printing.
                    Console.WriteLine("ReadString_c = 0x{0:X8}: {1}", tls.ReadString_c(ref reply), reply);
                    // IsOpen_c is read once more after Close_c.
                    Console.WriteLine("Close_c = {0}, IsOpen_c = {1}", tls.Close_c(), tls.IsOpen_c());
                    break;

                case "U16": // text
                    var url = (IURLEncode)CreateObject("WELTEREN.Utility.URLEncode");
                    // Decode gets the encoded text back, so the output shows the round trip.
                    string encoded = url.Encode(args[1]);
                    Console.WriteLine("Encode = {0}\nDecode = {1}", encoded, url.Decode(encoded));
                    break;
            }
        }
    }
}
