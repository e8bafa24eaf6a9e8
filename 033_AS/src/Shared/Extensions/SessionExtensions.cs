/*
 * Treats a session as empty only when it has no product id (blank counts as none), no features and
 * no basket, activity or presentation.
 */
using AS.Datamodel.Session;

namespace AS.Shared.Extensions
{
    public static class SessionExtensions
    {
        public static bool IsEmpty(this Session session)
        {
            return string.IsNullOrWhiteSpace(session.ProductId) &&
                session.Features == SessionFeatures.None &&
                session.Basket == null &&
                session.Activity == null &&
                session.Presentation == null;
        }
    }
}
