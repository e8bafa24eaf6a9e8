/*
 * Builds the 3D geometry and spacing values for cabinet front cells. Cells whose type number is
 * 470–474, 801 or 802 get a ribbed handle. A 2D profile is chosen from the cell type and whether
 * the handle sits on the top edge. The profile is extruded along a plane, capped at both ends and
 * given the inside-handle material. The remaining helpers set the top and bottom margins of a cell
 * from its neighbours, the object type and the board thickness. They also find a front cell's
 * division entry and resolve an object's front divisions through a chain of fallbacks.
 */
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Geom3D;
using Priteza.Geom3D.Objects3d;
using Priteza.Datamodel.Priteza.Datamodel.IDM;
using Priteza.Datamodel.Priteza.Datamodel.IDM.Enums;
using Priteza.Framework.DB.IDM;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Priteza.Framework.Sanitary.IDM
{
    public abstract partial class IDMCarcaseBasicShape
    {
        /// <summary>
        /// Returns null when cellWidthTotal is not one of the values AcceptedInsideCellWidths
        /// allows, or when no profile path comes back. Otherwise it places the chosen profile on a
        /// plane spanned by OrtY and OrtZ. The plane's origin is shifted down by the profile's
        /// height and back by its middleHeight; for the bottom-edge profile with pos.Y 50 and
        /// capMargin 2, origin Y is 50 + 2 − 23 = 29. The profile is then extruded over
        /// ribWidthTotal and both ends are closed. The profile's totalHeight is not used here.
        /// </summary>
        protected Object3D BuildHandleRibbedCylinder(int cellWidthTotal, bool attachToTopEdge, double ribHeightTotal, double ribWidthTotal, double capMargin, double insideHandleWidth, Point2D pos)
        {
            (GeneralPath Path, double height, double middleHeight, double totalHeight) cornerPath = (null, 0.0, 0.0, 0.0);
            if (!AcceptedInsideCellWidths(cellWidthTotal))
            {
                return null;
            }
            // Top-edge handles use the L-shaped open profile, and all others use the C-shaped
            // channel profile; both scale with ribHeightTotal.
            if (attachToTopEdge)
            {
                cornerPath = RibbedHandleTopEdge(ribHeightTotal);
            }
            else
            {
                cornerPath = RibbedHandleBottomEdge(ribHeightTotal);
            }
            if (cornerPath.Path == null)
            {
                return null;
            }
            Plane planeInside = new Plane(new Point3D(pos.X, pos.Y + capMargin - cornerPath.height, insideHandleWidth - cornerPath.middleHeight), Vector3D.OrtY, Vector3D.OrtZ);
            ExtrudeMaker maker = new ExtrudeMaker(planeInside, 0.0, ribWidthTotal);
            IndexedFaceSet iface = maker.Extrude(new Area(cornerPath.Path));
            // The start cap is built reversed and the end cap is not, so the two caps face
            // opposite ways along the extrusion axis.
            CapMaker capStart = new CapMaker(planeInside, maker.StartCutPlane);
            iface.Add(capStart.Cap(new Area(cornerPath.Path), reversed: true));
            CapMaker capEnd = new CapMaker(planeInside, maker.EndCutPlane);
            iface.Add(capEnd.Cap(new Area(cornerPath.Path), reversed: false));
            IDMMaterialData matDataHandle = IDMMaterialBuilder.Instance.GetInsideHandlesMaterial();
            // Texture coordinates come from the same handle material whose Material is attached
            // below, so the mapping and the material stay consistent.
            GeometryBuilder.ApplyAutoMappingIfNeeded(iface, 0.0, matDataHandle.TextureAllignment, matDataHandle.TextureHeight, matDataHandle.TextureWidth);
            return new MaterialObejct3D(matDataHandle.Material, iface);
        }
        /// <summary>
        /// Picks a solid profile by cell type instead of the hollow edge profiles. The horizontal
        /// test runs first, so type 802 always gets Shape3. Any type outside 470–474, 801 and 802
        /// yields a null Path with all sizes zero, which callers must check.
        /// </summary>
        protected (GeneralPath Path, double height, double middleHeight, double totalHeight) BuilderRibbedHandlePath(IDMFrontCellTypes cellType, double ribHeightTotal, bool attachToTopEdge)
        {
            if (IsHorizontalRibbedHandleCellType(cellType, attachToTopEdge))
            {
                return RibbedHandleShape3(ribHeightTotal);
            }
            if (IsVerticalRibbedHandleCellType(cellType, attachToTopEdge))
            {
                return RibbedHandleShape4(ribHeightTotal);
            }
            return (Path: null, height: 0.0, middleHeight: 0.0, totalHeight: 0.0);
        }
        /// <summary>
        /// Accepts exactly 801, 802 and the inclusive range 470–474. Callers also pass cell type
        /// numbers into it, so the same set marks ribbed-handle cell types.
        /// </summary>
        protected bool AcceptedInsideCellWidths(int width)
        {
            if (width == 801 || width == 802)
            {
                return true;
            }
            return width >= 470 && width <= 474;
        }
        protected bool IsHorizontalRibbedHandleCellType(IDMFrontCellTypes cell, bool attachToTopEdge)
        {
            return IsHorizontalRibbedHandleCellType((int)cell, attachToTopEdge);
        }
        /// <summary>
        /// Type 802 is horizontal regardless of attachToTopEdge. Types 470–474 are horizontal only
        /// when the handle is not on the top edge, which is the mirror of the vertical test. So
        /// each 470–474 type matches exactly one of the two tests.
        /// </summary>
        protected bool IsHorizontalRibbedHandleCellType(int cell, bool attachToTopEdge)
        {
            if (cell == 802)
            {
                return true;
            }
            if (cell < 470 || cell > 474)
            {
                return false;
            }
            return !attachToTopEdge;
        }
        protected bool IsVerticalRibbedHandleCellType(IDMFrontCellTypes cell, bool attachToTopEdge)
        {
            return IsVerticalRibbedHandleCellType((int)cell, attachToTopEdge);
        }
        /// <summary>
        /// Type 801 is vertical regardless of attachToTopEdge. Types 470–474 are vertical only when
        /// attachToTopEdge is true, and every other value is never vertical.
        /// </summary>
        protected bool IsVerticalRibbedHandleCellType(int cell, bool attachToTopEdge)
        {
            if (cell == 801)
            {
                return true;
            }
            if (!attachToTopEdge)
            {
                return false;
            }
            return cell >= 470 && cell <= 474;
        }
        /// <summary>
        /// Traces a closed C-shaped channel with walls 1 unit thick, 23 deep and ribHeightTotal +
        /// 24 tall, open toward +x, with rounded corners on the left side. For ribHeightTotal 100
        /// the totalHeight is 124. The tuple reports the 23 depth as height and 12 as middleHeight.
        /// </summary>
        protected (GeneralPath Path, double height, double middleHeight, double totalHeight) RibbedHandleBottomEdge(double ribHeightTotal)
        {
            double thickness = 1.0;
            int width = 23;
            int height = 12;
            int cornerRadius = 5;
            GeneralPath pathOutside = new GeneralPath();
            pathOutside.MoveTo(new Point2D(width, 0.0));
            pathOutside.LineTo(new Point2D(width, thickness));
            pathOutside.LineTo(new Point2D(thickness + (double)cornerRadius, thickness));
            // The inner corner control points use the integer expression cornerRadius / 2, which
            // is 2. The outer corners use (cornerRadius + thickness) / 2.0, which is 3.
            pathOutside.CurveTo(thickness + cornerRadius / 2, thickness, thickness, thickness + cornerRadius / 2, thickness, thickness + (double)cornerRadius);
            // Runs up the inner face of the left wall to just below the top inner corner; that
            // corner starts 1 + 5 below the channel top at ribHeightTotal + 24 − 1.
            pathOutside.LineTo(new Point2D(thickness, ribHeightTotal + 2.0 * (double)height - thickness - (double)cornerRadius));
            pathOutside.CurveTo(thickness, ribHeightTotal + 2.0 * (double)height - thickness - cornerRadius / 2, thickness + cornerRadius / 2, ribHeightTotal + 2.0 * (double)height - thickness, thickness + (double)cornerRadius, ribHeightTotal + 2.0 * (double)height - thickness);
            pathOutside.LineTo(new Point2D(width, ribHeightTotal + 2.0 * (double)height - thickness));
            pathOutside.LineTo(new Point2D(width, ribHeightTotal + 2.0 * (double)height));
            pathOutside.LineTo(new Point2D(thickness + (double)cornerRadius, ribHeightTotal + 2.0 * (double)height));
            // Outer top-left corner, rounding from the top edge down to the left edge.
            pathOutside.CurveTo(((double)cornerRadius + thickness) / 2.0, ribHeightTotal + 2.0 * (double)height, 0.0, ribHeightTotal + 2.0 * (double)height - ((double)cornerRadius + thickness) / 2.0, 0.0, ribHeightTotal + 2.0 * (double)height - thickness - (double)cornerRadius);
            pathOutside.LineTo(new Point2D(0.0, thickness + (double)cornerRadius));
            pathOutside.CurveTo(0.0, ((double)cornerRadius + thickness) / 2.0, ((double)cornerRadius + thickness) / 2.0, 0.0, thickness + (double)cornerRadius, 0.0);
            pathOutside.ClosePath();
            return (Path: pathOutside, height: width, middleHeight: height, totalHeight: ribHeightTotal + 2.0 * (double)height);
        }
        /// <summary>
        /// Traces an L-shaped shell 1 unit thick, with a vertical leg up to ribHeightTotal + 13 and
        /// a horizontal leg 23 long along the bottom. The two legs meet in one rounded corner at
        /// the origin. It returns height 23, middleHeight 13 and totalHeight ribHeightTotal + 13.
        /// </summary>
        protected (GeneralPath Path, double height, double middleHeight, double totalHeight) RibbedHandleTopEdge(double ribHeightTotal)
        {
            double thickness = 1.0;
            int height = 23;
            int width = 13;
            int cornerRadius = 5;
            GeneralPath pathOutside = new GeneralPath();
            pathOutside.MoveTo(new Point2D(0.0, ribHeightTotal + (double)width));
            pathOutside.LineTo(new Point2D(thickness, ribHeightTotal + (double)width));
            pathOutside.LineTo(new Point2D(thickness, thickness + (double)cornerRadius));
            pathOutside.CurveTo(thickness, thickness + cornerRadius / 2, thickness + cornerRadius / 2, thickness, thickness + (double)cornerRadius, thickness);
            pathOutside.LineTo(new Point2D(height, thickness));
            pathOutside.LineTo(new Point2D(height, 0.0));
            pathOutside.LineTo(new Point2D(thickness + (double)cornerRadius, 0.0));
            pathOutside.CurveTo(((double)cornerRadius + thickness) / 2.0, 0.0, 0.0, ((double)cornerRadius + thickness) / 2.0, 0.0, thickness + (double)cornerRadius);
            pathOutside.ClosePath();
            return (Path: pathOutside, height: height, middleHeight: width, totalHeight: ribHeightTotal + (double)width);
        }
        /// <summary>
        /// Solid rectangle 23 wide and ribHeightTotal + 24 tall. Only the two left corners are
        /// rounded, and the right edge at x = 23 is straight.
        /// </summary>
        private (GeneralPath Path, double height, double middleHeight, double totalHeight) RibbedHandleShape3(double ribHeightTotal)
        {
            double thickness = 1.0;
            int height = 23;
            int width = 12;
            int cornerRadius = 5;
            GeneralPath pathOutside = new GeneralPath();
            pathOutside.MoveTo(new Point2D(height, 0.0));
            pathOutside.LineTo(new Point2D(height, ribHeightTotal + 2.0 * (double)width));
            pathOutside.LineTo(new Point2D(thickness + (double)cornerRadius, ribHeightTotal + 2.0 * (double)width));
            pathOutside.CurveTo(((double)cornerRadius + thickness) / 2.0, ribHeightTotal + 2.0 * (double)width, 0.0, ribHeightTotal + 2.0 * (double)width - ((double)cornerRadius + thickness) / 2.0, 0.0, ribHeightTotal + 2.0 * (double)width - thickness - (double)cornerRadius);
            pathOutside.LineTo(new Point2D(0.0, thickness + (double)cornerRadius));
            pathOutside.CurveTo(0.0, ((double)cornerRadius + thickness) / 2.0, ((double)cornerRadius + thickness) / 2.0, 0.0, thickness + (double)cornerRadius, 0.0);
            pathOutside.ClosePath();
            return (Path: pathOutside, height: height, middleHeight: width, totalHeight: ribHeightTotal + 2.0 * (double)width);
        }
        /// <summary>
        /// Solid rectangle 23 wide and ribHeightTotal + 13 tall. It starts at the top-left point,
        /// so that corner stays square and only the bottom-left corner is rounded.
        /// </summary>
        private (GeneralPath Path, double height, double middleHeight, double totalHeight) RibbedHandleShape4(double ribHeightTotal)
        {
            double thickness = 1.0;
            int height = 23;
            int width = 13;
            int cornerRadius = 5;
            GeneralPath pathOutside = new GeneralPath();
            pathOutside.MoveTo(new Point2D(0.0, ribHeightTotal + (double)width));
            pathOutside.LineTo(new Point2D(height, ribHeightTotal + (double)width));
            pathOutside.LineTo(new Point2D(height, 0.0));
            pathOutside.LineTo(new Point2D(thickness + (double)cornerRadius, 0.0));
            pathOutside.CurveTo(((double)cornerRadius + thickness) / 2.0, 0.0, 0.0, ((double)cornerRadius + thickness) / 2.0, 0.0, thickness + (double)cornerRadius);
            pathOutside.ClosePath();
            return (Path: pathOutside, height: height, middleHeight: width, totalHeight: ribHeightTotal + (double)width);
        }
        /// <summary>
        /// Runs the same extrude, cap and material steps as BuildHandleRibbedCylinder, but for any
        /// caller-supplied plane, length and path. The result always carries the inside-handle
        /// material.
        /// </summary>
        protected Object3D CreateExtrudedPath(Plane p, double length, GeneralPath path)
        {
            ExtrudeMaker maker = new ExtrudeMaker(p, 0.0, length);
            IndexedFaceSet iface = maker.Extrude(new Area(path));
            CapMaker capStart = new CapMaker(p, maker.StartCutPlane);
            iface.Add(capStart.Cap(new Area(path), reversed: true));
            CapMaker capEnd = new CapMaker(p, maker.EndCutPlane);
            iface.Add(capEnd.Cap(new Area(path), reversed: false));
            IDMMaterialData matDataHandle = IDMMaterialBuilder.Instance.GetInsideHandlesMaterial();
            GeometryBuilder.ApplyAutoMappingIfNeeded(iface, 0.0, matDataHandle.TextureAllignment, matDataHandle.TextureHeight, matDataHandle.TextureWidth);
            return new MaterialObejct3D(matDataHandle.Material, iface);
        }
        /// <summary>
        /// Uses the cell's first handle position and orientation; the second overload takes them
        /// explicitly.
        /// </summary>
        protected Object3D HandlesBuilder(IDMObject IDMobj, IDMFrontCell cell, Line2D lineFront, double insideWidth, double scaleHandleWidth)
        {
            return HandlesBuilder(IDMobj, cell, cell.HANDLE_POSITION_1, cell.HANDLE_ORIENTATION_1, lineFront, insideWidth, scaleHandleWidth);
        }
        protected Object3D HandlesBuilder(IDMObject IDMobj, IDMFrontCell cell, int handlePosition, int handleOrientation, Line2D lineFront, double insideWidth, double scaleHandleWidth)
        {
            return IDMHandlesBuilder.Instance.GetHandleGeometry(IDMobj, cell, handlePosition, handleOrientation, lineFront, insideWidth, scaleHandleWidth);
        }
        /// <summary>
        /// Returns zero margins for UpperDL objects, and for the last row of a FolderPackage front.
        /// Otherwise inner edges get 1.0, the first cell's top takes the top board thickness, and
        /// the last row's bottom takes the bottom board thickness. For cell 1 of 3 at height 300:
        /// top 1.5, bottom 1.0. When cell 1 is also the last row, both sides come from
        /// GetBoardThicknesses.
        /// </summary>
        protected static (double marginTop, double marginBottom) GetCellMarginByType(int cell, int cellLastRow, IDMObject o, double height)
        {
            if (o.BaseType == IDMTypeKeys.UpperDL)
            {
                return (marginTop: 0.0, marginBottom: 0.0);
            }
            if (cell == cellLastRow && o.FrontAppearanceType == IDMFrontAppearanceTypes.FolderPackage)
            {
                return (marginTop: 0.0, marginBottom: 0.0);
            }
            double marginBottom = ((cell != cellLastRow) ? 1.0 : GetBoardThicknesses(o, height).bottomThickness);
            return (marginTop: (cell == 1) ? GetBoardThicknesses(o, height).topThickness : 1.0, marginBottom: marginBottom);
        }

        /// <summary>
        /// Cap, far-cap and handle-only categories, and the exact soft-content type, get no
        /// margins. All other types get the two defaults: the first argument is returned as
        /// marginTop and the second as marginBottom.
        /// </summary>
        public static (double marginTop, double marginBottom) GetCellMarginsTopBottomByType(double defaultMarginBottom, double defaultMarginTop, IDMFrontCellTypes cellType)
        {
            switch (IDMFrontCell.GetFrontCellCategoryType((int)cellType))
            {
            case IDMFrontCellTypes.FD_CAP_CELL:
            case IDMFrontCellTypes.FD_FAR_CAP_CELL:
            case IDMFrontCellTypes.F_ONLY_HANDLE_CELL:
                return (marginTop: 0.0, marginBottom: 0.0);
            default:
                if (cellType == IDMFrontCellTypes.F_SOFT_CONTENT_CELL)
                {
                    return (marginTop: 0.0, marginBottom: 0.0);
                }
                break;
            }
            return (marginTop: defaultMarginBottom, marginBottom: defaultMarginTop);
        }
        /// <summary>
        /// Starts from the type-based defaults. marginTopScale goes in as the first argument, so it
        /// comes back as marginTop. Only cell types 0–400 and continuous soft content are then
        /// adjusted by their neighbours. Later steps overwrite earlier ones, so their order decides
        /// the result.
        /// </summary>
        protected (double marginTop, double marginBottom) GetCellTopBottomMargin(double marginTopScale, double marginBottomScale, IDMFrontCellTypes cellType, IDMFrontCellTypes cellTypeTop, IDMFrontCellTypes cellTypeBottom)
        {
            IDMFrontCellTypes topCategory = IDMFrontCell.GetFrontCellCategoryType((int)cellTypeTop);
            IDMFrontCellTypes bottomCategory = IDMFrontCell.GetFrontCellCategoryType((int)cellTypeBottom);
            (double marginTop, double marginBottom) tuple = GetCellMarginsTopBottomByType(marginTopScale, marginBottomScale, cellType);
            double marginTop = tuple.marginTop;
            double marginBottom = tuple.marginBottom;
            if ((int)cellType >= 0 && (int)cellType < 401 || cellType == IDMFrontCellTypes.F_CONTINUOUS_SOFT_CONTENT_CELL)
            {
                // A ribbed-handle type above removes the top margin. The 1.5 bottom set here is
                // replaced by the next block, which also sees a ribbed-handle type below.
                if (AcceptedInsideCellWidths((int)cellTypeTop))
                {
                    marginTop = 0.0;
                    if (AcceptedInsideCellWidths((int)cellTypeBottom))
                    {
                        marginBottom = 1.5;
                    }
                }
                // A ribbed-handle type below removes the bottom margin. When the cell above is a
                // top-handle or far-bottom-handle category, the top margin becomes 1.5, even if
                // the previous block had set it to 0.
                if (AcceptedInsideCellWidths((int)cellTypeBottom))
                {
                    marginBottom = 0.0;
                    if (topCategory == IDMFrontCellTypes.F_TOP_HANDLE_CELL || topCategory == IDMFrontCellTypes.FD_FAR_BOTTOM_HANDLE_CELL)
                    {
                        marginTop = 1.5;
                    }
                }
                if (topCategory == IDMFrontCellTypes.FD_FAR_CAP_CELL)
                {
                    marginTop = 0.0;
                }
                // Empty upper and continuous soft-content cells also drop their margin toward any
                // cap or far-cap neighbour.
                if (cellType == IDMFrontCellTypes.F_UPPER_EMPTY_CELL || cellType == IDMFrontCellTypes.F_CONTINUOUS_SOFT_CONTENT_CELL)
                {
                    if (topCategory == IDMFrontCellTypes.FD_CAP_CELL || topCategory == IDMFrontCellTypes.FD_FAR_CAP_CELL)
                    {
                        marginTop = 0.0;
                    }
                    if (bottomCategory == IDMFrontCellTypes.FD_CAP_CELL || bottomCategory == IDMFrontCellTypes.FD_FAR_CAP_CELL)
                    {
                        marginBottom = 0.0;
                    }
                }
            }
            return (marginTop: marginTop, marginBottom: marginBottom);
        }
        /// <summary>
        /// Returns false when the database info is missing anywhere along ProductGroup → Series,
        /// when the manufacturer-database check matches, or when the database name matches the
        /// literal below. In every other case it returns true. drawerIndex does not affect the
        /// result.
        /// </summary>
        protected static bool UseAlternativeBoardThickness(IDMObject o, int drawerIndex = 1)
        {
            IDMDatabaseInfo databaseInfo = o.ProductGroup?.Series?.DatabaseInfo;
            if (databaseInfo == null)
            {
                return false;
            }
            if (databaseInfo.Is_BURGER_ManufacturerDB())
            {
                return false;
            }
            if (databaseInfo.Name == "Bauformat Küchen")
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// The height test comes first, so any height under 400 gives 1.5/1.5 whatever the object
        /// type. Otherwise the drawer and appliance case wins over the ceiling and tall-upper case.
        /// For example, an UpperPL at 1600 with a microwave gets 0/4, and without one gets 0/0.
        /// Everything else gets 2/2.
        /// </summary>
        protected static (double topThickness, double bottomThickness) GetBoardThicknesses(IDMObject o, double height)
        {
            double topThickness = 1.0;
            double bottomThickness = 1.0;
            if (height < 400.0)
            {
                bottomThickness = 1.5;
                topThickness = 1.5;
            }
            else if (IsClassicDrawer(o) || (o.BaseType == IDMTypeKeys.UpperPL && (o.EquipmentTypes.Contains(IDMEquipmentTypes.CoffeeDevice) || o.EquipmentTypes.Contains(IDMEquipmentTypes.MicrowaveDevice))))
            {
                topThickness = 0.0;
                bottomThickness = 4.0;
            }
            else if (o.BaseType == IDMTypeKeys.Ceiling || (o.BaseType == IDMTypeKeys.UpperPL && height > 1550.0))
            {
                topThickness = 0.0;
                bottomThickness = 0.0;
            }
            else
            {
                topThickness = 2.0;
                bottomThickness = 2.0;
            }
            return (topThickness, bottomThickness);
        }
        /// <summary>
        /// True for a classic drawer cabinet: a drawer base cabinet or an object with a drawer front.
        /// </summary>
        protected static bool IsClassicDrawer(IDMObject o)
        {
            return o.BaseType == IDMTypeKeys.DrawerBaseCabinet || o.FrontAppearanceType == IDMFrontAppearanceTypes.Drawer;
        }
        /// <summary>
        /// Matches the cell number, as a string, against CellNumber at the top level first. A hit
        /// returns that division with an empty sub-list. Otherwise it returns the first top-level
        /// division that has a child with this number, along with all of that parent's children,
        /// siblings included.
        /// </summary>
        public static (IdmDivision divisionForCellSettings, List<IdmDivision> subDivisions) GetFrontCellItem(List<IdmDivision> mapCellsDivisions, Priteza.Datamodel.Priteza.Datamodel.IDM.IDMFrontCell cell)
        {
            string cellNo = cell.FRONT_CELL_NO.ToString();
            IdmDivision topLevelDivision = mapCellsDivisions.FirstOrDefault((IdmDivision item) => item.CellNumber == cellNo);
            if (topLevelDivision != null)
            {
                return (divisionForCellSettings: mapCellsDivisions.FirstOrDefault((IdmDivision div) => div.CellNumber == cellNo), subDivisions: new List<IdmDivision>());
            }
            IdmDivision parentDivision = mapCellsDivisions.FirstOrDefault((IdmDivision div) => div.SubDivisions.Any((IdmDivision div2) => div2.CellNumber == cellNo));
            List<IdmDivision> divList = parentDivision.SubDivisions;
            return (divisionForCellSettings: parentDivision, subDivisions: divList);
        }
        /// <summary>
        /// Checks before it records. If any sub-cell number is already in alreadyBuilt, the method
        /// returns true and adds nothing. Otherwise it appends every non-null sub-cell number and
        /// returns false, so a second call with the same sub-cells returns true. A null list
        /// returns false and changes nothing.
        /// </summary>
        protected bool CellOrSubCellsAlreadyBuilt(List<string> alreadyBuilt, List<IdmDivision> subCells)
        {
            if (subCells != null && subCells.Any((IdmDivision div) => alreadyBuilt.Contains(div.CellNumber.ToString() ?? "")))
            {
                return true;
            }
            if (subCells != null)
            {
                foreach (IdmDivision subCell in subCells)
                {
                    if (subCell.CellNumber != null)
                    {
                        alreadyBuilt.Add(subCell.CellNumber.ToString() ?? "");
                    }
                }
            }
            return false;
        }
        public static IDMFrontDivisions GetObjectFrontDivisions(IDMObject idmObject)
        {
            if (idmObject == null)
            {
                return null;
            }
            // The values stored under shape keys "b" and "h" become the width and height
            // arguments.
            return GetObjectFrontDivisions(idmObject, GetShapeParameter(idmObject, "b"), GetShapeParameter(idmObject, "h"));
        }

        public static IDMFrontDivisions GetObjectFrontDivisions(IDMObject idmObject, double width, double h)
        {
            if (idmObject == null)
            {
                return null;
            }
            // For databases that match the manufacturer check, the cached divisions on the object
            // are cleared, so they are rebuilt every time instead of reused.
            if (idmObject.ProductGroup.Series.DatabaseInfo.Is_BURGER_ManufacturerDB())
            {
                idmObject.FrontDivisions = null;
            }
            // Resolution order: cached value, then a build from the order number, then the
            // manufacturer database object, then a generated pattern from width and h. The first
            // non-null result wins.
            IDMFrontDivisions frontDivisions = idmObject.FrontDivisions;
            if (frontDivisions == null)
            {
                frontDivisions = CommonClasses.FrontDivisionsBuilder.BuildFrontDivisionsByOrderNumber(idmObject);
            }
            // A built result is written back to the object only in developers mode. The
            // manufacturer-database result below is always written back, even when it is null.
            if (frontDivisions != null && Get.PritezaSettings.CurrentUserSettings.DevelopersMode)
            {
                idmObject.FrontDivisions = frontDivisions;
            }
            if (frontDivisions == null)
            {
                IDMManufacturerDBManager mfgDbManager = IDMDbManager.Instance.GetManufacturerDBManager(idmObject.ProductGroup.Series.DatabaseInfo);
                if (mfgDbManager != null)
                {
                    IDMObject objFromMfgDB = mfgDbManager.GetIDMObject(idmObject.ID);
                    idmObject.FrontDivisions = frontDivisions = objFromMfgDB?.FrontDivisions;
                }
            }
            if (frontDivisions == null)
            {
                frontDivisions = BuildFrontDivisionPattern(idmObject, width, h);
            }
            return frontDivisions;
        }
    }
}
