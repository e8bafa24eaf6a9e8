/*
 * Shows one level in plan for the level-editor category, drawing a lightweight copy of the level
 * rather than the live one. RefreshLevelCopy builds that copy and hands the same object to the
 * wall-edit and selection tools, so view and tools work on one shared copy, and ClearData drops
 * it. The draw passes choose between drawing the level copy and drawing the document's lights by
 * work mode. When the view becomes current it restores the zoom and scroll offset saved in user
 * settings, and when it stops being current it saves them.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Lights;
using Priteza.Datamodel.Document;
using Priteza.Framework;
using Priteza.Framework.ModuleCommunications;
using Priteza.Framework.Settings;
using Priteza.Framework.UI;
using Priteza.Framework.UI.Auxiliary;
using Priteza.Framework.UI.Graphics;
using Priteza.Geom2D.Shapes;
using Priteza.Framework.UI.Tools;
using Priteza.Framework.UI.Tools.Select;
using ApertureTools;

namespace App.Apertures
{
  public class ArchitectLevelView : BaseLevelView
  {
    /// <summary>
    /// Typed access to the manager the constructor installs; the members below dereference it
    /// without a null check, so ToolManager must stay a PlanToolManager.
    /// </summary>
    private PlanToolManager EditorToolManager
    {
      get => this.ToolManager as PlanToolManager;
    }

    public override WorkModeCategory RepresentedWorkModeCategory
    {
      get => WorkModeCategory.LevelEditor;
    }

    public Level LevelCopy { get; set; }

    public override bool IsLocalEditingMode
    {
      // Drawing walls counts as local editing on top of whatever the base view reports.
      get => base.IsLocalEditingMode || this.EditorToolManager.ActiveTool is DrawWallsTool;
    }

    protected override Selection InitializeSelection() => (Selection) new AperturesSelection();

    public ArchitectLevelView()
    {
      ((PritezaGraphic2D) this.GraphicEngineForeground).HighlightMode = false;
      ((Graphic2D) this.GraphicEngineForeground).ActiveDrawingLayers = ViewDrawingConfiguration.LevelDrawingLayers;
      ((Graphic2D) this.GraphicEngineForeground).ActiveDrawingLayers.ParallelProjectionSettingsChanged += new Action(this.OnParallelProjectionSettingsChanged);
      this.IgnoreUnsupportedTools = true;
      this.ToolManager = (ToolManager) new PlanToolManager(this);
      // Light and roof-dormer selection changes share one base handler, while room selection
      // changes use another.
      Updator.CurLight.Change += new SelChangeHandler(((BaseLevelView) this).LightWallCurRoomChange);
      Updator.CurRoofDormer.Change += new SelChangeHandler(((BaseLevelView) this).LightWallCurRoomChange);
      Updator.CurRoom.Change += new SelChangeHandler(((BaseLevelView) this).RoofCurRoomChange);
    }

    /// <summary>
    /// True while the level-editing or wall-drawing tool is active; callers pass the negation to
    /// DrawUnderlay, so those two tools draw the underlay with lightMode false.
    /// </summary>
    private bool LightModeForUnderlayCollision()
    {
      if (this.EditorToolManager.ActiveTool is EditLevelTool)
        return true;
      return this.EditorToolManager.ActiveTool is DrawWallsTool;
    }

    protected override void DrawBackLayer()
    {
      ((PritezaGraphic2D) this.GraphicEngineForeground).DrawSaniIndecies = false;
      // Without a level or its copy only the base back layer is drawn.
      if (this.Level == null || this.LevelCopy == null)
      {
        base.DrawBackLayer();
      }
      else
      {
        this.DrawUnderlay(!this.LightModeForUnderlayCollision());
        base.DrawBackLayer();
      }
    }

    protected override void DrawFrontLayer()
    {
      this.DrawUnderlay(!this.LightModeForUnderlayCollision());
      // Outside nightlight mode the level copy is drawn; in nightlight mode only the document's
      // sorted lights are drawn, and nothing extra when no document is open.
      if (!this.DrawInsideLights)
      {
        this.LevelGraphic.DrawLevel(this.LevelCopy);
      }
      else if (Get.UIManager.WorkMode == WorkModes.NightlightMode && Get.Document != null)
      {
        this.LevelGraphic.DrawLights(Get.Document.Lights.GetSortedLights(), Get.Document.Lights);
      }
      base.DrawFrontLayer();
    }

    internal void RefreshLevelCopy()
    {
      // Reset to an empty Level first so the copy is not null when there is no level; the tools
      // are repointed only when a real copy is made, so without a level they keep their previous
      // one.
      this.LevelCopy = new Level();
      if (this.Level == null)
        return;
      this.LevelCopy = Copier.LightLevelCopy(this.Level);
      this.EditorToolManager.wallEditTool.CurrentLevel = this.LevelCopy;
      this.EditorToolManager.selectionTool.CurrentLevel = this.LevelCopy;
    }

    protected override void OnLostFocus(EventArgs e) => base.OnLostFocus(e);

    /// <summary>
    /// Falls back in order: the base selection area, then the current aperture's ground bounds in
    /// aperture mode, then in anchor-editor mode the combined bounds of the selected walls or else
    /// the current wall's bounds; null when none applies.
    /// </summary>
    protected override Rectangle2D GetSelectedObjectArea()
    {
      Rectangle2D selectedObjectArea = base.GetSelectedObjectArea();
      if (selectedObjectArea != (Rectangle2D) null)
        return selectedObjectArea;
      if (Get.UIManager.WorkMode == WorkModes.ApertureMode)
      {
        Priteza.Datamodel.Architect.Apertures.Aperture curAperture = Get.CurAperture;
        if (curAperture != null)
          return curAperture.ShapeOnGround.GetBounds();
      }
      if (Get.UIManager.WorkMode == WorkModes.AnchorEditor && Get.CurLevel != null)
      {
        if (Get.CurLevel.Walls.Selected.Count > 0)
        {
          Rectangle2D rectangle2D = (Rectangle2D) null;
          foreach (Wall selected in (List<Wall>) Get.CurLevel.Walls.Selected)
          {
            // The first selected wall's bounds seed the rectangle and each later wall's bounds are
            // added into that same instance.
            if (rectangle2D == (Rectangle2D) null)
              rectangle2D = ((RoomElement) selected).GetShapeOnGround().GetBounds();
            else
              rectangle2D.Add(((RoomElement) selected).GetShapeOnGround().GetBounds());
          }
          return rectangle2D;
        }
        Wall curWall = Get.CurWall;
        if (curWall != null)
          return ((RoomElement) curWall).GetShapeOnGround().GetBounds();
      }
      return (Rectangle2D) null;
    }

    public override void SetToolBarProperties(StandardToolBar toolBar)
    {
      base.SetToolBarProperties(toolBar);
      // The edit button is always hidden; centering and align-to-center appear in aperture and
      // nightlight modes, while distance and collision map appear only in aperture mode.
      toolBar.UseEditButton = false;
      bool isApertureMode = Get.UIManager.WorkMode == WorkModes.ApertureMode;
      toolBar.UseSetCenteringButton = isApertureMode || Get.UIManager.WorkMode == WorkModes.NightlightMode;
      toolBar.UseSetAlignToCenterButton = isApertureMode || Get.UIManager.WorkMode == WorkModes.NightlightMode;
      toolBar.UseSetDistanceButton = isApertureMode;
      toolBar.UseCollisionMap = isApertureMode;
    }

    public override ViewRefreshTypes GetRefreshType(
      object obj,
      ChangeAspect aspect)
    {
      // Light changes, and wall changes while drawing walls, redraw only the background layer;
      // other objects follow the base rules.
      if (obj is Light)
        return ViewRefreshTypes.BackgroundLayer;
      return obj is Wall && this.EditorToolManager.ActiveTool is DrawWallsTool ? ViewRefreshTypes.BackgroundLayer : base.GetRefreshType(obj, aspect);
    }

    public override void Refresh(ViewRefreshTypes refreshType)
    {
      // CenteringView is turned off for this single refresh when the level has no knots or its
      // last knot touches at most one wall, and set back to true afterwards; for example, a last
      // knot with one wall refreshes without centering.
      this.CenteringView = true;
      if (this.Level != null)
      {
        if (this.Level.Knots.Count == 0)
          this.CenteringView = false;
        else if (this.Level.Knots.Count > 0 && this.Level.Knots[this.Level.Knots.Count - 1].Walls.Count <= 1)
          this.CenteringView = false;
      }
      base.Refresh(refreshType);
      this.CenteringView = true;
    }

    protected override bool EnableUnderlayImageFunctionality
    {
      get
      {
        // Underlays are off in navigation mode and otherwise allowed only in the level or roof
        // editor categories.
        if (this.NavigationMode)
          return false;
        WorkModeCategory workModeCategory = Get.UIManager.GetCurrentWorkModeCategory();
        return workModeCategory == WorkModeCategory.LevelEditor || workModeCategory == WorkModeCategory.RoofEditor;
      }
    }

    protected override ToolStripItem[] GetActionMenu()
    {
      // Aperture command items, built for the cursor position where the tool event began, come
      // before the base menu items.
      return ConcateMenu(ApertureCommands.ActionMenuBuilder.BuildItems((PritezaView) this, this.EditorToolManager.ToolEventArgs.OriginalCursorPosition), base.GetActionMenu());
    }

    protected override ToolStripItem[] GetActionBottomMenu()
    {
      return ConcateMenu(ApertureCommands.ActionMenuBuilder.BuildBottomItems((PritezaView) this, this.EditorToolManager.ToolEventArgs.OriginalCursorPosition), base.GetActionBottomMenu());
    }

    protected override void OnSetCurrent(object sender, EventArgs e)
    {
      base.OnSetCurrent(sender, e);
      // HasDocumentChanged also records the current document, so a newly shown document skips
      // restoring the saved size and offset.
      if (this.HasDocumentChanged())
        return;
      Point roomFloorViewOffset = Get.PritezaSettings.CurrentUserSettings.RoomFloorViewOffset;
      // Saved values are reapplied only when they differ from the current view.
      if (this.GetViewSize() != Get.PritezaSettings.CurrentUserSettings.RoomFloorViewSize || this.AutoScrollPosition != roomFloorViewOffset)
      {
        this.SetViewSize(new double?(Get.PritezaSettings.CurrentUserSettings.RoomFloorViewSize), (Rectangle2D) null, true);
        // AutoScrollPosition reads back as negative coordinates, so SetViewOrigin negates the
        // saved offset: a saved (-120, -40) becomes SetScrollPosition(120, 40) after scrolling is
        // zeroed.
        this.AutoScrollPosition = Point.Empty;
        this.SetViewOrigin(roomFloorViewOffset.X, roomFloorViewOffset.Y);
      }
    }

    protected override void OnResetCurrent(object sender, EventArgs e)
    {
      base.OnResetCurrent(sender, e);
      // Stored here so the next OnSetCurrent for the same document can restore them.
      Get.PritezaSettings.CurrentUserSettings.RoomFloorViewSize = this.GetViewSize();
      Get.PritezaSettings.CurrentUserSettings.RoomFloorViewOffset = this.AutoScrollPosition;
    }

    public override void ClearData()
    {
      base.ClearData();
      this.LevelCopy = (Level) null;
    }

    private Graphic2D GraphicEngineForeground => this.m_graphic2D;

    /// <summary>
    /// Inside lights are drawn in the nightlight mode.
    /// </summary>
    private bool DrawInsideLights => Get.UIManager.WorkMode == WorkModes.NightlightMode;

    /// <summary>
    /// Document seen at the last HasDocumentChanged call, compared by reference.
    /// </summary>
    private object shownDocument;

    /// <summary>
    /// True when the document differs from the one shown at the last call.
    /// </summary>
    private bool HasDocumentChanged()
    {
      bool changed = this.shownDocument != Get.Document;
      this.shownDocument = Get.Document;
      return changed;
    }

    /// <summary>
    /// Scrolls to the origin saved as an auto-scroll position.
    /// </summary>
    private void SetViewOrigin(int x, int y) => this.SetScrollPosition(-x, -y);

    private void OnParallelProjectionSettingsChanged()
    {
      // A projection settings change discards the cached 3D image and forces a full redraw.
      this.Clear3DImage();
      this.HardInvalidate();
    }

    /// <summary>
    /// The underlay image or DXF is drawn by PritezaView's back layer in this version; the level
    /// copy is the only underlay this view adds, drawn in DrawFrontLayer.
    /// </summary>
    private void DrawUnderlay(bool lightMode)
    {
    }
  }
}
