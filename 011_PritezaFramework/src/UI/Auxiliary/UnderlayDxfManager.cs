/*
 * Creates DXF underlays tied to the current editing context and adds them to the active document.
 * Load converts the file through the operation manager and places the underlay at the current
 * floor, wall or mural location. GetAssociatedMode chooses the owner and the mode codes from the
 * UI's work mode and view mode.
 */
using System.Collections.Generic;
using System.IO;
using Priteza.Datamodel.Additional;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Document;
using Priteza.Datamodel.Common;
using Priteza.Datamodel.DraftElements;
using Priteza.Geom2D;

namespace Priteza.Framework.UI.Auxiliary
{
    /// <summary>
    /// Provides static member for work with DXF underlay.
    /// </summary>
    public sealed class UnderlayDxfManager
    {
        /// <summary>
        /// The default constructor.
        /// </summary>
        private UnderlayDxfManager()
        {
            
        }

        /// <summary>
        /// Returns current document.
        /// </summary>
        private static Priteza.Datamodel.Document.Document Doc => Get.Document;

        /// <summary>
        /// Loads DXF underlay.
        /// </summary>
        /// <param name="fileName">path to file.</param>
        /// <returns>Returns null if dxf is empty.</returns>
        public static UnderlayDxf Load(string fileName)
        {
            // The underlay is named after the file name, without its folder or extension.
            UnderlayDxf underlay = new UnderlayDxf(Path.GetFileNameWithoutExtension(fileName), GetAssociatedMode());
            object res = Get.OperationManager.Execute("List<UnderlayDxfLayer> DxfConvert::GetUnderlayShape()", fileName);
            
            // An empty layer list returns null before anything is added to the document. Any other
            // kind of result leaves the underlay without converted layers, but it is still added.
            if (res is List<UnderlayDxfLayer> layers)
            {
                if(layers.Count == 0)
                    return null;
                underlay.Layers = layers;
            }
            // Without a current room, the underlay is placed at the origin.
            underlay.Location = Get.CurRoom != null ? GetCurSelection() : new Point2D(0, 0);
            Doc.UnderlayImages.Add(underlay);
            return underlay;
        }

        /// <summary>
        /// Returns location of the current floor, wall or mural.
        /// </summary>
        /// <returns></returns>
        private static Point2D GetCurSelection()
        {
            
            // View mode codes 1, 2 and 4 pick the floor, wall or mural location; any other code
            // gives the origin.
            switch (GetAssociatedMode().ViewMode)
            {
                case 1: return new Point2D(Get.CurRoom.Floor.Location2D);
                case 2: return new Point2D(Get.CurWall.Location2D);
                case 4: return new Point2D(Get.CurMural.Location2D);
            }
            return new Point2D(0, 0);
        }

        /// <summary>
        /// Returns current associated mode.
        /// </summary>
        public static AssociatedMode GetAssociatedMode()
        {
            ViewModes viewMode = Get.UIManager.ViewMode;
            WorkModeCategory workCat = Get.UIManager.GetCurrentWorkModeCategory();

            // Room work in floor view is tied to the current level with mode code 8. Tile work in
            // wall view is tied to the current room and returns null when there is none. All other
            // combinations are passed on to the draft element manager.
            if (workCat == WorkModeCategory.Room && viewMode == ViewModes.Floor)
            {
                return new AssociatedMode(Get.CurLevel, 8, (int) viewMode);
            }
            if (workCat == WorkModeCategory.Tile && viewMode == ViewModes.Wall)
            {
                if (Get.CurRoom != null)
                    return new AssociatedMode(Get.CurRoom, (int) workCat, (int) viewMode);
                return null;
            }

            return Priteza.Framework.DraftElements.DraftElementManager.GetAssociatedMode();
        }
    }
}
