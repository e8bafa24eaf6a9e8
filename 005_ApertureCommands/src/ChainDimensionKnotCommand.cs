/*
 * Deletes the knot of a chain dimension that lies under the cursor. IsEnabled needs a cursor
 * position and a visible current chain dimension. IsAvailable then looks for a knot near the
 * cursor and accepts it only on a chain with at least two segments. OnInitialize repeats the same
 * knot lookup with the same tolerance and passes the knot to DeleteDimensionKnotCommand, so both
 * lookups must stay in step.
 */
using Priteza.Datamodel.DraftElements.Dimensions;
using Priteza.Framework;
using Priteza.Framework.DraftElements;
using Priteza.Framework.UI.Tools;

namespace ApertureCommands
{
    /// <summary>
    /// Команда "EditChainDimension". Поддерживает только редактор чертежа.
    /// </summary>
    public class ChainDimensionKnotCommand : DraftElementCommandBase
    {
        #region Properties

        /// <summary>
        /// Этот флаг сообщает, что команду можно выполнять.
        /// </summary>
        public override bool IsEnabled
        {
            get
            {
                // A NaN cursor means there is no pointer position in the view, so no knot can be
                // hit.
                if (CursorPosition.IsNaN())
                {
                    return false;
                }
                ChainDimension chainDim = Get.CurDraftElement as ChainDimension;
                if (chainDim == null)
                {
                    return false;
                }
                return DraftElementManager.IsVisibleDraftElement(chainDim);
            }
        }

        public override bool IsAvailable
        {
            get
            {
                if (IsEnabled == false)
                {
                    return false;
                }
                // The search tolerance is the tool scale divided by the view scale; for example,
                // Scale 2 and view scale 4 give 0.5.
                double scale = BaseDraftElementTool.Scale;
                double viewScale = View.GetScale();
                DimensionKnot dk = DraftElementManager.GetDimensionKnot(CursorPosition, scale / viewScale, 1d, View.UnitScale);
                if (dk == null)
                {
                    return false;
                }
                // The knot may belong to another kind of dimension, which this command does not
                // handle.
                ChainDimension chain = dk.Dimension as ChainDimension;
                if (chain == null)
                {
                    return false;
                }
                // Chains with fewer than two segments are refused, so a single-segment chain never
                // loses its knot here.
                if (chain.SegmentsCount < 2)
                {
                    return false;
                }
                return true;
            }
        }

        #endregion Properties

        #region Protected methods

        protected override void OnInitialize()
        {
            // Same arguments as in IsAvailable, so the knot deleted is the one that made the
            // command available.
            double scale = BaseDraftElementTool.Scale;
            double viewScale = View.GetScale();
            var cmd = new DeleteDimensionKnotCommand(DraftElementManager.GetDimensionKnot(CursorPosition, scale / viewScale, 1d, View.UnitScale), true);
            cmd.Invoke(true);
        }

        #endregion Protected methods
    }
}
