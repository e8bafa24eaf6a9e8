/*
 * Inserts a new knot into the current chain dimension at the cursor. IsEnabled needs a cursor
 * position and a visible current chain dimension. IsAvailable projects the cursor onto the
 * dimension line and rejects a point that falls outside the segment between its end points or lies
 * within 5 units of an existing point. OnInitialize casts the current element back to a chain and
 * runs InsertDimensionKnotCommand at the cursor.
 */
using Priteza.Datamodel.DraftElements.Dimensions;
using Priteza.Framework;
using Priteza.Framework.DraftElements;
using Priteza.Geom2D;

namespace ApertureCommands
{
    /// <summary>
    /// Команда "EditDimensionSegment". Поддерживает только редактор чертежа.
    /// </summary>
    public class ChainDimensionPointCommand : DraftElementCommandBase
    {
        #region Properties

        /// <summary>
        /// Этот флаг сообщает, что команду можно выполнять.
        /// </summary>
        public override bool IsEnabled
        {
            get
            {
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
                // The direct cast is only reached after IsEnabled confirmed the current element is
                // a ChainDimension.
                var dim = (ChainDimension)Get.CurDraftElement;

                Point2D p1 = DimensionShell.GetStartLinePoint(dim, View.IsInvertedCoordSystem, false);
                Point2D p2 = DimensionShell.GetEndLinePoint(dim, View.IsInvertedCoordSystem, false);
                // The cursor is dropped perpendicularly onto the infinite line through the two end
                // points; the two checks below clip it to the segment.
                Point2D projectedPoint = new StreightLine2D(p1, p2).Project(CursorPosition);
                // A negative product means the projection lies behind p1, on the far side from p2.
                if (new Vector2D(p1, projectedPoint)*new Vector2D(p1, p2) < 0)
                {
                    return false;
                }
                // The same test from the other end rejects projections that lie beyond p2.
                if (new Vector2D(p2, projectedPoint) * new Vector2D(p2, p1) < 0)
                {
                    return false;
                }
                // Points closer than 5 units to the chain start would duplicate the first knot.
                if (CursorPosition.Distance(dim.StartPoint) < 5)
                {
                    return false;
                }
                // Each segment end is also a knot; a cursor within 5 units of any of them is
                // refused.
                for (int i = 0; i < dim.SegmentsCount; i++)
                {
                    if (dim.GetChainElement(i).EndPoint.Distance(CursorPosition) < 5)
                    {
                        return false;
                    }
                }
                return true;
            }
        }

        #endregion Properties

        #region Protected methods

        protected override void OnInitialize()
        {
            var chain = (ChainDimension)Get.CurDraftElement;

            var cmd = new InsertDimensionKnotCommand(chain, CursorPosition, true);
            cmd.Invoke(true);
        }

        #endregion Protected methods
    }
}
