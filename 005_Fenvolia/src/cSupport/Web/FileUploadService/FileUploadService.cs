namespace Fenvolia.cSupport.Web.FileUploadService {
    using System.Diagnostics;
    using System.ServiceModel;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [MessageContractAttribute(WrapperName="FileUploadRequest", WrapperNamespace="http://fenvolia.com/", IsWrapped=true)]
    public class FileUploadRequest {
        
        [MessageHeaderAttribute(Namespace="http://fenvolia.com/")]
        public string EudThemeName;
        
        public FileUploadRequest() {
        }
        
        public FileUploadRequest(string EudThemeName) {
            this.EudThemeName = EudThemeName;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [MessageContractAttribute(IsWrapped=false)]
    public class UploadFileResponse {
        
        public UploadFileResponse() {
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [MessageContractAttribute(IsWrapped=false)]
    public class DeleteFileResponse {
        
        public DeleteFileResponse() {
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class FileUploadServiceClient : System.ServiceModel.ClientBase<IFileUploadService>, IFileUploadService {
        
        public FileUploadServiceClient() {
        }
        
        public FileUploadServiceClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public FileUploadServiceClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public FileUploadServiceClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public FileUploadServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        UploadFileResponse Fenvolia.cSupport.Web.FileUploadService.IFileUploadService.UploadFile(FileUploadRequest request) {
            return base.Channel.UploadFile(request);
        }
        
        public void UploadFile(string EudThemeName) {
            FileUploadRequest inValue = new FileUploadRequest();
            inValue.EudThemeName = EudThemeName;
            ((Fenvolia.cSupport.Web.FileUploadService.IFileUploadService)(this)).UploadFile(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        DeleteFileResponse Fenvolia.cSupport.Web.FileUploadService.IFileUploadService.DeleteFile(FileUploadRequest request) {
            return base.Channel.DeleteFile(request);
        }
        
        public void DeleteFile(string EudThemeName) {
            FileUploadRequest inValue = new FileUploadRequest();
            inValue.EudThemeName = EudThemeName;
            ((Fenvolia.cSupport.Web.FileUploadService.IFileUploadService)(this)).DeleteFile(inValue);
        }
    }
}
