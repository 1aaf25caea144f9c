/*
 * Message bodies for looking up titles by ISBN: the request sends an array of ISBN strings before
 * Token, and the response returns Error, HasError and an NMRPTitle array. IsWrapped=false writes
 * each member as a separate element directly under the SOAP body, ordered by Order, so each array
 * is one body element.
 */
namespace WELTEREN.WPServer.Standard.nbcservices.WholesaleServices
{
    using System.ServiceModel;

    [MessageContract(IsWrapped=false)]
    public class GetNMRPTitlesByIsbnRequest {
        
        [MessageBodyMember(Namespace="https://rental-partner.example/WholesaleExternalServices/WinPrismRentalService/Contract", Order=0)]
        public string[] Isbns;
        
        [MessageBodyMember(Namespace="https://rental-partner.example/WholesaleExternalServices/WinPrismRentalService/Contract", Order=1)]
        public string Token;
    }
    
    [MessageContract(IsWrapped=false)]
    public class GetNMRPTitlesByIsbnResponse {
        
        [MessageBodyMember(Namespace="https://rental-partner.example/WholesaleExternalServices/WinPrismRentalService/Contract", Order=0)]
        public Error Error;
        
        [MessageBodyMember(Namespace="https://rental-partner.example/WholesaleExternalServices/WinPrismRentalService/Contract", Order=1)]
        public bool HasError;
        
        [MessageBodyMember(Namespace="https://rental-partner.example/WholesaleExternalServices/WinPrismRentalService/Contract", Order=2)]
        public NMRPTitle[] Titles;
    }
}
