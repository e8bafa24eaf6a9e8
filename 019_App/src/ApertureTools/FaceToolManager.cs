using Priteza.Framework;
using Priteza.Framework.UI;
using Priteza.Framework.UI.Auxiliary;
using Priteza.Framework.UI.Tools;
using Priteza.Geom2D;

namespace ApertureTools
{
    /// <summary>
    /// This class holds the tools used in the face view
    /// </summary>
    public class FaceToolManager : PritezaToolManager
    {
        #region Constructors

        /// <summary>
        /// Constructor of the face tool manager
        /// </summary>
        /// <param name="view"></param>
        public FaceToolManager(PritezaView view) : base(view)
        {
            // Each tool is made once and reused as work modes switch; the switches below only pick
            // one of them.
            m_apertureOnFaceTool = new ApertureOnFaceTool(this);
            m_apertureSelectTool = new ApertureSelectTool(this);
            m_roofDormerSelectTool = new RoofDormerSelectTool(this);
            m_apertureTransformTool = new ApertureFaceTransformTool(this);
            m_multiSelectTool = new SelectTool(this);
            m_lightMultiSelectTool = new FaceLightMultiSelectTool(this);
            m_createLightTool = new CreateLightOnFaceTool(this);
            m_createChainLightsTool = new CreateChainLightsOnFaceTool(this);
            m_transformLightTool = new TransformLightOnFaceTool(this);
            m_transformChainLightTool = new TransformChainLightOnFaceTool(this);
            m_createRoofDormerOnFaceTool = new CreateRoofDormerOnFaceTool(this);
            m_transformRoofDormerTool = new TransformRoofDormerOnFaceTool(this);
            m_createHoleFaceTool = new DrawFreeHollowOnFaceTool(this);
            m_drawHoleTool = new DrawHoleOnFaceTool(this);
            m_sunSelectTool = new SunOnFaceSelectTool(this);
            m_editSunOnFaceTool = new EditSunOnFaceTool(this);
            m_centerApertureTool = new CenterApertureOnFaceTool(this);
            m_apertureDistanceTool = new ApertureDistanceTool(this);
        }
        #endregion

        /// <summary>
        /// Returns the face view
        /// </summary>
        public BaseFaceView FaceView
        {
            get
            {
                return View as BaseFaceView;
            }
        }

        /// <summary>
        /// Gets the current select tool.
        /// </summary>
        /// <returns></returns>
        protected override Tool GetSelectTool()
        {
            switch (Get.UIManager.WorkMode)
            {
                case WorkModes.Select:
                // Join mode reuses the general multi select tool.
                case WorkModes.JoinMode:
                    return m_multiSelectTool;
                case WorkModes.RoofDormerEdit:
                    return m_roofDormerSelectTool;
                case WorkModes.FaceEdit:
                    return m_apertureSelectTool;
                case WorkModes.LightEdit:
                    return m_lightMultiSelectTool;
                case WorkModes.SunEdit:
                    return m_sunSelectTool;
                default:
                    return base.GetSelectTool();
            }
        }

        /// <summary>
        /// Gets the current edit tool
        /// </summary>
        /// <returns></returns>
        protected override Tool GetEditTool()
        {
            switch (Get.UIManager.WorkMode)
            {
                case WorkModes.FaceEdit:
                    return m_apertureTransformTool;
                case WorkModes.RoofDormerEdit:
                    return m_transformRoofDormerTool;
                case WorkModes.LightEdit:
                    // Light edit always returns the chain light transform tool;
                    // m_transformLightTool is never returned here.
                    return m_transformChainLightTool;
                case WorkModes.SunEdit:
                    return m_editSunOnFaceTool;
                default:
                    return base.GetEditTool();
            }
        }

        /// <summary>
        /// Returns the surface object on special coordinates.
        /// </summary>
        /// <param name="p">The special point.</param>
        /// <returns>The SurfaceObject or null.</returns>
        protected override object GetBackgroundObject(Point2D p)
        {
            if (FaceView.Face == null)
            {
                return null;
            }

            // The search order sets priority: murals, then apertures, then room objects; the first
            // shape that holds the point wins.
            foreach (MuralOnFace muralface in FaceView.MuralsOnFace)
            {
                if (muralface.ShapeOnPlane.Contains(p))
                {
                    return muralface.Mural;
                }
            }

            foreach (ApertureOnFace item in FaceView.AperturesOnFace)
            {
                if (item.ShapeOnPlane.Contains(p))
                {
                    return item.Aperture;
                }
            }

            foreach (RoomObjectOnFace item in FaceView.RoomObjectsOnFace)
            {
                if (item.ShapeOnPlane.Contains(p))
                {
                    return item.RoomObject;
                }
            }

            return null;
        }

        /// <summary>
        /// Releases allocated resources.
        /// </summary>
        public override void Dispose()
        {
            base.Dispose();
            m_apertureOnFaceTool.Dispose();
            m_apertureSelectTool.Dispose();
            m_roofDormerSelectTool.Dispose();
            m_apertureTransformTool.Dispose();
            m_multiSelectTool.Dispose();
            m_lightMultiSelectTool.Dispose();
            m_transformLightTool.Dispose();
            m_transformChainLightTool.Dispose();
            m_createRoofDormerOnFaceTool.Dispose();
            m_createHoleFaceTool.Dispose();
            m_drawHoleTool.Dispose();
            m_sunSelectTool.Dispose();
            m_editSunOnFaceTool.Dispose();
        }

        /// <summary>
        /// Holds the aperture on face tool.
        /// </summary>
        private readonly ApertureOnFaceTool m_apertureOnFaceTool;

        /// <summary>
        /// Holds the aperture select tool.
        /// </summary>
        private readonly ApertureSelectTool m_apertureSelectTool;

        /// <summary>
        /// Holds the roof dormer select tool.
        /// </summary>
        private readonly RoofDormerSelectTool m_roofDormerSelectTool;

        /// <summary>
        /// Holds the aperture transform tool.
        /// </summary>
        private readonly ApertureFaceTransformTool m_apertureTransformTool;

        #region Field m_multiSelectTool
        /// <summary>
        /// Holds the tool that allows selecting more individual room element at once.
        /// </summary>
        private readonly SelectTool m_multiSelectTool;
        #endregion

        /// <summary>
        /// Holds the light multi select tool.
        /// </summary>
        private readonly FaceLightMultiSelectTool m_lightMultiSelectTool;

        /// <summary>
        /// Holds the create light tool.
        /// </summary>
        private readonly CreateLightOnFaceTool m_createLightTool;

        /// <summary>
        /// Holds the create chain lights tool.
        /// </summary>
        private readonly CreateChainLightsTool m_createChainLightsTool;

        /// <summary>
        /// Holds the transform light tool.
        /// </summary>
        private readonly TransformLightOnFaceTool m_transformLightTool;

        /// <summary>
        /// Holds the transform chain light tool.
        /// </summary>
        private readonly TransformChainLightOnFaceTool m_transformChainLightTool;

        /// <summary>
        /// Holds the create roof dormer tool.
        /// </summary>
        private readonly CreateRoofDormerOnFaceTool m_createRoofDormerOnFaceTool;

        /// <summary>
        /// Holds the transform roof dormer tool.
        /// </summary>
        private readonly TransformRoofDormerOnFaceTool m_transformRoofDormerTool;

        /// <summary>
        /// Holds the tool that allows creating hole in a face
        /// </summary>
        private readonly DrawFreeHollowOnFaceTool m_createHoleFaceTool;

        /// <summary>
        /// Holds the tool that allows drawing a hole on a face
        /// </summary>
        private readonly DrawHoleOnFaceTool m_drawHoleTool;

        /// <summary>
        /// Holds the sun select tool.
        /// </summary>
        private readonly SunOnFaceSelectTool m_sunSelectTool;

        /// <summary>
        /// Holds the edit sun on face tool
        /// </summary>
        private readonly EditSunOnFaceTool m_editSunOnFaceTool;

        /// <summary>
        /// Holds the tool that centers an aperture on the face.
        /// </summary>
        private readonly CenterApertureOnFaceTool m_centerApertureTool;

        /// <summary>
        /// Holds the aperture distance tool.
        /// </summary>
        private readonly ApertureDistanceTool m_apertureDistanceTool;
    }
}
