namespace Priteza.Web.Services.Helper {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.17929")]
    public delegate void UploadDesignProjectItemsCompletedEventHandler(object sender, UploadDesignProjectItemsCompletedEventArgs e);

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.0.30319.17929")]
    public delegate void UploadFullDesignProjectCompletedEventHandler(object sender, UploadFullDesignProjectCompletedEventArgs e);
}
