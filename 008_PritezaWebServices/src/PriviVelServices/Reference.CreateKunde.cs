namespace Priteza.Web.Services.PriviVelServices {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.7.2558.0")]
    public delegate void createKundeCompletedEventHandler(object sender, createKundeCompletedEventArgs e);
}
