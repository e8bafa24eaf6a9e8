#pragma warning disable 1591

namespace Priteza.Web.Services.PriviVelServices
{
    using System;
    using System.Web.Services;
    using System.Diagnostics;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    using System.ComponentModel;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.7.2558.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="AuftragUniversalBeleganlageUndAenderungWebServiceServiceSoapBinding", Namespace="http://provider.universalbeleganlageundaenderung.auftrag.storeserver.webservice.mww.dalvaza.com" +
        "/")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Priteza.Web.Services.PriviVelServices.VoidResponseForDocument.voidResponseVO))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(observableValueObject))]
    public partial class AuftragUniversalBeleganlageUndAenderungWebServiceService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        private System.Threading.SendOrPostCallback erzeugeOderAendereBelegOperationCompleted;

        /// <remarks/>
        public AuftragUniversalBeleganlageUndAenderungWebServiceService(string url)
        {
            this.Url = url;
        }

        /// <remarks/>
        public event erzeugeOderAendereBelegCompletedEventHandler erzeugeOderAendereBelegCompleted;

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://provider.universalbeleganlageundaenderung.auftrag.storeserver.webservice" +
            ".mww.dalvaza.com/", ResponseNamespace="http://provider.universalbeleganlageundaenderung.auftrag.storeserver.webservice" +
            ".mww.dalvaza.com/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("return", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public auftragAltClientApiUniversalBeleganlageUndAenderungResponseVO erzeugeOderAendereBeleg([System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] auftragAltClientApiUniversalBeleganlageUndAenderungVO arg0) {
            object[] results = this.Invoke("erzeugeOderAendereBeleg", new object[] {
                        arg0});
            return ((auftragAltClientApiUniversalBeleganlageUndAenderungResponseVO)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginerzeugeOderAendereBeleg(auftragAltClientApiUniversalBeleganlageUndAenderungVO arg0, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("erzeugeOderAendereBeleg", new object[] {
                        arg0}, callback, asyncState);
        }
        
        /// <remarks/>
        public auftragAltClientApiUniversalBeleganlageUndAenderungResponseVO EnderzeugeOderAendereBeleg(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((auftragAltClientApiUniversalBeleganlageUndAenderungResponseVO)(results[0]));
        }
        
        /// <remarks/>
        public void erzeugeOderAendereBelegAsync(auftragAltClientApiUniversalBeleganlageUndAenderungVO arg0) {
            this.erzeugeOderAendereBelegAsync(arg0, null);
        }
        
        /// <remarks/>
        public void erzeugeOderAendereBelegAsync(auftragAltClientApiUniversalBeleganlageUndAenderungVO arg0, object userState) {
            if ((this.erzeugeOderAendereBelegOperationCompleted == null)) {
                this.erzeugeOderAendereBelegOperationCompleted = new System.Threading.SendOrPostCallback(this.OnerzeugeOderAendereBelegOperationCompleted);
            }
            this.InvokeAsync("erzeugeOderAendereBeleg", new object[] {
                        arg0}, this.erzeugeOderAendereBelegOperationCompleted, userState);
        }
        
        private void OnerzeugeOderAendereBelegOperationCompleted(object arg) {
            if ((this.erzeugeOderAendereBelegCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.erzeugeOderAendereBelegCompleted(this, new erzeugeOderAendereBelegCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        public new void CancelAsync(object userState) {
            base.CancelAsync(userState);
        }
    }
    
    /// <remarks/>
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.7.2558.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://provider.universalbeleganlageundaenderung.auftrag.storeserver.webservice" +
        ".mww.dalvaza.com/")]
    public class auftragAltClientApiUniversalBeleganlageUndAenderungVO : observableValueObject {
        
        private string bearbeitungskennzeichenField;
        
        private int belegartField;
        
        private bool belegartFieldSpecified;
        
        private int belegtypField;
        
        private bool belegtypFieldSpecified;
        
        private long belegnummerField;
        
        private bool belegnummerFieldSpecified;
        
        private int belegstatusField;
        
        private long kundennummerField;
        
        private bool kundennummerFieldSpecified;
        
        private decimal summeWarenkorbField;

        private bool summeWarenkorbFieldSpecified;
        
        private string waehrungskennzeichenField;
        
        private int skontotageField;
        
        private bool skontotageFieldSpecified;
        
        private int nettotageField;
        
        private bool nettotageFieldSpecified;
        
        private decimal vereinbarteAnzahlungField;
        
        private bool vereinbarteAnzahlungFieldSpecified;
        
        private string wunschterminField;
        
        private string externeBelegnummerField;
        
        private string externeVorgaengerNummerField;
        
        private sbyte lieferartField;
        
        private bool lieferartFieldSpecified;
        
        private string titelField;
        
        private decimal rabattField;
        
        private bool rabattFieldSpecified;
        
        private decimal direktRabattField;
        
        private bool direktRabattFieldSpecified;
        
        private string kartennummerField;
        
        private auftragAltClientApiUniversalBeleganlageUndAenderungPostenVO[] postenField;
        
        private auftragAltClientApiUniversalBeleganlageUndAenderungAdresseVO[] adressenField;
        
        private auftragAltClientApiUniversalBeleganlageUndAenderungInfotextVO[] infoTexteField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("adressen", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public auftragAltClientApiUniversalBeleganlageUndAenderungAdresseVO[] adressen {
            get {
                return this.adressenField;
            }
            set {
                this.adressenField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string bearbeitungskennzeichen {
            get {
                return this.bearbeitungskennzeichenField;
            }
            set {
                this.bearbeitungskennzeichenField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int belegart {
            get {
                return this.belegartField;
            }
            set {
                this.belegartField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool belegartSpecified {
            get {
                return this.belegartFieldSpecified;
            }
            set {
                this.belegartFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public long belegnummer {
            get {
                return this.belegnummerField;
            }
            set {
                this.belegnummerField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool belegnummerSpecified {
            get {
                return this.belegnummerFieldSpecified;
            }
            set {
                this.belegnummerFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int belegstatus {
            get {
                return this.belegstatusField;
            }
            set {
                this.belegstatusField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int belegtyp {
            get {
                return this.belegtypField;
            }
            set {
                this.belegtypField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool belegtypSpecified {
            get {
                return this.belegtypFieldSpecified;
            }
            set {
                this.belegtypFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public decimal direktRabatt {
            get {
                return this.direktRabattField;
            }
            set {
                this.direktRabattField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool direktRabattSpecified {
            get {
                return this.direktRabattFieldSpecified;
            }
            set {
                this.direktRabattFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string externeBelegnummer {
            get {
                return this.externeBelegnummerField;
            }
            set {
                this.externeBelegnummerField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("infoTexte", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public auftragAltClientApiUniversalBeleganlageUndAenderungInfotextVO[] infoTexte {
            get {
                return this.infoTexteField;
            }
            set {
                this.infoTexteField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string kartennummer {
            get {
                return this.kartennummerField;
            }
            set {
                this.kartennummerField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public long kundennummer {
            get {
                return this.kundennummerField;
            }
            set {
                this.kundennummerField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool kundennummerSpecified {
            get {
                return this.kundennummerFieldSpecified;
            }
            set {
                this.kundennummerFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public sbyte lieferart {
            get {
                return this.lieferartField;
            }
            set {
                this.lieferartField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool lieferartSpecified {
            get {
                return this.lieferartFieldSpecified;
            }
            set {
                this.lieferartFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int nettotage {
            get {
                return this.nettotageField;
            }
            set {
                this.nettotageField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool nettotageSpecified {
            get {
                return this.nettotageFieldSpecified;
            }
            set {
                this.nettotageFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("posten", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public auftragAltClientApiUniversalBeleganlageUndAenderungPostenVO[] posten {
            get {
                return this.postenField;
            }
            set {
                this.postenField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public decimal rabatt {
            get {
                return this.rabattField;
            }
            set {
                this.rabattField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool rabattSpecified {
            get {
                return this.rabattFieldSpecified;
            }
            set {
                this.rabattFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int skontotage {
            get {
                return this.skontotageField;
            }
            set {
                this.skontotageField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool skontotageSpecified {
            get {
                return this.skontotageFieldSpecified;
            }
            set {
                this.skontotageFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public decimal summeWarenkorb {
            get {
                return this.summeWarenkorbField;
            }
            set {
                this.summeWarenkorbField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool summeWarenkorbSpecified {
            get {
                return this.summeWarenkorbFieldSpecified;
            }
            set {
                this.summeWarenkorbFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string titel {
            get {
                return this.titelField;
            }
            set {
                this.titelField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public decimal vereinbarteAnzahlung {
            get {
                return this.vereinbarteAnzahlungField;
            }
            set {
                this.vereinbarteAnzahlungField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool vereinbarteAnzahlungSpecified {
            get {
                return this.vereinbarteAnzahlungFieldSpecified;
            }
            set {
                this.vereinbarteAnzahlungFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string externeVorgaengerNummer {
            get {
                return this.externeVorgaengerNummerField;
            }
            set {
                this.externeVorgaengerNummerField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string waehrungskennzeichen {
            get {
                return this.waehrungskennzeichenField;
            }
            set {
                this.waehrungskennzeichenField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string wunschtermin {
            get {
                return this.wunschterminField;
            }
            set {
                this.wunschterminField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.7.2558.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://provider.universalbeleganlageundaenderung.auftrag.storeserver.webservice" +
        ".mww.dalvaza.com/")]
    public class auftragAltClientApiUniversalBeleganlageUndAenderungAdresseVO : observableValueObject {
        
        private string bearbeitungskennzeichenField;
        
        private int adressTypField;
        
        private string landField;
        
        private string plzField;
        
        private string stadtField;
        
        private string strasseField;
        
        private string telefonnummerField;
        
        private string mobilnummerField;
        
        private string faxnummerField;
        
        private string emailField;
        
        private string webField;
        
        private string ansprechpartnerField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int adressTyp {
            get {
                return this.adressTypField;
            }
            set {
                this.adressTypField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string ansprechpartner {
            get {
                return this.ansprechpartnerField;
            }
            set {
                this.ansprechpartnerField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string bearbeitungskennzeichen {
            get {
                return this.bearbeitungskennzeichenField;
            }
            set {
                this.bearbeitungskennzeichenField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string email {
            get {
                return this.emailField;
            }
            set {
                this.emailField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string faxnummer {
            get {
                return this.faxnummerField;
            }
            set {
                this.faxnummerField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string land {
            get {
                return this.landField;
            }
            set {
                this.landField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string mobilnummer {
            get {
                return this.mobilnummerField;
            }
            set {
                this.mobilnummerField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string plz {
            get {
                return this.plzField;
            }
            set {
                this.plzField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string stadt {
            get {
                return this.stadtField;
            }
            set {
                this.stadtField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string strasse {
            get {
                return this.strasseField;
            }
            set {
                this.strasseField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string telefonnummer {
            get {
                return this.telefonnummerField;
            }
            set {
                this.telefonnummerField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string web {
            get {
                return this.webField;
            }
            set {
                this.webField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.7.2558.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(auftragAltClientApiUniversalBeleganlageUndAenderungPostenResponseVO))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(auftragAltClientApiUniversalBeleganlageUndAenderungBestellinfoResponseVO))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(auftragAltClientApiUniversalBeleganlageUndAenderungPostenVO))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(auftragAltClientApiUniversalBeleganlageUndAenderungInfotextVO))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(auftragAltClientApiUniversalBeleganlageUndAenderungAdresseVO))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(auftragAltClientApiUniversalBeleganlageUndAenderungVO))]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://provider.universalbeleganlageundaenderung.auftrag.storeserver.webservice" +
        ".mww.dalvaza.com/")]
    public abstract class observableValueObject {
    }
    
    /// <remarks/>
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.7.2558.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://provider.universalbeleganlageundaenderung.auftrag.storeserver.webservice" +
        ".mww.dalvaza.com/")]
    public class auftragAltClientApiUniversalBeleganlageUndAenderungResponseVO : Priteza.Web.Services.PriviVelServices.VoidResponseForDocument.voidResponseVO {
        
        private long belegnummerField;
        
        private auftragAltClientApiUniversalBeleganlageUndAenderungBestellinfoResponseVO[] bestellinfosField;
        
        private string lieferterminField;
        
        private auftragAltClientApiUniversalBeleganlageUndAenderungPostenResponseVO[] postenField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public long belegnummer {
            get {
                return this.belegnummerField;
            }
            set {
                this.belegnummerField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("bestellinfos", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public auftragAltClientApiUniversalBeleganlageUndAenderungBestellinfoResponseVO[] bestellinfos {
            get {
                return this.bestellinfosField;
            }
            set {
                this.bestellinfosField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string liefertermin {
            get {
                return this.lieferterminField;
            }
            set {
                this.lieferterminField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("posten", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public auftragAltClientApiUniversalBeleganlageUndAenderungPostenResponseVO[] posten {
            get {
                return this.postenField;
            }
            set {
                this.postenField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.7.2558.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://provider.universalbeleganlageundaenderung.auftrag.storeserver.webservice" +
        ".mww.dalvaza.com/")]
    public class auftragAltClientApiUniversalBeleganlageUndAenderungBestellinfoResponseVO : observableValueObject {
        
        private long bestellnummerField;
        
        private string lieferantenNrField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public long bestellnummer {
            get {
                return this.bestellnummerField;
            }
            set {
                this.bestellnummerField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string lieferantenNr {
            get {
                return this.lieferantenNrField;
            }
            set {
                this.lieferantenNrField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.7.2558.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://provider.universalbeleganlageundaenderung.auftrag.storeserver.webservice" +
        ".mww.dalvaza.com/")]
    public class auftragAltClientApiUniversalBeleganlageUndAenderungPostenResponseVO : observableValueObject {
        
        private string artikelnummerField;
        
        private string positionsIDField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string artikelnummer {
            get {
                return this.artikelnummerField;
            }
            set {
                this.artikelnummerField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string positionsID {
            get {
                return this.positionsIDField;
            }
            set {
                this.positionsIDField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.7.2558.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://provider.universalbeleganlageundaenderung.auftrag.storeserver.webservice" +
        ".mww.dalvaza.com/")]
    public class auftragAltClientApiUniversalBeleganlageUndAenderungPostenVO : observableValueObject {
        
        private string bearbeitungskennzeichenField;
        
        private string positionsIDField;
        
        private string artikelnummerField;
        
        private string eanField;
        
        private string artikelbezeichnungField;
        
        private string warengruppeNrField;
        
        private decimal mengeField;
        
        private decimal ekField;
        
        private bool ekFieldSpecified;
        
        private decimal vkField;
        
        private bool vkFieldSpecified;
        
        private decimal ursprungsVKField;
        
        private bool ursprungsVKFieldSpecified;
        
        private string lieferantenNrField;
        
        private string mwStKZField;
        
        private string herkunftField;
        
        private string bestellkennzeichenField;
        
        private string serviceNummerField;
        
        private string serviceBemerkungField;
        
        private string artikelKennzeichenField;
        
        private string bonusfaehigField;
        
        private string rabattfaehigField;
        
        private auftragAltClientApiUniversalBeleganlageUndAenderungInfotextVO[] infoTexteField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string artikelKennzeichen {
            get {
                return this.artikelKennzeichenField;
            }
            set {
                this.artikelKennzeichenField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string artikelbezeichnung {
            get {
                return this.artikelbezeichnungField;
            }
            set {
                this.artikelbezeichnungField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string artikelnummer {
            get {
                return this.artikelnummerField;
            }
            set {
                this.artikelnummerField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string bearbeitungskennzeichen {
            get {
                return this.bearbeitungskennzeichenField;
            }
            set {
                this.bearbeitungskennzeichenField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string bestellkennzeichen {
            get {
                return this.bestellkennzeichenField;
            }
            set {
                this.bestellkennzeichenField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string bonusfaehig {
            get {
                return this.bonusfaehigField;
            }
            set {
                this.bonusfaehigField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string ean {
            get {
                return this.eanField;
            }
            set {
                this.eanField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public decimal ek {
            get {
                return this.ekField;
            }
            set {
                this.ekField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ekSpecified {
            get {
                return this.ekFieldSpecified;
            }
            set {
                this.ekFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string herkunft {
            get {
                return this.herkunftField;
            }
            set {
                this.herkunftField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("infoTexte", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public auftragAltClientApiUniversalBeleganlageUndAenderungInfotextVO[] infoTexte {
            get {
                return this.infoTexteField;
            }
            set {
                this.infoTexteField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string lieferantenNr {
            get {
                return this.lieferantenNrField;
            }
            set {
                this.lieferantenNrField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public decimal menge {
            get {
                return this.mengeField;
            }
            set {
                this.mengeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string mwStKZ {
            get {
                return this.mwStKZField;
            }
            set {
                this.mwStKZField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string positionsID {
            get {
                return this.positionsIDField;
            }
            set {
                this.positionsIDField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string rabattfaehig {
            get {
                return this.rabattfaehigField;
            }
            set {
                this.rabattfaehigField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string serviceBemerkung {
            get {
                return this.serviceBemerkungField;
            }
            set {
                this.serviceBemerkungField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string serviceNummer {
            get {
                return this.serviceNummerField;
            }
            set {
                this.serviceNummerField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public decimal ursprungsVK {
            get {
                return this.ursprungsVKField;
            }
            set {
                this.ursprungsVKField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ursprungsVKSpecified {
            get {
                return this.ursprungsVKFieldSpecified;
            }
            set {
                this.ursprungsVKFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public decimal vk {
            get {
                return this.vkField;
            }
            set {
                this.vkField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool vkSpecified {
            get {
                return this.vkFieldSpecified;
            }
            set {
                this.vkFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string warengruppeNr {
            get {
                return this.warengruppeNrField;
            }
            set {
                this.warengruppeNrField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.7.2558.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://provider.universalbeleganlageundaenderung.auftrag.storeserver.webservice" +
        ".mww.dalvaza.com/")]
    public class auftragAltClientApiUniversalBeleganlageUndAenderungInfotextVO : observableValueObject {
        
        private string belegDruckInfotextField;
        
        private string nameField;
        
        private string textField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string belegDruckInfotext {
            get {
                return this.belegDruckInfotextField;
            }
            set {
                this.belegDruckInfotextField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string text {
            get {
                return this.textField;
            }
            set {
                this.textField = value;
            }
        }
    }
}

#pragma warning restore 1591
