/*
 * Drives the rental program class and its data classes late-bound, as a script would. CreateObject
 * resolves a ProgId to the class in WELTERENWPServerStandard that carries it, and Dispatch looks
 * up a property or method by name on that class's one interface marked with
 * InterfaceTypeAttribute, then gets, sets or invokes it. Main first sets ServiceUrl and gets a
 * token through GetAuthenticationCode; New copies that token onto every data object with a
 * writable Token. Each job builds data objects, passes them to a rental method through Call, and
 * prints the result and the properties that method filled in.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;

namespace RentalScript
{
    /// <summary>
    /// Plays the script that calls 007's TelrolixRentalProgram: creates it and its data objects by
    /// ProgId, as CreateObject does, and reaches their members by name through their IDispatch
    /// interfaces, as a script does. One job a run: RentalScript.exe JOB URL USER PASSWORD
    /// </summary>
    class Program
    {
        /// <summary>
        /// Set once at the start of Main; Call always invokes methods on this object.
        /// </summary>
        static object rental;
        /// <summary>
        /// Set after the first authentication. T1 changes it, so data objects created afterwards
        /// carry the changed token.
        /// </summary>
        static string token;

        static object CreateObject(string progId)
        {
            // Single throws when no type, or more than one, carries the ProgId.
            Type type = Assembly.Load("WELTERENWPServerStandard").GetTypes().Single(t =>
                t.GetCustomAttributes(typeof(ProgIdAttribute), false).Cast<ProgIdAttribute>().Any(p => p.Value == progId));
            return Activator.CreateInstance(type);
        }

        static Type Itf(object obj)
        {
            // Only members of this one interface can be reached, as through IDispatch; Single
            // throws when a class has none or several such interfaces.
            return obj.GetType().GetInterfaces().Single(i => i.IsDefined(typeof(InterfaceTypeAttribute), false));
        }

        // obj.Name, obj.Name = value or obj.Name(args) by name on the COM interface
        static object Dispatch(object obj, string name, params object[] args)
        {
            // A name found as a property is read or set; any other name is invoked as a method
            // with all the arguments.
            PropertyInfo property = Itf(obj).GetProperty(name);
            if (property == null)
                return Itf(obj).GetMethod(name).Invoke(obj, args);
            // No arguments reads the property; otherwise only the first argument is used as the
            // new value.
            if (args.Length == 0)
                return property.GetValue(obj);
            property.SetValue(obj, args[0]);
            // A set returns null, so an assignment through Dispatch yields nothing to print.
            return null;
        }

        // Set data = CreateObject("WELTEREN.Wpserver.<name>"): data.Token = token, then the named properties
        static object New(string name, params object[] properties)
        {
            object data = CreateObject("WELTEREN.Wpserver." + name);
            // The null-conditional check skips data objects with no Token property, and CanWrite
            // skips a read-only one.
            if (Itf(data).GetProperty("Token")?.CanWrite == true)
                Dispatch(data, "Token", token);
            // The arguments alternate name and value: New("OpenPeriodData", "Label", "FA26") sets
            // Label to "FA26".
            for (int i = 0; i < properties.Length; i += 2)
                Dispatch(data, (string)properties[i], properties[i + 1]);
            return data;
        }

        // ok = rental.Method(data), then the data's properties that the script reads
        static void Call(string method, object data, params string[] shown)
        {
            // The named properties are read after the method returns, so they show what the call
            // filled in; each one is printed on its own indented line.
            Console.WriteLine("{0} = {1}{2}", method, Dispatch(rental, method, data),
                string.Concat(shown.Select(p => string.Format("\n  {0} = {1}", p, Dispatch(data, p)))));
        }

        /// <summary>
        /// The item id builds StudentId "S" + item, TransactionNumber "T" + item and
        /// StoreUniqueTransItemId. Rent("R1", "X-R1") gives TransactionNumber "TR1", the number
        /// T5's status update uses.
        /// </summary>
        static object Rent(string item, string xref)
        {
            var address = New("AddressData", "Name", "A Student", "City", "Springfield");
            var customer = New("CustomerData", "StudentId", "S" + item, "Email", "student@example.test", "StudentAddress", address);
            var transaction = New("TransactionData", "PeriodId", 1, "TransactionNumber", "T" + item, "StoreUniqueTransItemId", item,
                "RentalXRef", xref, "Isbn", "9780000000019", "Title", "Cell Biology", "Quantity", 2, "Status", 0, "CCNumber", "4111111111111111",
                "UnitTelrolixPayment", "20.00", "UnitNonReturnFee", "5.00", "UnitNonReturnPenalty", "60.00", "UnitRentalPrice", "48.00",
                "UnitStoreRetail", "120.00", "Customer", customer);
            // A session labelled FA26 is opened before the transaction is sent.
            Call("OpenSession", New("OpenPeriodData", "Label", "FA26"), "HasError", "IsOpened");
            Call("SendTransaction", transaction, "HasError", "Received", "ErrorMessage");
            // Returned so that T5 can send the same object a second time.
            return transaction;
        }

        static void Main(string[] args)
        {
            rental = CreateObject("WELTEREN.Wpserver.TelrolixRentalProgram");
            // ServiceUrl is set before any call to the service.
            Dispatch(rental, "ServiceUrl", args[1]);
            var auth = New("AuthenticationData", "UserName", args[2], "Password", args[3]);
            // Every job first authenticates; the token is then read back from the data object that
            // was passed in.
            Dispatch(rental, "GetAuthenticationCode", auth);
            token = (string)Dispatch(auth, "Token");
            switch (args[0])
            {
                case "T1":
                    Call("GetAuthenticationCode", New("AuthenticationData", "UserName", args[2], "Password", args[3]), "HasError", "Token");
                    Console.WriteLine("ValidateAuthenticationCode = " + Dispatch(rental, "ValidateAuthenticationCode", token));
                    Call("IsAuthenticated", New("IsAuthenticatedData"), "HasError", "IsAuthenticated");
                    Console.WriteLine("-- a token that the service did not give:");
                    // Putting a 0 in front makes a token the service did not issue; New on the
                    // next line copies it onto the data object.
                    token = "0" + token;
                    Call("IsAuthenticated", New("IsAuthenticatedData"), "HasError", "IsAuthenticated");
                    Console.WriteLine("-- a wrong password:");
                    Call("GetAuthenticationCode", New("AuthenticationData", "UserName", args[2], "Password", "wrong"), "HasError", "Token");
                    break;

                case "T2":
                    // Isbns takes a string array; both ISBNs go in one request.
                    var titles = New("TitlesByIsbnData", "Isbns", new[] { "9780000000026", "9789999999991" });
                    Call("GetTitlesByIsbn", titles, "HasError", "TitleCount");
                    // TitleCount is read again on every pass and unboxed as int.
                    for (int i = 0; i < (int)Dispatch(titles, "TitleCount"); i++)
                    {
                        // GetTitle is a method on the data object, called with the index.
                        var title = Dispatch(titles, "GetTitle", i);
                        Console.WriteLine("  GetTitle({0}): {1}", i, string.Join(", ", new[] { "Isbn", "IsRentAll", "NewRentalPrice", "UsedRentalPrice",
                            "MaxNewRetailPrice", "MaxUsedRetailPrice", "Requirement" }.Select(p => p + " = " + Dispatch(title, p))));
                    }
                    var all = New("AllTitleData");
                    Call("GetAllTitles", all, "HasError");
                    // TitlesStream is a byte array and is printed as UTF-8 text.
                    Console.Write("  TitlesStream:\n" + Encoding.UTF8.GetString((byte[])Dispatch(all, "TitlesStream")));
                    break;

                case "T3":
                    var periods = New("PeriodsData");
                    Call("GetRentalSessions", periods, "HasError", "PeriodCount");
                    for (int i = 0; i < (int)Dispatch(periods, "PeriodCount"); i++)
                    {
                        var period = Dispatch(periods, "GetPeriod", i);
                        Console.WriteLine("  GetPeriod({0}): {1}", i, string.Join(", ", new[] { "Label", "Name", "StartDate", "EndDate", "ReturnDueDate",
                            "DateOpened", "DateClosed", "NewRentAllPercentage", "UsedRentAllPercentage" }.Select(p => p + " = " + Dispatch(period, p))));
                    }
                    // The same object opens the session and then closes it twice; the second close
                    // also prints ErrorMessage.
                    var open = New("OpenPeriodData", "Label", "SP27");
                    Call("OpenSession", open, "HasError", "IsOpened");
                    Call("SendSessionSummary", New("PeriodSummaryData", "PeriodId", 2, "Open", true, "RentedUnits", 3, "RentedDollars", "96.00",
                        "RentedPayments", "60.00", "LostUnits", 1), "HasError", "IsReceived");
                    Call("CloseSession", open, "HasError", "IsOpened");
                    Console.WriteLine("-- closed again:");
                    Call("CloseSession", open, "HasError", "IsOpened", "ErrorMessage");
                    break;

                case "T4":
                    // A seven-digit value is sent first, then a two-digit one.
                    Call("SendSan", New("SanData", "San", "1234567"), "HasError", "IsSuccessful");
                    Console.WriteLine("-- not a SAN:");
                    Call("SendSan", New("SanData", "San", "12"), "HasError", "IsSuccessful", "ErrorMessage");
                    Call("SendCustomerUpdate", New("CustomerData", "StudentId", "S77", "Phone", "555-0100",
                        "StudentAddress", New("AddressData", "City", "Springfield")), "HasError", "IsReceived");
                    // Rent gives item B1 the TransactionNumber TB1, which the billing update below
                    // matches.
                    Rent("B1", "X-B1");
                    var billing = New("TransactionUpdateBillingData", "StoreUniqueTransItemId", "B1", "TransactionNumber", "TB1",
                        "CCNumber", "5500000000000004", "CCExpirationDate", "1229");
                    Call("SendTransactionBillingUpdate", billing, "HasError");
                    Console.WriteLine("-- a transaction number that the item does not have:");
                    // Only TransactionNumber changes on the same object before it is sent again.
                    Dispatch(billing, "TransactionNumber", "T0");
                    Call("SendTransactionBillingUpdate", billing, "HasError", "ErrorMessage");
                    break;

                case "T5":
                    var transaction = Rent("R1", "X-R1");
                    Console.WriteLine("-- the same item again:");
                    // The same transaction object, already sent by Rent, goes out a second time
                    // unchanged.
                    Call("SendTransaction", transaction, "HasError", "Received", "ErrorMessage");
                    Call("SendTransactionStatusUpdate", New("TransactionUpdateStatusData", "PeriodId", 1, "StoreUniqueTransItemId", "R1",
                        "TransactionNumber", "TR1", "Status", 1) /* Returned */, "HasError", "IsReceived");
                    Call("GetRentalAgreement", New("RentalAgreementData"), "HasError", "RentalAgreement");
                    Call("GetEncryptionKey", New("EncryptionKeyData"), "HasError", "EncryptionKey");
                    break;

                case "T6":
                    var shipment = New("ShipmentData", "PeriodId", 1);
                    // AddShipmentItem takes a ShipmentItem data object, which also gets the token;
                    // GetItemCount then counts the items added.
                    Dispatch(shipment, "AddShipmentItem", New("ShipmentItem", "Isbn", "9780000000019", "TotalDue", 4, "TotalShipped", 3));
                    Console.WriteLine("GetItemCount = " + Dispatch(shipment, "GetItemCount"));
                    Call("SendShipmentDetails", shipment, "HasError", "IsReceived");
                    // Rent gives C1 the TransactionNumber TC1, which the status update then uses.
                    Rent("C1", "X-C1");
                    Call("SendTransactionStatusUpdate", New("TransactionUpdateStatusData", "PeriodId", 1, "StoreUniqueTransItemId", "C1",
                        "TransactionNumber", "TC1", "Status", 6) /* ReturnToTelrolix */, "HasError", "IsReceived");
                    var returns = New("CentralReturnData", "PeriodId", 1);
                    // ItemCount sets how many times the loop calls GetReturnItem with an index.
                    Call("GetCentralReturns", returns, "HasError", "ItemCount");
                    for (int i = 0; i < (int)Dispatch(returns, "ItemCount"); i++)
                    {
                        var item = Dispatch(returns, "GetReturnItem", i);
                        Console.WriteLine("  GetReturnItem({0}): XRef = {1}, ReturnCount = {2}", i, Dispatch(item, "XRef"), Dispatch(item, "ReturnCount"));
                    }
                    break;
            }
        }
    }
}
