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
    public class GetCurrentRentalAgreementRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://rental-partner.example/WholesaleExternalServices/WinPrismRentalService/Contract" +
            "", Order=0)]
        public string Token;
        
        public GetCurrentRentalAgreementRequest() {
        }
        
        public GetCurrentRentalAgreementRequest(string Token) {
            this.Token = Token;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public class GetCurrentRentalAgreementResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://rental-partner.example/WholesaleExternalServices/WinPrismRentalService/Contract" +
            "", Order=0)]
        public string Agreement;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://rental-partner.example/WholesaleExternalServices/WinPrismRentalService/Contract" +
            "", Order=1)]
        public Error Error;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://rental-partner.example/WholesaleExternalServices/WinPrismRentalService/Contract" +
            "", Order=2)]
        public bool HasError;
        
        public GetCurrentRentalAgreementResponse() {
        }
        
        public GetCurrentRentalAgreementResponse(string Agreement, Error Error, bool HasError) {
            this.Agreement = Agreement;
            this.Error = Error;
            this.HasError = HasError;
        }
    }
}
