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
    public class AddNMRPShipmentDetailsRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://rental-partner.example/WholesaleExternalServices/WinPrismRentalService/Contract" +
            "", Order=0)]
        public string Label;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://rental-partner.example/WholesaleExternalServices/WinPrismRentalService/Contract" +
            "", Order=1)]
        public NMRPShipmentDetail[] ShipmentDetails;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://rental-partner.example/WholesaleExternalServices/WinPrismRentalService/Contract" +
            "", Order=2)]
        public string Token;
        
        public AddNMRPShipmentDetailsRequest() {
        }
        
        public AddNMRPShipmentDetailsRequest(string Label, NMRPShipmentDetail[] ShipmentDetails, string Token) {
            this.Label = Label;
            this.ShipmentDetails = ShipmentDetails;
            this.Token = Token;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public class AddNMRPShipmentDetailsResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://rental-partner.example/WholesaleExternalServices/WinPrismRentalService/Contract" +
            "", Order=0)]
        public Error Error;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://rental-partner.example/WholesaleExternalServices/WinPrismRentalService/Contract" +
            "", Order=1)]
        public bool HasError;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="https://rental-partner.example/WholesaleExternalServices/WinPrismRentalService/Contract" +
            "", Order=2)]
        public bool IsReceived;
        
        public AddNMRPShipmentDetailsResponse() {
        }
        
        public AddNMRPShipmentDetailsResponse(Error Error, bool HasError, bool IsReceived) {
            this.Error = Error;
            this.HasError = HasError;
            this.IsReceived = IsReceived;
        }
    }
}
