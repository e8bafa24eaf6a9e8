/*
 * Makes clicks near a construction face select that face. GetBackgroundObject prefers the nearest
 * face within the view's snap distance. ProcessFaceSelection turns that hit into a wall face or
 * general face selection and switches between 2D and 3D region views to suit the face.
 */
using System.Linq;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Murals;
using Priteza.Framework;
using Priteza.Framework.UI;
using Priteza.Framework.UI.Tools;
using Priteza.Framework.UI.Tools.Util;
using Priteza.Geom2D;

namespace ApertureCommands
{
    public class FaceSelectTool : MultiSelectRoomElementTool
    {
        public FaceSelectTool(ToolManager toolManager)
            : base(toolManager)
        {
        }

        /// <summary>
        /// Returns false without selecting when Control is held or no face is hit. The hit test
        /// uses the virtual GetBackgroundObject, so an override decides what is hit.
        /// </summary>
        protected bool ProcessFaceSelection()
        {
            if (ToolEventArgs.Control)
            {
                return false;
            }
            var face = GetBackgroundObject(ToolEventArgs.OriginalCursorPosition) as ConstructionFace;
            if (face == null)
            {
                return false;
            }

            var wallFace = face as WallFace;

            if (wallFace != null)
            {
                new SelectWallFaceCommand(wallFace).Invoke(true);
                
                // Selecting a wall face switches the 3D region view to 2D.
                if (Get.UIManager.ViewMode == ViewModes.Region3D)
                {
                    Get.OperationManager.Execute("void ChangeViewMode(ViewMode)", new object[] { ViewModes.Region2D });
                }
            }
            else
            {
                // A mural face is replaced by a face of its master region's construction when that
                // construction is also a mural and has a face on the same surface.
                if (face.Construction is Mural)
                {
                    var region = face.Surface.MainRegion.MasterRegion;
                    
                    if (region != null)
                    {
                        var constrFace = region.Surface.Construction.Faces.FirstOrDefault(f => f.Surface == region.Surface);
                        
                        if (constrFace != null && constrFace.Construction is Mural)
                        {
                            face = constrFace;
                        }
                    }
                }

                new SelectFaceCommand2(face).Invoke(true);
                // A face whose parent is a mural switches the 2D region view to 3D.
                if (Get.UIManager.ViewMode == ViewModes.Region2D &&
                    (face.Parent as Mural) != null)
                {
                    Get.OperationManager.Execute("void ChangeViewMode(ViewMode)", new object[] { ViewModes.Region3D });
                }              
            }
            return true;
        }


        protected override object GetBackgroundObject(Point2D p)
        {
            // Faces within the snap distance take precedence over whatever the base tool would
            // find.
            ConstructionFace face = FacesHelper.FindNearestFace(p, View.SnapDistance);
            if (face != null)
            {
                return face;
            }
            return base.GetBackgroundObject(p);
        }

    }
}
