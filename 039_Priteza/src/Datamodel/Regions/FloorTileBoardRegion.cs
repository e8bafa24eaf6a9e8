/*
 * Tiles a floor area according to the sections of a FloorTileBoard, placing tiled and border
 * sub-regions into CosmeticRegions and a main FillRegion. DoTileRegion is the entry point. It
 * caches the fries, border and outer-border sections in fields, then dispatches on the fries board
 * type to CreateSimpleBoard, CreateRandFries or CreateAusgFries. It falls back to CreateFillRegion
 * or CreateTiledFillRegion when no usable layout can be built. The builders also write each
 * section's SectionRegion, so they must run only after DoTileRegion has filled the section fields.
 * OptimizeFreeBorder shifts border tile starting points to line up with a reference point, and the
 * clone and serialization members carry the tile board and joint settings.
 */
namespace Priteza.Datamodel.Regions
{
    using global::Priteza.Datamodel.Details.Common;
    using global::Priteza.Datamodel.Materials;
    using global::Priteza.Datamodel.Regions.Borders;
    using global::Priteza.Datamodel.Tiling;
    using global::Priteza.Datamodel.Tiling.Boards;
    using global::Priteza.Datamodel.Tiles;
    using global::Priteza.Geom2D;
    using global::Priteza.Geom2D.Shapes;
    using global::Priteza.Geom2D.Shapes.BorderTools;
    using global::Priteza.Geom2D.Shapes.Tools;
    using global::Priteza.Geom2D.Triangulation;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Runtime.Serialization;

    /// <summary>
    /// Custom serialization writes only the joint settings and tile board besides the base data.
    /// The private section fields are not written, so after deserialization they stay null until
    /// DoTileRegion runs.
    /// </summary>
    [Serializable]
    public class FloorTileBoardRegion : FilledRegion
    {
        /// <summary>
        /// Minimum segment length handed to ShapeEnhancer.ProcessArea when CreateAusgFries
        /// simplifies the inset area.
        /// </summary>
        private const double m_minSegLength = 500;
        /// <summary>
        /// Board whose sections drive all tiling; the public setter rejects null, but the field is
        /// null right after the public constructor.
        /// </summary>
        private FloorTileBoard m_tileBoard;
        /// <summary>
        /// These three section caches are set by DoTileRegion and read by every builder; each stays
        /// null when the board has no enabled or disabled section of that type.
        /// </summary>
        private FloorTileBoardSection m_secFries;
        private FloorTileBoardSection m_secBorder;
        private FloorTileBoardSection m_secOutBorder;

        /// <summary>
        /// The given joint settings act as the fallback in GetJointSetting for sections that have
        /// none; FloorTileBoard must still be assigned before DoTileRegion, which otherwise throws.
        /// </summary>
        public FloorTileBoardRegion(JointSettings js)
        {
            this.JointSettings = js;
        }

        /// <summary>
        /// When true, CheckMuralTopArea can replace the chosen layout with one plain tiled fill for
        /// narrow areas.
        /// </summary>
        public bool IsMuralTop { get; set; }

        public FloorTileBoard FloorTileBoard
        {
            get { return this.m_tileBoard; }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value");
                }
                this.m_tileBoard = value;
            }
        }

        /// <summary>
        /// Passed as the inverted flag to every border that CreateRandFries and CreateBorderSection
        /// build.
        /// </summary>
        public bool IsInverted { get; set; }

        /// <summary>
        /// Only set in the constructors and Clone, so outside code sees a fixed fallback per
        /// instance.
        /// </summary>
        public JointSettings JointSettings { get; private set; }

        /// <summary>
        /// With clearFillRegion false, an existing TiledRegion fill survives, and CreateSimpleBoard
        /// reuses its start point, joints and angle. With true, the layout starts fresh from the
        /// section values.
        /// </summary>
        public void DoTileRegion(bool clearFillRegion)
        {
            if (this.FloorTileBoard == null)
            {
                throw new InvalidOperationException("FloorTileBoard == null");
            }
            // An empty board returns before any reset, so the previous CosmeticRegions and
            // FillRegion remain in place.
            if (this.FloorTileBoard.AllSections == null || this.FloorTileBoard.AllSections.Count == 0)
            {
                return;
            }
            this.CosmeticRegions.Clear();
            if (clearFillRegion)
            {
                this.FillRegion = null;
            }
            // Reset first so that a section type no longer on the board cannot leave a stale
            // reference from an earlier run.
            this.m_secFries = null;
            this.m_secBorder = null;
            this.m_secOutBorder = null;
            // If several sections share a type, the last one in AllSections is the one kept.
            foreach (FloorTileBoardSection sectFries in this.FloorTileBoard.AllSections)
            {
                if (sectFries.Type == FBSectionType.Fries)
                {
                    this.m_secFries = sectFries;
                    continue;
                }
                if (sectFries.Type == FBSectionType.Border)
                {
                    this.m_secBorder = sectFries;
                    continue;
                }
                if (sectFries.Type == FBSectionType.OuterBorder)
                {
                    this.m_secOutBorder = sectFries;
                }
            }
            // Without a usable fries section, the area gets a plain fill from FillSection, and
            // each found section gets an empty area so no earlier geometry remains attached to it.
            if (this.m_secFries == null || this.m_secFries.FloorBoardType == FloorBoardTypes.None || !this.m_secFries.Enabled)
            {
                this.CreateFillRegion();
                if (this.m_secFries != null && this.m_secFries.SectionRegion != null)
                {
                    this.m_secFries.SectionRegion.FullArea = new Area();
                }
                if (this.m_secBorder != null && this.m_secBorder.SectionRegion != null)
                {
                    this.m_secBorder.SectionRegion.FullArea = new Area();
                }
                if (this.m_secOutBorder != null && this.m_secOutBorder.SectionRegion != null)
                {
                    this.m_secOutBorder.SectionRegion.FullArea = new Area();
                }
                return;
            }
            switch (this.m_secFries.FloorBoardType)
            {
                case FloorBoardTypes.Ausgleichsfries:
                case FloorBoardTypes.AusglDiagonal:
                    // These types build no border band. The border is disabled while the fries are
                    // built and then restored, so its Enabled setting survives. When no border
                    // section exists, the fries are built directly.
                    if (this.m_secBorder != null)
                    {
                        bool isEnabled = this.m_secBorder.Enabled;
                        this.m_secBorder.Enabled = false;
                        this.CreateAusgFries();
                        this.m_secBorder.Enabled = isEnabled;
                    }
                    else
                    {
                        this.CreateAusgFries();
                    }
                    break;
                // These types keep the border's own Enabled state, so CreateAusgFries builds the
                // border band and counts its thickness in the inset.
                case FloorBoardTypes.AusglBorderFries:
                case FloorBoardTypes.AusglBorderDiagonal:
                    this.CreateAusgFries();
                    break;
                case FloorBoardTypes.Randfries:
                case FloorBoardTypes.RandfriesDiagonal:
                    this.CreateRandFries();
                    break;
                // All straight, diagonal, checkboard, bandage and fishbone types share one
                // whole-area tiled fill.
                case FloorBoardTypes.Diagonal:
                case FloorBoardTypes.DiagonalCheckboard:
                case FloorBoardTypes.Streight:
                case FloorBoardTypes.StreightCheckboard:
                case FloorBoardTypes.Bandage:
                case FloorBoardTypes.BandageDiagonal:
                case FloorBoardTypes.Fishbone:
                    this.CreateSimpleBoard();
                    break;
                // Any enum value not listed above throws, so a new board type must be added here.
                default:
                    throw new NotImplementedException("unknown floor board type");
            }
            // Builders may assign regions to disabled sections; these lines drop them afterwards
            // so disabled sections never expose a region.
            if (this.m_secBorder != null && !this.m_secBorder.Enabled)
            {
                this.m_secBorder.SectionRegion = null;
            }
            if (this.m_secFries != null && !this.m_secFries.Enabled)
            {
                this.m_secFries.SectionRegion = null;
            }
            // Ensures FillRegion is never left null: the material comes from FillSection's joint
            // settings, or from the region's own when FillSection or its settings are null.
            if (this.FillRegion == null)
            {
                JointSettings js = this.GetJointSetting(this.FloorTileBoard.FillSection);
                this.FillRegion = new TexturedRegion(new RegionMaterial(js.Material));
            }
        }

        /// <summary>
        /// Picks the section's joint settings, or the region's fallback when the section or its
        /// settings are null; a null section is accepted.
        /// </summary>
        private JointSettings GetJointSetting(FloorTileBoardSection sec)
        {
            if (sec == null || sec.JointSettings == null)
            {
                return this.JointSettings;
            }
            return sec.JointSettings;
        }

        /// <summary>
        /// Lays the fries schema over the whole area as one TiledRegion, which serves both as
        /// FillRegion and as the fries section region.
        /// </summary>
        private void CreateSimpleBoard()
        {
            this.CosmeticRegions.Clear();
            // A SimpleSchema always takes the else branch; other schemas switch to
            // CreateTiledFillRegion only on a narrow mural top.
            if (!(this.m_secFries.TilingSchema is SimpleSchema) && this.CheckMuralTopArea(this.Area))
            {
                this.CreateTiledFillRegion();
            }
            else
            {
                // Defaults are the origin, the fries section's joints and the section grid angle
                // turned by π.
                Point2D startPoint = Point2D.Zero;
                JointSettings joint = this.GetJointSetting(this.m_secFries);
                var curFill = this.FillRegion as TiledRegion;
                double angle = this.m_secFries.TileGridAngle + Math.PI;
                // A fill kept from an earlier run (clearFillRegion false) supplies its start, a
                // cloned joint setting and its angle, so re-tiling keeps the same layout.
                if (curFill != null)
                {
                    startPoint = curFill.StartingPoint;
                    if (curFill.JointSettings != null)
                    {
                        joint = curFill.JointSettings.Clone();
                    }
                    angle = curFill.TileGridAngle;
                }
                var fillRegion = new TiledRegion(this.m_secFries.TilingSchema, joint) { TileGridAngle = angle, StartingPoint = startPoint };
                this.FillRegion = fillRegion;
                this.m_secFries.SectionRegion = fillRegion;
            }
        }

        /// <summary>
        /// Builds a border band along the area outline from CalculateBorderParameters and fills the
        /// rest with the fries schema. The fries starting point is then used to align every
        /// border's tiles.
        /// </summary>
        private void CreateRandFries()
        {
            var jointFr = this.GetJointSetting(this.m_secFries);
            var jointBor = this.GetJointSetting(this.m_secBorder);
            // A narrow mural top replaces the whole layout with CreateTiledFillRegion.
            if (this.CheckMuralTopArea(this.Area))
            {
                this.CreateTiledFillRegion();
            }
            else
            {
                // All three section regions are cleared first, so a disabled or unavailable border
                // ends up with no region.
                this.m_secBorder.SectionRegion = null;
                this.m_secFries.SectionRegion = null;
                this.m_secOutBorder.SectionRegion = null;

                FreeBorderRegion borRegion = null;
                if (this.m_secBorder.Enabled && !this.m_secBorder.IsUnavailable)
                {
                    Area tmpArea;
                    // When this region is its main region's fill inside a parent, the border
                    // follows the main region's area without external joints, computed with the
                    // fries joints.
                    if (this.ParentRegion != null && this.MainRegion.FillRegion == this)
                    {
                        tmpArea = this.MainRegion.CalculateAreaWithoutExternalJoints(jointFr);
                    }
                    else
                    {
                        tmpArea = this.Area;
                    }
                    if (tmpArea == null)
                    {
                        return;
                    }

                    // The corner schema falls back to the main border schema when the section has
                    // none.
                    IEnumerable<ComplexBorder> bordersInfo = this.CalculateBorderParameters(tmpArea, this.m_secBorder.TilingSchema, this.m_secBorder.CornerTilingSchema ?? this.m_secBorder.TilingSchema, jointBor, this.IsInverted);
                    // Ort corners are used only when the section asks for them and corners are
                    // present; otherwise no corners.
                    CornerTypes cornerTypes = this.m_secBorder.IsOrtCorner && this.m_secBorder.IsCornerPresent ? CornerTypes.Ort : CornerTypes.Non;

                    var allBordersArea = new Area();
                    // Each computed border becomes its own FreeBorderRegion, and a clone of its
                    // area is added to one union that later becomes the border section's region.
                    foreach (ComplexBorder cParams in bordersInfo)
                    {
                        borRegion = new FreeBorderRegion(
                            new BorderCreationParams(cParams.Shape, cornerTypes, cParams.CreatingType, true, false, cParams.IsInverted, cParams.JointSettings, cParams.BorderTS, cParams.CornerTS));
                        this.CosmeticRegions.Add(borRegion);
                        allBordersArea.Add(borRegion.FullArea.Clone());
                    }

                    var borderTiledRegion = new TiledRegion(this.m_secBorder.TilingSchema, jointBor) { FullArea = allBordersArea };
                    this.m_secBorder.SectionRegion = borderTiledRegion;
                }

                var friesRegion = new TiledRegion(this.m_secFries.TilingSchema, jointFr) { TileGridAngle = this.m_secFries.TileGridAngle };

                // The fries field is what remains after removing all border regions built in
                // the loop.
                Area fieldArea = this.FullArea.Clone();
                // borRegion is non-null only when at least one border was built, so an empty
                // border list leaves the fries field equal to the full area.
                if (borRegion != null)
                {
                    fieldArea.Subtract(this.m_secBorder.SectionRegion.FullArea);
                }

                friesRegion.FullArea = fieldArea;
                this.CosmeticRegions.Add(friesRegion);

                // The section region gets its own cloned schema and area but the same starting
                // point as the cosmetic fries region.
                var friesSecRegion = new TiledRegion(this.m_secFries.TilingSchema.Clone(), jointFr) { FullArea = friesRegion.FullArea.Clone() };
                this.m_secFries.SectionRegion = friesSecRegion;
                var bound = fieldArea.GetBounds();

                // The start lies half a tile in from the lower-left corner of the field bounds;
                // for bounds at (0,0) and a 300×150 tile it is (150,75).
                SizeF tileSize = this.m_secFries.TilingSchema.TileSize(jointFr);
                var startingPoint = new Point2D(bound.X + (tileSize.Width / 2.0f), bound.Y + (tileSize.Height / 2.0f));
                friesRegion.StartingPoint = startingPoint;
                friesSecRegion.StartingPoint = startingPoint;

                ////optimize corners
                foreach (Region region in this.CosmeticRegions)
                {
                    var brdRegion = region as FreeBorderRegion;
                    if (brdRegion != null)
                    {
                        this.OptimizeFreeBorder(brdRegion, ((TiledRegion)this.m_secFries.SectionRegion).StartingPoint);
                    }
                }
            }
        }

        /// <summary>
        /// Fallback layout with one TiledRegion over the full area. It prefers the outer-border
        /// schema and otherwise uses a SimpleSchema of the fries main tile. It clears cosmetic
        /// regions and the border and outer-border regions.
        /// </summary>
        private void CreateTiledFillRegion()
        {
            TilingSchema schema;
            JointSettings js;
            if (this.m_secOutBorder != null && this.m_secOutBorder.TilingSchema != null)
            {
                schema = this.m_secOutBorder.TilingSchema;
                js = this.GetJointSetting(this.m_secOutBorder);
            }
            else
            {
                // Relies on m_secFries being set; every caller runs only after DoTileRegion has
                // found a fries section.
                schema = new SimpleSchema(this.m_secFries.TilingSchema.MainTile);
                js = this.GetJointSetting(this.m_secFries);
            }

            TiledRegion region = new TiledRegion(schema, js) { FullArea = this.FullArea };
            this.CosmeticRegions.Clear();
            this.FillRegion = region;
            this.m_secFries.SectionRegion = region;
            if (this.m_secBorder != null)
            {
                this.m_secBorder.SectionRegion = null;
            }
            if (this.m_secOutBorder != null)
            {
                this.m_secOutBorder.SectionRegion = null;
            }
        }

        /// <summary>
        /// True only for a mural top whose bounds are under 2000 in either dimension: 1800×5000
        /// gives true, 2500×3000 gives false.
        /// </summary>
        private bool CheckMuralTopArea(Area workArea)
        {
            if (this.IsMuralTop)
            {
                Rectangle2D rect = workArea.GetBounds();
                return rect.Width < 2000 || rect.Height < 2000;
            }
            return false;
        }

        /// <summary>
        /// Insets the area by the fries margin plus the border tile height, simplifies it and snaps
        /// it to the board grid to form the fries field. It then builds a border ring around that
        /// field and an outer-border fill for the remainder. Several failure steps fall back to
        /// CreateTiledFillRegion or CreateFillRegion.
        /// </summary>
        private void CreateAusgFries()
        {
            Area workArea = this.FullArea.Clone().Clone();
            if (this.CheckMuralTopArea(workArea))
            {
                this.CreateTiledFillRegion();
                return;
            }

            var jointFries = this.GetJointSetting(this.m_secFries);
            var jointBorder = this.GetJointSetting(this.m_secBorder);
            // useBorder also requires the border to be available; it decides only whether the
            // outer-border area is grown by the border thickness.
            bool useBorder = this.m_secBorder != null && this.m_secBorder.Enabled && !this.m_secBorder.IsUnavailable;

            // For Ausgleichsfries and AusglDiagonal, DoTileRegion has disabled the border before
            // this call, so the thickness is 0 and only MinimalMargin insets the area.
            double borderTileThickness = 0;
            if (this.m_secBorder != null && this.m_secBorder.Enabled)
            {
                borderTileThickness = this.m_secBorder.TilingSchema.TileSize(jointBorder).Height;
            }

            // Example: a margin of 50 and a border tile height of 100 give an inset of 150.
            var offset = this.m_secFries.MinimalMargin + borderTileThickness;
            if (offset > 0)
            {
                // The negative offset shrinks the area inward; if it collapses to nothing, the
                // whole area becomes a plain tiled fill.
                workArea = ShapeScaler.ScaleShapeProtected(workArea, -offset);
                if (workArea == null || workArea.CalculateArea() < 0.0001)
                {
                    this.CreateTiledFillRegion();
                    return;
                }
                workArea = ShapeEnhancer.RemoveRepeatingPoints(workArea);
            }

            TiledRegion friesRegion = new TiledRegion(this.m_secFries.TilingSchema, jointFries);
            var width = this.m_secFries.TilingSchema.TileSize(jointFries).Width;
            // With a grid angle more than 0.1 away from zero, the grid size is half the diagonal
            // of a square tile of that width: a width of 300 gives √180000/2 ≈ 212.13. Otherwise
            // it is the tile width.
            double matrixGridSize = Math.Abs(this.m_secFries.TileGridAngle - 0) > 0.1 ? Math.Sqrt(width * width * 2) / 2 : this.m_secFries.TilingSchema.TileSize(jointFries).Width;

            // A near-empty inset area returns without any fries region; DoTileRegion then adds a
            // textured fill only if FillRegion is still null.
            if (workArea == null || workArea.CalculateArea() < 0.1)
            {
                return;
            }

            Area area = ShapeEnhancer.ProcessArea(workArea, m_minSegLength);
            if (area == null)
            {
                this.CreateTiledFillRegion();
                return;
            }

            // Snaps the simplified outline to the grid size; a result under 1 area unit falls back
            // to a plain FillSection fill.
            area = TileBoardShapeTools.GetTileBoardArea(area, matrixGridSize);
            if (area == null || area.CalculateArea() < 1)
            {
                this.CreateFillRegion();
                return;
            }

            friesRegion.FullArea = area;

            // Any non-zero grid angle uses a fixed 1.25π grid starting at the first outline point.
            // A zero angle uses π, starting half a grid cell in from the bounds' lower-left
            // corner.
            if (Math.Abs(this.m_secFries.TileGridAngle) > 0.00001)
            {
                friesRegion.TileGridAngle = Math.PI * 1.25;
                Point2DCollection points = ShapeTools.CreatePointsFromShape(area, null, 10);
                friesRegion.StartingPoint = points[0];
            }
            else
            {
                friesRegion.TileGridAngle = Math.PI;
                Rectangle2D bound = area.GetBounds();
                friesRegion.StartingPoint = new Point2D(bound.X + (matrixGridSize / 2.0), bound.Y + (matrixGridSize / 2.0));
            }

            // The fries region must be the section region before the next two calls, which read
            // its starting point through a TiledRegion cast.
            this.CosmeticRegions.Add(friesRegion);
            this.m_secFries.SectionRegion = friesRegion;

            ////border section
            this.CreateBorderSection(area);           

            // The outer border starts from the cleaned fries outline, grown outward by the border
            // thickness when a border band exists, so it fills what surrounds fries and border.
            Area innerFries = new Area(AreaTools.CleanShape(area));
            Area outBorderArea = innerFries.Clone();
            if (useBorder)
            {
                outBorderArea = ShapeScaler.ScaleShapeProtected(innerFries, borderTileThickness);
            }

            outBorderArea = ShapeEnhancer.RemoveRepeatingPoints(outBorderArea);
            this.CreateOuterBorder(outBorderArea);
        }

        /// <summary>
        /// Makes the outer-border tiled region the FillRegion and picks its starting point by board
        /// type. It expects the fries section region to be a TiledRegion, as set by
        /// CreateAusgFries.
        /// </summary>
        private void CreateOuterBorder(Area outerBorderArea)
        {
            if (this.m_secOutBorder == null)
            {
                return;
            }

            FloorBoardTypes fbType = this.m_secFries.FloorBoardType;
            var jointOutBorder = this.GetJointSetting(this.m_secOutBorder);
            TilingSchema outerBoardTS = this.m_secOutBorder.TilingSchema;
            TiledRegion outTiledRegion = new TiledRegion(outerBoardTS, jointOutBorder) { TileGridAngle = this.m_secOutBorder.TileGridAngle + Math.PI };
            this.FillRegion = outTiledRegion;

            Point2D friesStartPoint = ((TiledRegion)this.m_secFries.SectionRegion).StartingPoint;
            Point2D fieldMinPoint = this.m_secFries.SectionRegion.FullArea.GetBounds().Min;

            Point2D outerBorderMinPoint = Point2D.Zero;
            // This reference point is needed only for AusglBorderDiagonal. It takes the outer
            // area's bounds minimum, else the border region's, and otherwise stays at the origin.
            if (fbType == FloorBoardTypes.AusglBorderDiagonal)
            {
                if (outerBorderArea != null)
                {
                    outerBorderMinPoint = outerBorderArea.GetBounds().Min;
                }
                else if (this.m_secBorder.SectionRegion != null)
                {
                    outerBorderMinPoint = this.m_secBorder.SectionRegion.FullArea.GetBounds().Min;
                }
            }

            // Stays NaN for other types, but only the four Ausgl types reach this method, through
            // CreateAusgFries.
            Point2D startPoint = Point2D.NaN;
            SizeF tileSize = outerBoardTS.TileSize(jointOutBorder);
            switch (fbType)
            {
                case FloorBoardTypes.Ausgleichsfries:
                    startPoint = friesStartPoint;
                    break;

                // Diagonal outer borders start half an outer tile in from the fries field's
                // lower-left corner.
                case FloorBoardTypes.AusglDiagonal:
                    startPoint = fieldMinPoint;
                    startPoint.X += tileSize.Width / 2f;
                    startPoint.Y += tileSize.Height / 2f;
                    break;

                case FloorBoardTypes.AusglBorderFries:
                    startPoint = friesStartPoint;
                    break;

                case FloorBoardTypes.AusglBorderDiagonal:
                    startPoint = outerBorderMinPoint;
                    startPoint.X += tileSize.Width / 2f;
                    startPoint.Y += tileSize.Height / 2f;
                    break;
            }
            outTiledRegion.StartingPoint = startPoint;

            // AusglBorderDiagonal aligns its border tiles to the outer-border start;
            // AusglBorderFries was already aligned to the fries start in CreateBorderSection.
            if (fbType == FloorBoardTypes.AusglBorderDiagonal)
            {
                ////optimize corners
                foreach (Region region in this.CosmeticRegions)
                {
                    if (region is FreeBorderRegion)
                    {
                        this.OptimizeFreeBorder((FreeBorderRegion)region, startPoint);
                    }
                }
            }

            this.m_secOutBorder.SectionRegion = outTiledRegion;
        }

        /// <summary>
        /// Builds one FreeBorderRegion per ring of the fries area and unites their areas into the
        /// border section's region. It does nothing when the border is missing, disabled or
        /// unavailable.
        /// </summary>
        private void CreateBorderSection(Area friesArea)
        {
            if (this.m_secBorder != null && this.m_secBorder.Enabled && !this.m_secBorder.IsUnavailable)
            {
                CornerTypes cornerTypes;
                if (this.m_secBorder.IsOrtCorner && this.m_secBorder.IsCornerPresent)
                {
                    cornerTypes = CornerTypes.Ort;
                }
                else
                {
                    cornerTypes = CornerTypes.Non;
                }

                JointSettings borderJointSetting = this.GetJointSetting(this.m_secBorder);

                // A missing corner schema is replaced by a clone of the border schema and stays
                // stored on the section for later runs.
                if (this.m_secBorder.CornerTilingSchema == null)
                {
                    this.m_secBorder.CornerTilingSchema = this.m_secBorder.TilingSchema.Clone();
                }

                // Clockwise rings are reversed so every ring runs counter-clockwise before its
                // border is built on the Left side.
                RingCollection rings = RingTools.ShapeToRingCollection(friesArea, 1);
                var fullFriesArea = new Area();
                foreach (Ring ring in rings)
                {
                    if (ring.Direction == Directions.Clockwise)
                    {
                        ring.Reverse();
                    }

                    // Rings with fewer than three points cannot form a border and are skipped.
                    if (ring.Points.Count >= 3)
                    {
                        var ringPath = new GeneralPath();
                        ringPath.MoveTo(ring.Points[0]);
                        foreach (Point2D point in ring.Points)
                        {
                            ringPath.LineTo(point);
                        }

                        ringPath.ClosePath();

                        FreeBorderRegion border = new FreeBorderRegion(
                            new BorderCreationParams(ringPath, cornerTypes, CreatingTypes.Left, true, false, this.IsInverted, borderJointSetting, this.m_secBorder.TilingSchema, this.m_secBorder.CornerTilingSchema));
                        this.CosmeticRegions.Add(border);

                        FloorBoardTypes fbType = this.m_secFries.FloorBoardType;
                        // Border tiles are aligned here to the fries starting point, which
                        // CreateAusgFries set before calling this method.
                        if (fbType == FloorBoardTypes.AusglBorderFries || fbType == FloorBoardTypes.Randfries)
                        {
                            this.OptimizeFreeBorder(border, ((TiledRegion)this.m_secFries.SectionRegion).StartingPoint);
                        }

                        fullFriesArea.Add(border.FullArea);
                    }
                }

                TiledRegion borderTiledRegion = new TiledRegion(this.m_secBorder.TilingSchema, borderJointSetting) { FullArea = fullFriesArea };
                this.m_secBorder.SectionRegion = borderTiledRegion;
            }
        }

        /// <summary>
        /// For each tiled part of the border, finds the first outline segment at least 1 unit long
        /// whose midpoint lies inside that part. It then projects the reference point onto the line
        /// through the part's current start along that segment. The start thus keeps its row but
        /// slides along it: a segment (0,0)-(1000,0), start (10,50) and reference (237,400) give a
        /// new start of (237,50).
        /// </summary>
        private void OptimizeFreeBorder(FreeBorderRegion border, Point2D optimizePoint)
        {
            Segment2DCollection segments = ShapeTools.CreateSegmentsFromShape(border.BorderPath, null, 1);

            // Each cosmetic region of the border is cast to TiledRegion by the foreach.
            foreach (TiledRegion tRegion in border.CosmeticRegions)
            {
                Segment2D seg = null;
                foreach (Segment2D segment in segments)
                {
                    if (segment.LengthSqr < 1)
                    {
                        continue;
                    }

                    Point2D centerPoint = segment.Center;
                    if (tRegion.FullArea.ApproximateContains(centerPoint))
                    {
                        seg = segment;
                        break;
                    }
                }

                if (seg != null)
                {
                    Vector2D vec = seg.P2 - seg.P1;
                    vec.Normalize();

                    StreightLine2D proj = new StreightLine2D(tRegion.StartingPoint, vec);
                    Point2D projPoint = proj.Project(optimizePoint);
                    // A NaN projection leaves the existing starting point in place.
                    if (!Point2D.IsNaN(projPoint))
                    {
                        tRegion.StartingPoint = projPoint;
                    }
                }
            }
        }

        /// <summary>
        /// Splits the cleaned area outline into groups of paths and builds a ComplexBorder for each
        /// path, using Right for even groups and Left for odd ones. Paths whose border pieces
        /// overlap are shrunk inward or split into separate rings first.
        /// </summary>
        private IEnumerable<ComplexBorder> CalculateBorderParameters(Area area, TilingSchema borderSchema, TilingSchema cornerSchema, JointSettings jointSettings, bool isInvertedView)
        {
            var borders = new List<ComplexBorder>();
            Area cleanArea = new Area(AreaTools.CleanShape(area));
            double borderThickness = BorderCalculator.CalculateThickness(borderSchema, jointSettings, false);
            GeneralPath path = new GeneralPath(cleanArea);
            // Coordinates within 0.0001 above their truncated integer are snapped: 12.00004
            // becomes 12. Because the cast truncates, 11.99996 gives 11 with a gap of 0.99996 and
            // is left unchanged.
            double[] pointsCoord = path.GetPointCoords();
            for (int i = 0; i < pointsCoord.Length; i++)
            {
                int mod = (int)pointsCoord[i];
                if (Math.Abs(mod - pointsCoord[i]) < 0.0001)
                {
                    pointsCoord[i] = mod;
                }
            }

            // Each sorted entry is expected to be a List<GeneralPath>; any other entry is skipped.
            ArrayList shapes = ShapeTools.SortShapesByOrder(ShapeTools.SeparateShape(new Area(path), 50));
            for (int k = 0; k < shapes.Count; k++)
            {
                var gpPaths = shapes[k] as List<GeneralPath>;
                if (gpPaths == null)
                {
                    continue;
                }

                // Splitting a path changes gpPaths, so the scan starts over from the first path
                // until a full pass needs no split.
                bool restart = true;
                while (restart)
                {
                    restart = false;
                    for (int i = 0; i < gpPaths.Count; i++)
                    {
                        GeneralPath tmpPath = gpPaths[i];
                        CreatingTypes cretype = CreatingTypes.Right;
                        if (k % 2 == 1)
                        {
                            cretype = CreatingTypes.Left;
                        }

                        Area tmpArea = new Area(tmpPath);
                        // Paths enclosing less than 1000 area units produce no border.
                        if (tmpArea.CalculateArea() < 1000)
                        {
                            continue;
                        }

                        GeneralPath boardPath2 = tmpPath;
                        CornerTypes corner = CornerTypes.Non;

                        Tile borderTile = borderSchema.MainTile;
                        Tile cornerTile = cornerSchema.MainTile;

                        // Ort corners are used only when both main tiles have colors with the same
                        // ID and heights equal within 0.00001.
                        if (borderTile.TileColor != null && cornerTile.TileColor != null)
                        {
                            if (borderTile.TileColor.TileColorID == cornerTile.TileColor.TileColorID &&
                                Math.Abs(borderTile.Height - cornerTile.Height) < 0.00001)
                            {
                                corner = CornerTypes.Ort;
                            }
                        }

                        ComplexBorder bParams = new ComplexBorder(boardPath2, true, cretype, corner, borderSchema, cornerSchema, jointSettings, true, isInvertedView, false, false, borderThickness);

                        // Checks whether any two single borders of this ComplexBorder overlap by
                        // more than 10 area units, which marks the path as too tight for the band.
                        bool intersects = false;
                        foreach (SingleBorder sb in bParams.Borders)
                        {
                            foreach (SingleBorder sbo in bParams.Borders)
                            {
                                if (sb == sbo)
                                {
                                    continue;
                                }

                                Area a1 = new Area(sb.Shape);
                                Area a2 = new Area(sbo.Shape);
                                a1.Intersect(a2);
                                if (a1.CalculateArea() > 10)
                                {
                                    intersects = true;
                                    break;
                                }
                            }
                            if (intersects)
                            {
                                break;
                            }
                        }

                        if (intersects)
                        {
                            Area boardArea = new Area(boardPath2);
                            // Total thickness is the tile height plus two outer joints; a height
                            // of 100 with an outer joint of 3 gives 106.
                            double totalTileThickness = borderSchema.TileSize(jointSettings).Height + ((2 * jointSettings.CalculateOuterJoint(borderSchema.MainTile)));
                            Area newA1 = ShapeTools.ScaleShape_(boardArea, 1, -1 * totalTileThickness);
                            newA1 = ShapeEnhancer.RemoveRepeatingPoints(newA1);

                            // If shrinking collapses the path, no border is added for it.
                            if (newA1 == null || newA1.CalculateArea() < 10)
                            {
                                continue;
                            }

                            RingCollection rc1 = RingTools.ShapeToRingCollection(newA1, 1);
                            // A shrink that yields several rings replaces the path with each ring
                            // grown back by the same thickness and restarts the scan. A single
                            // ring is used shrunk, with the building side flipped.
                            if (rc1.Count > 1)
                            {
                                gpPaths.RemoveAt(i);
                                foreach (Ring r in rc1)
                                {
                                    Area ar = RingTools.RingToArea(r);
                                    Area arP = ShapeScaler.ScaleShapeProtected(ar, totalTileThickness);
                                    arP = ShapeEnhancer.RemoveRepeatingPoints(arP);
                                    if (arP == null || arP.CalculateArea() <= 10)
                                    {
                                        continue;
                                    }

                                    gpPaths.Add(new GeneralPath(arP));
                                }

                                restart = true;
                                break;
                            }
                            else
                            {
                                boardPath2 = new GeneralPath(newA1);
                                cretype = cretype == CreatingTypes.Right ? CreatingTypes.Left : CreatingTypes.Right;
                            }

                            bParams = new ComplexBorder(boardPath2, true, cretype, corner, borderSchema, cornerSchema, jointSettings, true, isInvertedView, false, false, borderThickness);
                        }

                        borders.Add(bParams);
                    }
                }
            }
            return borders;
        }

        /// <summary>
        /// Uses FillSection, which must exist, as a plain tiled fill over the region. The start is
        /// half a tile width in on both axes: bounds at (100,200) with a width of 300 give
        /// (250,350).
        /// </summary>
        private void CreateFillRegion()
        {
            var js = this.GetJointSetting(this.FloorTileBoard.FillSection);
            TiledRegion tRegion = new TiledRegion(this.FloorTileBoard.FillSection.TilingSchema, js);
            var bounds = this.Area.GetBounds();
            var width = this.FloorTileBoard.FillSection.TilingSchema.TileSize(js).Width;
            tRegion.StartingPoint = new Point2D(bounds.X + (width / 2.0), bounds.Y + (width / 2.0));
            this.FloorTileBoard.FillSection.SectionRegion = tRegion;
            this.FillRegion = tRegion;
        }

        /// <summary>
        /// The result of base.Clone gets its own clones of the tile board and joint settings
        /// instead of the source's objects.
        /// </summary>
        public override Region Clone()
        {
            var fr = (FloorTileBoardRegion)base.Clone();
            fr.m_tileBoard = this.m_tileBoard.Clone();
            fr.JointSettings = this.JointSettings != null ? this.JointSettings.Clone() : null;
            return fr;
        }

        /// <summary>
        /// Reads the same keys that GetObjectData writes, so both must keep matching names.
        /// </summary>
        protected FloorTileBoardRegion(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            this.JointSettings = (JointSettings)info.GetValue("m_jointSettings", typeof(JointSettings));
            this.m_tileBoard = (FloorTileBoard)info.GetValue("m_tileBoard", typeof(FloorTileBoard));
        }

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue("m_jointSettings", this.JointSettings);
            info.AddValue("m_tileBoard", this.m_tileBoard);
        }

        /// <summary>
        /// Deep cloning goes through the copy constructor below, with mapDict passed on to the
        /// base.
        /// </summary>
        protected override DeepCloneable DeepCloneHelper(IDictionary<DeepCloneable, DeepCloneable> mapDict)
        {
            return new FloorTileBoardRegion(this, mapDict);
        }

        /// <summary>
        /// The tile board is copied with its own Clone rather than through mapDict, and joint
        /// settings stay null when the source has none.
        /// </summary>
        protected FloorTileBoardRegion(FloorTileBoardRegion srcObj, IDictionary<DeepCloneable, DeepCloneable> mapDict)
            : base(srcObj, mapDict)
        {
            this.m_tileBoard = srcObj.m_tileBoard.Clone();
            this.JointSettings = srcObj.JointSettings != null ? srcObj.JointSettings.Clone() : null;
        }
    }
}
