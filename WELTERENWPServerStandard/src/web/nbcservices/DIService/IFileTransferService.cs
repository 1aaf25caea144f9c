namespace WELTEREN.WPServer.Standard.web.nbcservices.DIService {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://web.distributor.example/diservice/contract", ConfigurationName="web.nbcservices.DIService.IFileTransferService")]
    public interface IFileTransferService {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://web.distributor.example/diservice/contract/IFileTransferService/GetFileList", ReplyAction="http://web.distributor.example/diservice/contract/IFileTransferService/GetFileListRespon" +
            "se")]
[System.ServiceModel.FaultContractAttribute(typeof(WELTEREN.WPServer.Standard.web.nbcservices.DIService.ReceiverFault), Action="http://web.distributor.example/diservice/contract/IFileTransferService/GetFileListReceiverFault" +
            "Fault", Name="ReceiverFault", Namespace="http://web.distributor.example/diservice/types")]
[System.ServiceModel.FaultContractAttribute(typeof(WELTEREN.WPServer.Standard.web.nbcservices.DIService.SenderFault), Action="http://web.distributor.example/diservice/contract/IFileTransferService/GetFileListSenderFault" +
            "Fault", Name="SenderFault", Namespace="http://web.distributor.example/diservice/types")]
        GetFileListResponse GetFileList(GetFileListRequest request);
    }
}
