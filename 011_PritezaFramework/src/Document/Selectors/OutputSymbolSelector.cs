/*
 * Holds the current output draft symbol; the internal constructor limits creation to this
 * assembly.
 */
using Priteza.Datamodel.DraftElements;

namespace Priteza.Framework.Document.Selectors
{
    public class OutputSymbolSelector
    {
        internal OutputSymbolSelector()
        {
        }

        public DraftElement CurrentSymbol 
        {
            get; 
            set;
        }
    }
}
