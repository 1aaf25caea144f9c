namespace WELTEREN.WPServer.Standard.nbcservices.WholesaleServices {
    using WELTEREN.WPServer.Standard.web.nbcservices.DIService;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="https://web.distributor.example/WholesaleExternalServices/WinPrismRentalService/Contr" +
        "act", ConfigurationName="nbcservices.WholesaleServices.IWinPrismRentalService")]
    public interface IWinPrismRentalService {
        
        [System.ServiceModel.OperationContractAttribute(Action="https://web.distributor.example/WholesaleExternalServices/WinPrismRentalService/Contr" +
            "act/IWinPrismRentalService/GetAuthenticationCode", ReplyAction="https://web.distributor.example/WholesaleExternalServices/WinPrismRentalService/Contr" +
            "act/IWinPrismRentalService/GetAuthenticationCodeResponse")]
        GetAuthenticationCodeResponse GetAuthenticationCode(GetAuthenticationCodeRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://web.distributor.example/WholesaleExternalServices/WinPrismRentalService/Contr" +
            "act/IWinPrismRentalService/IsAuthenticated", ReplyAction="https://web.distributor.example/WholesaleExternalServices/WinPrismRentalService/Contr" +
            "act/IWinPrismRentalService/IsAuthenticatedResponse")]
        IsAuthenticatedResponse IsAuthenticated(IsAuthenticatedRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://web.distributor.example/WholesaleExternalServices/WinPrismRentalService/Contr" +
            "act/IWinPrismRentalService/GetNMRPTitlesByIsbn", ReplyAction="https://web.distributor.example/WholesaleExternalServices/WinPrismRentalService/Contr" +
            "act/IWinPrismRentalService/GetNMRPTitlesByIsbnResponse")]
        GetNMRPTitlesByIsbnResponse GetNMRPTitlesByIsbn(GetNMRPTitlesByIsbnRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://web.distributor.example/WholesaleExternalServices/WinPrismRentalService/Contr" +
            "act/IWinPrismRentalService/GetAllNMRPTitles", ReplyAction="https://web.distributor.example/WholesaleExternalServices/WinPrismRentalService/Contr" +
            "act/IWinPrismRentalService/GetAllNMRPTitlesResponse")]
        GetAllNMRPTitlesResponse GetAllNMRPTitles(GetAllNMRPTitlesRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://web.distributor.example/WholesaleExternalServices/WinPrismRentalService/Contr" +
            "act/IWinPrismRentalService/GetNMRPPeriods", ReplyAction="https://web.distributor.example/WholesaleExternalServices/WinPrismRentalService/Contr" +
            "act/IWinPrismRentalService/GetNMRPPeriodsResponse")]
        GetNMRPPeriodsResponse GetNMRPPeriods(GetNMRPPeriodsRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://web.distributor.example/WholesaleExternalServices/WinPrismRentalService/Contr" +
            "act/IWinPrismRentalService/OpenNMRPPeriod", ReplyAction="https://web.distributor.example/WholesaleExternalServices/WinPrismRentalService/Contr" +
            "act/IWinPrismRentalService/OpenNMRPPeriodResponse")]
        OpenNMRPPeriodResponse OpenNMRPPeriod(OpenNMRPPeriodRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://web.distributor.example/WholesaleExternalServices/WinPrismRentalService/Contr" +
            "act/IWinPrismRentalService/CloseNMRPPeriod", ReplyAction="https://web.distributor.example/WholesaleExternalServices/WinPrismRentalService/Contr" +
            "act/IWinPrismRentalService/CloseNMRPPeriodResponse")]
        CloseNMRPPeriodResponse CloseNMRPPeriod(CloseNMRPPeriodRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://web.distributor.example/WholesaleExternalServices/WinPrismRentalService/Contr" +
            "act/IWinPrismRentalService/SendSan", ReplyAction="https://web.distributor.example/WholesaleExternalServices/WinPrismRentalService/Contr" +
            "act/IWinPrismRentalService/SendSanResponse")]
        SendSanResponse SendSan(SendSanRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://web.distributor.example/WholesaleExternalServices/WinPrismRentalService/Contr" +
            "act/IWinPrismRentalService/UpdateNMRPCustomer", ReplyAction="https://web.distributor.example/WholesaleExternalServices/WinPrismRentalService/Contr" +
            "act/IWinPrismRentalService/UpdateNMRPCustomerResponse")]
        UpdateNMRPCustomerResponse UpdateNMRPCustomer(UpdateNMRPCustomerRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://web.distributor.example/WholesaleExternalServices/WinPrismRentalService/Contr" +
            "act/IWinPrismRentalService/UpdateNMRPBillingInfo", ReplyAction="https://web.distributor.example/WholesaleExternalServices/WinPrismRentalService/Contr" +
            "act/IWinPrismRentalService/UpdateNMRPBillingInfoResponse")]
        UpdateNMRPBillingInfoResponse UpdateNMRPBillingInfo(UpdateNMRPBillingInfoRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://web.distributor.example/WholesaleExternalServices/WinPrismRentalService/Contr" +
            "act/IWinPrismRentalService/UpdateNMRPRentalTransaction", ReplyAction="https://web.distributor.example/WholesaleExternalServices/WinPrismRentalService/Contr" +
            "act/IWinPrismRentalService/UpdateNMRPRentalTransactionResponse")]
        UpdateNMRPRentalTransactionResponse UpdateNMRPRentalTransaction(UpdateNMRPRentalTransactionRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://web.distributor.example/WholesaleExternalServices/WinPrismRentalService/Contr" +
            "act/IWinPrismRentalService/AddNMRPRentalTransaction", ReplyAction="https://web.distributor.example/WholesaleExternalServices/WinPrismRentalService/Contr" +
            "act/IWinPrismRentalService/AddNMRPRentalTransactionResponse")]
        AddNMRPRentalTransactionResponse AddNMRPRentalTransaction(AddNMRPRentalTransactionRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://web.distributor.example/WholesaleExternalServices/WinPrismRentalService/Contr" +
            "act/IWinPrismRentalService/AddNMRPShipmentDetails", ReplyAction="https://web.distributor.example/WholesaleExternalServices/WinPrismRentalService/Contr" +
            "act/IWinPrismRentalService/AddNMRPShipmentDetailsResponse")]
        AddNMRPShipmentDetailsResponse AddNMRPShipmentDetails(AddNMRPShipmentDetailsRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://web.distributor.example/WholesaleExternalServices/WinPrismRentalService/Contr" +
            "act/IWinPrismRentalService/GetNMRPCentralReturns", ReplyAction="https://web.distributor.example/WholesaleExternalServices/WinPrismRentalService/Contr" +
            "act/IWinPrismRentalService/GetNMRPCentralReturnsResponse")]
        GetNMRPCentralReturnsResponse GetNMRPCentralReturns(GetNMRPCentralReturnsRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://web.distributor.example/WholesaleExternalServices/WinPrismRentalService/Contr" +
            "act/IWinPrismRentalService/SendNMRPPeriodSummary", ReplyAction="https://web.distributor.example/WholesaleExternalServices/WinPrismRentalService/Contr" +
            "act/IWinPrismRentalService/SendNMRPPeriodSummaryResponse")]
        SendNMRPPeriodSummaryResponse SendNMRPPeriodSummary(SendNMRPPeriodSummaryRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://web.distributor.example/WholesaleExternalServices/WinPrismRentalService/Contr" +
            "act/IWinPrismRentalService/GetNMRPKeyInfo", ReplyAction="https://web.distributor.example/WholesaleExternalServices/WinPrismRentalService/Contr" +
            "act/IWinPrismRentalService/GetNMRPKeyInfoResponse")]
        GetNMRPKeyInfoResponse GetNMRPKeyInfo(GetNMRPKeyInfoRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://web.distributor.example/WholesaleExternalServices/WinPrismRentalService/Contr" +
            "act/IWinPrismRentalService/GetNMRPSettledTransactions", ReplyAction="https://web.distributor.example/WholesaleExternalServices/WinPrismRentalService/Contr" +
            "act/IWinPrismRentalService/GetNMRPSettledTransactionsResponse")]
        GetNMRPSettledTransactionsResponse GetNMRPSettledTransactions(GetNMRPSettledTransactionsRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://web.distributor.example/WholesaleExternalServices/WinPrismRentalService/Contr" +
            "act/IWinPrismRentalService/GetCurrentRentalAgreement", ReplyAction="https://web.distributor.example/WholesaleExternalServices/WinPrismRentalService/Contr" +
            "act/IWinPrismRentalService/GetCurrentRentalAgreementResponse")]
        GetCurrentRentalAgreementResponse GetCurrentRentalAgreement(GetCurrentRentalAgreementRequest request);
    }
    
    [System.Runtime.Serialization.DataContractAttribute(Name="NMRPRentalTransactionStatus", Namespace="http://schemas.datacontract.org/2004/07/LorlaLix.Integration.Wholesale.DataContracts" +
        ".DataContracts.Enumerations")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    public enum NMRPRentalTransactionStatus {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Rented = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Returned = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Refunded = 2,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Billed = 3,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Closed = 4,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        DamagedLost = 5,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ReturnToTelrolix = 6,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        NonReturnedBilled = 7,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        NonReturnedDeclined = 8,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        NonReturnedCollections = 9,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Relieved = 11,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        NonReturnedRefunded = 12,
    }
}
