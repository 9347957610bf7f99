namespace Fenvolia.cSupport.Web.FileUploadService {
    using System;
    using System.ServiceModel;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    // The configuration name is the contract's assembly-qualified type name, which web.config's client endpoint
    // names: Mono's WCF finds the contract from it with Type.GetType instead of scanning every loaded assembly.
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://vendor.example/", ConfigurationName="Fenvolia.cSupport.Web.FileUploadService.IFileUploadService, Fenvolia.cSupport.Web")]
    public partial interface IFileUploadService {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://vendor.example/IFileUploadService/UploadFile", ReplyAction="http://vendor.example/IFileUploadService/UploadFileResponse")]
        Fenvolia.cSupport.Web.FileUploadService.UploadFileResponse UploadFile(Fenvolia.cSupport.Web.FileUploadService.FileUploadRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://vendor.example/IFileUploadService/DeleteFile", ReplyAction="http://vendor.example/IFileUploadService/DeleteFileResponse")]
        Fenvolia.cSupport.Web.FileUploadService.DeleteFileResponse DeleteFile(Fenvolia.cSupport.Web.FileUploadService.FileUploadRequest request);
    }
}
