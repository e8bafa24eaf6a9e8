/*
 * Adds customer search and creation to the SOAP client and defines the XML shapes they send and
 * receive. Warning 1591, about missing XML doc comments, is switched off for this file. findKunde
 * and createKunde each pass their one argument to Invoke under the operation's name and cast the
 * first result to the response type. Messages are document/literal wrapped, with child elements
 * left unqualified. Each property ending in Specified is ignored by XmlSerializer as data and
 * instead tells it whether to write the value-type member beside it.
 */
#pragma warning disable 1591

namespace Priteza.Web.Services.PriviVelServices
{
    using System.Web.Services.Protocols;
    using System.Xml.Schema;
    using System.Xml.Serialization;

    // The customer part (B3 "Kunde") of the same web service: search and creation of customers.
    public partial class AuftragUniversalBeleganlageUndAenderungWebServiceService {

        /// <summary>
        /// The XmlType attributes below repeat this namespace as a literal instead of using the
        /// constant, so a change here has to be made there as well.
        /// </summary>
        private const string KundenNamespace = "http://provider.universalbeleganlageundaenderung.auftrag.storeserver.webservice.mww.dalvaza.com/";

        /// <remarks/>
        [SoapDocumentMethodAttribute("", RequestNamespace=KundenNamespace, ResponseNamespace=KundenNamespace, Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        [return: XmlElementAttribute("return", Form=XmlSchemaForm.Unqualified)]
        public kundenSucheResponse findKunde([XmlElementAttribute(Form=XmlSchemaForm.Unqualified)] kundenSuche arg0) {
            // Invoke sends the request and returns the decoded return elements, where index 0 is
            // the element named return.
            object[] results = this.Invoke("findKunde", new object[] {
                        arg0});
            return ((kundenSucheResponse)(results[0]));
        }

        /// <remarks/>
        [SoapDocumentMethodAttribute("", RequestNamespace=KundenNamespace, ResponseNamespace=KundenNamespace, Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        [return: XmlElementAttribute("return", Form=XmlSchemaForm.Unqualified)]
        public bauelementeKundeResponse createKunde([XmlElementAttribute(Form=XmlSchemaForm.Unqualified)] bauelementeKundeOhneNummer arg0) {
            object[] results = this.Invoke("createKunde", new object[] {
                        arg0});
            return ((bauelementeKundeResponse)(results[0]));
        }
    }

    /// <remarks/>
    [XmlTypeAttribute(Namespace="http://provider.universalbeleganlageundaenderung.auftrag.storeserver.webservice.mww.dalvaza.com/")]
    public class kundenSuche : observableValueObject {
        [XmlElementAttribute(Form=XmlSchemaForm.Unqualified)] public long kundennummer { get; set; }
        /// <summary>
        /// kundennummer is sent only when this is true, so a search can leave out the number and
        /// match on names and address instead.
        /// </summary>
        [XmlIgnoreAttribute()] public bool kundennummerSpecified { get; set; }
        [XmlElementAttribute(Form=XmlSchemaForm.Unqualified)] public string name { get; set; }
        [XmlElementAttribute(Form=XmlSchemaForm.Unqualified)] public string name2 { get; set; }
        [XmlElementAttribute(Form=XmlSchemaForm.Unqualified)] public string vorname { get; set; }
        [XmlElementAttribute(Form=XmlSchemaForm.Unqualified)] public string strasse { get; set; }
        [XmlElementAttribute(Form=XmlSchemaForm.Unqualified)] public string plz { get; set; }
        [XmlElementAttribute(Form=XmlSchemaForm.Unqualified)] public string stadt { get; set; }
    }

    /// <remarks/>
    [XmlIncludeAttribute(typeof(bauelementeKunde))]
    [XmlTypeAttribute(Namespace="http://provider.universalbeleganlageundaenderung.auftrag.storeserver.webservice.mww.dalvaza.com/")]
    public class bauelementeKundeOhneNummer : observableValueObject {
        /// <summary>
        /// Because XmlElement is placed on an array, each address is written as a repeated adressen
        /// element with no wrapper element around them.
        /// </summary>
        [XmlElementAttribute("adressen", Form=XmlSchemaForm.Unqualified)] public bauelementeAdresse[] adressen { get; set; }
        [XmlElementAttribute(Form=XmlSchemaForm.Unqualified)] public sbyte anrede { get; set; }
        /// <summary>
        /// anrede is written only when this is set. Otherwise it is left out, since an sbyte cannot
        /// be null.
        /// </summary>
        [XmlIgnoreAttribute()] public bool anredeSpecified { get; set; }
        [XmlElementAttribute(Form=XmlSchemaForm.Unqualified)] public string name { get; set; }
        [XmlElementAttribute(Form=XmlSchemaForm.Unqualified)] public string name2 { get; set; }
        [XmlElementAttribute(Form=XmlSchemaForm.Unqualified)] public string titel { get; set; }
        [XmlElementAttribute(Form=XmlSchemaForm.Unqualified)] public string vorname { get; set; }
    }

    /// <remarks/>
    [XmlTypeAttribute(Namespace="http://provider.universalbeleganlageundaenderung.auftrag.storeserver.webservice.mww.dalvaza.com/")]
    public class bauelementeKunde : bauelementeKundeOhneNummer {
        /// <summary>
        /// Adds the customer number. The XmlInclude on the base class lets XmlSerializer handle
        /// this subtype wherever a bauelementeKundeOhneNummer is declared, which includes the
        /// createKunde argument.
        /// </summary>
        [XmlElementAttribute(Form=XmlSchemaForm.Unqualified)] public long kundennummer { get; set; }
    }

    /// <remarks/>
    [XmlTypeAttribute(Namespace="http://provider.universalbeleganlageundaenderung.auftrag.storeserver.webservice.mww.dalvaza.com/")]
    public class bauelementeAdresse : observableValueObject {
        [XmlElementAttribute(Form=XmlSchemaForm.Unqualified)] public int adressTyp { get; set; }
        /// <summary>
        /// adressTyp is written only when this is set. When it is false, the receiver gets no
        /// address type.
        /// </summary>
        [XmlIgnoreAttribute()] public bool adressTypSpecified { get; set; }
        [XmlElementAttribute(Form=XmlSchemaForm.Unqualified)] public string email { get; set; }
        [XmlElementAttribute(Form=XmlSchemaForm.Unqualified)] public string faxnummer { get; set; }
        [XmlElementAttribute(Form=XmlSchemaForm.Unqualified)] public string land { get; set; }
        [XmlElementAttribute(Form=XmlSchemaForm.Unqualified)] public string mobilnummer { get; set; }
        [XmlElementAttribute(Form=XmlSchemaForm.Unqualified)] public string plz { get; set; }
        [XmlElementAttribute(Form=XmlSchemaForm.Unqualified)] public string stadt { get; set; }
        [XmlElementAttribute(Form=XmlSchemaForm.Unqualified)] public string strasse { get; set; }
        [XmlElementAttribute(Form=XmlSchemaForm.Unqualified)] public string telefonnummer { get; set; }
        [XmlElementAttribute(Form=XmlSchemaForm.Unqualified)] public string web { get; set; }
    }

    /// <remarks/>
    [XmlTypeAttribute(Namespace="http://provider.universalbeleganlageundaenderung.auftrag.storeserver.webservice.mww.dalvaza.com/")]
    public class kundenSucheResponse : Priteza.Web.Services.PriviVelServices.VoidResponseForDocument.voidResponseVO {
        /// <summary>
        /// The customers found, written as repeated kunden elements with no wrapper around them.
        /// </summary>
        [XmlElementAttribute("kunden", Form=XmlSchemaForm.Unqualified)] public bauelementeKunde[] kunden { get; set; }
    }

    /// <remarks/>
    [XmlTypeAttribute(Namespace="http://provider.universalbeleganlageundaenderung.auftrag.storeserver.webservice.mww.dalvaza.com/")]
    public class bauelementeKundeResponse : Priteza.Web.Services.PriviVelServices.VoidResponseForDocument.voidResponseVO {
        /// <summary>
        /// The customer returned by createKunde, which carries the kundennummer the base type
        /// lacks.
        /// </summary>
        [XmlElementAttribute(Form=XmlSchemaForm.Unqualified)] public bauelementeKunde kunde { get; set; }
    }
}
