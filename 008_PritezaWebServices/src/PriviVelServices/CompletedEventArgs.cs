/*
 * Carries the outcome of asynchronous web service calls to their completion handlers. The error,
 * the cancellation state and the caller's user state come from AsyncCompletedEventArgs. Only the
 * erzeugeOderAendereBeleg event holds a result value; the createKunde and findKunde events report
 * completion alone.
 */
namespace Priteza.Web.Services.PriviVelServices {

    /// <summary>
    /// Result of an asynchronous erzeugeOderAendereBeleg call.
    /// </summary>
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class erzeugeOderAendereBelegCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {

        /// <summary>
        /// Holds the raw results of the call, with the response object at index 0.
        /// </summary>
        private object[] results;

        internal erzeugeOderAendereBelegCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState) {
            this.results = results;
        }

        public auftragAltClientApiUniversalBeleganlageUndAenderungResponseVO Result {
            get {
                // Throws if the call failed or was cancelled, so Result gives a response only
                // after a successful call.
                this.RaiseExceptionIfNecessary();
                return ((auftragAltClientApiUniversalBeleganlageUndAenderungResponseVO)(this.results[0]));
            }
        }
    }

    /// <summary>
    /// Completion of an asynchronous createKunde call of the customer service.
    /// </summary>
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class createKundeCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {

        internal createKundeCompletedEventArgs(System.Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState) {
        }
    }

    /// <summary>
    /// Completion of an asynchronous findKunde call of the customer service.
    /// </summary>
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class findKundeCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {

        internal findKundeCompletedEventArgs(System.Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState) {
        }
    }
}
