/*
 * Adapts chain-light creation to a face view by keeping the chain horizontal. The stored chain
 * line is rebuilt along the +X axis from P1, and the cursor is snapped onto that same horizontal
 * line, so the chain stays along X for the rest of the tool's use.
 */
using Priteza.Datamodel.Architect.Lights.LightContainers;
using Priteza.Framework.UI;
using Priteza.Framework.UI.Tools;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;

namespace ApertureTools
{
    public class CreateChainLightsOnFaceTool : CreateChainLightsTool
    {
        /// <summary>
        /// This backs ChainPath and is reset to null on deactivation.
        /// </summary>
        private GeneralPath _chain;

        public override string InternalDescription { get { return "Create Chain Lights On Face Tool"; } }
        public CreateChainLightsOnFaceTool(PritezaToolManager manager)
            : base(manager)
        {
        }

        public BaseFaceView FaceView
        {
            get
            {
                return View as BaseFaceView;
            }
        }
        protected override void SetChainLineFromData(LightContainerData containerData)
        {
            ChainLine = containerData.ChainLine;
            // P2 is replaced by a point at the same distance from P1 along +X. This keeps the
            // chain's length but drops its direction. For example, P1 (0,0) and P2 (300,400) give
            // a length of 500, so P2 becomes (500,0).
            ChainLine.P2 = new Point2D(ChainLine.P1.X + ChainLine.P1.Distance(ChainLine.P2), ChainLine.P1.Y);

        }

        protected GeneralPath ChainPath
        {
            get { return _chain; }
        }

        /// <summary>
        /// The cursor is projected onto the horizontal line through P1, which keeps the chain along
        /// X as SetChainLineFromData set it.
        /// </summary>
        protected override Point2D GetSnappedCursorPosition()
        {
            var originalVector = new Segment2D(ChainLine.P1, Vector2D.OrtX);
            return originalVector.Project(ToolEventArgs.CursorPosition);
        }

        protected override void OnDeactivate()
        {
            base.OnDeactivate();
            _chain = null;
        }
    }
}
