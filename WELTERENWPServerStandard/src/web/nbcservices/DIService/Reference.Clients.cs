namespace WELTEREN.WPServer.Standard.web.nbcservices.DIService {
    using System.Runtime.Serialization;
    using System;
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="SenderFault", Namespace="http://web.fileexchange.example/diservice/types")]
    [System.SerializableAttribute()]
    public class SenderFault : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.DateTime TimestampField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string MessageField;
        
        private System.ComponentModel.PropertyChangedEventHandler propertyChangedField;
        
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime Timestamp {
            get {
                return this.TimestampField;
            }
            set {
                if ((this.TimestampField.Equals(value) != true)) {
                    this.TimestampField = value;
                    this.RaisePropertyChanged("Timestamp");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=1)]
        public string Message {
            get {
                return this.MessageField;
            }
            set {
                if ((object.ReferenceEquals(this.MessageField, value) != true)) {
                    this.MessageField = value;
                    this.RaisePropertyChanged("Message");
                }
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged {
            add {
                System.ComponentModel.PropertyChangedEventHandler propertyChanged;
                propertyChanged = this.propertyChangedField;
                System.ComponentModel.PropertyChangedEventHandler propertyChanged2;
            
                do {
                    propertyChanged2 = propertyChanged;
                    System.ComponentModel.PropertyChangedEventHandler propertyChanged3 = ((System.ComponentModel.PropertyChangedEventHandler)(System.Delegate.Combine(propertyChanged2, value)));
                    propertyChanged = System.Threading.Interlocked.CompareExchange(ref this.propertyChangedField, propertyChanged3, propertyChanged2);
                }
                while ((object)propertyChanged != (object)propertyChanged2);
            }
            remove {
                System.ComponentModel.PropertyChangedEventHandler propertyChanged;
                propertyChanged = this.propertyChangedField;
                System.ComponentModel.PropertyChangedEventHandler propertyChanged2;
            
                do {
                    propertyChanged2 = propertyChanged;
                    System.ComponentModel.PropertyChangedEventHandler propertyChanged3 = ((System.ComponentModel.PropertyChangedEventHandler)(System.Delegate.Remove(propertyChanged2, value)));
                    propertyChanged = System.Threading.Interlocked.CompareExchange(ref this.propertyChangedField, propertyChanged3, propertyChanged2);
                }
                while ((object)propertyChanged != (object)propertyChanged2);
            }
        }
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.propertyChangedField;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public class UploadFileRequest {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://web.fileexchange.example/diservice/contract")]
        public WELTEREN.WPServer.Standard.web.nbcservices.DIService.Credentials Credentials;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://web.fileexchange.example/diservice/contract", Order=0)]
        public System.IO.Stream TransferStream;
        
        public UploadFileRequest() {
        }
        
        public UploadFileRequest(WELTEREN.WPServer.Standard.web.nbcservices.DIService.Credentials Credentials, System.IO.Stream TransferStream) {
            this.Credentials = Credentials;
            this.TransferStream = TransferStream;
        }
    }
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public class DownloadFileRequest {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://web.fileexchange.example/diservice/contract")]
        public WELTEREN.WPServer.Standard.web.nbcservices.DIService.Credentials Credentials;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://web.fileexchange.example/diservice/contract", Order=0)]
        public WELTEREN.WPServer.Standard.web.nbcservices.DIService.FileMetadata FileMetadata;
        
        public DownloadFileRequest() {
        }
        
        public DownloadFileRequest(WELTEREN.WPServer.Standard.web.nbcservices.DIService.Credentials Credentials, WELTEREN.WPServer.Standard.web.nbcservices.DIService.FileMetadata FileMetadata) {
            this.Credentials = Credentials;
            this.FileMetadata = FileMetadata;
        }
    }
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public class DownloadFileResponse {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://web.fileexchange.example/diservice/contract")]
        public WELTEREN.WPServer.Standard.web.nbcservices.DIService.FileMetadata FileMetadata;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://web.fileexchange.example/diservice/contract", Order=0)]
        public System.IO.Stream TransferStream;
        
        public DownloadFileResponse() {
        }
        
        public DownloadFileResponse(WELTEREN.WPServer.Standard.web.nbcservices.DIService.FileMetadata FileMetadata, System.IO.Stream TransferStream) {
            this.FileMetadata = FileMetadata;
            this.TransferStream = TransferStream;
        }
    }
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class FileStreamingServiceClient : System.ServiceModel.ClientBase<WELTEREN.WPServer.Standard.web.nbcservices.DIService.IFileStreamingService>, WELTEREN.WPServer.Standard.web.nbcservices.DIService.IFileStreamingService {
        
        public FileStreamingServiceClient() {
        }
        
        public FileStreamingServiceClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public FileStreamingServiceClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public FileStreamingServiceClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public FileStreamingServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        public WELTEREN.WPServer.Standard.web.nbcservices.DIService.UploadFileResponse UploadFile(WELTEREN.WPServer.Standard.web.nbcservices.DIService.UploadFileRequest request) {
            return base.Channel.UploadFile(request);
        }
        
        public WELTEREN.WPServer.Standard.web.nbcservices.DIService.DownloadFileResponse DownloadFile(WELTEREN.WPServer.Standard.web.nbcservices.DIService.DownloadFileRequest request) {
            return base.Channel.DownloadFile(request);
        }
    }
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public class GetFileListRequest {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://web.fileexchange.example/diservice/contract")]
        public WELTEREN.WPServer.Standard.web.nbcservices.DIService.Credentials Credentials;
        
        public GetFileListRequest() {
        }
        
        public GetFileListRequest(WELTEREN.WPServer.Standard.web.nbcservices.DIService.Credentials Credentials) {
            this.Credentials = Credentials;
        }
    }
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public class GetFileListResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://web.fileexchange.example/diservice/contract", Order=0)]
        public WELTEREN.WPServer.Standard.web.nbcservices.DIService.FileMetadata[] FileMetadatas;
        
        public GetFileListResponse() {
        }
        
        public GetFileListResponse(WELTEREN.WPServer.Standard.web.nbcservices.DIService.FileMetadata[] FileMetadatas) {
            this.FileMetadatas = FileMetadatas;
        }
    }
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public class UploadFileResponse {
    }
    public class FileTransferServiceClient : System.ServiceModel.ClientBase<WELTEREN.WPServer.Standard.web.nbcservices.DIService.IFileTransferService>, WELTEREN.WPServer.Standard.web.nbcservices.DIService.IFileTransferService {
        
        public FileTransferServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        public WELTEREN.WPServer.Standard.web.nbcservices.DIService.GetFileListResponse GetFileList(WELTEREN.WPServer.Standard.web.nbcservices.DIService.GetFileListRequest request) {
            return base.Channel.GetFileList(request);
        }
    }
}
