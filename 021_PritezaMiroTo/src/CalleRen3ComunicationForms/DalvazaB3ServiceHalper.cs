using Priteza.Framework;
using Priteza.Web.Services.PriviVelServices;

namespace Priteza.MiroTo.CalleRen3ComunicationForms
{
    /// <summary>
    /// Calls of the B3 web service (customers and documents); each call opens the service at the
    /// address of the settings (B3ServiceUrl). Failures reach the caller as exceptions.
    /// </summary>
    public class DalvazaB3ServiceHalper
    {
        public static DalvazaB3ServiceHalper Instance { get; } = new DalvazaB3ServiceHalper();

        public kundenSucheResponse FindCustomer(kundenSuche search)
        {
            using (var service = CreateService())
                return service.findKunde(search);
        }

        public bauelementeKundeResponse CreateCustomer(bauelementeKundeOhneNummer customer)
        {
            using (var service = CreateService())
                return service.createKunde(customer);
        }

        public auftragAltClientApiUniversalBeleganlageUndAenderungResponseVO CreateOrEditDocument(auftragAltClientApiUniversalBeleganlageUndAenderungVO document)
        {
            using (var service = CreateService())
                return service.erzeugeOderAendereBeleg(document);
        }

        private static AuftragUniversalBeleganlageUndAenderungWebServiceService CreateService()
        {
            return new AuftragUniversalBeleganlageUndAenderungWebServiceService(Get.PritezaSettings.B3ServiceUrl);
        }
    }
}
