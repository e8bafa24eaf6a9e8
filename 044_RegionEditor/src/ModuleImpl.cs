using System;
using Priteza.Datamodel.Architect.Edges;
using Priteza.Datamodel.Regions;
using Priteza.Datamodel.Tiles;
using Priteza.Datamodel.Tiles.Tiling;
using Priteza.Framework;
using Priteza.Framework.Document.Selectors;
using Priteza.Framework.DraftElements.AssociatedModeShells;
using Priteza.Framework.Module;
using Priteza.Framework.Module.Operations;
using Priteza.Framework.ModuleCommunications;
using Priteza.Framework.UI;
using Priteza.Framework.UI.Auxiliary;
using Priteza.Framework.Util.DXF;
using Priteza.Geom2D;
using TilingFunctionality;

[assembly: Priteza.Framework.Module.ModuleType(typeof(global::RegionEditor.ModuleImpl))]

namespace RegionEditor
{
    /// <summary>
    /// The region editor's module: the tool bars of a textured and of a tiled region, the tile composition
    /// (its tile set laid in the current room, a tile put into it), the region graphic of the 2D DXF export,
    /// the tile browser and edge page that the region tools show, and the main views of the tile work mode.
    /// </summary>
    public class ModuleImpl : AbstractModule
    {
        public ModuleImpl()
          : base(
              new Guid("{a8d2e4f1-7b3c-4c61-9e0d-5f2b6a1c8e37}"),
              new Version(1, 0),
              typeof(ModuleImpl).Assembly.Location.ToLower(System.Globalization.CultureInfo.InvariantCulture))
        {
            DisplayName = "RegionEditor";
        }

        protected override void Initialize(IFramework framework)
        {
            try
            {
                Register(new Operation("void RegionEditor::ShowTexturedRegionToolBar(TexturedRegion, RegionInView, bool)", p => { RegionToolBar.Show(Arg(p, 0) as TexturedRegion); return null; }, null));
                Register(new Operation("void RegionEditor::ShowTileRegionToolBar(TileRegion, bool, RegionInView)", p => { RegionToolBar.Show(Arg(p, 0) as TileRegion); return null; }, null));
                Register(new Operation("void RegionEditor::RefresEdgeTabPage(EdgeObject)", p => { RegionToolBar.ShowEdge(Arg(p, 0) as EdgeObject); return null; }, null));
                // The tile browser shows its selected tile again.
                Register(new Operation("void RegionEditor::NeedShowSelectedTile(void)", p => { TileBrowser.Refresh(); return null; }, null));
                Register(new Operation("void RegionEditor::ApplyTilingComposition(TileSet)", p => { ApplyTilingComposition(Arg(p, 0) as TileSet); return null; }, null));
                Register(new Operation("void RegionEditor::SelectCompositionTile(Tile)", p => { SelectCompositionTile(Arg(p, 0) as Tile); return null; }, null));
                // The region editor's views draw on faces: the DXF export collects their lines.
                Register(new Operation("Graphic2D RegionEditor::GetDXFRegionGraphic(Entities)", p => new DxfFaceGraphics2D(Arg(p, 0) as Line2DCollection ?? new Line2DCollection()), null));
            }
            catch (Exception e)
            {
                Priteza.Framework.Diagnostics.ErrorManager.Report("RegionEditor.ModuleImpl::Initialize", e);
            }
        }

        /// <summary>
        /// The tile work mode's main views are registered as the level editor registers its own, once the resources
        /// are in place: a view panel holding the view of the current room under the name the tile shell gives to
        /// each view mode (the floor plan, the current wall, mural, mural cap and aperture side faces, the ceiling).
        /// </summary>
        public override void ResourceInitCompleted()
        {
            base.ResourceInitCompleted();
            RegisterMainView(ViewModes.Floor, new BaseRoomView());
            RegisterMainView(ViewModes.Wall, new BaseFaceView());
            RegisterMainView(ViewModes.Mural, new BaseFaceView());
            RegisterMainView(ViewModes.MuralCaps, new BaseFaceView());
            RegisterMainView(ViewModes.ApertureSide, new BaseFaceView());
            RegisterMainView(ViewModes.Ceiling, new BaseCeilView());
        }

        private static void RegisterMainView(ViewModes viewMode, PritezaView view)
        {
            var panel = new AdvancedScrollViewPanel();
            view.Dock = System.Windows.Forms.DockStyle.Fill;
            panel.Controls.Add(view);
            Get.ViewPanelManager.RegisterViewPanel("MAINVIEW/" + TileModeShell.GetViewName(viewMode), panel);
        }

        private static void Register(Operation operation)
        {
            Get.OperationManager.Register(operation);
        }

        private static object Arg(object[] parameters, int index)
        {
            return parameters != null && parameters.Length > index ? parameters[index] : null;
        }

        /// <summary>
        /// The tile set's main, accent and floor tiles go into the current tiling composition (a new one
        /// named after the set when there is none), which is then laid in the current room.
        /// </summary>
        public static void ApplyTilingComposition(TileSet tileSet)
        {
            if (tileSet == null)
                return;
            TileCompositionSelector selector = Get.TileCompositionSelector;
            if (selector.CurrentTilingComposition == null)
                selector.CurrentTilingComposition = new TilingComposition(tileSet.Name);
            selector.CurrentTilingComposition.TileSet = tileSet;
            selector.SetCurrentTileSet(tileSet, false);
            if (Get.CurRoom != null)
                new ApertureCommands.ApplyTilingCompositionCommand(selector.CurrentTilingComposition, Get.CurRoom, true).Invoke(true);
        }

        /// <summary>A tile dropped in the tile composition mode becomes the composition's main tile.</summary>
        public static void SelectCompositionTile(Tile tile)
        {
            if (tile == null)
                return;
            Get.TileCompositionSelector.CurrentMainTile = tile;
            Get.TileCompositionSelector.UpdateTile();
        }
    }

    /// <summary>
    /// The region tool bar as a plain tool window: the properties of the textured region's material, or of
    /// the tile of a tiled region, edited in place; each change redraws the region's surface.
    /// </summary>
    public static class RegionToolBar
    {
        private static PropertiesForm form;
        private static Region region;

        public static EdgeObject CurrentEdge { get; private set; }

        public static void Show(TexturedRegion texturedRegion)
        {
            if (texturedRegion?.Material != null)
                Show("Material", texturedRegion, texturedRegion.Material);
        }

        public static void Show(TileRegion tileRegion)
        {
            if (tileRegion?.Tile != null)
                Show("Tile " + tileRegion.Tile.OrderNumber, tileRegion.TiledRegion, tileRegion.Tile);
        }

        /// <summary>The edge chosen for the edge page; an open tool bar shows it.</summary>
        public static void ShowEdge(EdgeObject edge)
        {
            CurrentEdge = edge;
            if (edge != null && form != null && form.Visible)
            {
                region = null;
                form.Text = "Edge";
                form.Grid.SelectedObject = edge;
            }
        }

        private static void Show(string title, Region edited, object subject)
        {
            if (form == null || form.IsDisposed)
            {
                form = new PropertiesForm(title, subject);
                form.OkButton.Click += (s, e) => form.Hide();
                form.CancelButtonControl.Click += (s, e) => form.Hide();
                form.Grid.PropertyValueChanged += (s, e) => Redraw();
            }
            region = edited;
            form.Text = title;
            form.Grid.SelectedObject = subject;
            if (!form.Visible)
                form.Show(PlainForm.OwnerOf(null));
        }

        private static void Redraw()
        {
            (region as TiledRegion)?.InvalidateTiles();
            if (region?.Surface != null)
                ChangeManager.Invalidate(region.Surface, ChangeAspect.Redraw);
            if (region is TexturedRegion textured && textured.Material != null)
                ChangeManager.Invalidate(textured.Material, ChangeAspect.Redraw);
        }
    }
}
