/*
 * Provides the menu and tool commands for regions and tiles. They copy a textured region's
 * material or a tiled region's layout to the clipboard, and they open the tools that take those
 * clipboard objects. Others follow tile pictures, merge regions, browse, replace and edit tiles,
 * place module or wallboard tiles, set a region's technical type, and move the view to a region in
 * 2D or 3D. Each command class decides its enable or visibility state from the current room,
 * region, selection, cursor tile or clipboard type, and does its work in OnInitialize. The work is
 * done through shared Get state, through operations run by signature text, or through commands
 * invoked with true. RegionList is a serializable region list with cached overall bounds.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Runtime.Serialization;
using System.Windows.Forms;

using DralaVan;
using Priteza.Geom2D.Shapes;
using Priteza.Datamodel.Regions;
using Priteza.Datamodel.Materials;
using Priteza.Framework;
using Priteza.Framework.Clipboard;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.RoofDormers;
using Priteza.Framework.UI;
using Priteza.Datamodel.Architect.Murals;
using Priteza.Datamodel.Architect.Apertures;

using Priteza.Framework.DB.Tile;
using Priteza.Datamodel.Tiles;
using Priteza.Datamodel.Tiles.Tiling;
using Priteza.Datamodel.Output;
using Priteza.Framework.UI.Tools;
using Priteza.Datamodel.Viewpoints;
using Priteza.Datamodel.Priteza.Datamodel.Viewpoints;
using Priteza.Framework.WorktopTileReuseCalculator;
using static Priteza.Framework.Document.TileSelector;
using Priteza.Framework.UI.Messages;
using Priteza.Framework.UI.Auxiliary;
using Priteza.Framework.Diagnostics;

namespace ApertureCommands
{
// Группа комманд связанных с редактированием и позиционированием плиток

#region public class CopyTexturedRegionMaterialAction : RegionCommandBase2

/// <summary>
/// Команда "CopyMaterial"
/// </summary>
public class CopyTexturedRegionMaterialAction : RegionCommandBase2
{
    #region  Constructors

    /// <summary>
    /// Команда "CopyMaterial"
    /// </summary>
    public CopyTexturedRegionMaterialAction() : base() { }

    #endregion

    #region Conditions region

    /// <summary>
    /// Условия для изменения доступности
    /// </summary>
    public override bool IsEnabled
    {
        get
        {
            // The as-cast binds before ??, so a region given to the constructor wins; otherwise
            // the current region is used only if it is a VisibleRegion, and anything else gives
            // null and disables the command.
            VisibleRegion visibleRegion = curTexturedRegion ?? RegionCommands.CurrentRegion as VisibleRegion;
            if (visibleRegion == null)
            {
                return false;
            }
            // A computed area below 1 disables the command; the tiling copy and both follow checks
            // use the same threshold.
            if (visibleRegion.Area.CalculateArea() < 1)
            {
                return false;
            }
            TexturedRegion textureRegion = visibleRegion as TexturedRegion;
            if (textureRegion == null)
            {
                return false; // если работаем не с текстурной поверхностью
            }
            if (textureRegion.Material == null)
            {
                return false;
            }

            // A material without a texture disables copying, so only textured materials ever reach
            // the clipboard through this command.
            if (!textureRegion.Material.HasTexture)
            {
                return false;
            }
            return true;
        }
    }

    /// <summary>
    /// Условия для изменения видимости
    /// </summary>
    public override bool IsAvailable
    {
        get
        {
            // Visibility follows enablement, so when copying is impossible the command is hidden
            // rather than shown disabled.
            return IsEnabled;
        }
    }

    #endregion

    #region RegionCommandBase2 members

    /// <summary>
    /// Вызывает выполнение связанного действия.
    /// </summary>
    protected override void OnInitialize()
    {
        // Same precedence as in IsEnabled: the constructor's region first, else Get.CurRegion cast
        // to TexturedRegion; no null checks follow, so this expects IsEnabled to have passed.
        TexturedRegion surface = curTexturedRegion ?? Get.CurRegion as TexturedRegion;
        // The clipboard gets the results of Clone, not the region's own Material and UVTransform
        // references.
        RegionMaterial mat = (RegionMaterial)surface.Material.Clone();
        AffineTransform transf = ((VisibleRegion)surface).UVTransform.Clone();
        // PasteMaterialModeAction becomes available only when the clipboard holds this
        // RegionMaterialTransform type or a subclass of it.
        RegionMaterialTransform data = new RegionMaterialTransform(mat, transf);

        Priteza.Framework.Clipboard.Clipboard.SetData(new ClipboardData(data));
    }
    #endregion

    #region inner fields
    /// <summary>
    /// Region bound by the second constructor; while null, the command works on the current region.
    /// </summary>
    private TexturedRegion curTexturedRegion = null;
    #endregion

    #region public methods

    /// <summary>
    /// Конструктор для случая, когда необходимо передать текстуру
    /// </summary>
    /// <param name="visibleRegion"></param>
    public CopyTexturedRegionMaterialAction(TexturedRegion visibleRegion) : this() { curTexturedRegion = visibleRegion; }

    /// <summary>
    /// Reset drops the bound region, so afterwards this instance behaves like one built with the
    /// parameterless constructor.
    /// </summary>
    public override void Reset()
    {
        base.Reset();
        this.curTexturedRegion = null;
    }

    #endregion

}
#endregion

#region public class CopyTilingSchemaAction : RegionCommandBase2

/// <summary>
/// Команда "CopyTiling"
/// </summary>
public class CopyTilingSchemaAction : RegionCommandBase2
{
    #region  Constructors

    /// <summary>
    /// Команда "CopyTiling"
    /// </summary>
    public CopyTilingSchemaAction() : base() { }

    #endregion

    #region conditional methods region

    /// <summary>
    /// Условия для изменения доступности инструмента
    /// </summary>
    public override bool IsEnabled
    {
        get
        {
            // A region given to the constructor enables the command at once; the area, schema and
            // main tile tests below apply only to the current region.
            if (curTiledRegion != null)
            {
                return true;
            }
            VisibleRegion visibleRegion = RegionCommands.CurrentRegion as VisibleRegion;
            if (visibleRegion == null)
            {
                return false;
            }
            if (visibleRegion.Area.CalculateArea() < 1)
            {
                return false;
            }
            TiledRegion tiledRegion = visibleRegion as TiledRegion;
            if (tiledRegion == null)
            {
                return false;
            }
            if (tiledRegion.TilingSchema == null)
            {
                return false;
            }
            // For the current region, a missing main tile or a Parquet main tile disables copying.
            Tile tile = tiledRegion.TilingSchema.MainTile;
            if (tile != null && !(tile is Parquet))
            {
                return true;
            }
            return false;
        }
    }

    public override bool IsAvailable
    {
        get
        {
            return IsEnabled;
        }
    }

    /// <summary>
    /// Вызывает выполнение связанного действия.
    /// </summary>
    protected override void OnInitialize()
    {
        // The TilingLayout bundles the schema's Clone result with the region's joint settings and
        // tile grid angle; PasteTilingSchemaModeAction accepts exactly this clipboard type or a
        // subclass.
        TiledRegion surface = curTiledRegion ?? Get.CurRegion as TiledRegion;
        TilingLayout data = new TilingLayout(surface.TilingSchema.Clone(), surface.JointSettings, surface.TileGridAngle);

        Priteza.Framework.Clipboard.Clipboard.SetData(new ClipboardData(data));
    }
    #endregion

    #region InnerData fields
    /// <summary>
    /// Readonly and not cleared by any Reset here, so an instance built with a region keeps it for
    /// its lifetime.
    /// </summary>
    private readonly TiledRegion curTiledRegion = null;
    #endregion

    #region public methods

    /// <summary>
    /// Конструктор для случая, когда необходимо передать текстуру
    /// </summary>
    /// <param name="visibleRegion"></param>
    public CopyTilingSchemaAction(TiledRegion visibleRegion) : this() { curTiledRegion = visibleRegion; }

    #endregion

}
#endregion

#region Command EditWallboardInAssistant

/// <summary>
/// Opens the wallboard assistant for the wall tile board that contains the current region, after
/// making that board current in the tile selector.
/// </summary>
internal sealed class EditWallTileBoardAction : RegionCommandBase2
{
    #region command enable/disable

    public override bool IsEnabled
    {
        get
        {
            // The current region is appended to the selected regions, so the count is 1 only when
            // the selection contributes none; any selected region disables the command, and so
            // does a null current region.
            List<Region> regions = RegionCommands.GetSelectedRegions();
            regions.Add(RegionCommands.CurrentRegion);
            if (regions.Count != 1 || regions[0] == null)
            {
                return false;
            }

            // The region must have a WallTileBoardRegion found by GetParentOfType.
            if (regions[0].GetParentOfType<WallTileBoardRegion>() == null)
            {
                return false;
            }

            // A view is required as well; View comes from the base class.
            return View != null;
        }
    }

    public override bool IsAvailable
    {
        // Always visible; only enablement varies.
        get { return true; }
    }

    /// <summary>
    /// Вызывает выполнение связанного действия.
    /// </summary>
    protected override void OnInitialize()
    {
        // Expects IsEnabled to have found the board region, as it is used without a null check.
        WallTileBoardRegion wallTileBoardRegion = RegionCommands.CurrentRegion.GetParentOfType<WallTileBoardRegion>();

        // The operation runs with no arguments, so the board is handed over through the tile
        // selector, which is set first.
        Get.TileSelector.CurrentWallTileBoard = wallTileBoardRegion.WallTileBoard;
        Get.OperationManager.Execute("void EditWallboardInAssistant(void)", null);
    }
    #endregion

}
#endregion

#region public class FollowTileHorizontallyAction : RegionCommandBase2

/// <summary>
/// Команда "MatchHorizontallyTilingToReuse"
/// </summary>
public class FollowTileHorizontallyAction : RegionCommandBase2
{
    #region  Constructors

    /// <summary>
    /// Команда "MatchHorizontallyTilingToReuse"
    /// </summary>
    public FollowTileHorizontallyAction() : base() { }

    /// <summary>
    /// Binds the command to a given region; without one, IsEnabled and OnInitialize use the current
    /// region.
    /// </summary>
    public FollowTileHorizontallyAction(TiledRegion region) : this() { tiledRegion = region; }

    #endregion

    #region inner fields
    private readonly TiledRegion tiledRegion;
    #endregion

    #region Conditional methods region

    /// <summary>
    /// Being static, it can test any region without an instance; the checks run in order: null
    /// region, null surface, area below 1, missing schema, non-horizontal surface, then a missing
    /// or Parquet main tile.
    /// </summary>
    public static bool CanFollowHorizontally(TiledRegion tr)
    {
        if (tr == null)
        {
            return false;
        }
        if (tr.Surface == null)
        {
            return false;
        }

        if (tr.Area.CalculateArea() < 1)
        {
            return false;
        }
        if (tr.TilingSchema == null)
        {
            return false;
        }

        // Only Horizontal surfaces pass; the vertical counterpart has no orientation test.
        if (!(tr.Surface.GetOrientationType() == SurfaceOrientationType.Horizontal))
        {
            return false;
        }

        Tile tile = tr.TilingSchema.MainTile;
        if (tile == null || tile is Parquet)
        {
            return false;
        }

        return true;
    }

    public override bool IsEnabled
    {
        get
        {
            // The cast binds before ??, so a bound region wins; otherwise a current region that is
            // not a TiledRegion becomes null and fails the first check.
            return CanFollowHorizontally(tiledRegion ?? RegionCommands.CurrentRegion as TiledRegion);
        }
    }

    /// <summary>
    /// Условия для изменения видимости инструмента
    /// </summary>
    public override bool IsAvailable
    {
        get
        {
            return IsEnabled;
        }
    }

    #endregion

    #region  RegionCommandBase2 Members

    /// <summary>
    /// Вызывает выполнение связанного действия.
    /// </summary>
    protected override void OnInitialize()
    {
        // Same choice of region as IsEnabled but through Get.CurRegion; the calculator is called
        // without a null check, so IsEnabled must have passed.
        TiledRegion curTiledRegion = tiledRegion == null ? Get.CurRegion as TiledRegion : tiledRegion;
        TransformHelperCalculator.FollowTilePictureHorizontally(curTiledRegion);
    }

    #endregion

}
#endregion

#region public class FollowTileVerticallyAction : RegionCommandBase2

/// <summary>
/// Команда "MatchVerticallyTilingToReuse"
/// </summary>
public class FollowTileVerticallyAction : RegionCommandBase2
{
    #region  Constructors

    /// <summary>
    /// Команда "MatchVerticallyTilingToReuse"
    /// </summary>
    public FollowTileVerticallyAction() : base() { }

    public FollowTileVerticallyAction(TiledRegion region) : this() { tiledRegion = region; }

    #endregion

    #region inner fields
    private readonly TiledRegion tiledRegion;
    #endregion

    #region Conditional methods region

    /// <summary>
    /// Same checks as CanFollowHorizontally minus the orientation test, so a surface of any
    /// orientation qualifies.
    /// </summary>
    public static bool CanFollowVertically(TiledRegion tr)
    {
        if (tr == null)
        {
            return false;
        }
        if (tr.Surface == null)
        {
            return false;
        }

        if (tr.Area.CalculateArea() < 1)
        {
            return false;
        }
        if (tr.TilingSchema == null)
        {
            return false;
        }

        Tile tile = tr.TilingSchema.MainTile;
        if (tile == null || tile is Parquet)
        {
            return false;
        }

        return true;
    }
    public override bool IsEnabled
    {
        get
        {
            // A bound region wins; otherwise the current region must be a TiledRegion or the check
            // fails on null.
            return CanFollowVertically(tiledRegion ?? RegionCommands.CurrentRegion as TiledRegion);
        }
    }

    public override bool IsAvailable
    {
        get
        {
            return IsEnabled;
        }
    }
    #endregion

    #region  RegionCommandBase2 Members

    /// <summary>
    /// Вызывает выполнение связанного действия.
    /// </summary>
    protected override void OnInitialize()
    {
        // The bound region is used when present, else Get.CurRegion as a TiledRegion, then passed
        // to the vertical follow calculation.
        TiledRegion curTiledRegion = tiledRegion == null ? Get.CurRegion as TiledRegion : tiledRegion;
        TransformHelperCalculator.FollowTilePictureVertically(curTiledRegion);
    }

    #endregion

}
#endregion

#region public class EnableOnSelectionAction : RegionCommandBase2

/// <summary>
/// Команда, доступная при возможности объединения видимых областей
/// </summary>
public class EnableOnSelectionAction : RegionCommandBase2
{
    /// <summary>
    /// Visibility is decided by MergeRegionsCommand.CanMerge over the visible regions; IsEnabled is
    /// left to the base class.
    /// </summary>
    public override bool IsAvailable
    {
        get
        {
            return MergeRegionsCommand.CanMerge(RegionCommands.GetVisibleRegions());
        }
    }

    /// <summary>
    /// Merges the visible regions into one, with undo.
    /// </summary>
    protected override void OnInitialize()
    {
        // The visible regions are read again at run time, through the same call IsAvailable used.
        new MergeRegionsCommand(CommandsStrings.MERGE_REGIONS, RegionCommands.GetVisibleRegions()).Invoke(true);
    }
}
#endregion

#region public class PasteMaterialModeAction : RegionCommandBase2

/// <summary>
/// Команда "Cmd_Paste_material"
/// </summary>
public class PasteMaterialModeAction : RegionCommandBase2
{
    #region  Constructors

    /// <summary>
    /// Команда "Cmd_Paste_material"
    /// </summary>
    public PasteMaterialModeAction() : base() { }

    #endregion

    #region Conditions region

    /// <summary>
    /// Visible only with a current room and a clipboard object of type RegionMaterialTransform or a
    /// subclass, the type CopyTexturedRegionMaterialAction stores.
    /// </summary>
    public override bool IsAvailable
    {
        get
        {
            if (Get.CurRoom == null)
            {
                return false;
            }

            Type objType = Priteza.Framework.Clipboard.Clipboard.GetObjectType();
            // A null clipboard type hides and disables the command.
            if (objType == null)
            {
                return false;
            }

            Type needType = typeof(RegionMaterialTransform);
            // IsSubclassOf returns false for the type itself, hence the separate equality test.
            return objType == needType || objType.IsSubclassOf(needType);
        }
    }

    public override bool IsEnabled
    {
        get
        {
            return IsAvailable;
        }
    }
    #endregion

    #region RegionCommandBase2 members
    protected override void OnInitialize()
    {
        // Switches to decorative mode first, and only when the UI is in another mode, then selects
        // the Pick_texture tool.
        if (Get.UIManager.WorkMode != WorkModes.Decorative)
        {
            Get.UIManager.SendMessageUrgent(new ChangeUIModeMessage(null, WorkModes.Decorative));
        }
        Get.UIManager.SetCurrentToolType(ToolTypes.Pick_texture);
    }
    #endregion
}
#endregion

#region public class PasteTilingSchemaModeAction : RegionCommandBase2

/// <summary>
/// Команда "Cmd_Point_tiling"
/// </summary>
public class PasteTilingSchemaModeAction : RegionCommandBase2
{
    #region  Constructors

    /// <summary>
    /// Команда "Cmd_Point_tiling"
    /// </summary>
    public PasteTilingSchemaModeAction() : base() { }

    #endregion

    #region Conditions region

    /// <summary>
    /// Visible only with a current room and a clipboard object of type TilingLayout or a subclass,
    /// the type CopyTilingSchemaAction stores.
    /// </summary>
    public override bool IsAvailable
    {
        get
        {
            if (Get.CurRoom == null)
            {
                return false;
            }

            Type objType = Priteza.Framework.Clipboard.Clipboard.GetObjectType();
            if (objType == null)
            {
                return false;
            }

            Type needType = typeof(TilingLayout);
            // The equality test covers TilingLayout itself, which IsSubclassOf does not.
            return objType == needType || objType.IsSubclassOf(needType);
        }
    }

    public override bool IsEnabled
    {
        get
        {
            return IsAvailable;
        }
    }
    #endregion

    #region RegionCommandBase2 members

    /// <summary>
    /// Вызывает выполнение связанного действия.
    /// </summary>
    protected override void OnInitialize()
    {
        // Switches to tiling mode only when needed, then selects the Pick_tiling tool.
        if (Get.UIManager.WorkMode != WorkModes.Tiling)
        {
            Get.UIManager.SendMessageUrgent(new ChangeUIModeMessage(null, WorkModes.Tiling));
        }
        Get.UIManager.SetCurrentToolType(ToolTypes.Pick_tiling);
    }
    #endregion

}
#endregion

#region public class RegionList : List<Region>, ISerializable

/// <summary>
/// Сериализуемый список областей с общими габаритами
/// </summary>
[Serializable]
public class RegionList : List<Region>, ISerializable
{
    #region inner fields
    /// <summary>
    /// Cached bounds of all regions; null until Bounds is first read.
    /// </summary>
    private Rectangle2D bounds;
    #endregion

    #region  Constructors

    public RegionList() { }

    /// <summary>
    /// Reads back what GetObjectData wrote: the count under "c", then one Region per key "0" up to
    /// count minus one.
    /// </summary>
    public RegionList(SerializationInfo info, StreamingContext context)
    {
        // A SerializationException stops reading and leaves the regions added so far in the list.
        try
        {
            // If no "c" entry exists, count stays -1 and the loop adds nothing, leaving an empty
            // list.
            int count = -1;
            SerializationInfoEnumerator enumerator = info.GetEnumerator();
            // The enumeration only confirms that "c" is present, since GetInt32 throws for a name
            // that is missing.
            while (enumerator.MoveNext())
            {
                if (enumerator.Current.Name == "c")
                {
                    count = info.GetInt32("c");
                }
            }
            for (int i = 0; i < count; i++)
            {
                // Keys are built with the invariant culture, matching how GetObjectData wrote
                // them.
                Add((Region)info.GetValue(i.ToString(CultureInfo.InvariantCulture), typeof(Region)));
            }
        }
        catch (SerializationException)
        {
        }
    }

    #endregion

    #region public methods

    /// <summary>
    /// Копия списка с клонами всех областей
    /// </summary>
    public RegionList CloneRegions()
    {
        // Each region is replaced by its Clone result, in the same order; the clone starts without
        // cached bounds and computes them on first read.
        RegionList clone = new RegionList();
        clone.AddRange(this.Select(region => region.Clone()));
        return clone;
    }

    /// <summary>
    /// Габариты всех областей списка
    /// </summary>
    public Rectangle2D Bounds
    {
        get
        {
            // Calculated on the first read and returned from the field afterwards.
            if (bounds == null)
            {
                CalculateBounds();
            }
            return bounds;
        }
    }

    /// <summary>
    /// Writes the count under "c" and each region under its index as invariant-culture text; three
    /// regions give "c" = 3 and keys "0", "1" and "2".
    /// </summary>
    public void GetObjectData(SerializationInfo info, StreamingContext context)
    {
        int count = Count;
        info.AddValue("c", count);
        for (int i = 0; i < count; i++)
        {
            info.AddValue(i.ToString(CultureInfo.InvariantCulture), this[i]);
        }
    }

    #endregion

    #region inner methods

    /// <summary>
    /// Folds the bounds of every region into one rectangle; bounds from (0,0) to (2,1) and from
    /// (1,-1) to (3,0.5) give minimum (0,-1) and maximum (3,1), so the rectangle starts at (0,-1)
    /// with width 3 and height 2.
    /// </summary>
    private void CalculateBounds()
    {
        // Starting at the opposite extremes lets the first region set all four values; on an empty
        // list they stay as set, and MinValue minus MaxValue makes width and height negative
        // infinity.
        double minX = double.MaxValue;
        double maxX = double.MinValue;
        double minY = double.MaxValue;
        double maxY = double.MinValue;
        foreach (Region region in this)
        {
            Rectangle2D regionBounds = region.Area.GetBounds();
            if (regionBounds.MinX < minX)
            {
                minX = regionBounds.MinX;
            }
            if (regionBounds.MaxX > maxX)
            {
                maxX = regionBounds.MaxX;
            }
            if (regionBounds.MinY < minY)
            {
                minY = regionBounds.MinY;
            }
            if (regionBounds.MaxY > maxY)
            {
                maxY = regionBounds.MaxY;
            }
        }
        bounds = new Rectangle2D(minX, minY, maxX - minX, maxY - minY);
    }

    #endregion
}
#endregion

#region public class TileBrowserAction : RegionCommandBase2

/// <summary>
/// Команда "Cmd_ReplaceSelectedTile"
/// </summary>
public class TileBrowserAction : RegionCommandBase2
{
    #region  Constructors

    /// <summary>
    /// Команда "Cmd_ReplaceSelectedTile"
    /// </summary>
    public TileBrowserAction() : base() { }

    /// <summary>
    /// The browser for the given tile (null: the tile under the cursor), which replaces it in the
    /// regions of the allocation type.
    /// </summary>
    public TileBrowserAction(Tile tile, RegionAllocationTypes putMode) : this()
    {
        // A null tile means the tile under the cursor is used; putMode is later handed to
        // ReplaceTileCommand.
        curTile = tile;
        curPutMode = putMode;
    }

    #endregion

    #region Conditions region
    public override bool IsEnabled
    {
        get
        {
            if (Get.CurRoom == null)
            {
                return false;
            }
            // A tile given to the constructor enables the command whenever a room exists, without
            // looking under the cursor.
            if (curTile != null)
            {
                return true;
            }
            // This getter also stores the tile region under the cursor in curTileRegion as a side
            // effect; OnInitialize locates it again anyway.
            curTileRegion = getRegionToApplyToolUsingCursorPosition();
            if (curTileRegion == null)
            {
                return false;
            }
            return true;
        }
    }

    public override bool IsAvailable
    {
        get
        {
            return true;
        }
    }
    #endregion

    #region RegionCommandBase2 members

    /// <summary>
    /// Вызывает выполнение связанного действия.
    /// </summary>
    protected override void OnInitialize()
    {
        // A constructor tile takes precedence; otherwise the tile under the cursor is used, and
        // with no such tile the command returns before changing any state.
        Tile tileForShow = curTile;
        if (tileForShow == null)
        {
            curTileRegion = getRegionToApplyToolUsingCursorPosition();
            if (curTileRegion == null || curTileRegion.Tile == null)
            {
                return;
            }
            tileForShow = curTileRegion.Tile;
        }

        // The database mode set here is returned to None in tileBrowserClosed.
        Get.TileSelector.CurrentTileDBMode = TileDBModes.MainTile;

        // The tile is selected before the browser opens; the arguments follow the parameter order
        // in each signature text, here TBViewModes.Tiles and two true flags.
        Get.OperationManager.Execute("void TilingFunctionality::SetSelectedTile(Tile)", new object[] { tileForShow });

        Get.OperationManager.Execute("void TilingFunctionality::ShowTilesBrowser(TBViewModes,bool,bool)", new object[] { TBViewModes.Tiles, true, true });
        Get.OperationManager.Execute("void RegionEditor::NeedShowSelectedTile(void)", null);
        Get.TileSelector.EnabledStartTool = false;//Запретить запуск инструментов для выделения плиток.
        // The delegate is kept in a field so that the same instance can be passed to the
        // unsubscribe operation when the browser closes.
        tbClosedHandler = new TileBrowserClosedHandler(tileBrowserClosed);
        Get.OperationManager.Execute("void TilingFunctionality::SubscribeForClosingEvent(TileBrowserClosedHandler)", new object[] { tbClosedHandler });//Подписаться на событие закрытия базы.
    }

    /// <summary>
    /// Finds the tile region at CursorPosition among the regions shown for the current view mode
    /// and plane distance; the RegionInView out value goes unused.
    /// </summary>
    private TileRegion getRegionToApplyToolUsingCursorPosition()
    {
        TileRegion selectedTR;
        RegionInView selectedRegionInView;
        RegionHelpers.LocateTileRegion(RegionHelpers.GetRegionsInView(Get.UIManager.ViewMode, Get.UIManager.DistanceBetweenPlanes), CursorPosition, out selectedTR, out selectedRegionInView);

        return selectedTR;
    }

    /// <summary>
    /// Runs when the browser closes with any result. It undoes the tool lock, the subscription and
    /// the database mode set in OnInitialize, replaces the tile only on OK, and then resets the
    /// action.
    /// </summary>
    private void tileBrowserClosed(DialogResult i_dResult)
    {
        Get.TileSelector.EnabledStartTool = true;//Разрешить запуск инструментов для выделения плиток.
        Get.OperationManager.Execute("void TilingFunctionality::UnSubscribeForClosingEvent(TileBrowserClosedHandler)", new object[] { tbClosedHandler });//Отписаться от события закрытия базы.
        Get.TileSelector.CurrentTileDBMode = TileDBModes.None;
        switch (i_dResult)
        {
            case DialogResult.OK:
                // заменяем выделенную плитку
                using (new Priteza.Framework.Util.WaitCursor())
                {
                    // The tile passed in through curTile takes precedence over the tile found
                    // under the cursor; curPutMode is the one given to the constructor.
                    new ReplaceTileCommand(CommandsStrings.REPLACE_THE_TILE, curTile != null ? curTile : curTileRegion?.Tile, curPutMode).Invoke(true);
                }
                break;
        }
        // Reset clears curTile too, so a later run of this instance takes its tile from under the
        // cursor; curPutMode is kept.
        Reset();
    }

    #endregion

    #region inner data

    /// <summary>
    /// Tile region found under the cursor by IsEnabled or OnInitialize; consulted on OK only when
    /// no tile was given.
    /// </summary>
    private TileRegion curTileRegion = null;
    private Tile curTile = null;
    /// <summary>
    /// Allocation mode for ReplaceTileCommand, set only by the two-argument constructor and
    /// otherwise the enum default.
    /// </summary>
    private RegionAllocationTypes curPutMode;
    private TileBrowserClosedHandler tbClosedHandler = null;

    #endregion

    #region public methods
    /// <summary>
    /// The handler is dropped after tileBrowserClosed has unsubscribed it; curPutMode is left as
    /// is.
    /// </summary>
    public override void Reset()
    {
        base.Reset();
        this.curTileRegion = null;
        this.curTile = null;
        this.tbClosedHandler = null;
    }
    #endregion
}
#endregion

#region public class ModuleTilePlaceAction : RegionCommandBase2

/// <summary>
/// Starts placing tiles of a module tiling schema. When the tile under the cursor belongs to a
/// region tiled with a ModuleSchema, that schema's Clone result becomes the tile selector's current
/// schema and the place mode switches to TileForTexture.
/// </summary>
public class ModuleTilePlaceAction : RegionCommandBase2
{
    #region  Constructors

    public ModuleTilePlaceAction() : base() { }

    #endregion

    #region Conditions region

    public override bool IsEnabled
    {
        get
        {
            // More than one selected region disables the command; zero or one is allowed.
            if (RegionCommands.GetSelectedRegions().Count > 1)
            {
                return false;
            }

            TileRegion tileRegion = GetTileUnderCursor();

            if (tileRegion == null)
            {
                return false;
            }
            // The tile's tiled region must exist and use a ModuleSchema; any other schema type
            // disables the command.
            return tileRegion.TiledRegion != null && tileRegion.TiledRegion.TilingSchema is ModuleSchema;
        }
    }

    public override bool IsAvailable
    {
        get
        {
            return IsEnabled;
        }
    }
    #endregion

    #region RegionCommandBase2 members

    protected override void OnInitialize()
    {
        // The tile is looked up again rather than kept from IsEnabled, and is used without a null
        // check, so it must be the tile IsEnabled found.
        TileRegion tileRegion = GetTileUnderCursor();

        Get.UIManager.TilePlaceMode = TilePlaceModes.TileForTexture;
        // The selector receives the result of Clone, not the region's schema reference.
        Get.TileSelector.CurrentTilingSchema = tileRegion.TiledRegion.TilingSchema.Clone();

    }

    #endregion
}

#endregion

#region public sealed class WallTileBoardPlaceAction : RegionCommandBase2

/// <summary>
/// Starts wallboard tile placement for the wall tile board containing the current region: it sets
/// the TileForWallboard place mode and makes that board current in the tile selector.
/// </summary>
public sealed class WallTileBoardPlaceAction : RegionCommandBase2
{
    #region command enable/disable

    /// <summary>
    /// Свойство, возвращающее доступность инструмента в текущем режиме
    /// </summary>
    public override bool IsEnabled
    {
        get
        {
            // The ?. makes a missing current region count as no wallboard, which disables the
            // command.
            WallTileBoardRegion wtbr = RegionCommands.CurrentRegion?.GetParentOfType<WallTileBoardRegion>();

            if (wtbr == null)
            {
                return false;
            }

            return true;
        }
    }

    public override bool IsAvailable
    {
        get
        {
            return IsEnabled;
        }
    }

    /// <summary>
    /// Вызывает выполнение связанного действия.
    /// </summary>
    protected override void OnInitialize()
    {
        WallTileBoardRegion wtbr = RegionCommands.CurrentRegion?.GetParentOfType<WallTileBoardRegion>();
        // The place mode is switched before the board is set; wtbr is used without a check, so
        // this expects IsEnabled to have passed.
        Get.UIManager.TilePlaceMode = TilePlaceModes.TileForWallboard;
        Get.TileSelector.CurrentWallTileBoard = wtbr.WallTileBoard;
    }
    #endregion
}

#endregion

#region public class ChangeRegionTypeAction : RegionCommandBase2

///<summary>
/// Команда задания типа текущей выделенной области
///</summary>
public class ChangeRegionTypeAction : RegionCommandBase2
{
    #region Constructors

    ///<summary>
    /// Команда задания типа текущей выделенной области
    ///</summary>
    public ChangeRegionTypeAction() : base() { }

    ///<summary>
    /// The menu entry titled <paramref name="title"/> that sets the technical type.
    ///</summary>
    public ChangeRegionTypeAction(string title, TechnicalRegionTypes regionType) : this()
    {
        // Title is the menu text; RegionType is what OnInitialize applies.
        Title = title;
        RegionType = regionType;
    }
    #endregion Constructors

    #region ICommand members

    /// <summary>
    /// Private, so the type comes only from the two-argument constructor; the parameterless one
    /// leaves the enum default.
    /// </summary>
    private TechnicalRegionTypes RegionType { get; set; }

    protected override void OnInitialize()
    {
        // A current region that is not a VisibleRegion, null included, makes the command do
        // nothing.
        if (!(Get.CurRegion is VisibleRegion)) return;

        // A technical region only has its type changed; any other visible region is converted into
        // a technical one of that type.
        if (Get.CurRegion is TechnicalRegion)
        {
            new ChangeTechnicalTypeCommand((TechnicalRegion)Get.CurRegion, RegionType).Invoke(true);
        }
        else
        {
            new ConvertToTechnicalCommand((VisibleRegion)Get.CurRegion, RegionType).Invoke(true);
        }
        // Afterwards the RegionRoutes drawing layer is switched on in the current view, if that
        // view is a PritezaView.
        PritezaView view = Get.ViewPanelManager.GetCurrentView() as PritezaView;
        if (view != null)
        {
            view.ActiveDrawingLayers.SetActive(DrawingLayersTypes.RegionRoutes, true);
        }
    }
    #endregion ICommand members
}
#endregion

#region public class ShowSurfaceViewAction : RegionCommandBase2

/// <summary>
/// Команда "ShowRegionIn3D"
/// </summary>
public class ShowSurfaceViewAction : RegionCommandBase2
{
    #region  Constructors

    /// <summary>
    /// Команда "ShowRegionIn3D"
    /// </summary>
    public ShowSurfaceViewAction() : base() { }

    #endregion

    #region command enable/disable

    /// <summary>
    /// Visible with at most one selected region and a current region; IsEnabled is left to the base
    /// class.
    /// </summary>
    public override bool IsAvailable
    {
        get
        {
            List<Region> surfaces = RegionCommands.GetSelectedRegions();
            if (surfaces.Count > 1)
            {
                return false;
            }
            Region selectedRegion = Get.CurRegion;
            if (selectedRegion == null)
            {
                return false;
            }
            return true;
        }
    }
    #endregion

    #region inner fields
    private Region region = null;
    #endregion

    #region inner methods

    protected override void OnInitialize()
    {
        // The region field is only ever reset to null, so the current region is taken each time.
        region = Get.CurRegion;
        // The surface type picks the view mode, and the construction supplies the mural, dormer or
        // aperture to make current.
        Construction construction = region.Surface.Construction;
        // SelectMode stays in effect for surface types the switch does not list.
        ViewModes newViewPoint = ViewModes.SelectMode;
        PritezaView vv = null;
        switch (region.Surface.Type)
        {
            // Side walls and ceilings share the wall view; a ceiling region, for example, switches
            // to ViewModes.Wall.
            case SurfaceType.Side:
            case SurfaceType.Ceiling:
                {
                    newViewPoint = ViewModes.Wall;
                    break;
                }
            case SurfaceType.Floor:
                {
                    newViewPoint = ViewModes.Floor;
                    break;
                }
            case SurfaceType.Roof:
                {
                    newViewPoint = ViewModes.Roof;
                    break;
                }
            case SurfaceType.Muro:
            case SurfaceType.RoofMuro:
                {
                    // The active mural is switched only when it differs from the surface's
                    // construction; a RoofDormer construction gets the dormer view instead of the
                    // mural view.
                    Mural newMural = construction as Mural;
                    if (Get.CurMural != newMural)
                    {
                        SanitaryCategoryResolver.SwitchActiveMural(newMural);
                    }
                    if (construction is RoofDormer)
                    {
                        newViewPoint = ViewModes.DormerOnMuro;
                    }
                    else
                    {
                        newViewPoint = ViewModes.Muro;
                    }
                    break;
                }
            // Same as the mural case, except that the view for a construction that is not a dormer
            // is MuralTop.
            case SurfaceType.MuralTop:
                {
                    Mural newMural = construction as Mural;
                    if (Get.CurMural != newMural)
                    {
                        SanitaryCategoryResolver.SwitchActiveMural(newMural);
                    }
                    if (construction is RoofDormer)
                    {
                        newViewPoint = ViewModes.DormerOnMuro;
                    }
                    else
                    {
                        newViewPoint = ViewModes.MuralTop;
                    }
                    break;
                }
            case SurfaceType.Window:
            case SurfaceType.Door:
            case SurfaceType.Nisa:
                {
                    newViewPoint = ViewModes.Aperture;
                    // Openings take their aperture from the construction's parent and select it
                    // only when a different aperture is current.
                    Aperture aperture = construction.Parent as Aperture;
                    if (aperture != null && Get.CurAperture != aperture)
                    {
                        ApertureUtilities.SelectAperture(aperture, false);
                    }
                    break;
                }
        }
        // Order: change the view, select only this region, then zoom to it.
        changeViewModeTo(newViewPoint);

        RegionCommands.SelectSingleRegion(region);

        // The 3D toolbar's 2D work view is preferred; the current view is used only when that is
        // null, and no zoom happens if neither is a PritezaView.
        vv = Get.UIManager.StandardToolBar3D.WorkView2D;
        if (vv == null) vv = Get.ViewPanelManager.GetCurrentView() as PritezaView;
        if (vv != null)
        {
            vv.ZoomToSelectedObject();
        }
    }


    /// <summary>
    /// Сменить текущий режим просмотра
    /// </summary>
    /// <param name="i_newVM">Новый режим просмотра</param>
    private void changeViewModeTo(ViewModes i_newVM)//Сменить текущий режим просмотра
    {
        // Passes the view mode to the ChangeViewMode operation as its single argument.
        Get.OperationManager.Execute("void ChangeViewMode(ViewMode)", new object[] { i_newVM });
    }

    /// <summary>
    /// Clears the region kept from the last run.
    /// </summary>
    public override void Reset()
    {
        base.Reset();
        region = null;
    }

    #endregion

}
#endregion

#region  public class ShowRegionIn3DAction : RegionCommandBase2

/// <summary>
/// Команда "ShowRegionIn3DWireframe"
/// </summary>
public class ShowRegionIn3DAction : RegionCommandBase2
{
    #region  Constructors

    /// <summary>
    /// Команда "ShowRegionIn3DWireframe"
    /// </summary>
    public ShowRegionIn3DAction() : base() { }
    #endregion

    #region command enable/disable
    /// <summary>
    /// Visible with at most one selected region and a current region.
    /// </summary>
    public override bool IsAvailable
    {
        get
        {
            List<Region> surfaces = RegionCommands.GetSelectedRegions();
            if (surfaces.Count > 1)
            {
                return false;
            }
            Region selectedRegion = Get.CurRegion;
            if (selectedRegion == null)
            {
                return false;
            }
            return true;
        }
    }
    #endregion

    #region inner methods

    protected override void OnInitialize()
    {
        // Without a camera, a room or a current region in that room, the command does nothing.
        if (Get.Camera == null) return;
        if (Get.CurRoom == null || Get.CurRoom.CurrentRegion == null) return;

        // Switches to wireframe 3D before the target viewpoint is built.
        Get.OperationManager.Execute("void ChangeViewMode(ViewMode)", new object[] { ViewModes.View3DWireframe });

        // A snapshot of the camera as it is now serves as the start of the move or jump.
        Viewpoint currentCameraView = new Viewpoint(string.Empty);
        currentCameraView.Assign(Get.Camera);
        try
        {
            // The target viewpoint faces the room's current region from the front.
            FrontViewOfRegionViewpoint vp = new FrontViewOfRegionViewpoint(Get.Camera, Get.CurRoom.CurrentRegion);
            // Sets this user setting to false before the camera moves.
            Get.PritezaSettings.CurrentUserSettings.HideWallTogetherWithAssociatedMuralsIn3DView = false;
            // The user setting chooses between an animated move and an immediate switch.
            if (Get.PritezaSettings.CurrentUserSettings.AnimateCameraDuringViewpointsChange)
            {
                ViewpointManager.Instance.MoveToViewpoint(currentCameraView, vp, Get.CurRoom, false);
            }
            else
            {
                ViewpointManager.Instance.ActivateViewpoint(currentCameraView, vp, Get.CurRoom, false);
            }
            // A viewpoint at or above the current wall's height hides the level unless the
            // construction type is Muro1 or Muro2; a viewpoint at Z 3.0 beside a wall 2.7 high
            // triggers it.
            if (vp.Location.Z >= Get.CurWall.Height)
            {
                if (vp.TypeOfConstruction != FrontViewOfRegionViewpoint.ConstructionTypes.Muro1
                  && vp.TypeOfConstruction != FrontViewOfRegionViewpoint.ConstructionTypes.Muro2)
                {
                    HideShowCeilCommand.SetCurrentLevelVisibility(false, true, null);//Спрятать все муралы
                }
            }

        }
        catch (Exception ex)
        {
            // Any failure while building or applying the viewpoint is reported through
            // ErrorManager; the wireframe view mode set above stays in effect.
            ErrorManager.Report("ShowRegionIn3DAction::Invoke()", ex);
        }
    }
    #endregion

}
#endregion

#region Clipboard looks for tile

/// <summary>
/// Opens the tile browser on the tile selector's current tile; unlike TileBrowserAction it changes
/// no database mode, locks no selection tools and does not handle the browser closing.
/// </summary>
public class ShowTileBrowserAction : RegionCommandBase2
{
    #region Conditions region

    public override bool IsAvailable
    {
        get
        {
            return true;
        }
    }
    #endregion

    #region RegionCommandBase2 members

    protected override void OnInitialize()
    {
        // CurrentTile is passed on without a check.
        Tile tile = Get.TileSelector.CurrentTile;
        Get.OperationManager.Execute("void TilingFunctionality::SetSelectedTile(Tile)", new object[] { tile });
        Get.OperationManager.Execute("void TilingFunctionality::ShowTilesBrowser(TBViewModes,bool,bool)", new object[] { TBViewModes.Tiles, true, true });
        Get.OperationManager.Execute("void RegionEditor::NeedShowSelectedTile(void)", null);
    }

    #endregion
}

#endregion

#region public class ShowTilePropertiesDialogAction : RegionCommandBase2

/// <summary>
/// Команда показа свойств и характеристик выбранной плитки
/// </summary>
public class ShowTilePropertiesDialogAction : RegionCommandBase2
{
    #region  Constructors

    /// <summary>
    /// Команда показа свойств и характеристик выбранной плитки
    /// </summary>
    public ShowTilePropertiesDialogAction() : base() { }

    #endregion

    #region command enable/disable

    public override bool IsEnabled
    {
        get
        {
            // Enabled only with at most one selected region and a tile under the cursor.
            List<Region> surfaces = RegionCommands.GetSelectedRegions();
            if (surfaces.Count > 1)
            {
                return false;
            }

            TileRegion tr = GetTileUnderCursor();
            if (tr == null)
            {
                return false;
            }

            return true;
        }
    }

    public override bool IsAvailable
    {
        get
        {
            return IsEnabled;
        }
    }

    protected override void OnInitialize()
    {
        TileRegion selectedTR;
        RegionInView selectedRegionInView;
        // The tile is located again through RegionHelpers; if none is found, nothing happens.
        RegionHelpers.LocateTileRegion(RegionHelpers.GetRegionsInView(Get.UIManager.ViewMode, Get.UIManager.DistanceBetweenPlanes), CursorPosition, out selectedTR, out selectedRegionInView);

        if (selectedTR == null) return;
        ShowProperties(selectedTR.Tile);
    }

    /// <summary>
    /// Shows the tile's properties dialog; what is changed there replaces the tile where it lies.
    /// </summary>
    public static void ShowProperties(Tile tile)
    {
        // The dialog edits a clone, held here in oldTile; only on OK does AutoEdgeCommand.Replace
        // receive the original tile first and the edited clone second, and on any other result
        // Replace is not called.
        try
        {
            Tile oldTile = tile.Clone();
            // The operation's return value is cast to DialogResult.
            if ((DialogResult)Get.OperationManager.Execute("void TilingFunctionality::ShowTilesProperties(Tile)", new object[] { oldTile }) == DialogResult.OK)
            {
                AutoEdgeCommand.Replace(tile, oldTile);
            }
        }
        catch (Exception e)
        {
            // Failures in cloning, the dialog or the replacement are reported through ErrorManager
            // instead of propagating.
            ErrorManager.Report("ShowTilePropertiesDialogAction::Invoke()", "Error showing  properties", e, string.Empty, true);
        }

    }

    #endregion

}
#endregion

#region public class EditCurrentTilePropertiesAction : RegionCommandBase2

/// <summary>
/// Показ свойств плитки из 3D виндовой
/// </summary>
public class EditCurrentTilePropertiesAction : RegionCommandBase2
{
    #region  Constructors

    /// <summary>
    /// Показ свойств плитки из 3D виндовой
    /// </summary>
    public EditCurrentTilePropertiesAction() : base() { }

    #endregion

    #region command enable/disable

    public override bool IsAvailable
    {
        get
        {
            return true;
        }
    }

    /// <summary>
    /// Same edit-a-clone pattern as ShowProperties but for the tile selector's current tile and
    /// with no exception handler; Replace gets the original first and the edited clone second.
    /// </summary>
    protected override void OnInitialize()
    {
        Tile oldTile = Get.TileSelector.CurrentTile;
        Tile actualTile = oldTile.Clone();
        if ((DialogResult)Get.OperationManager.Execute("void TilingFunctionality::ShowTilesProperties(Tile)", new object[] { actualTile }) == DialogResult.OK)
        {
            AutoEdgeCommand.Replace(oldTile, actualTile);
        }
    }

    #endregion

}
#endregion

#region public class ShowTilingCompositionSettingsAction : MenuCommand

/// <summary>
/// Команда "Cmd_ChangeComposition"
/// </summary>
public class ShowTilingCompositionSettingsAction : MenuCommand
{
    #region  Constructors

    /// <summary>
    /// Команда "Cmd_ChangeComposition"
    /// </summary>
    public ShowTilingCompositionSettingsAction() : base() { }

    #endregion

    #region MenuCommand members

    /// <summary>
    /// Derives from MenuCommand rather than RegionCommandBase2 and is always visible.
    /// </summary>
    public override bool IsAvailable
    {
        get
        {
            return true;
        }
    }

    /// <summary>
    /// Вызывает выполнение связанного действия.
    /// </summary>
    protected override void OnInitialize()
    {
        // Only opens the composition settings form through the operation manager, with an empty
        // string as its one argument.
        Get.OperationManager.Execute("void TilingFunctionality::ShowTilingCompositionSettingsForm(string)", new object[] { string.Empty });
    }

    #endregion

}
#endregion
}
