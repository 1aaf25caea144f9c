namespace WELTEREN.WPServer.Standard.nbcservices.WholesaleServices
{
    using System.Diagnostics;
    using System.Xml.Serialization;
    using System.Xml.Schema;
    using System.ComponentModel;
    using System.ServiceModel;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public class UpdateNMRPRentalTransactionRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://rental-partner.example/WholesaleExternalServices/WinPrismRentalService/Contract" +
            "", Order=0)]
        public string Label;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://rental-partner.example/WholesaleExternalServices/WinPrismRentalService/Contract" +
            "", Order=1)]
        public string RentalXRef;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://rental-partner.example/WholesaleExternalServices/WinPrismRentalService/Contract" +
            "", Order=2)]
        public string Token;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://rental-partner.example/WholesaleExternalServices/WinPrismRentalService/Contract" +
            "", Order=3)]
        public string TransactionNumber;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://rental-partner.example/WholesaleExternalServices/WinPrismRentalService/Contract" +
            "", Order=4)]
        public NMRPRentalTransactionUpdate UpdateTransaction;
        
        public UpdateNMRPRentalTransactionRequest() {
        }
        
        public UpdateNMRPRentalTransactionRequest(string Label, string RentalXRef, string Token, string TransactionNumber, NMRPRentalTransactionUpdate UpdateTransaction) {
            this.Label = Label;
            this.RentalXRef = RentalXRef;
            this.Token = Token;
            this.TransactionNumber = TransactionNumber;
            this.UpdateTransaction = UpdateTransaction;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public class UpdateNMRPRentalTransactionResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://rental-partner.example/WholesaleExternalServices/WinPrismRentalService/Contract" +
            "", Order=0)]
        public Error Error;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://rental-partner.example/WholesaleExternalServices/WinPrismRentalService/Contract" +
            "", Order=1)]
        public bool HasError;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://rental-partner.example/WholesaleExternalServices/WinPrismRentalService/Contract" +
            "", Order=2)]
        public bool IsReceived;
        
        public UpdateNMRPRentalTransactionResponse() {
        }
        
        public UpdateNMRPRentalTransactionResponse(Error Error, bool HasError, bool IsReceived) {
            this.Error = Error;
            this.HasError = HasError;
            this.IsReceived = IsReceived;
        }
    }
}
