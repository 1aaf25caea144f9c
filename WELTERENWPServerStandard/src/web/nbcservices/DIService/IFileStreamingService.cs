namespace WELTEREN.WPServer.Standard.web.nbcservices.DIService {


    [System.ServiceModel.ServiceContractAttribute(Namespace="http://web.distributor.example/diservice/contract", ConfigurationName="web.nbcservices.DIService.IFileStreamingService")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public interface IFileStreamingService {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://web.distributor.example/diservice/contract/IFileStreamingService/UploadFile", ReplyAction="http://web.distributor.example/diservice/contract/IFileStreamingService/UploadFileRespon" +
            "se")]
[System.ServiceModel.FaultContractAttribute(typeof(WELTEREN.WPServer.Standard.web.nbcservices.DIService.ReceiverFault), Action="http://web.distributor.example/diservice/contract/IFileStreamingService/UploadFileReceiverFa" +
            "ultFault", Name="ReceiverFault", Namespace="http://web.distributor.example/diservice/types")]
[System.ServiceModel.FaultContractAttribute(typeof(WELTEREN.WPServer.Standard.web.nbcservices.DIService.SenderFault), Action="http://web.distributor.example/diservice/contract/IFileStreamingService/UploadFileSenderFau" +
            "ltFault", Name="SenderFault", Namespace="http://web.distributor.example/diservice/types")]
        UploadFileResponse UploadFile(UploadFileRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://web.distributor.example/diservice/contract/IFileStreamingService/DownloadFile", ReplyAction="http://web.distributor.example/diservice/contract/IFileStreamingService/DownloadFileRespo" +
            "nse")]
[System.ServiceModel.FaultContractAttribute(typeof(WELTEREN.WPServer.Standard.web.nbcservices.DIService.ReceiverFault), Action="http://web.distributor.example/diservice/contract/IFileStreamingService/DownloadFileReceiver" +
            "FaultFault", Name="ReceiverFault", Namespace="http://web.distributor.example/diservice/types")]
[System.ServiceModel.FaultContractAttribute(typeof(WELTEREN.WPServer.Standard.web.nbcservices.DIService.SenderFault), Action="http://web.distributor.example/diservice/contract/IFileStreamingService/DownloadFileSender" +
            "FaultFault", Name="SenderFault", Namespace="http://web.distributor.example/diservice/types")]
        DownloadFileResponse DownloadFile(DownloadFileRequest request);
    }
}
