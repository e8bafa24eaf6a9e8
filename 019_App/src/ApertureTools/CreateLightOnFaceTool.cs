/*
 * Light tool for face views: it exposes the active view as a BaseFaceView, or null for any other
 * kind of view, together with a get-only target face.
 */
using System.Drawing.Drawing2D;
using Priteza.Datamodel.Architect;
using Priteza.Framework;
using Priteza.Framework.UI;

namespace ApertureTools
{
    public class CreateLightOnFaceTool : LightTool
    {
        public CreateLightOnFaceTool(Priteza.Framework.UI.Tools.PritezaToolManager manager) : base(manager){}
        public override string InternalDescription
        {
            get { return "Create Light On Face Tool"; }
        }

        public BaseFaceView FaceView
        {
            get { return View as BaseFaceView; }
        }		
		protected ConstructionFace TargetFace { get; }
	}
}
