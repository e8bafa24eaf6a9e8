using System.Diagnostics;
using System.Web.Services;
using System.ComponentModel;

namespace Priteza.Web.Services.Helper {
    using System.Diagnostics;
    using System.Web.Services;
    using System.ComponentModel;
    using System.Xml.Serialization;
    using System;

    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.17929")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="PriteZaConnectorSoapBinding", Namespace="http://www.partner.example/ws/PriteZaConnector")]
    public partial class PriteZaConnector : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        private System.Threading.SendOrPostCallback UploadDesignProjectItemsOperationCompleted;
        
        private System.Threading.SendOrPostCallback UploadFullDesignProjectOperationCompleted;
        
        public PriteZaConnector(string url) {
            this.Url = url;
        }

        public event UploadDesignProjectItemsCompletedEventHandler UploadDesignProjectItemsCompleted;
        
        public event UploadFullDesignProjectCompletedEventHandler UploadFullDesignProjectCompleted;
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.partner.example/ws/PriteZaConnector#PriteZaConnector:UploadDesignProjectItems", RequestNamespace="http://www.partner.example/ws/PriteZaConnector", ResponseNamespace="http://www.partner.example/ws/PriteZaConnector", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("return")]
        public bool UploadDesignProjectItems([System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string DesignProjectData) {
            object[] results = this.Invoke("UploadDesignProjectItems", new object[] {
                        DesignProjectData});
            return ((bool)(results[0]));
        }
        
        public System.IAsyncResult BeginUploadDesignProjectItems(string DesignProjectData, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("UploadDesignProjectItems", new object[] {
                        DesignProjectData}, callback, asyncState);
        }
        
        public bool EndUploadDesignProjectItems(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((bool)(results[0]));
        }
        
        public void UploadDesignProjectItemsAsync(string DesignProjectData) {
            this.UploadDesignProjectItemsAsync(DesignProjectData, null);
        }
        
        public void UploadDesignProjectItemsAsync(string DesignProjectData, object userState) {
            if ((this.UploadDesignProjectItemsOperationCompleted == null)) {
                this.UploadDesignProjectItemsOperationCompleted = new System.Threading.SendOrPostCallback(this.OnUploadDesignProjectItemsOperationCompleted);
            }
            this.InvokeAsync("UploadDesignProjectItems", new object[] {
                        DesignProjectData}, this.UploadDesignProjectItemsOperationCompleted, userState);
        }
        
        private void OnUploadDesignProjectItemsOperationCompleted(object arg) {
            if ((this.UploadDesignProjectItemsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.UploadDesignProjectItemsCompleted(this, new UploadDesignProjectItemsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.partner.example/ws/PriteZaConnector#PriteZaConnector:UploadFullDesignProject", RequestNamespace="http://www.partner.example/ws/PriteZaConnector", ResponseNamespace="http://www.partner.example/ws/PriteZaConnector", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("return")]
        public bool UploadFullDesignProject([System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string DesignProjectData) {
            object[] results = this.Invoke("UploadFullDesignProject", new object[] {
                        DesignProjectData});
            return ((bool)(results[0]));
        }
        
        public System.IAsyncResult BeginUploadFullDesignProject(string DesignProjectData, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("UploadFullDesignProject", new object[] {
                        DesignProjectData}, callback, asyncState);
        }
        
        public bool EndUploadFullDesignProject(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((bool)(results[0]));
        }
        
        public void UploadFullDesignProjectAsync(string DesignProjectData) {
            this.UploadFullDesignProjectAsync(DesignProjectData, null);
        }
        
        public void UploadFullDesignProjectAsync(string DesignProjectData, object userState) {
            if ((this.UploadFullDesignProjectOperationCompleted == null)) {
                this.UploadFullDesignProjectOperationCompleted = new System.Threading.SendOrPostCallback(this.OnUploadFullDesignProjectOperationCompleted);
            }
            this.InvokeAsync("UploadFullDesignProject", new object[] {
                        DesignProjectData}, this.UploadFullDesignProjectOperationCompleted, userState);
        }
        
        private void OnUploadFullDesignProjectOperationCompleted(object arg) {
            if ((this.UploadFullDesignProjectCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.UploadFullDesignProjectCompleted(this, new UploadFullDesignProjectCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        public new void CancelAsync(object userState) {
            base.CancelAsync(userState);
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.17929")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class UploadDesignProjectItemsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        
        internal UploadDesignProjectItemsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public bool Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((bool)(this.results[0]));
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.17929")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class UploadFullDesignProjectCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        
        internal UploadFullDesignProjectCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public bool Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((bool)(this.results[0]));
            }
        }
    }
}
