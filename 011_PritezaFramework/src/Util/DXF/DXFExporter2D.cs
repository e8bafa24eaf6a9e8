/*
 * Exports the current drawing to a 2D DXF file. A view draws into a collecting graphic, and the
 * gathered lines are then handed to the "void ExportDxf::Export2D()" operation. One lazily created
 * instance is shared, so the inherited Lines collection is shared state: each drawing export fills
 * it and clears it once the operation has run. The collecting graphic is chosen from the current
 * work mode and view mode. Region objects skip drawing and go straight to the operation.
 */
using System;
using System.Collections.Generic;
using Priteza.Datamodel.Architect.Apertures;
using Priteza.Datamodel.Regions;
using Priteza.Framework;
using Priteza.Framework.UI;
using Priteza.Framework.Util.DXF.DXFEntities;
using Priteza.Framework.Util.DXF;
using Priteza.Geom2D.Shapes;
using Priteza.Framework.UI.Graphics;
using Priteza.Datamodel.DraftElements;
using Priteza.Framework.DraftElements;
using Priteza.Datamodel.Tiles.Tiling.TileOffcuts;

namespace Priteza.Framework.Util.DXF
{
    /// <summary>
    /// Used to export region data to a DXF file.
    /// </summary>
    public sealed class DXFExporter2D : DXFBaseExporter
    {
        private static DXFExporter2D instance;

        private DXFExporter2D()
        {
        }

        public static DXFExporter2D Instance
        {
            // Created on first access; every caller gets the same object and therefore the same
            // Lines collection.
            get { return instance ?? (instance = new DXFExporter2D()); }
        }

        public void Export(string fileName, View view, Graphic2D graphic)
        {
            // Passes null as the extra drawing argument, so the view draws with no object
            // attached.
            Export(fileName, view, graphic, null);
        }
        public void Export(string fileName, View view, Graphic2D graphic, object obj)
        {
            // Resets the four DXF sections; Lines is not touched here and relies on having been
            // cleared at the end of the previous export.
            ClearAllStoredData();
            // The graphic passed in is replaced by one chosen from the current work and view mode,
            // which takes the view's Inverted flag.
            graphic = GetGraphic();
            graphic.Inverted = view.IsInvertedCoordSystem;
            // The view's drawing calls land in the graphic, which appends its geometry to Lines
            // before the export operation reads them.
            view.Draw(graphic, obj);
            Get.OperationManager.Execute("void ExportDxf::Export2D()", fileName, Lines);
            // Emptied afterwards because the instance is shared; otherwise lines from this export
            // would carry over into the next one.
            Lines.Clear();
        }

        public void ExportTileCuts(string fileName, View view, TileReuseData data, int index = -1)
        {
            ClearAllStoredData();
            // Tile cut exports always use the region editor's graphic, whatever the current work
            // or view mode is.
            Graphic2D dxfGraphic = Get.OperationManager.Execute("Graphic2D RegionEditor::GetDXFRegionGraphic(Entities)", Lines) as Graphic2D;
            dxfGraphic.Inverted = view.IsInvertedCoordSystem;

            // With the default index of -1 the view receives the reuse data alone; a non-negative
            // index is passed paired with it, for example (data, 2).
            if (index < 0)
                view.Draw(dxfGraphic, data);
            else
                view.Draw(dxfGraphic, new Tuple<TileReuseData, int>(data, index));

            Get.OperationManager.Execute("void ExportDxf::Export2D()", fileName, Lines);
            Lines.Clear();
        }

        public void ExportTileCuts(string fileName, View view, int i, int index = -1)
        {
            ClearAllStoredData();
            Graphic2D dxfGraphic = Get.OperationManager.Execute("Graphic2D RegionEditor::GetDXFRegionGraphic(Entities)", Lines) as Graphic2D;
            dxfGraphic.Inverted = view.IsInvertedCoordSystem;

            // Same choice as the overload above, with the integer i in place of the reuse data.
            if (index < 0)
                view.Draw(dxfGraphic, i);
            else
                view.Draw(dxfGraphic, new Tuple<int, int>(i, index));

            Get.OperationManager.Execute("void ExportDxf::Export2D()", fileName, Lines);
            Lines.Clear();
        }


        public void Export(string fileName)
        {
            Export(fileName, null);
        }
        public void Export(string fileName, object obj)
        {
            // Regions are handed to the operation directly; nothing is drawn, and Lines is neither
            // filled nor cleared.
            if (obj is Region)
            {
                Get.OperationManager.Execute("void ExportDxf::Export2D()", fileName, obj as Region);
                return;
            }
            AssociatedMode mode = DraftElementManager.GetAssociatedMode();
            // Without an associated mode, or without a view for it, the method returns without
            // writing any file.
            if(mode == null)
            {
                return;
            }
            PritezaView view = GetBundled3DView(mode);
            if (view == null)
            {
                return;
            }
            // The graphic is chosen from the UI's current work and view modes rather than from
            // mode; only the view's active drawing layers are drawn into it.
            Graphic2D dxfGraphic = GetGraphic();
            dxfGraphic.ActiveDrawingLayers = view.ActiveDrawingLayers;
            view.Draw(dxfGraphic);
            List<DoorAperture> doorApertures = new List<DoorAperture>();
            // Door apertures of the current level are collected in every view mode except Wall; in
            // Wall mode the operation receives an empty list.
            if ((ViewModes)mode.ViewMode != ViewModes.Wall)
            {
                foreach (Aperture aperture in Get.CurLevel.Apertures)
                {
                    if (aperture is DoorAperture)
                    {
                        doorApertures.Add(aperture as DoorAperture);
                    }
                }
            }
            Get.OperationManager.Execute("void ExportDxf::Export2D()", fileName, Lines, doorApertures);
            Lines.Clear();
        }

        private List<string> GetAllSectionStrings()
        {
            // Unlike the base version, this list holds only the comment and the entities section,
            // followed by the 0/EOF end marker.
            List<string> result = new List<string>();
            result.AddRange( GetComment());
            result.AddRange( Entities.GetSectionStrings());
            result.Add( "0" );
            result.Add( "EOF" );
            return result;
        }
        /// <summary>
        /// Returns dxf file comment
        /// </summary>
        /// <returns>string collection with comment data</returns>
        protected override string[] GetComment()
        {
            // Each 999 group code marks the string after it as a DXF comment, so two comment lines
            // are written.
            return new[]
			{
				"999", //Comment
				"Created by PriteZa Premium",
				"999", //Comment
				"http://www.priteza.example"
			};
        }

        private Graphic2D GetGraphic()
        {
            WorkModes mode = Get.UIManager.WorkMode;
            ViewModes mode2 = Get.UIManager.ViewMode;

            // These work modes all use the region editor's graphic, whatever the view mode;
            // outside them the view mode decides.
            if (mode == WorkModes.Choose ||
                 mode == WorkModes.Regions ||
                 mode == WorkModes.Borders ||
                 mode == WorkModes.Edges ||
                 mode == WorkModes.Parquet ||
                 mode == WorkModes.Decor ||
                 mode == WorkModes.PlaceTiles ||
                 mode == WorkModes.PlaceMaterial)
            {

                return Get.OperationManager.Execute("Graphic2D RegionEditor::GetDXFRegionGraphic(Entities)", Lines) as Graphic2D;
            }
            if (mode2 == ViewModes.Floor)
            {
                return new DxfLevelGraphic2D(Lines);
            }

            if (mode2 == ViewModes.Wall)
            {
                return new DxfFaceGraphics2D(Lines);
            }

            // Any other combination throws, for example a view mode that is neither Floor nor Wall
            // when the work mode is not in the list above.
            throw new NotSupportedException();
        }

        private static PritezaView GetBundled3DView(AssociatedMode mode)
        {
            // The panel that the view switch shows for the mode.
            ViewPanel viewPanel = Get.ViewPanelManager.GetViewPanel(DraftElements.AssociatedModeShells.AssociatedModeShell.GetMainViewPath(mode));
            // An empty panel yields null. Otherwise the view's data is refreshed with UpdateAll
            // before the view is returned for drawing.
            if (viewPanel.Controls.Count > 0)
            {
                PritezaView view = viewPanel.GetInnerView() as PritezaView;
                if (view.Data != null)
                {
                    view.Data.UpdateAll();
                }
                return view;
            }
            return null;
        }

    }
}
