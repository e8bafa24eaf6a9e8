using System.Linq;
using Priteza.Web.Services.PriviVelServices;

namespace Priteza.MiroTo.CalleRen3ComunicationForms
{
    /// <summary>
    /// Rules for B3 customers chosen in the program.
    /// </summary>
    public static class CustomerHalper
    {
        /// <summary>
        /// An existing customer is taken for an order as it stands in B3: it needs its number, a
        /// name and a main address (type 0) with street, postcode and city. A customer lacking any
        /// of them would have to be changed, which the program does not do.
        /// </summary>
        public static bool ValidateOldCustomerForAuftrag(bauelementeKunde customer)
        {
            return customer != null && customer.kundennummer > 0 && !string.IsNullOrWhiteSpace(customer.name) &&
                   customer.adressen != null && customer.adressen.Any(a => a != null && a.adressTyp == 0 &&
                       !string.IsNullOrWhiteSpace(a.strasse) && !string.IsNullOrWhiteSpace(a.plz) && !string.IsNullOrWhiteSpace(a.stadt));
        }
    }
}
