// The data contracts of the rental service that WinPrismRentalServiceClient sends and receives.
namespace WELTEREN.WPServer.Standard.nbcservices.WholesaleServices
{
    using System.Runtime.Serialization;

    [DataContract(Name="Address", Namespace="https://web.nbcservices.com/WholesaleExternalServices/Address")]
    public partial class Address
    {
        /// <summary>
        /// Each contract class has its own XML namespace. Its members are [DataMember] properties
        /// with no Order, so the serializer writes them in alphabetical order of name, which the
        /// declaration order here matches. Renaming a property changes both its element name and
        /// its position on the wire.
        /// </summary>
        [DataMember] public string Address1 { get; set; }
        [DataMember] public string Address2 { get; set; }
        [DataMember] public string City { get; set; }
        [DataMember] public string Country { get; set; }
        [DataMember] public string Name { get; set; }
        [DataMember] public string Postal { get; set; }
        [DataMember] public string State { get; set; }
    }

    [DataContract(Name="NMRPCentralReturn", Namespace="https://web.nbcservices.com/WholesaleExternalServices/NMRPCentralReturn")]
    public partial class NMRPCentralReturn
    {
        /// <summary>
        /// Amount is decimal, so it keeps exact base-10 values. RentalXRef has the same name and
        /// type as the RentalXRef member of NMRPRentalTransaction.
        /// </summary>
        [DataMember] public decimal Amount { get; set; }
        [DataMember] public string RentalXRef { get; set; }
    }

    [DataContract(Name="NMRPCustomer", Namespace="https://web.nbcservices.com/WholesaleExternalServices/NMRPCustomer")]
    public partial class NMRPCustomer
    {
        /// <summary>
        /// DateOfBirth is a non-nullable DateTime, so a customer whose birth date was never set
        /// sends DateTime.MinValue rather than omitting the element.
        /// </summary>
        [DataMember] public System.DateTime DateOfBirth { get; set; }
        [DataMember] public string Email { get; set; }
        [DataMember] public string GovtIdAgency { get; set; }
        [DataMember] public string GovtIdNumber { get; set; }
        [DataMember] public string Phone { get; set; }
        /// <summary>
        /// StudentAddress nests the Address contract, which is serialized in Address's own
        /// namespace, not in this class's namespace.
        /// </summary>
        [DataMember] public Address StudentAddress { get; set; }
        [DataMember] public string StudentId { get; set; }
    }

    [DataContract(Name="NMRPPeriodSummary", Namespace="https://web.nbcservices.com/WholesaleExternalServices/NMRPPeriodSummary")]
    public partial class NMRPPeriodSummary
    {
        /// <summary>
        /// Both dates are non-nullable, so a period with no DateClosed value set still sends
        /// DateTime.MinValue for it. IsOpen and IsCompleted are two independent flags, not one
        /// state value.
        /// </summary>
        [DataMember] public System.DateTime DateClosed { get; set; }
        [DataMember] public System.DateTime DateOpened { get; set; }
        [DataMember] public bool IsCompleted { get; set; }
        [DataMember] public bool IsOpen { get; set; }
        [DataMember] public int LostUnits { get; set; }
        /// <summary>
        /// The two money totals are decimal; every unit and return count in this class is an int.
        /// </summary>
        [DataMember] public decimal RentedDollars { get; set; }
        [DataMember] public decimal RentedPayments { get; set; }
        [DataMember] public int RentedUnits { get; set; }
        [DataMember] public int ReturnedToStore { get; set; }
        [DataMember] public int ReturnedToTelrolix { get; set; }
        [DataMember] public int StoreShippedToTelrolix { get; set; }
    }

    [DataContract(Name="NMRPRentalTransaction", Namespace="https://web.nbcservices.com/WholesaleExternalServices/NMRPRentalTransaction")]
    public partial class NMRPRentalTransaction
    {
        /// <summary>
        /// The three DateTime members are non-nullable and send DateTime.MinValue when unset.
        /// CCExpirationDate is a plain string, so no date format is checked or imposed on it here.
        /// </summary>
        [DataMember] public System.DateTime AdoptionDate { get; set; }
        [DataMember] public string Author { get; set; }
        [DataMember] public string Binding { get; set; }
        [DataMember] public string CCExpirationDate { get; set; }
        [DataMember] public string CCNumber { get; set; }
        [DataMember] public string Copyright { get; set; }
        /// <summary>
        /// Customer nests a whole NMRPCustomer, including that customer's nested Address, inside
        /// each transaction.
        /// </summary>
        [DataMember] public NMRPCustomer Customer { get; set; }
        [DataMember] public string Edition { get; set; }
        [DataMember] public bool IsRentAll { get; set; }
        [DataMember] public bool IsUsed { get; set; }
        [DataMember] public string Isbn { get; set; }
        [DataMember] public System.DateTime ProcessedDate { get; set; }
        [DataMember] public string Publisher { get; set; }
        /// <summary>
        /// Quantity is an int count, while the Unit* amounts below are decimal.
        /// </summary>
        [DataMember] public int Quantity { get; set; }
        [DataMember] public string RentalXRef { get; set; }
        [DataMember] public System.DateTime ReturnDueDate { get; set; }
        [DataMember] public string Sku { get; set; }
        /// <summary>
        /// Status uses the same NMRPRentalTransactionStatus type as
        /// NMRPRentalTransactionUpdate.Status.
        /// </summary>
        [DataMember] public NMRPRentalTransactionStatus Status { get; set; }
        [DataMember] public string StoreUniqueTransItemId { get; set; }
        [DataMember] public string Title { get; set; }
        [DataMember] public string TransactionNumber { get; set; }
        [DataMember] public decimal UnitNonReturnFee { get; set; }
        [DataMember] public decimal UnitNonReturnPenalty { get; set; }
        [DataMember] public decimal UnitRentalPrice { get; set; }
        [DataMember] public decimal UnitStoreRetail { get; set; }
        [DataMember] public decimal UnitTelrolixPayment { get; set; }
    }

    [DataContract(Name="NMRPRentalTransactionUpdate", Namespace="https://web.nbcservices.com/WholesaleExternalServices/NMRPRentalTransactionUpdate")]
    public partial class NMRPRentalTransactionUpdate
    {
        /// <summary>
        /// Carries only Status and StoreUniqueTransItemId, two members that NMRPRentalTransaction
        /// also has under the same names and types.
        /// </summary>
        [DataMember] public NMRPRentalTransactionStatus Status { get; set; }
        [DataMember] public string StoreUniqueTransItemId { get; set; }
    }

    [DataContract(Name="NMRPShipmentDetail", Namespace="https://web.nbcservices.com/WholesaleExternalServices/NMRPShipmentDetail")]
    public partial class NMRPShipmentDetail
    {
        /// <summary>
        /// Isbn and IsRentAll share their names and types with NMRPRentalTransaction; TotalDue and
        /// TotalShipped are int counts.
        /// </summary>
        [DataMember] public bool IsRentAll { get; set; }
        [DataMember] public string Isbn { get; set; }
        [DataMember] public int TotalDue { get; set; }
        [DataMember] public int TotalShipped { get; set; }
    }
}
