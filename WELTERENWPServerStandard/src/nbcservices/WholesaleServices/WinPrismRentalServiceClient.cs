namespace WELTEREN.WPServer.Standard.nbcservices.WholesaleServices {
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public partial class WinPrismRentalServiceClient : System.ServiceModel.ClientBase<IWinPrismRentalService>, IWinPrismRentalService {
        public WinPrismRentalServiceClient() {
        }
        
        public WinPrismRentalServiceClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public WinPrismRentalServiceClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public WinPrismRentalServiceClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public WinPrismRentalServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetAuthenticationCodeResponse IWinPrismRentalService.GetAuthenticationCode(GetAuthenticationCodeRequest request) {
            return base.Channel.GetAuthenticationCode(request);
        }
        
        public Error GetAuthenticationCode(string Password, string Username, out bool HasError, out string Token) {
            GetAuthenticationCodeRequest inValue = new GetAuthenticationCodeRequest();
            inValue.Password = Password;
            inValue.Username = Username;
            GetAuthenticationCodeResponse retVal = ((IWinPrismRentalService)(this)).GetAuthenticationCode(inValue);
            HasError = retVal.HasError;
            Token = retVal.Token;
            return retVal.Error;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        IsAuthenticatedResponse IWinPrismRentalService.IsAuthenticated(IsAuthenticatedRequest request) {
            return base.Channel.IsAuthenticated(request);
        }
        
        public Error IsAuthenticated(string Token, out bool HasError, out bool IsAuthenticated1) {
            IsAuthenticatedRequest inValue = new IsAuthenticatedRequest();
            inValue.Token = Token;
            IsAuthenticatedResponse retVal = ((IWinPrismRentalService)(this)).IsAuthenticated(inValue);
            HasError = retVal.HasError;
            IsAuthenticated1 = retVal.IsAuthenticated;
            return retVal.Error;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetNMRPTitlesByIsbnResponse IWinPrismRentalService.GetNMRPTitlesByIsbn(GetNMRPTitlesByIsbnRequest request) {
            return base.Channel.GetNMRPTitlesByIsbn(request);
        }
        
        public Error GetNMRPTitlesByIsbn(string[] Isbns, string Token, out bool HasError, out NMRPTitle[] Titles) {
            GetNMRPTitlesByIsbnRequest inValue = new GetNMRPTitlesByIsbnRequest();
            inValue.Isbns = Isbns;
            inValue.Token = Token;
            GetNMRPTitlesByIsbnResponse retVal = ((IWinPrismRentalService)(this)).GetNMRPTitlesByIsbn(inValue);
            HasError = retVal.HasError;
            Titles = retVal.Titles;
            return retVal.Error;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetAllNMRPTitlesResponse IWinPrismRentalService.GetAllNMRPTitles(GetAllNMRPTitlesRequest request) {
            return base.Channel.GetAllNMRPTitles(request);
        }
        
        public Error GetAllNMRPTitles(string Token, out bool HasError, out byte[] TitlesStream) {
            GetAllNMRPTitlesRequest inValue = new GetAllNMRPTitlesRequest();
            inValue.Token = Token;
            GetAllNMRPTitlesResponse retVal = ((IWinPrismRentalService)(this)).GetAllNMRPTitles(inValue);
            HasError = retVal.HasError;
            TitlesStream = retVal.TitlesStream;
            return retVal.Error;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetNMRPPeriodsResponse IWinPrismRentalService.GetNMRPPeriods(GetNMRPPeriodsRequest request) {
            return base.Channel.GetNMRPPeriods(request);
        }
        
        public Error GetNMRPPeriods(string Token, out bool HasError, out NMRPPeriod[] Periods) {
            GetNMRPPeriodsRequest inValue = new GetNMRPPeriodsRequest();
            inValue.Token = Token;
            GetNMRPPeriodsResponse retVal = ((IWinPrismRentalService)(this)).GetNMRPPeriods(inValue);
            HasError = retVal.HasError;
            Periods = retVal.Periods;
            return retVal.Error;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        OpenNMRPPeriodResponse IWinPrismRentalService.OpenNMRPPeriod(OpenNMRPPeriodRequest request) {
            return base.Channel.OpenNMRPPeriod(request);
        }
        
        public Error OpenNMRPPeriod(string Label, string Token, out bool HasError, out bool IsOpened) {
            OpenNMRPPeriodRequest inValue = new OpenNMRPPeriodRequest();
            inValue.Label = Label;
            inValue.Token = Token;
            OpenNMRPPeriodResponse retVal = ((IWinPrismRentalService)(this)).OpenNMRPPeriod(inValue);
            HasError = retVal.HasError;
            IsOpened = retVal.IsOpened;
            return retVal.Error;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        CloseNMRPPeriodResponse IWinPrismRentalService.CloseNMRPPeriod(CloseNMRPPeriodRequest request) {
            return base.Channel.CloseNMRPPeriod(request);
        }
        
        public Error CloseNMRPPeriod(string Label, string Token, out bool HasError, out bool IsClosed) {
            CloseNMRPPeriodRequest inValue = new CloseNMRPPeriodRequest();
            inValue.Label = Label;
            inValue.Token = Token;
            CloseNMRPPeriodResponse retVal = ((IWinPrismRentalService)(this)).CloseNMRPPeriod(inValue);
            HasError = retVal.HasError;
            IsClosed = retVal.IsClosed;
            return retVal.Error;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        SendSanResponse IWinPrismRentalService.SendSan(SendSanRequest request) {
            return base.Channel.SendSan(request);
        }
        
        public Error SendSan(string San, string Token, out bool HasError, out bool IsSuccessful) {
            SendSanRequest inValue = new SendSanRequest();
            inValue.San = San;
            inValue.Token = Token;
            SendSanResponse retVal = ((IWinPrismRentalService)(this)).SendSan(inValue);
            HasError = retVal.HasError;
            IsSuccessful = retVal.IsSuccessful;
            return retVal.Error;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        UpdateNMRPCustomerResponse IWinPrismRentalService.UpdateNMRPCustomer(UpdateNMRPCustomerRequest request) {
            return base.Channel.UpdateNMRPCustomer(request);
        }
        
        public Error UpdateNMRPCustomer(NMRPCustomer Customer, string Token, out bool HasError, out bool IsReceived) {
            UpdateNMRPCustomerRequest inValue = new UpdateNMRPCustomerRequest();
            inValue.Customer = Customer;
            inValue.Token = Token;
            UpdateNMRPCustomerResponse retVal = ((IWinPrismRentalService)(this)).UpdateNMRPCustomer(inValue);
            HasError = retVal.HasError;
            IsReceived = retVal.IsReceived;
            return retVal.Error;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        UpdateNMRPBillingInfoResponse IWinPrismRentalService.UpdateNMRPBillingInfo(UpdateNMRPBillingInfoRequest request) {
            return base.Channel.UpdateNMRPBillingInfo(request);
        }
        
        public Error UpdateNMRPBillingInfo(string CCExpirationDate, string CCNumber, string RentalXRef, string StoreUniqueTransItemId, string Token, string TransactionNumber, out bool HasError) {
            UpdateNMRPBillingInfoRequest inValue = new UpdateNMRPBillingInfoRequest();
            inValue.CCExpirationDate = CCExpirationDate;
            inValue.CCNumber = CCNumber;
            inValue.RentalXRef = RentalXRef;
            inValue.StoreUniqueTransItemId = StoreUniqueTransItemId;
            inValue.Token = Token;
            inValue.TransactionNumber = TransactionNumber;
            UpdateNMRPBillingInfoResponse retVal = ((IWinPrismRentalService)(this)).UpdateNMRPBillingInfo(inValue);
            HasError = retVal.HasError;
            return retVal.Error;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        UpdateNMRPRentalTransactionResponse IWinPrismRentalService.UpdateNMRPRentalTransaction(UpdateNMRPRentalTransactionRequest request) {
            return base.Channel.UpdateNMRPRentalTransaction(request);
        }
        
        public Error UpdateNMRPRentalTransaction(string Label, string RentalXRef, string Token, string TransactionNumber, NMRPRentalTransactionUpdate UpdateTransaction, out bool HasError, out bool IsReceived) {
            UpdateNMRPRentalTransactionRequest inValue = new UpdateNMRPRentalTransactionRequest();
            inValue.Label = Label;
            inValue.RentalXRef = RentalXRef;
            inValue.Token = Token;
            inValue.TransactionNumber = TransactionNumber;
            inValue.UpdateTransaction = UpdateTransaction;
            UpdateNMRPRentalTransactionResponse retVal = ((IWinPrismRentalService)(this)).UpdateNMRPRentalTransaction(inValue);
            HasError = retVal.HasError;
            IsReceived = retVal.IsReceived;
            return retVal.Error;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        AddNMRPRentalTransactionResponse IWinPrismRentalService.AddNMRPRentalTransaction(AddNMRPRentalTransactionRequest request) {
            return base.Channel.AddNMRPRentalTransaction(request);
        }
        
        public Error AddNMRPRentalTransaction(NMRPRentalTransaction AddTransaction, string Label, string Token, out bool HasError, out bool IsReceived) {
            AddNMRPRentalTransactionRequest inValue = new AddNMRPRentalTransactionRequest();
            inValue.AddTransaction = AddTransaction;
            inValue.Label = Label;
            inValue.Token = Token;
            AddNMRPRentalTransactionResponse retVal = ((IWinPrismRentalService)(this)).AddNMRPRentalTransaction(inValue);
            HasError = retVal.HasError;
            IsReceived = retVal.IsReceived;
            return retVal.Error;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        AddNMRPShipmentDetailsResponse IWinPrismRentalService.AddNMRPShipmentDetails(AddNMRPShipmentDetailsRequest request) {
            return base.Channel.AddNMRPShipmentDetails(request);
        }
        
        public Error AddNMRPShipmentDetails(string Label, NMRPShipmentDetail[] ShipmentDetails, string Token, out bool HasError, out bool IsReceived) {
            AddNMRPShipmentDetailsRequest inValue = new AddNMRPShipmentDetailsRequest();
            inValue.Label = Label;
            inValue.ShipmentDetails = ShipmentDetails;
            inValue.Token = Token;
            AddNMRPShipmentDetailsResponse retVal = ((IWinPrismRentalService)(this)).AddNMRPShipmentDetails(inValue);
            HasError = retVal.HasError;
            IsReceived = retVal.IsReceived;
            return retVal.Error;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetNMRPCentralReturnsResponse IWinPrismRentalService.GetNMRPCentralReturns(GetNMRPCentralReturnsRequest request) {
            return base.Channel.GetNMRPCentralReturns(request);
        }
        
        public NMRPCentralReturn[] GetNMRPCentralReturns(string Label, string Token, out Error Error, out bool HasError) {
            GetNMRPCentralReturnsRequest inValue = new GetNMRPCentralReturnsRequest();
            inValue.Label = Label;
            inValue.Token = Token;
            GetNMRPCentralReturnsResponse retVal = ((IWinPrismRentalService)(this)).GetNMRPCentralReturns(inValue);
            Error = retVal.Error;
            HasError = retVal.HasError;
            return retVal.CentralReturns;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        SendNMRPPeriodSummaryResponse IWinPrismRentalService.SendNMRPPeriodSummary(SendNMRPPeriodSummaryRequest request) {
            return base.Channel.SendNMRPPeriodSummary(request);
        }
        
        public Error SendNMRPPeriodSummary(string Label, NMRPPeriodSummary Summary, string Token, out bool HasError, out bool IsReceived) {
            SendNMRPPeriodSummaryRequest inValue = new SendNMRPPeriodSummaryRequest();
            inValue.Label = Label;
            inValue.Summary = Summary;
            inValue.Token = Token;
            SendNMRPPeriodSummaryResponse retVal = ((IWinPrismRentalService)(this)).SendNMRPPeriodSummary(inValue);
            HasError = retVal.HasError;
            IsReceived = retVal.IsReceived;
            return retVal.Error;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetNMRPKeyInfoResponse IWinPrismRentalService.GetNMRPKeyInfo(GetNMRPKeyInfoRequest request) {
            return base.Channel.GetNMRPKeyInfo(request);
        }
        
        public Error GetNMRPKeyInfo(string Token, out bool HasError, out string Key) {
            GetNMRPKeyInfoRequest inValue = new GetNMRPKeyInfoRequest();
            inValue.Token = Token;
            GetNMRPKeyInfoResponse retVal = ((IWinPrismRentalService)(this)).GetNMRPKeyInfo(inValue);
            HasError = retVal.HasError;
            Key = retVal.Key;
            return retVal.Error;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetNMRPSettledTransactionsResponse IWinPrismRentalService.GetNMRPSettledTransactions(GetNMRPSettledTransactionsRequest request) {
            return base.Channel.GetNMRPSettledTransactions(request);
        }
        
        public Error GetNMRPSettledTransactions(string Token, out bool HasError) {
            GetNMRPSettledTransactionsRequest inValue = new GetNMRPSettledTransactionsRequest();
            inValue.Token = Token;
            GetNMRPSettledTransactionsResponse retVal = ((IWinPrismRentalService)(this)).GetNMRPSettledTransactions(inValue);
            HasError = retVal.HasError;
            return retVal.Error;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetCurrentRentalAgreementResponse IWinPrismRentalService.GetCurrentRentalAgreement(GetCurrentRentalAgreementRequest request) {
            return base.Channel.GetCurrentRentalAgreement(request);
        }
        
        public string GetCurrentRentalAgreement(string Token, out Error Error, out bool HasError) {
            GetCurrentRentalAgreementRequest inValue = new GetCurrentRentalAgreementRequest();
            inValue.Token = Token;
            GetCurrentRentalAgreementResponse retVal = ((IWinPrismRentalService)(this)).GetCurrentRentalAgreement(inValue);
            Error = retVal.Error;
            HasError = retVal.HasError;
            return retVal.Agreement;
        }
    }
}
