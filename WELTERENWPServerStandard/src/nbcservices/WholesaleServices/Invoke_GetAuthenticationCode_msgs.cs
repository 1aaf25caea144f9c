/*
 * Message bodies for obtaining a token: the request sends Password then Username, and the response
 * returns Error, HasError and Token. Each member is a separate element directly in the SOAP body
 * (IsWrapped=false), ordered by Order. Every other request in this namespace carries a string
 * Token as its last member.
 */
namespace WELTEREN.WPServer.Standard.nbcservices.WholesaleServices
{
    using System.ServiceModel;

    [MessageContract(IsWrapped=false)]
    public class GetAuthenticationCodeRequest {
        
        [MessageBodyMember(Namespace="https://rental-partner.example/WholesaleExternalServices/WinPrismRentalService/Contract", Order=0)]
        public string Password;
        
        [MessageBodyMember(Namespace="https://rental-partner.example/WholesaleExternalServices/WinPrismRentalService/Contract", Order=1)]
        public string Username;
    }
    
    [MessageContract(IsWrapped=false)]
    public class GetAuthenticationCodeResponse {
        
        [MessageBodyMember(Namespace="https://rental-partner.example/WholesaleExternalServices/WinPrismRentalService/Contract", Order=0)]
        public Error Error;
        
        [MessageBodyMember(Namespace="https://rental-partner.example/WholesaleExternalServices/WinPrismRentalService/Contract", Order=1)]
        public bool HasError;
        
        [MessageBodyMember(Namespace="https://rental-partner.example/WholesaleExternalServices/WinPrismRentalService/Contract", Order=2)]
        public string Token;
    }
}
