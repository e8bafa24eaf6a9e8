using Priteza.Framework.Materials.Selection;

namespace Priteza.Framework.Document.Selectors
{
    /// <summary>
    /// Object that handles the current material selection for all the documents opened
    /// </summary>
    public class MaterialSelector
    {
        private Priteza.Framework.Materials.Selection.MaterialSelection curSelection;

        /// <summary>
        /// The current selection of materials
        /// </summary>
        public Priteza.Framework.Materials.Selection.MaterialSelection CurSelection
        {
            get
            {
                return this.curSelection;
            }
            // Raises CurrSelectionChanged on every assignment, including null or the same
            // selection again. The null check skips raising when there are no subscribers.
            set
            {
                this.curSelection = value;
                bool flag = this.CurrSelectionChanged != null;
                if (flag)
                {
                    this.CurrSelectionChanged(this, System.EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// Sent when the current selection change
        /// </summary>
        public event System.EventHandler CurrSelectionChanged;
    }
}
