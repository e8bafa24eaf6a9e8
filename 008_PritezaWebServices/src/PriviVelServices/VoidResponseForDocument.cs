namespace Priteza.Web.Services.PriviVelServices.VoidResponseForDocument
{
    /// <summary>
    /// Base of the document service answers: whether the call succeeded and, when it did not, the
    /// service's description of the outcome.
    /// </summary>
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class voidResponseVO : Priteza.Web.Services.PriviVelServices.observableValueObject {

        private string operationOutcomeDescriptionField;

        private bool successfulField;

        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string operationOutcomeDescription {
            get {
                return this.operationOutcomeDescriptionField;
            }
            set {
                this.operationOutcomeDescriptionField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public bool successful {
            get {
                return this.successfulField;
            }
            set {
                this.successfulField = value;
            }
        }
    }
}
