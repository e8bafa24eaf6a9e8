/*
 * Holds the currently chosen impact type as a string. It starts empty rather than null, and
 * assigned values are stored without checks.
 */
namespace Priteza.Framework.Document
{
    public class ImpactSelector
    {
        private string _CurrentType = string.Empty;

        #region Constructor

        internal ImpactSelector() : base()
        {
            
        }

        #endregion

        #region Properties

        public string CurrentType
        {
            get { return _CurrentType; }
            set { _CurrentType = value; }
        }


        #endregion
    }
}
