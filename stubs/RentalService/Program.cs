// Stand-in for the textbook-rental wholesaler's WinPrismRentalService (https, MTOM), which cannot be had here:
// the operations of 007's IWinPrismRentalService (actions, message parts and data contracts as
// WinPrismRentalServiceClient sends and reads them) over a small store kept in a JSON file, so that every
// change (tokens, periods opened and closed, transactions and their status, customers, shipments,
// summaries, the SAN, the key) holds across calls and restarts.
//
//   dotnet RentalService.dll <port> <cert.pem> <key.pem> <store.json>
//
// A new store starts from seed.json beside the program: one account (store / store-password), a few titles
// and periods. Every operation but GetAuthenticationCode and IsAuthenticated takes a token that
// GetAuthenticationCode gave; a period is named by its Label or its Id (the wrapper sends the Id). Errors
// come back as the service's Error object with HasError, as the client expects, not as faults.
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using SoapStandIn;
using static SoapStandIn.Soap;

namespace RentalStandIn;

class Store
{
    public List<Account> Accounts { get; set; } = [];
    public Dictionary<string, string> Tokens { get; set; } = [];
    public List<Title> Titles { get; set; } = [];
    public List<Period> Periods { get; set; } = [];
    public List<Dictionary<string, string>> Transactions { get; set; } = [];
    public Dictionary<string, Dictionary<string, string>> Customers { get; set; } = [];
}

class Account
{
    public string UserName { get; set; }
    public string Password { get; set; }
    public string San { get; set; }
    public string Key { get; set; }
}

class Title
{
    public string Isbn { get; set; }
    public bool IsRentAll { get; set; }
    public decimal MaxNewRetailPrice { get; set; }
    public decimal MaxUsedRetailPrice { get; set; }
    public decimal NewRentalPrice { get; set; }
    public string Requirement { get; set; }
    public decimal UsedRentalPrice { get; set; }
}

class Period
{
    public int Id { get; set; }
    public string Label { get; set; }
    public string Name { get; set; }
    public DateTime? StartDate { get; set; }
    public DateTime? EndDate { get; set; }
    public DateTime? ReturnDueDate { get; set; }
    public DateTime? DateOpened { get; set; }
    public DateTime? DateClosed { get; set; }
    public bool IsTest { get; set; }
    public decimal NewRentAllPercentage { get; set; }
    public decimal UsedRentalAllPercentage { get; set; }
    public string RentalAgreement { get; set; }
    public Dictionary<string, string> Summary { get; set; }
    public List<Dictionary<string, string>> Shipments { get; set; } = [];
    [JsonIgnore]
    public bool IsOpen => DateOpened != null && DateClosed == null;
}

static class Program
{
    static readonly XNamespace M = "https://rental-partner.example/WholesaleExternalServices/WinPrismRentalService/Contract";
    static Store store;
    static string file;

    static void Main(string[] args)
    {
        file = args[3];
        if (!File.Exists(file))
            File.Copy(Path.Combine(AppContext.BaseDirectory, "seed.json"), file);
        store = JsonSerializer.Deserialize<Store>(File.ReadAllText(file), new JsonSerializerOptions { ReadCommentHandling = JsonCommentHandling.Skip });
        Run(args, Handle);
    }

    /// <summary>A data contract of the service: its namespace is named after it.</summary>
    static XNamespace Contract(string name) => "https://web.nbcservices.com/WholesaleExternalServices/" + name;

    static XElement Object(string contract, params (string, object)[] members) =>
        new(Contract(contract) + contract, Members(Contract(contract), members));

    /// <summary>The leaf values of a data contract element sent by the client, by member name.</summary>
    static Dictionary<string, string> Flat(XElement e) =>
        e.Descendants().Where(d => !d.HasElements && d.Attribute(Xsi + "nil") == null).GroupBy(d => d.Name.LocalName).ToDictionary(g => g.Key, g => g.First().Value);

    static (XElement[], XElement[]) Handle(SoapRequest r)
    {
        var output = new List<(string, object)>();
        string error = null, user = r.Get("Token") is { } token && store.Tokens.TryGetValue(token, out var u) ? u : null;
        var period = store.Periods.FirstOrDefault(p => p.Label == r.Get("Label") || p.Id.ToString() == r.Get("Label"));
        switch (r.Operation)
        {
            case "GetAuthenticationCode":
                if (store.Accounts.Any(a => a.UserName == r.Get("Username") && a.Password == r.Get("Password")))
                {
                    token = Guid.NewGuid().ToString("N");
                    store.Tokens[token] = r.Get("Username");
                    output.Add(("Token", token));
                }
                else
                    error = "Invalid user name or password";
                break;
            case "IsAuthenticated":
                output.Add(("IsAuthenticated", user != null));
                break;
            default:
                if (user == null)
                    error = "The token is not valid: authenticate first";
                else
                    error = Operate(r, store.Accounts.First(a => a.UserName == user), period, output);
                break;
        }
        if (error != null)
            output.Add(("Error", Members(Contract("Error"), ("FunctionName", r.Operation), ("Message", error))));
        output.Add(("HasError", error != null));
        File.WriteAllText(file, JsonSerializer.Serialize(store));
        return ([], output.OrderBy(o => o.Item1, StringComparer.Ordinal).Select(o => E(M + o.Item1, o.Item2)).ToArray());
    }

    /// <summary>One operation for an authenticated account: its output parts, or an error message.</summary>
    static string Operate(SoapRequest r, Account account, Period period, List<(string, object)> output)
    {
        string item = r.Get("StoreUniqueTransItemId"), none = "No rental period " + r.Get("Label");
        var transaction = store.Transactions.FirstOrDefault(t => t.GetValueOrDefault("StoreUniqueTransItemId") == item);
        switch (r.Operation)
        {
            case "GetNMRPTitlesByIsbn":
                var isbns = r.Find("Isbns").Elements().Select(e => e.Value).ToHashSet();
                output.Add(("Titles", store.Titles.Where(t => isbns.Contains(t.Isbn)).Select(t => Object("NMRPTitle",
                    ("IsRentAll", t.IsRentAll), ("Isbn", t.Isbn), ("MaxNewRetailPrice", t.MaxNewRetailPrice), ("MaxUsedRetailPrice", t.MaxUsedRetailPrice),
                    ("NewRentalPrice", t.NewRentalPrice), ("Requirement", t.Requirement), ("UsedRentalPrice", t.UsedRentalPrice))).ToArray()));
                return null;
            case "GetAllNMRPTitles":
                // the title file: a CSV line a title
                var csv = new StringBuilder("Isbn,IsRentAll,NewRentalPrice,UsedRentalPrice,MaxNewRetailPrice,MaxUsedRetailPrice,Requirement\r\n");
                foreach (var t in store.Titles)
                    csv.Append(FormattableString.Invariant($"{t.Isbn},{t.IsRentAll},{t.NewRentalPrice},{t.UsedRentalPrice},{t.MaxNewRetailPrice},{t.MaxUsedRetailPrice},{t.Requirement}\r\n"));
                output.Add(("TitlesStream", Encoding.UTF8.GetBytes(csv.ToString())));
                return null;
            case "GetNMRPPeriods":
                output.Add(("Periods", store.Periods.Select(p => Object("NMRPPeriod", ("DateClosed", p.DateClosed), ("DateOpened", p.DateOpened),
                    ("EndDate", p.EndDate), ("Id", p.Id), ("IsTest", p.IsTest), ("Label", p.Label), ("Name", p.Name),
                    ("NewRentAllPercentage", p.NewRentAllPercentage), ("RentalAgreement", p.RentalAgreement), ("ReturnDueDate", p.ReturnDueDate),
                    ("StartDate", p.StartDate), ("UsedRentalAllPercentage", p.UsedRentalAllPercentage))).ToArray()));
                return null;
            case "OpenNMRPPeriod":
                if (period == null)
                    return none;
                if (period.DateClosed != null)
                    return $"Rental period {period.Label} is closed";
                period.DateOpened ??= DateTime.Now;
                output.Add(("IsOpened", period.IsOpen));
                return null;
            case "CloseNMRPPeriod":
                if (period == null)
                    return none;
                if (!period.IsOpen)
                    return $"Rental period {period.Label} is not open";
                period.DateClosed = DateTime.Now;
                output.Add(("IsClosed", true));
                return null;
            case "SendNMRPPeriodSummary":
                if (period == null)
                    return none;
                period.Summary = Flat(r.Find("Summary"));
                output.Add(("IsReceived", true));
                return null;
            case "SendSan":
                // a Standard Address Number: six digits and a check character
                if (!Regex.IsMatch(r.Get("San") ?? "", @"^\d{6}[\dX]$"))
                    return $"'{r.Get("San")}' is not a SAN";
                account.San = r.Get("San");
                output.Add(("IsSuccessful", true));
                return null;
            case "UpdateNMRPCustomer":
                var customer = Flat(r.Find("Customer"));
                if (string.IsNullOrEmpty(customer.GetValueOrDefault("StudentId")))
                    return "The customer has no StudentId";
                store.Customers[customer["StudentId"]] = customer;
                output.Add(("IsReceived", true));
                return null;
            case "AddNMRPRentalTransaction":
                if (period == null)
                    return none;
                if (!period.IsOpen)
                    return $"Rental period {period.Label} is not open";
                var added = Flat(r.Find("AddTransaction"));
                if (!store.Titles.Any(t => t.Isbn == added.GetValueOrDefault("Isbn")))
                    return $"Title {added.GetValueOrDefault("Isbn")} is not rented";
                if (store.Transactions.Any(t => t.GetValueOrDefault("StoreUniqueTransItemId") == added.GetValueOrDefault("StoreUniqueTransItemId")))
                    return $"Transaction item {added.GetValueOrDefault("StoreUniqueTransItemId")} was received before";
                added["Period"] = period.Id.ToString();
                added["CCNumber"] = Mask(added.GetValueOrDefault("CCNumber"));
                if (added.ContainsKey("StudentId"))
                    store.Customers[added["StudentId"]] = Flat(r.Find("Customer"));
                store.Transactions.Add(added);
                output.Add(("IsReceived", true));
                return null;
            case "UpdateNMRPRentalTransaction":
                if (period == null || transaction == null || transaction.GetValueOrDefault("TransactionNumber") != r.Get("TransactionNumber") || transaction["Period"] != period.Id.ToString())
                    return $"No transaction item {item} of transaction {r.Get("TransactionNumber")} in rental period {r.Get("Label")}";
                transaction["Status"] = r.Get("Status");
                output.Add(("IsReceived", true));
                return null;
            case "UpdateNMRPBillingInfo":
                if (transaction == null || transaction.GetValueOrDefault("TransactionNumber") != r.Get("TransactionNumber"))
                    return $"No transaction item {item} of transaction {r.Get("TransactionNumber")}";
                transaction["CCNumber"] = Mask(r.Get("CCNumber"));
                transaction["CCExpirationDate"] = r.Get("CCExpirationDate");
                return null;
            case "AddNMRPShipmentDetails":
                if (period == null)
                    return none;
                period.Shipments.AddRange(r.Find("ShipmentDetails").Elements().Select(Flat));
                output.Add(("IsReceived", true));
                return null;
            case "GetNMRPCentralReturns":
                // the period's items that were returned to the wholesaler, by cross-reference
                if (period == null)
                    return none;
                output.Add(("CentralReturns", store.Transactions.Where(t => t["Period"] == period.Id.ToString() && t.GetValueOrDefault("Status") == "ReturnToTelrolix")
                    .GroupBy(t => t.GetValueOrDefault("RentalXRef")).Select(g => Object("NMRPCentralReturn", ("Amount", g.Sum(t => decimal.Parse(t["Quantity"]))), ("RentalXRef", g.Key))).ToArray()));
                return null;
            case "GetNMRPKeyInfo":
                account.Key ??= Convert.ToBase64String(RandomNumberGenerator.GetBytes(32));
                output.Add(("Key", account.Key));
                return null;
            case "GetCurrentRentalAgreement":
                var current = store.Periods.FirstOrDefault(p => p.IsOpen);
                if (current == null)
                    return "No rental period is open";
                output.Add(("Agreement", current.RentalAgreement));
                return null;
            case "GetNMRPSettledTransactions":
                // the answer carries no more than the error
                return null;
        }
        throw new SoapFault("The action " + r.Action + " is not an operation of this service");
    }

    /// <summary>Card numbers are kept as their last four digits.</summary>
    static string Mask(string number) => number == null ? null : "****" + number.Substring(Math.Max(0, number.Length - 4));
}
