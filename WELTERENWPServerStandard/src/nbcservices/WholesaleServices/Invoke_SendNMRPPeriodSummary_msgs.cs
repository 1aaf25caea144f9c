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
    public class SendNMRPPeriodSummaryRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://rental-partner.example/WholesaleExternalServices/WinPrismRentalService/Contract" +
            "", Order=0)]
        public string Label;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://rental-partner.example/WholesaleExternalServices/WinPrismRentalService/Contract" +
            "", Order=1)]
        public NMRPPeriodSummary Summary;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://rental-partner.example/WholesaleExternalServices/WinPrismRentalService/Contract" +
            "", Order=2)]
        public string Token;
        
        public SendNMRPPeriodSummaryRequest() {
        }
        
        public SendNMRPPeriodSummaryRequest(string Label, NMRPPeriodSummary Summary, string Token) {
            this.Label = Label;
            this.Summary = Summary;
            this.Token = Token;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public class SendNMRPPeriodSummaryResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://rental-partner.example/WholesaleExternalServices/WinPrismRentalService/Contract" +
            "", Order=0)]
        public Error Error;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://rental-partner.example/WholesaleExternalServices/WinPrismRentalService/Contract" +
            "", Order=1)]
        public bool HasError;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://rental-partner.example/WholesaleExternalServices/WinPrismRentalService/Contract" +
            "", Order=2)]
        public bool IsReceived;
        
        public SendNMRPPeriodSummaryResponse() {
        }
        
        public SendNMRPPeriodSummaryResponse(Error Error, bool HasError, bool IsReceived) {
            this.Error = Error;
            this.HasError = HasError;
            this.IsReceived = IsReceived;
        }
    }
}
