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
    public class GetNMRPSettledTransactionsRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://rental-partner.example/WholesaleExternalServices/WinPrismRentalService/Contract" +
            "", Order=0)]
        public string Token;
        
        public GetNMRPSettledTransactionsRequest() {
        }
        
        public GetNMRPSettledTransactionsRequest(string Token) {
            this.Token = Token;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public class GetNMRPSettledTransactionsResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://rental-partner.example/WholesaleExternalServices/WinPrismRentalService/Contract" +
            "", Order=0)]
        public Error Error;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://rental-partner.example/WholesaleExternalServices/WinPrismRentalService/Contract" +
            "", Order=1)]
        public bool HasError;
        
        public GetNMRPSettledTransactionsResponse() {
        }
        
        public GetNMRPSettledTransactionsResponse(Error Error, bool HasError) {
            this.Error = Error;
            this.HasError = HasError;
        }
    }
}
