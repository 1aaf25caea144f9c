/*
 * Message bodies for fetching all titles: the request holds only Token, and the response holds
 * Error, HasError and TitlesStream. With IsWrapped=false each member is its own element directly
 * in the SOAP body, ordered by Order. The titles arrive as one byte array, unlike the by-ISBN
 * response's NMRPTitle array.
 */
namespace WELTEREN.WPServer.Standard.nbcservices.WholesaleServices
{
    using System.ServiceModel;

    [MessageContract(IsWrapped=false)]
    public class GetAllNMRPTitlesRequest {
        
        [MessageBodyMember(Namespace="https://rental-partner.example/WholesaleExternalServices/WinPrismRentalService/Contract", Order=0)]
        public string Token;
    }
    
    [MessageContract(IsWrapped=false)]
    public class GetAllNMRPTitlesResponse {
        
        [MessageBodyMember(Namespace="https://rental-partner.example/WholesaleExternalServices/WinPrismRentalService/Contract", Order=0)]
        public Error Error;
        
        [MessageBodyMember(Namespace="https://rental-partner.example/WholesaleExternalServices/WinPrismRentalService/Contract", Order=1)]
        public bool HasError;
        
        [MessageBodyMember(Namespace="https://rental-partner.example/WholesaleExternalServices/WinPrismRentalService/Contract", Order=2)]
        public byte[] TitlesStream;
    }
}
