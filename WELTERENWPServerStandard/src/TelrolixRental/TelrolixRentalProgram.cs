/*
 * Exposes a remote rental web service to COM callers through one facade class and a set of
 * COM-visible data holders. Each facade call builds a fresh SOAP client from ServiceUrl, copies
 * inputs from a data object into one service operation, then writes the service's out values back
 * onto that same object. In most methods a service-reported error object is logged through the
 * server log and copied to ErrorMessage, while the boolean return stays true; any exception is
 * logged and turned into false. ServiceUrl must be set before any call, because client creation
 * throws without it, and most calls carry the caller-supplied Token from the data object.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.ServiceModel;
using System.Runtime.InteropServices;
using WELTEREN.WPServer.Common;
using WELTEREN.WPServer.Standard.nbcservices.WholesaleServices;

namespace WELTEREN.WPServer.Standard.TelrolixRental
{
    /// <summary>
    /// Holder passed to GetEncryptionKey: the caller sets Token, and the method fills EncryptionKey
    /// and HasError, plus ErrorMessage when the service returns an error object. With
    /// ClassInterfaceType.None, COM callers reach these members only through the implemented
    /// interface.
    /// </summary>
    [Guid("08DCAE2E-4389-4F88-9A47-E6306866D497")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    [ProgId("WELTEREN.Wpserver.EncryptionKeyData")]
    public class EncryptionKeyData:IEncryptionKeyData
    {
        #region IEncryptionKeyData Members

        public string Token { get; set; }
        public string EncryptionKey { get; set; }
        /// <summary>
        /// Copied from the service's own out flag, so it is set independently of whether an error
        /// object came back and ErrorMessage was filled.
        /// </summary>
        public bool HasError { get; set; }     
        public string ErrorMessage { get; set; }

        #endregion
    }

    /// <summary>
    /// Filled by IsAuthenticated; it has no ErrorMessage member, so service error text for that
    /// call reaches only the log.
    /// </summary>
    [Guid("09FAAE24-4214-49B8-B5DD-C4C828404160")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    [ProgId("WELTEREN.Wpserver.IsAuthenticatedData")]
    public class IsAuthenticatedData : IIsAuthenticatedData
    {
        #region IIsAuthenticatedData Members

        public string Token { get; set; }      
        public bool HasError { get; set; }
        public bool IsAuthenticated { get; set; }

        #endregion
    }

    /// <summary>
    /// The caller sets Token and PeriodId, and GetCentralReturns fills the internal Returns array.
    /// COM callers then walk the results through ItemCount and GetReturnItem, because the array
    /// itself is not part of the public surface.
    /// </summary>
    [Guid("27E9118E-6052-4C04-A1BA-93B2274FF59F")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    [ProgId("WELTEREN.Wpserver.CentralReturnData")]
    public class CentralReturnData : ICentralReturnData
    {
        #region ICentralReturnData Members

        /// <summary>
        /// Internal, so it stays off the COM interface; GetCentralReturns assigns it from the
        /// service response.
        /// </summary>
        internal CentralReturnItem[] Returns { get; set; }

        public string Token { get; set; }
        /// <summary>
        /// Sent to the service as text via ToString, not as a number.
        /// </summary>
        public int PeriodId { get; set; }    
        public bool HasError { get; set; }
        public string ErrorMessage { get; set; }

        /// <summary>
        /// Reports zero until Returns has been assigned, so a caller can loop from 0 to ItemCount -
        /// 1 on a fresh object without special-casing.
        /// </summary>
        public int ItemCount
        {
            get
            {
                if (Returns != null)
                    return Returns.Length;
                return 0;
            }
        }

        public CentralReturnItem GetReturnItem(int pos)
        {
            // Out-of-range positions give null instead of an exception; with 3 items, pos 3 or pos
            // -1 both return null.
            if ((pos >= Returns.Length) || pos < 0)
                return null;
            return Returns[pos];
        }

        #endregion
    }

    /// <summary>
    /// This class is a wrapper around the new Telrolix Rental program .NET API
    /// to make it accessible to COM clients such as VB scripts or VBA.
    /// </summary>
    [Guid("8405BCA3-9D4E-48ED-BE65-A7AC57309FA8")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    [ProgId("WELTEREN.Wpserver.TelrolixRentalProgram")]
    public sealed class TelrolixRentalProgram : IRentalProgram
    {
        #region Member Fields

        /// <summary>
        /// Each facade instance owns its own database helper and log; the constructor wires them
        /// together before any service call can log.
        /// </summary>
        private readonly ServerDatabase _database = new ServerDatabase();
        private readonly ServerLog _log = new ServerLog();

        #endregion

        #region Constructors

        /// <summary>
        /// Order matters here: the connection string is built first, then the log is initialized
        /// with the resulting connection, and only after that is ModuleId set on the initialized
        /// log.
        /// </summary>
        public TelrolixRentalProgram()
        {
            _database.CreateConnectionString();
            _log.Initialize(_database.Connection);
            _log.ModuleId = 999;
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// the service url
        /// </summary>
        public string ServiceUrl { private get; set; }
        /// <summary>
        /// Write-only from the caller's side; the value is stored on _log rather than on this
        /// object.
        /// </summary>
        public int WebTransferId { set { _log.WebTransferId = value; } }

    #endregion

        #region Public Methods

        /// <summary>
        /// This method sends request to server to send authentication code .
        /// </summary>
        /// <param name="data">This object and code is modified if operation is successful</param>
        /// <returns>Authentication code</returns>
        public bool GetAuthenticationCode(AuthenticationData data)
        {
            // Returns false only when an exception is thrown; a failure reported by the service
            // still returns true and shows up in data.HasError instead. Token and HasError are
            // assigned whether or not an error object came back.
            try
            {
                var hasError = false;
                var authCode = string.Empty;
                var client = CreateClient();
                // The service answers with an error object plus two out values; a non-null error
                // is logged but does not stop the out values from being copied onto data.
                var error = client.GetAuthenticationCode(data.Password, data.UserName, out hasError, out authCode);
                if (error != null)
                    WriteError("GetAuthenticationCode", error.Message);
                data.Token = authCode;
                data.HasError = hasError;
            }
            catch (Exception ex)
            {
                _log.WriteLog(ex); 
                // whatever goes wrong, we want a failed return value and not an unhandled exception
                return false;
            }
            return true;
            }

        /// <summary>
        /// This method sends request to server to validate an authentication code.
        /// </summary>
        /// <param name="token">Authentication Token</param>
        /// <returns>True if Authentication token is valid. False otherwise.</returns>
        public bool ValidateAuthenticationCode(string token)
        {
            // Declared outside the try block so both flags are still readable after it when
            // computing the return value.
            var hasError = false;
            var result = false;
            try
            {
                var client = CreateClient();
                // Uses the same service operation as IsAuthenticated, but folds its two out flags
                // into a single boolean instead of returning them on a data object.
                var error = client.IsAuthenticated(token, out hasError, out result);
                if (error != null)
                    WriteError("GetAuthenticationCode", error.Message);
            }
            catch (Exception ex)
            {
                _log.WriteLog(ex);
                // whatever goes wrong, we want a failed return value and not an unhandled exception
                return false;
            }

            // True only when the call completed, the service flag is false and the result is true.
            // For example, hasError=false with result=true gives true, while hasError=true with
            // result=true gives false.
            return hasError ? false : result;
        }

        /// <summary>
        /// This method sends request to server to get encryption key.
        /// </summary>
        /// <param name="data">This object and code is modified if operation is successful</param>
        /// <returns>Encryption key</returns>
        public bool GetEncryptionKey(EncryptionKeyData data)
        {
            // Follows the same shape as GetAuthenticationCode, but it also copies the service's
            // error text into data.ErrorMessage so the COM caller can read it.
            try
            {              
                var hasError = false;
                var encryptionKey = string.Empty;
                var client = CreateClient();
                var error = client.GetNMRPKeyInfo(data.Token, out hasError, out encryptionKey);
                if (error != null)
                {
                    WriteError("GetNMRPKeyInfo", error.Message);
                    data.ErrorMessage = error.Message;
                }
                data.EncryptionKey = encryptionKey; 
                data.HasError = hasError;
            }
            catch (Exception ex)
            {
                _log.WriteLog(ex);
                return false;
            }
            return true;
        }

        /// <summary>
        /// This method sends request to server to send all the titles.
        /// </summary>
        /// <param name="data">This object and all the titles is modified if operation is successful</param>
        /// <returns>True if operation successful. False otherwise</returns>
        public bool GetAllTitles(AllTitleData data)
        {
            try
            {
                var newTitleFile = false;
                byte[] file;
                var client = CreateClient();
                // The service returns a flag and a byte array; the array is handed to TitlesStream
                // as-is, with no parsing or copying done here.
                var error = client.GetAllNMRPTitles(data.Token, out newTitleFile, out file);
                if (error != null)
                    WriteError("GetAllNMRPTitles", error.Message);
                data.HasError = newTitleFile;
                data.TitlesStream = file;
            }
            catch (Exception ex)
            {
                _log.WriteLog(ex);
                return false;
            }
            return true;
        }

        /// <summary>
        /// This method sends request to server to send list of rental periods.
        /// </summary>
        /// <param name="data">This object and period list is modified if operation is successful</param>
        /// <returns>True if operation successful. False otherwise</returns>
        public bool GetRentalSessions(PeriodsData data)
        {
            // Unlike the other calls, a service error object makes this method return false
            // straight away, before data.Periods is touched. Here the caller learns of the failure
            // from the return value and ErrorMessage.
            try
            {
                var hasError = false;
                NMRPPeriod[] periods;
                var client = CreateClient();
                var error = client.GetNMRPPeriods(data.Token, out hasError, out periods);
                if (error != null)
                {
                    WriteError("GetNMRPPeriods", error.Message);
                    data.ErrorMessage = error.Message;
                    return false;
                }

                // When the service returns no array, data.Periods is left as it was, so
                // PeriodCount on a new object stays 0.
                if (periods != null)
                {
                    // Each service period becomes a COM-visible PeriodData through its internal
                    // constructor, which turns dates and percentages into strings.
                    data.Periods = periods.Select(a => new PeriodData(a)).ToArray();
                }
            }
            catch (Exception ex)
            {
                _log.WriteLog(ex);
                return false;
            }
            return true;
        }

        /// <summary>
        /// This method sends request to server to send rental agreement.
        /// </summary>
        /// <param name="data">This object and rental agreement is modified if operation is successful</param>
        /// <returns>True if operation successful. False otherwise</returns>
        public bool GetRentalAgreement(RentalAgreementData data)
        {
            try
            {
                var hasError = false;
               
                var client = CreateClient();
                Error error;
                // This operation has a different shape: the agreement comes back as the return
                // value and the error object as an out parameter. That is why error is declared
                // separately above instead of with var.
                var rentalAgreement = client.GetCurrentRentalAgreement(data.Token, out error, out hasError);
                if (error != null)
                {
                    WriteError("GetNMRPRentalAgreement", error.Message);
                    data.ErrorMessage = error.Message;
                }
                data.HasError = hasError;
                data.RentalAgreement = rentalAgreement;
            }
            catch (Exception ex)
            {
                _log.WriteLog(ex);
                return false;
            }
            return true;
        }

        /// <summary>
        /// This method sends request to server to open a rental period.
        /// </summary>
        /// <param name="data">This object is modified if operation is successful</param>
        /// <returns>True if operation successful. False otherwise</returns>
        public bool OpenSession(OpenPeriodData data)
        {
            // Label selects the period. IsOpened mirrors the service's second out value, and
            // HasError its first.
            try
            {
                var hasError = false;
                var isOpen = false;
                var client = CreateClient();
                var error = client.OpenNMRPPeriod(data.Label, data.Token, out hasError, out isOpen);
                if (error != null)
                {
                    WriteError("OpenNMRPPeriod", error.Message);
                    data.ErrorMessage = error.Message;
                }
                data.HasError = hasError;
                data.IsOpened = isOpen;
            }
            catch (Exception ex)
            {
                _log.WriteLog(ex);
                return false;
            }
            return true;
        }

        /// <summary>
        /// This method sends request to server to close a rental period
        /// </summary>
        /// <param name="data">This object is modified if operation is successful</param>
        /// <returns>True if operation successful. False otherwise</returns>
        public bool CloseSession(OpenPeriodData data)
        {
            try
            {
                var hasError = false;
                var isOpen = false;
                var client = CreateClient();
                // Takes the same OpenPeriodData type as OpenSession, with Label and Token as
                // inputs.
                var error = client.CloseNMRPPeriod(data.Label, data.Token, out hasError, out isOpen);
                if (error != null)
                {
                    WriteError("CloseNMRPPeriod", error.Message);
                    data.ErrorMessage = error.Message;
                }
                data.HasError = hasError;
                // The service's second out value is stored inverted: if the service reports true,
                // IsOpened becomes false, and the reverse.
                data.IsOpened = !isOpen;
            }
            catch (Exception ex)
            {
                _log.WriteLog(ex);
                return false;
            }
            return true;
        }

        /// <summary>
        /// This method sends request to server to check if token is valid.
        /// </summary>
        /// <param name="data">This object is modified if operation is successful</param>
        /// <returns>True if operation successful. False otherwise</returns>
        public bool IsAuthenticated(IsAuthenticatedData data)
        {
            try
            {
                bool hasError, isAuthenticated;
                var client = CreateClient();
                // This is the same service operation as in ValidateAuthenticationCode, but both
                // flags are returned separately on the data object. Error text is only logged,
                // because IsAuthenticatedData has no ErrorMessage.
                var error = client.IsAuthenticated(data.Token,out hasError, out isAuthenticated);
                if (error != null)
                {
                    WriteError("IsAuthenticated", error.Message);
                }
                data.HasError = hasError;
                data.IsAuthenticated = isAuthenticated;
            }
            catch (Exception ex)
            {
                _log.WriteLog(ex);
                return false;
            }
            return true;
        }

        /// <summary>
        /// This method sends request to server to get titles by ISBN.
        /// </summary>
        /// <param name="data">This object and titles are modified if operation is successful</param>
        /// <returns>True if operation successful. False otherwise</returns>
        public bool GetTitlesByIsbn(TitlesByIsbnData data)
        {
            // data.Isbns is passed to the service unchanged. Only the seven fields listed in the
            // projection below are carried into each TitleData, and a null result array leaves
            // data.Titles untouched.
            try
            {
                bool hasError;
                NMRPTitle[] nmrpTitles;
                var client = CreateClient();
                var error = client.GetNMRPTitlesByIsbn(data.Isbns, data.Token, out hasError, out nmrpTitles);
                if (error != null)
                {
                    WriteError("GetNMRPTitlesByIsbn", error.Message);
                    data.ErrorMessage = error.Message;
                }
                data.HasError = hasError;
                if (nmrpTitles != null)
                {
                    data.Titles = nmrpTitles.Select(a => new TitleData
                    {
                         Isbn= a.Isbn,
                         IsRentAll = a.IsRentAll,
                         MaxNewRetailPrice = a.MaxNewRetailPrice,
                         MaxUsedRetailPrice = a.MaxUsedRetailPrice,
                         NewRentalPrice = a.NewRentalPrice,
                         Requirement = a.Requirement,
                         UsedRentalPrice = a.UsedRentalPrice
                    }).ToArray();
                }
            }
            catch (Exception ex)
            {
                _log.WriteLog(ex);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Sends data.San with the token. The service's received flag comes back as IsSuccessful,
        /// and its error flag as HasError.
        /// </summary>
        public bool SendSan(SanData data)
        {
            try
            {
                bool hasError, isReceived;
                var client = CreateClient();
                var error = client.SendSan(data.San, data.Token, out hasError, out isReceived);
                if (error != null)
                {
                    WriteError("SendSan", error.Message);
                    data.ErrorMessage = error.Message;
                }
                data.HasError = hasError;
                data.IsSuccessful = isReceived;
            }
            catch (Exception ex)
            {
                _log.WriteLog(ex);
                return false;
            }
            return true;
        }
        
        /// <summary>
        /// Flattens TransactionData, including its nested customer and student address, into a
        /// single service transaction object. The transaction is then sent for the period given by
        /// PeriodId.
        /// </summary>
        public bool SendTransaction(TransactionData data)
        {
            bool hasError, received;
            try
            {
                var client = CreateClient();
                var periodId = data.PeriodId.ToString();
                // A ProcessDate earlier than 1950-01-01 is replaced by the current local time, so
                // an unset DateTime (0001-01-01) is sent as DateTime.Now. Sku is sent as its
                // string form. Status is cast numerically to the service enum, so the caller's
                // integer must match that enum's values.
                var transaction = new NMRPRentalTransaction
                                      {
                                          Author = data.Author,
                                          TransactionNumber = data.TransactionNumber,
                                          Binding = data.Binding,
                                          CCExpirationDate = data.CCExpirationDate,
                                          CCNumber = data.CCNumber,
                                          Copyright = data.Copyright,
                                          Edition = data.Edition,
                                          Isbn = data.Isbn,
                                          IsUsed = data.IsUsed,
                                          AdoptionDate = data.AdoptionDate,
                                          ProcessedDate = data.ProcessDate < new DateTime(1950,1,1)?DateTime.Now:data.ProcessDate,
                                          IsRentAll = data.IsRentAll,
                                          Publisher = data.Publisher,
                                          Quantity = data.Quantity,
                                          ReturnDueDate = data.ReturnDueDate,
                                          Sku = data.Sku.ToString(),
                                          Status = (NMRPRentalTransactionStatus) data.Status,
                                          StoreUniqueTransItemId = data.StoreUniqueTransItemId,
                                          Title = data.Title,
                                          UnitTelrolixPayment = decimal.Parse(data.UnitTelrolixPayment),
                                          UnitNonReturnFee = decimal.Parse(data.UnitNonReturnFee),
                                          UnitNonReturnPenalty = decimal.Parse(data.UnitNonReturnPenalty),
                                          UnitRentalPrice = decimal.Parse(data.UnitRentalPrice),
                                          UnitStoreRetail = decimal.Parse(data.UnitStoreRetail),
                                          RentalXRef = data.RentalXRef,
                                          Customer = new NMRPCustomer
                                                      {
                                                          DateOfBirth = data.Customer.DateOfBirth,
                                                          Email = data.Customer.Email,
                                                          GovtIdAgency = data.Customer.GovtIdAgency,
                                                          GovtIdNumber = data.Customer.GovtIdNumber,
                                                          Phone = data.Customer.Phone,
                                                          StudentId = data.Customer.StudentId,
                                                          StudentAddress = new Address
                                                                               {
                                                                                   Address1 = data.Customer.StudentAddress.Address1,
                                                                                   Address2 = data.Customer.StudentAddress.Address2,
                                                                                   City = data.Customer.StudentAddress.City,
                                                                                   Country = data.Customer.StudentAddress.Country,
                                                                                   Name = data.Customer.StudentAddress.Name,
                                                                                   Postal = data.Customer.StudentAddress.Postal,
                                                                                   State = data.Customer.StudentAddress.State                                                                                
                                                                               }
                                                      }
                                       };
                // Reached only if every decimal.Parse above succeeded and Customer and
                // StudentAddress were non-null. decimal.Parse uses the current culture, and null
                // or unparsable text throws, so such input ends in the catch and returns false
                // without sending anything.
                var error = client.AddNMRPRentalTransaction(transaction, periodId, data.Token, out hasError, out received);
                if (error != null)
                {
                    WriteError("AddNMRPRentalTransaction", error.Message );
                    data.ErrorMessage = error.Message;
                }
                data.HasError = hasError;
                data.Received = received;
            }
            catch (Exception ex)
            {
                _log.WriteLog(ex);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Only the item id and the status go into the update object. Period, RentalXRef,
        /// transaction number and token travel as separate arguments, and Status is cast
        /// numerically to the service enum.
        /// </summary>
        public bool SendTransactionStatusUpdate(TransactionUpdateStatusData data)
        {
            bool hasError, received;
            try
            {
                var client = CreateClient();
                var periodid = data.PeriodId.ToString();
                var update = new NMRPRentalTransactionUpdate
                                 {
                                     StoreUniqueTransItemId = data.StoreUniqueTransItemId,
                                     Status = (NMRPRentalTransactionStatus) data.Status
                                 };
                var error = client.UpdateNMRPRentalTransaction(periodid, data.RentalXRef,
                                                               data.Token, data.TransactionNumber, 
                                                               update,out hasError, out received);
                if (error != null)
                {
                    WriteError("UpdateNMRPRentalTransaction", error.Message);
                    data.ErrorMessage = error.Message;
                }
                data.HasError = hasError;
                data.IsReceived = received;
            }
            catch (Exception ex)
            {
                _log.WriteLog(ex);
                return false;
            }
            return true;
        }

        public bool SendTransactionBillingUpdate(TransactionUpdateBillingData data)
        {
            {
                try
                {
                    bool hasError;
                    var client = CreateClient();
                    // This operation returns only an error flag and no received flag, so just
                    // HasError and ErrorMessage are written back.
                    var error = client.UpdateNMRPBillingInfo(data.CCExpirationDate, data.CCNumber, 
                                                             data.RentalXRef, data.StoreUniqueTransItemId, 
                                                             data.Token, data.TransactionNumber,
                                                             out hasError);
                    if (error != null)
                    {
                        WriteError("UpdateNMRPBillingInfo", error.Message);
                        data.ErrorMessage = error.Message;
                    }
                    data.HasError = hasError;
                }
                catch (Exception ex)
                {
                    _log.WriteLog(ex);
                    return false;
                }
                return true;
            }
        }

        /// <summary>
        /// Copies the flat CustomerData fields into a service customer object with a nested
        /// address. StudentAddress is dereferenced, so a null address throws, is logged, and the
        /// method returns false.
        /// </summary>
        public bool SendCustomerUpdate(CustomerData data)
        {
            bool hasError, received;
            try
            {
                var client = CreateClient();

                var customer = new NMRPCustomer
                                   {
                                       DateOfBirth = data.DateOfBirth,
                                       Email = data.Email,
                                       GovtIdAgency = data.GovtIdAgency,
                                       GovtIdNumber = data.GovtIdNumber,
                                       Phone = data.Phone,
                                       StudentId = data.StudentId,
                                       StudentAddress = new Address
                                                            {
                                                                Address1 = data.StudentAddress.Address1,
                                                                Address2 = data.StudentAddress.Address2,
                                                                City = data.StudentAddress.City,
                                                                Country = data.StudentAddress.Country,
                                                                Name = data.StudentAddress.Name,
                                                                Postal = data.StudentAddress.Postal,
                                                                State = data.StudentAddress.State
                                                            }
                                   };

                var error = client.UpdateNMRPCustomer( customer,
                                                      data.Token, out hasError,out received);
                if (error != null)
                {
                    // Prefixes the student id to the service message, so id 1234 with message "Not
                    // found" becomes "1234:  Not found". The text is written back to the error
                    // object and to data.ErrorMessage, and this method makes no separate log
                    // entry.
                    error.Message = string.Format("{0}:  {1}", data.StudentId, error.Message);
                    data.ErrorMessage = error.Message;
                }
                data.HasError = hasError;
                data.IsReceived = received;
            }
            catch (Exception ex)
            {
                _log.WriteLog(ex);
                return false;
            }
            return true;
        }

        /// <summary>
        /// RentedDollars and RentedPayments arrive as strings and are parsed with decimal.Parse
        /// under the current culture. PeriodSummaryData leaves them null by default, so a caller
        /// who does not set them gets an exception, a log entry and false.
        /// </summary>
        public bool SendSessionSummary(PeriodSummaryData data)
        {
            bool hasError, isReceived;
            try
            {
                var client = CreateClient();
                var periodId = data.PeriodId.ToString();
                var summary = new NMRPPeriodSummary
                                  {
                                      DateClosed = data.DateClosed,
                                      DateOpened = data.DateOpened,
                                      IsCompleted = data.Completed,
                                      IsOpen = data.Open,
                                      LostUnits = data.LostUnits,
                                      RentedDollars = decimal.Parse(data.RentedDollars),
                                      RentedPayments = decimal.Parse(data.RentedPayments),
                                      RentedUnits = data.RentedUnits,
                                      ReturnedToTelrolix = data.ReturnedToTelrolix,
                                      ReturnedToStore = data.ReturnedToStore,
                                      StoreShippedToTelrolix = data.StoreShippedToTelrolix
                                  };
                var error = client.SendNMRPPeriodSummary(periodId, summary,
                                                         data.Token, out hasError,
                                                         out isReceived);
                if (error != null)
                {
                    WriteError("SendNMRPPeriodSummary",error.Message);
                    data.ErrorMessage = error.Message;
                }
                data.HasError = hasError;
                data.IsReceived = isReceived;
            }
            catch (Exception ex)
            {
                _log.WriteLog(ex);
                return false;
            }
            return true;
        }

        public bool SendShipmentDetails(ShipmentData data)
        {
            bool hasError, isReceived;
            try
            {
                var client = CreateClient();
                var periodId = data.PeriodId.ToString();
                // Items is copied into an array before the projection. An empty collection
                // produces an empty shipment array, which is still sent to the service.
                var items = data.Items.ToArray();
                var shipment = items.Select(a => new NMRPShipmentDetail
                                                     {
                                                         Isbn = a.Isbn,
                                                         IsRentAll = a.RentAll,
                                                         TotalDue = a.TotalDue,
                                                         TotalShipped = a.TotalShipped,

                                                     }).ToArray();
                var error = client.AddNMRPShipmentDetails(periodId, shipment, data.Token, out hasError, out isReceived);
                if (error != null)
                {
                    WriteError("UpdateNMRPCustomer", error.Message);
                    data.ErrorMessage = error.Message;
                }
                data.HasError = hasError;
                data.IsReceived = isReceived;
            }
            catch (Exception ex)
            {
                _log.WriteLog(ex);
                return false;
            }
            return true;
        }

        public bool GetCentralReturns(CentralReturnData data)
        {
            bool hasError;
            try
            {
                var client = CreateClient();
                var periodId = data.PeriodId.ToString();
                Error error;
                // Like GetRentalAgreement, this operation returns the data directly and reports
                // the error through an out parameter.
                var returns = client.GetNMRPCentralReturns(periodId, data.Token, out error,out hasError);
                if (error != null)
                {
                    WriteError("GetNMRPCentralReturns", error.Message);
                    data.ErrorMessage = error.Message;
                }
                data.HasError = hasError;
                // Each returned item keeps only its RentalXRef and its Amount cast to int. If the
                // service returns a null array, Select throws an ArgumentNullException; the catch
                // below logs it and returns false.
                data.Returns = returns.Select(a => new CentralReturnItem {XRef = a.RentalXRef, 
                                                                          ReturnCount = (int)a.Amount}).ToArray();
            }
            catch (Exception ex)
            {
                _log.WriteLog(ex);
                return false;
            }
            return true;
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// This method creates the NMRP client.
        /// </summary>
        /// <returns>NMRP client instance</returns>
        private WinPrismRentalServiceClient CreateClient()
        {
            // A new client is built for every call, and nothing is cached between calls. A null or
            // empty ServiceUrl throws here, and the calling public method catches that and returns
            // false.
            if (string.IsNullOrEmpty(ServiceUrl))
                throw new ArgumentNullException("ServiceUrl");
            var endpoint = new EndpointAddress(ServiceUrl);
            // Transport security requires an https address. MTOM encoding has to match what the
            // service endpoint expects. Sends time out after 1 minute and receives after 2
            // minutes. In buffered mode, MaxBufferSize and MaxReceivedMessageSize must be equal;
            // both are 6,500,000 bytes, and a larger response, such as a big title file, fails and
            // yields false.
            var binding = new BasicHttpBinding
                              {
                                  Security = {Mode = BasicHttpSecurityMode.Transport},
                                  TransferMode = TransferMode.Buffered,
                                  MessageEncoding = WSMessageEncoding.Mtom,
                                  SendTimeout = new TimeSpan(0, 1, 0),
                                  ReceiveTimeout = new TimeSpan(0, 2, 0),
                                  MaxBufferSize = 6500000,
                                  MaxReceivedMessageSize = 6500000
                              };
            return new WinPrismRentalServiceClient(binding, endpoint);
        }

        private void WriteError(string method, string error)
        {
            // The method name and the message are joined with a colon and two spaces, so
            // "GetNMRPPeriods" and "Invalid token" are logged as "GetNMRPPeriods:  Invalid token",
            // with the Error entry type.
            var text = string.Format("{0}:  {1}", method, error);
            _log.WriteLog(text, EventLogEntryType.Error);
        }
        #endregion
    }

    /// <summary>
    /// The public parameterless constructor lets COM create an empty instance, while the internal
    /// constructor builds one from a service period for GetRentalSessions.
    /// </summary>
    [Guid("7944982B-F646-4F07-B628-F9E4B77251FF")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    [ProgId("WELTEREN.Wpserver.PeriodData")]
    public class PeriodData : IPeriodData
    {
        #region Constructors

        public PeriodData()
        {
        }

        internal PeriodData(NMRPPeriod period)
        {
            // Dates and percentages are turned into text with the parameterless ToString, so their
            // format follows the server's current culture rather than a fixed pattern.
            DateClosed = period.DateClosed.ToString();
            DateOpened = period.DateOpened.ToString();
            EndDate = period.EndDate.ToString();
            Label = period.Label;
            Name = period.Name;
            ReturnDueDate = period.ReturnDueDate.ToString();
            StartDate = period.StartDate.ToString();
            NewRentAllPercentage = period.NewRentAllPercentage.ToString();
            UsedRentAllPercentage = period.UsedRentalAllPercentage.ToString();
            RentalAgreement = period.RentalAgreement;
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Date closed
        /// </summary>
        public string DateClosed { get; set; }

        /// <summary>
        /// Date opened
        /// </summary>
        public string DateOpened { get; set; }

        /// <summary>
        /// End date
        /// </summary>
        public string EndDate { get; set; }

        /// <summary>
        /// Label
        /// </summary>
        public string Label { get; set; }

        /// <summary>
        /// Name
        /// </summary>
        public string Name { get; set; }

        public string ReturnDueDate { get; set; }

        public string StartDate { get; set; }

        public string NewRentAllPercentage { get; set; }

        public string UsedRentAllPercentage { get; set; }

        public string RentalAgreement { get; set; }

        #endregion     

    }

    /// <summary>
    /// This class is utilized to encapsulate a set of periods to utilize through
    /// out the rental API.
    /// </summary>
    [Guid("A2ABEC62-A9B6-4B32-9F9B-9934B9660026")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    [ProgId("WELTEREN.Wpserver.PeriodsData")]
    public class PeriodsData : IPeriodsData
    {
        #region Public Properties

        /// <summary>
        /// Internal, so COM callers read periods only through PeriodCount and GetPeriod, never
        /// through the array itself.
        /// </summary>
        internal PeriodData[] Periods { get; set; }

        /// <summary>
        /// token returned from calling the IsAuthenticated and GetAuthenticationCode
        /// </summary>
        public string Token { get; set; }

        /// <summary>
        /// Indicates whether there is an error
        /// </summary> 
        public bool HasError { get; set; }

        /// <summary>
        /// Error Message
        /// </summary>
        public string ErrorMessage { get; set; }

        /// <summary>
        /// Number of periods
        /// </summary>
        public int PeriodCount
        {
            get
            {
                if (Periods != null)
                    return Periods.Length;
                return 0;
            }
        }

        /// <summary>
        /// This method returns a PeriodData object at a specified position.
        /// </summary>
        /// <param name="pos">position</param>
        /// <returns>instance of PeriodData</returns>
        public PeriodData GetPeriod(int pos)
        {
            // Uses the same bounds rule as CentralReturnData.GetReturnItem: any position outside 0
            // to Length - 1 returns null.
            if ((pos >= Periods.Length) || pos < 0)
                return null;
            return Periods[pos];
        }

        #endregion     
    }    

    /// <summary>
    /// The same holder is used by both OpenSession and CloseSession. Label and Token are inputs,
    /// and the remaining properties are outputs.
    /// </summary>
    [Guid("38F5DD3B-79A3-4DF7-905D-1E341F15A612")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    [ProgId("WELTEREN.Wpserver.OpenPeriodData")]
    public class OpenPeriodData: IOpenPeriodData
    {
        #region Public Properties
        /// <summary>
        /// Period Label
        /// </summary>
        public string Label { get; set; }
        /// <summary>
        /// token returned from calling the IsAuthenticated and GetAuthenticationCode
        /// </summary>
        public string Token { get; set; }

        /// <summary>
        /// Indicates whether there is an error
        /// </summary> 
        public bool HasError { get; set; }

       
        /// <summary>
        /// Indicates whether Session is Opened
        /// </summary>
        public bool IsOpened { get; set; }
        /// <summary>
        /// Error Message
        /// </summary>
        public string ErrorMessage { get; set; }
        #endregion  
    }

    /// <summary>
    /// Input to SendCustomerUpdate, which reads every customer field plus each StudentAddress
    /// field. StudentAddress must therefore be set before the call.
    /// </summary>
    [Guid("8D28400D-235A-48B7-8BDC-6B87139DAED7")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    [ProgId("WELTEREN.Wpserver.CustomerData")]
    public class CustomerData: ICustomerData
    {
        #region Constructors

        public CustomerData()
        {
        }

        #endregion

        #region Public Properties

        public string Token { get; set; }

        public DateTime DateOfBirth { get; set; }

        public string Email { get; set; }

        public string GovtIdAgency { get; set; }

        public string GovtIdNumber { get; set; }

        public string Phone { get; set; }

        public AddressData StudentAddress { get; set; }

        public string StudentId { get; set; }

        public bool HasError { get; set; }

        public bool IsReceived { get; set; }

        public string ErrorMessage { get; set; }

        #endregion
    }

    [Guid("A0EDE526-5468-44CB-ABF7-90A45A9C9B58")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    [ProgId("WELTEREN.Wpserver.PeriodSummaryData")]
    public class PeriodSummaryData: IPeriodSummaryData
    {
        #region Constructors

        /// <summary>
        /// PeriodId starts at -1, and the unit counts are set to zero explicitly. RentedDollars and
        /// RentedPayments stay null here, so they must be assigned before SendSessionSummary can
        /// parse them.
        /// </summary>
        public PeriodSummaryData()
        {
            this.PeriodId = -1;
            this.RentedUnits = 0;
            this.LostUnits = 0;
            this.ReturnedToStore = 0;
            this.StoreShippedToTelrolix = 0;
            this.ReturnedToTelrolix = 0;
        }

        #endregion

        #region Public Properties

        public string Token { get; set; }

        public int PeriodId { get; set; }

        public bool Open { get; set; }

        public bool Completed { get; set; }

        public DateTime DateOpened { get; set; }

        public DateTime DateClosed { get; set; }

        public int RentedUnits { get; set; }

        public string RentedDollars { get; set; }

        public string RentedPayments { get; set; }

        public int LostUnits { get; set; }

        public int ReturnedToStore { get; set; }

        public int StoreShippedToTelrolix { get; set; }

        public int ReturnedToTelrolix { get; set; }

        public bool HasError { get; set; }

        public bool IsReceived { get; set; }

        public string ErrorMessage { get; set; }
        

        #endregion
    }
}
