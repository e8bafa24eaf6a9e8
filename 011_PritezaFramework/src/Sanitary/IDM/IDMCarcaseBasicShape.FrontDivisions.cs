/*
 * Builds the doors and flaps on the front of a carcase, first as a text pattern and then as 3D
 * geometry. BuildFrontDivisionPattern turns the object's front appearance type into a single group
 * with one division. That division holds a definition string of 'Z' rows, optionally split into
 * 'S' widths with [n] cell numbers, plus the matching front cells. BuildFrontGeometry parses the
 * first division into row parts and links them through Previous and Next. It then recomputes
 * margins and heights in AdjustFrontCellMargins, sets locations in SetFrontCellLocations and
 * builds panels in BuildFrontGeometries, in that order, because each step reads fields the one
 * before it wrote. applyDoor and BuildFrontShelves then work on the finished parts to add animated
 * doors and inner shelves.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Design;
using System.Linq;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using Priteza.Datamodel.Priteza.Datamodel.IDM;
using Priteza.Datamodel.Priteza.Datamodel.IDM.Enums;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Geom3D;
using Priteza.Geom3D.Objects3d;
using GalmeRel;
using Priteza.Utils;

namespace Priteza.Framework.Sanitary.IDM
{
    public abstract partial class IDMCarcaseBasicShape
    {
        /// <summary>
        /// Creates the default front layout for a cabinet of the given width and front height h.
        /// Cell 1 is always present; its FRONT_TYPE and handle fields are filled only after the
        /// switch, because the switch cases keep changing frontType and handlePosition, and some
        /// also add cells 2 to 4 and rewrite FRONT_DIVISION_DEF.
        /// </summary>
        public static IDMFrontDivisions BuildFrontDivisionPattern(IDMObject idmObject, double width, double h)
        {
            var divisions = new IDMFrontDivisions();
            // Mirrored shapes take handle sides, hinges and the two widths of shape "20" from the
            // other side.
            bool bRight = IsRightShape(idmObject.CONSTRUCTION_ID);
            IDMFrontGroup group = new IDMFrontGroup();
            divisions.FRONT_GROUP.Add(group);

            double marginBottom = 0;
            double marginTop = 0;
            // A cell count of 1 is passed, so this is multi-cell only when the object's stored
            // FrontDivisions already holds more than one cell.
            bool multiCell = IsMultiCellFront(idmObject, 1);
            // A single-cell front takes its top and bottom margins off the row height here. A
            // multi-cell front keeps the full height, and BuildFrontGeometry subtracts margins per
            // row later.
            if (!multiCell)
            {
                (marginTop, marginBottom) = GetCellMarginByType(1, 1, idmObject, h);
            }


            var lastHeight = h - marginTop - marginBottom;

            // One full-height row holding cell 1. For example, h = 720 with margins 2 and 2 gives
            // "Z716[1]".
            var frontDivision = $"Z{lastHeight}[1]";
            IDMFrontDivision firstDivision = new IDMFrontDivision()
            {
                FRONT_DIVISION_DEF = frontDivision
            };

            IDMFrontCell frontCell = new IDMFrontCell() { FRONT_CELL_NO = 1 };
            int handlePosition = 0;
            // Only FaPull raises this, to 2. It is applied to cell 1 at the end, unless the handle
            // position is 6 or 8.
            int orientation = 1;
            firstDivision.FRONT_CELL.Add(frontCell);
            group.FRONT_DIVISION.Add(firstDivision);

            int frontType = 0;
            switch (idmObject.FrontAppearanceType)
            {
                case IDMFrontAppearanceTypes.FaVerticalStandard:
                case IDMFrontAppearanceTypes.FaVerticalPulled:
                case IDMFrontAppearanceTypes.LattaVerticaleTestata:
                    frontType = 1;
                    handlePosition = 11;
                    // Fronts taller than BaseCabinetWorktopMaxHeight use position 6. Lower fronts
                    // use 1 when there is a worktop or a sink cabinet, and otherwise stay at 11.
                    if (h > BaseCabinetWorktopMaxHeight)
                        handlePosition = 6;
                    else
                    {
                        if (IsCabinetWorktop(idmObject) || idmObject.BaseType == IDMTypeKeys.SinkCabinet)
                            handlePosition = 1;
                    }

                    // bRight is false inside this branch, so the hinge is always set to "L" here.
                    if ((idmObject.CarcaseShapeNumber == "27" || idmObject.CarcaseShapeNumber == "2") && !bRight)
                    {
                        handlePosition = idmObject.BaseType == IDMTypeKeys.LeftCornerCabinet  ? 13 : 3;
                        idmObject.Hinge = bRight ? "R" : "L";
                    }
                    else if (idmObject.CarcaseShapeNumber == "1" && width >= (double)IDMCnst.eLmngFa - 0.01)
                    {
                        // The width is cast to int before halving, so 601.7 gives 601 / 2 = 300
                        // and "Z716(S300[1]S300[2])". Both cells lie in the same row.
                        firstDivision.FRONT_DIVISION_DEF = string.Format("Z{0}(S{1}[1]S{1}[2])", lastHeight, (int)width / 2);

                        IDMFrontCell side = new IDMFrontCell()
                        {
                            FRONT_CELL_NO = 2,
                            FRONT_TYPE = frontType,
                            HANDLE_POSITION_1 = handlePosition,
                        };
                        // Cell 2 copies the handle position before it is shifted. Position 6 on
                        // cell 2 also gets orientation 2, as cell 1 does at the end.
                        if (handlePosition == 6)
                            side.HANDLE_ORIENTATION_1 = 2;
                        // Cell 1 moves two positions along, so 11 becomes 13, 1 becomes 3 and 6
                        // becomes 8. A resulting 8 also takes orientation 2 at the end of the
                        // method.
                        handlePosition += 2;
                        firstDivision.FRONT_CELL.Add(side);
                    }
                    else if (idmObject.CarcaseShapeNumber == "20")
                    {
                        double b = GetShapeParameter(idmObject, "b", -1);
                        double t = GetShapeParameter(idmObject, "t", -1);
                        double b1 = GetShapeParameter(idmObject, "b1", -1);
                        double t1 = GetShapeParameter(idmObject, "t1", -1);
                        // The two door widths are differences of shape parameters, and the pairs
                        // swap for a right-hand shape. For example, t = 500 and t1 = 200 give 300
                        // as the first width on a left shape.
                        double mnsr = bRight ? (b - b1) : (t - t1);
                        double plsr = bRight ? (t - t1) : (b - b1);

                        handlePosition = idmObject.BaseType == IDMTypeKeys.LeftCornerCabinet  ? 13 : 3;
                        firstDivision.FRONT_DIVISION_DEF = string.Format("Z{0}(S{1}[1]S{2}[2])", lastHeight, (int)mnsr, (int)plsr);
                        IDMFrontCell side = new IDMFrontCell()
                        {
                            FRONT_CELL_NO = 2,
                            FRONT_TYPE = frontType,
                            HANDLE_POSITION_1 = handlePosition,
                        };
                        // Cell 2 takes the position two below cell 1's, so 13 becomes 11 and 3
                        // becomes 1.
                        side.HANDLE_POSITION_1 = handlePosition - 2;

                        // With two doors hinged on opposite sides, the object's hinge is set to
                        // "N".
                        idmObject.Hinge = "N";

                        firstDivision.FRONT_CELL.Add(side);
                    }

                    break;
                case IDMFrontAppearanceTypes.FaSpring:
                    frontType = 1;
                    break;
                case IDMFrontAppearanceTypes.FaVerticalPullBandle:
                    frontType = 99;
                    handlePosition = IsCabinetWorktop(idmObject) ? 1 : 11;
                    if (idmObject.BaseType == IDMTypeKeys.SinkCabinet)
                        handlePosition = h < BaseCabinetWorktopMaxHeight ? 1 : 6;
                    break;
                // Two equal rows, with cell 1 below and the glass cell 2 (type 303) above. Each
                // row loses the top margin of row 1 of 2, so lastHeight 700 with a margin of 2
                // gives "Z348[1]Z348[2]".
                case IDMFrontAppearanceTypes.FaSupFissoVetroInfSpingkit:
                {
                    frontType = 302;
                    double glassMargin = 0;
                    if (!multiCell)
                        (glassMargin, _) = GetCellMarginByType(1, 2, idmObject, h);
                    
                    firstDivision.FRONT_DIVISION_DEF = $"Z{lastHeight / 2.0 - glassMargin}[1]Z{lastHeight / 2.0 - glassMargin}[2]";
                    IDMFrontCell glassCell = new IDMFrontCell()
                    {
                        FRONT_CELL_NO = 2,
                        FRONT_TYPE = 303
                    };

                    firstDivision.FRONT_CELL.Add(glassCell);


                    handlePosition = 12;
                    break;
                }
                case IDMFrontAppearanceTypes.FaSpingkitVertical:
                    frontType = 301;
                    handlePosition = 12;
                    break;
                case IDMFrontAppearanceTypes.FaRibaltabile:
                    frontType = 101;
                    handlePosition = 2;
                    break;
                case IDMFrontAppearanceTypes.FaPull:
                    frontType = 201;
                    // Above BaseCabinetWorktopMaxHeight the handle position is 7, otherwise 2.
                    handlePosition = h > BaseCabinetWorktopMaxHeight ? 7 : 2;
                    // Shape "2" uses a threshold of 300 on its "b" parameter and every other shape
                    // uses 200. Below the threshold the handle orientation becomes 2.
                    int th = idmObject.CarcaseShapeNumber == "2" ? 300 : 200;
                    if (GetShapeParameter(idmObject, "b", -1) < th)
                    {
                        orientation = 2;
                    }
                    break;
                case IDMFrontAppearanceTypes.FaRibaltabileSenzaManiglie:
                    frontType = 201;
                    handlePosition = 2;
                    double marginTopTmp = 0;
                    var m = GetCellMarginByType(1, 2, idmObject, h);
                    if (!multiCell)
                        marginTopTmp = m.marginTop;

                    // The upper glass row is 142 high. For a multi-cell front it also gets the
                    // row-1-of-2 top margin; the outer marginTop is still 0 there, since the first
                    // margin lookup was skipped.
                    double glassHeight = multiCell ? 142 + m.marginTop + marginTop : 142;
                    // For a single-cell front the lower row loses twice that top margin. For
                    // example, lastHeight 700 with marginTopTmp 2 gives "Z554[1]Z142[2]".
                    firstDivision.FRONT_DIVISION_DEF =
                        $"Z{lastHeight - glassHeight - 2*marginTopTmp}[1]Z{glassHeight}[2]";

                    IDMFrontCell glassRibaltabileSenzaManiglie = new IDMFrontCell()
                    {
                        FRONT_CELL_NO = 2,
                        FRONT_TYPE = 101,
                        HANDLE_POSITION_1 = 2
                    };
                    firstDivision.FRONT_CELL.Add(glassRibaltabileSenzaManiglie);
                    break;


                case IDMFrontAppearanceTypes.FaApertura2AntaSp:
                {
                    frontType = 1;
                    // lowWithWorktop picks the lower handle positions (1 and 3) over 6 and 8 for
                    // both the single door and the split doors.
                    bool lowWithWorktop = h < BaseCabinetWorktopMaxHeight && IsCabinetWorktop(idmObject);
                    handlePosition = lowWithWorktop ? 1 : 6;
                    double flapMarginTop = 0;
                    var flapMargins = GetCellMarginByType(1, 2, idmObject, h);
                    if (!multiCell)
                        flapMarginTop = flapMargins.marginTop;

                    // The flap row is 142 high, and for a multi-cell front it is widened by
                    // margins in the same way as the glass row above.
                    double flapHeight = multiCell ? 142 + flapMargins.marginTop + marginTop : 142;

                    // A wide shape "1" becomes two rows of two equal halves: doors 1 and 2 below,
                    // and flaps 3 and 4 (type 101, handle 2) above.
                    if (idmObject.CarcaseShapeNumber == "1" && width >= (double)IDMCnst.eLmngFa - 0.01)
                    {
                        // For example, lastHeight 700, width 600 and a flap margin of 2 give
                        // "Z554(S300[1]S300[2])Z142(S300[3]S300[4])".
                        firstDivision.FRONT_DIVISION_DEF = string.Format("Z{0}(S{1}[1]S{1}[2])Z{2}(S{1}[3]S{1}[4])",
                            lastHeight - flapHeight - 2 * flapMarginTop, (int)width / 2, flapHeight);
                        // Cell 1 gets 3 or 8 while cell 2 keeps 1 or 6, the same two-step shift as
                        // the plain vertical split.
                        handlePosition = lowWithWorktop ? 3 : 8;
                        IDMFrontCell side = new IDMFrontCell()
                        {
                            FRONT_CELL_NO = 2,
                            FRONT_TYPE = frontType,
                            HANDLE_POSITION_1 = lowWithWorktop ? 1 : 6,
                        };
                        if (!lowWithWorktop)
                            side.HANDLE_ORIENTATION_1 = 2;
                        firstDivision.FRONT_CELL.Add(side);

                        IDMFrontCell flapLeft = new IDMFrontCell()
                        {
                            FRONT_CELL_NO = 3,
                            FRONT_TYPE = 101,
                            HANDLE_POSITION_1 = 2,
                        };
                        firstDivision.FRONT_CELL.Add(flapLeft);

                        IDMFrontCell flapRight = new IDMFrontCell()
                        {
                            FRONT_CELL_NO = 4,
                            FRONT_TYPE = 101,
                            HANDLE_POSITION_1 = 2,
                        };
                        firstDivision.FRONT_CELL.Add(flapRight);
                    }
                    else if (idmObject.BaseType == IDMTypeKeys.BaseCabinet)
                    {
                        // A base cabinet puts the door in row 1 at the bottom and the flap in row
                        // 2 on top. This layout subtracts the flap margin only once.
                        firstDivision.FRONT_DIVISION_DEF =
                            $"Z{lastHeight - flapHeight - flapMarginTop}[1]Z{flapHeight}[2]";

                        IDMFrontCell flapCell = new IDMFrontCell()
                        {
                            FRONT_CELL_NO = 2,
                            FRONT_TYPE = 101,
                            HANDLE_POSITION_1 = 2
                        };
                        firstDivision.FRONT_CELL.Add(flapCell);
                    }
                    else
                    {
                        // In the remaining cases the flap comes first and sits at the bottom, so
                        // cell 1 becomes a type 101 flap. The handled door moves to cell 2, which
                        // takes the handle position worked out above.
                        frontType = 101;
                        firstDivision.FRONT_DIVISION_DEF =
                            $"Z{flapHeight}[1]Z{lastHeight - flapHeight - flapMarginTop}[2]";

                        IDMFrontCell side = new IDMFrontCell()
                        {
                            FRONT_CELL_NO = 2,
                            FRONT_TYPE = 1,
                            HANDLE_POSITION_1 = handlePosition,
                        };
                        if (handlePosition == 6)
                            side.HANDLE_ORIENTATION_1 = 2;
                        // The flap in cell 1 gets handle position 2. Position 6 now belongs only
                        // to cell 2, so cell 1 gets no orientation change at the end.
                        handlePosition = 2;
                        firstDivision.FRONT_CELL.Add(side);
                    }
                    break;
                }
                case IDMFrontAppearanceTypes.LattaVerticale:
                case IDMFrontAppearanceTypes.LattaOrizzontale:
                    frontType = 201;
                    handlePosition = idmObject.BaseType == IDMTypeKeys.SinkCabinet ? 7 : 2;
                    break;
                case IDMFrontAppearanceTypes.VuotoNonMontatoManiglia:
                    frontType = 751;
                    break;
            }

            // An info station overrides whatever type the switch chose for cell 1, and sets its
            // PARAMETER_1 to 1.
            if (idmObject.TypeKeyClass == IDMTypeKeyClass.InfoStation)
            {
                frontType = 551;
                frontCell.PARAMETER_1 = 1;
            }

            frontCell.FRONT_TYPE = frontType;

            // A handle position of 0 means no handle, so the handle fields stay unset.
            if (handlePosition>0)
            {
                frontCell.HANDLE_POSITION_1 = handlePosition;
                // Positions 6 and 8 force orientation 2 and return at once, so an orientation from
                // FaPull is never applied to them.
                if (handlePosition == 6 || handlePosition == 8)
                {
                    frontCell.HANDLE_ORIENTATION_1 = 2;
                    return divisions;
                }
                if (orientation > 1)
                    frontCell.HANDLE_ORIENTATION_1 = orientation;
            }

            return divisions;
        }

        /// <summary>
        /// Converts the division pattern into one part per row, with its geometry already built. It
        /// returns null when there is no pattern or no first division, and an empty list when the
        /// definition string is null.
        /// </summary>
        protected List<IDMFrontDivisionPart> BuildFrontGeometry(
            IDMObject idmObject,
            IDMFrontDivisions idmFrontGeometries,
            double heightOfFront,
            double widthOfFront,
            Point2D frontStartPoint,
            Vector2D directionOfFillers,
            double plateThickness)
        {

            if (idmFrontGeometries == null)
                return null;

            // Only the first division of the first group is ever laid out.
            var frontDiv = idmFrontGeometries.FRONT_GROUP.FirstOrDefault()?.FRONT_DIVISION.FirstOrDefault();
            if (frontDiv == null)
                return null;

            List<IDMFrontDivisionPart> frontDivGeometryParts = new List<IDMFrontDivisionPart>();
            if (frontDiv.FRONT_DIVISION_DEF == null)
                return frontDivGeometryParts;

            IDMMaterialData materialData = IDMMaterialBuilder.Instance.GetFrontMaterialData(idmObject);


            var divisions = ParseFrontDivisions(frontDiv.FRONT_DIVISION_DEF, 'Z');
            // The number of rows is the number of 'Z' tokens. GetCellMarginByType uses this count to
            // treat the first and last rows differently.
            int frontCellCount = frontDiv.FRONT_DIVISION_DEF.Count(c => c == 'Z');

            var processed = new List<string>();
            double currentCellPosition = 0;
            int divIndex = 0;
            double realDivHeightOfFront = 0;

            // Multi-cell here counts the cells of this division, so a two-door single row also
            // subtracts margins per row below.
            bool multiCell = IsMultiCellFront(idmObject, frontDiv.FRONT_CELL.Count);

            IDMFrontDivisionPart prev = null;

            foreach (var frontCell in frontDiv.FRONT_CELL)
            {
                (IdmDivision divHeight, List<IdmDivision> divWidths) frontCellItem = GetFrontCellItem(divisions, frontCell);

                // A cell number that does not appear in the definition string gets no geometry.
                if (frontCellItem.divHeight == null)
                {
                    continue;
                }

                // Every cell in a split row maps to the same row, and the whole row is built at
                // its first cell. Later cells of that row are skipped here.
                if (CellOrSubCellsAlreadyBuilt(processed, frontCellItem.divWidths))
                {
                    continue;
                }

                // divIndex counts rows actually built, starting at 1. It differs from the cell
                // number whenever a row holds several cells.
                divIndex++;

                double height = frontCellItem.divHeight.Length;

                var (marginTop, marginBottom) = GetCellMarginByType(divIndex, frontCellCount, idmObject, heightOfFront);
                double margineLeftRight = FrontMarginLeftRight;

                // Wall cabinets deeper than four board thicknesses (64) have fronts with no side
                // gap.
                if (idmObject.TypeKeyClass == IDMTypeKeyClass.WallCabinet && idmObject.Thickness > IDMCnst.eThckCbnt * 4)
                {
                    margineLeftRight = 0;
                }

                if (idmObject.BaseType == IDMTypeKeys.EndSideWallCabinet)
                {
                    // With a null TypeKey or null EquipmentTypes the comparison is null == 0,
                    // which is false, so the side gap is kept. Only an empty equipment list
                    // removes it.
                    if (idmObject.TypeKey?.EquipmentTypes?.Count == 0)
                    {
                        margineLeftRight = 0;
                    }
                }


                // For a single-cell front the pattern already took the margins off the row height,
                // so the cell uses the whole row.
                double cellHeight = multiCell ? height - marginTop - marginBottom : height;
                if (frontCellItem.divWidths.Any())
                {


                    // A split row becomes one row part with a geometry sub-item per cell, all
                    // sharing the row's height, margins and vertical position.
                    IDMFrontDivisionRowPart rowPart = new IDMFrontDivisionRowPart();
                    double horizontalShift = 0;
                    foreach (IdmDivision rowDiv in frontCellItem.divWidths)
                    {
                        // Each sub-width carries its own cell number, which is looked up in the
                        // division's cell list.
                        IDMFrontCell rowFrontCell = GetFrontCell(frontDiv, rowDiv.CellNumber);

                        IDMFrontDivisionGeometryPart rowGeomPart = new IDMFrontDivisionGeometryPart()
                        {
                            CurrentCellPosition = currentCellPosition,
                            Height = height,
                            CellHeight = cellHeight,
                            FrontCell = rowFrontCell,
                            DivisionItem = frontCellItem.divHeight,
                            MarginTop = marginTop,
                            MarginBottom = marginBottom,
                            MargineLeftRight = margineLeftRight,
                            HorizontalShift = horizontalShift,
                            DivisionLength = rowDiv.Length,
                            Previous = prev,
                            FRONT_Cell_NO = rowFrontCell.FRONT_CELL_NO,

                        };

                        rowPart.SubItems.Add(rowGeomPart);

                        // Each sub-cell starts where the one before it ended, so "S300[1]S300[2]"
                        // gives horizontal shifts of 0 and 300.
                        horizontalShift += rowDiv.Length;
                    }

                    frontDivGeometryParts.Add(rowPart);
                    prev = rowPart;
                }
                else
                {

                    (double marginBottom, double marginTop) t = GetCellMarginsTopBottomByType(marginBottom, marginTop, frontCell.FrontCellType);
                    marginBottom = t.marginBottom;
                    marginTop = t.marginTop;
                    cellHeight = multiCell ? height - marginTop - marginBottom : height;

                    IDMFrontDivisionGeometryPart part = new IDMFrontDivisionGeometryPart()
                    {
                        CurrentCellPosition = currentCellPosition,
                        Height = height,
                        CellHeight = cellHeight,
                        FrontCell = frontCell,
                        DivisionItem = frontCellItem.divHeight,
                        MarginTop = marginTop,
                        MarginBottom = marginBottom,
                        MargineLeftRight = margineLeftRight,
                        DivisionLength = widthOfFront,
                        Previous = prev,
                        FRONT_Cell_NO = frontCell.FRONT_CELL_NO,
                    };

                    frontDivGeometryParts.Add(part);
                    prev = part;
                }

                // Rows stack from the bottom up. For a multi-cell front each row advances by its
                // full height, because cellHeight plus both margins equals height.
                currentCellPosition += cellHeight + marginBottom + marginTop;
                realDivHeightOfFront += height;
            }

            // Next must be linked before AdjustFrontCellMargins runs, because that method reads
            // the type of the following row.
            for (int i = 0; i < frontDivGeometryParts.Count - 1; i++)
            {
                frontDivGeometryParts[i].Next = frontDivGeometryParts[i + 1];
            }

            // These three calls must stay in this order. Margins fix each row's heights and
            // positions, locations fix each cell's place in the plan, and geometry building reads
            // both.
            AdjustFrontCellMargins(idmObject, frontDivGeometryParts);

            SetFrontCellLocations(frontDivGeometryParts, frontStartPoint, directionOfFillers);

            BuildFrontGeometries(idmObject, frontDivGeometryParts, plateThickness);
            return frontDivGeometryParts;
        }

        /// <summary>
        /// Recomputes each row's margins from its own cell type and the types of the rows below and
        /// above, then restacks the vertical positions from 0.
        /// </summary>
        private void AdjustFrontCellMargins(IDMObject idmObject, List<IDMFrontDivisionPart> frontDivGeometryParts)
        {
            // Here the count passed is the number of rows, not the number of cells.
            bool multiCell = IsMultiCellFront(idmObject, frontDivGeometryParts.Count);
            IDMFrontCellTypes previousType = IDMFrontCellTypes.NotSet;
            double currentCellPosition = 0;
            foreach (var part in frontDivGeometryParts)
            {
                // The row's first cell decides the margins for every cell in the row.
                IDMFrontDivisionGeometryPart item = part.GetFrontCellItems().FirstOrDefault();

                var nextItemType = part.Next != null
                    ? part.Next.GetFrontCellItems().FirstOrDefault().FrontCell.FrontCellType
                    : IDMFrontCellTypes.NotSet;

                IDMFrontCell frontCell = item.FrontCell;
                (double marginBottom, double marginTop) =
                    GetCellTopBottomMargin(item.MarginBottom, item.MarginTop, frontCell.FrontCellType, previousType, nextItemType);

                // apply adjusted margins to all connected cells
                foreach (var geometryPart in part.GetFrontCellItems())
                {
                    geometryPart.MarginBottom = marginBottom;
                    geometryPart.MarginTop = marginTop;
                    geometryPart.CellHeight = multiCell
                        ? item.Height - item.MarginTop - item.MarginBottom
                        : item.Height;
                    geometryPart.CurrentCellPosition = currentCellPosition;
                }

                currentCellPosition += item.CellHeight + item.MarginTop + item.MarginBottom;
                previousType = frontCell.FrontCellType;
            }
        }

        /// <summary>
        /// Places each cell in the plan by moving its horizontal shift along the front's direction.
        /// The height is handled separately, through CurrentCellPosition.
        /// </summary>
        private void SetFrontCellLocations(List<IDMFrontDivisionPart> frontDivGeometryParts, Point2D frontStartPoint, Vector2D dirVector)
        {

            foreach (var divPart in frontDivGeometryParts)
            {
                foreach (IDMFrontDivisionGeometryPart part in divPart.GetFrontCellItems())
                {
                    part.CellLocation = frontStartPoint + part.HorizontalShift * dirVector;

                    part.Direction = dirVector;
                }
            }
        }

        /// <summary>
        /// Builds one front panel per cell, lifts it to its row height and stores it in
        /// FrontGeometry.
        /// </summary>
        protected virtual void BuildFrontGeometries(IDMObject idmObject, List<IDMFrontDivisionPart> frontDivGeometryParts, double plateThickness)
        {

            IDMMaterialData doorMaterialData = IDMMaterialBuilder.Instance.GetFrontMaterialData(idmObject);

            // The texture offset grows by one row height per row, so the texture continues from
            // one row to the next.
            double textureOffset = 0;
            // This is true for any class other than BaseCabinet. Base cabinets handle side gaps
            // per cell position below.
            bool nonStandardAluminiumTexture =
                idmObject.TypeKeyClass != IDMTypeKeyClass.BaseCabinet;

            foreach (var divPart in frontDivGeometryParts)
            {
                IList<IDMFrontDivisionGeometryPart> items = divPart.GetFrontCellItems();
                doorMaterialData.TextureOffset = textureOffset;
                double maxHeight = 0;
                for (var index = 0; index < items.Count; index++)
                {
                    IDMFrontDivisionGeometryPart part = items[index];
                    maxHeight = part.Height;
                    IDMFrontCell te = part.FrontCell;

                    // On a base cabinet the leftmost cell starts right at the cell's location.
                    // Every other cell is pushed in by the side gap.
                    double marginLeftRight = index == 0 && !nonStandardAluminiumTexture
                        ? 0
                        : part.MargineLeftRight;

                    Point2D plateStartPoint = part.CellLocation +
                                              marginLeftRight *
                                              part.Direction;

                    double plateZStart = part.CurrentCellPosition +
                                         part.MarginBottom;

                    double doorHeight = part.CellHeight;

                    // This category gets a panel a quarter of the cell height, rounded down,
                    // placed at the top of the cell. For example, a cell height of 554 gives a
                    // panel 138 high that starts 416 above the cell's bottom margin.
                    if (te != null && te.FrontCellCategoryType == IDMFrontCellTypes.RibaltabilSenzaManiglie)
                    {
                        doorHeight = System.Math.Floor(doorHeight / 4);
                        plateZStart = part.CurrentCellPosition +
                                      part.MarginBottom + part.CellHeight - doorHeight;

                    }

                    // do not subtract if width is only one, use full width
                    double plateWidth = 2 * part.MargineLeftRight;

                    // A base cabinet with a single cell keeps its full width, and edge cells lose
                    // one gap. For example, two 300 cells with a gap of 1 give panels from 0 to
                    // 299 and from 301 to 600.
                    if (!nonStandardAluminiumTexture)
                    {
                        if (items.Count == 1)
                        {
                            plateWidth = 0;
                        }
                        else if (index == 0 || index == items.Count - 1)
                        {
                            plateWidth = part.MargineLeftRight;
                        }
                    }

                    Segment2D pOutline = new Segment2D(plateStartPoint,
                        plateStartPoint +
                        (part.DivisionLength - plateWidth) * part.Direction);

                    // The inner face lies plateThickness behind the outline, along the negated
                    // normal of the direction.
                    Vector2D perpVector =
                        -part.Direction.Normal();

                    Segment2D pInnerSegment = new Segment2D(pOutline.P1 + plateThickness * perpVector,
                        pOutline.P2 + plateThickness * perpVector);

                    Object3D frontPiece = FrontPanelBuilder.BuildFrontPanel(
                        idmObject,
                        te.FrontCellType,
                        pOutline,
                        pInnerSegment,
                        doorHeight,
                        doorMaterialData,
                        70);

                    // Panels are built at height 0 and moved up here. The transform is then
                    // compiled into the panel.
                    frontPiece.Transform = Matrix4D.BuildTranslation(0, 0, plateZStart);
                    frontPiece.CompileTransform();

                    part.FrontGeometry = frontPiece;
                }

                textureOffset += maxHeight;
            }
        }

        /// <summary>
        /// Collects the static geometry of every cell in frontTransformedGeometry, and returns an
        /// animated part for each cell that CreateAnimatedFrontPart can animate.
        /// </summary>
        protected List<TransformableObject3DPart> applyDoor(
            List<IDMFrontDivisionPart> frontDivGeometryParts,
            IDMObject idmObject,
            Object3DGroup frontTransformedGeometry,
            Vector2D hingeOpenOffset = new Vector2D(),
            double openAngle = System.Math.PI / 2)
        {
            List<TransformableObject3DPart> connections = new List<TransformableObject3DPart>();
            foreach (var frontDivPart in frontDivGeometryParts)
            {
                foreach (IDMFrontDivisionGeometryPart part in frontDivPart.GetFrontCellItems())
                {
                    frontTransformedGeometry.Children.Add(part.GetStaticGeometry());

                    // Cells that are ConnectedTo another cell get no animated part of their own.
                    if (part.ConnectedTo == null)
                    {
                        // if no anchor 
                        if (hingeOpenOffset.IsZero())
                        {
                            hingeOpenOffset = new Vector2D(0, System.Math.Max(60, part.CellLocation.Y -
                                                                           60 - GetCabinetShift(idmObject).Y));
                        }

                        TransformableObject3DPart connection = CreateAnimatedFrontPart(
                            part,
                            idmObject,
                            new Vector3D(part.Direction, 0),
                            hingeOpenOffset,
                            openAngle
                        );

                        if (connection != null)
                        {
                            // The tag carries the division part's cell number, so the animated
                            // object can be matched back to its cell.
                            connection.Object3D.Tag = frontDivPart.FRONT_Cell_NO;

                            connections.Add(connection);

                            IDMFrontDivisionGeometryPart previousItem = part.Previous
                                ?.GetFrontCellItems()
                                ?.FirstOrDefault();

                            // Only a row below whose first cell is one of these types, and which
                            // already has its own animated part, can be chained.
                            TransformableObject3DPart previousConnection =
                                previousItem != null
                                && (previousItem.FrontCell.FrontCellType == IDMFrontCellTypes.VuotoMaterassino
                                    || previousItem.FrontCell.FrontCellType == IDMFrontCellTypes.VuotoMaterassinoVetro
                                    || previousItem.FrontCell.FrontCellCategoryType == IDMFrontCellTypes.UltraGloss)
                                    ? previousItem.TransformableObject3DPart
                                    : null;

                            if (previousConnection != null
                                && (part.FrontCell.FrontCellType == IDMFrontCellTypes.VanoVetroMaterassinoUlterioreDestro
                                    || part.FrontCell.FrontCellType == IDMFrontCellTypes.VanoVetroMaterassinoUlterioreSinistro)
                                )
                            {
                                // The lower part is made a child of this part's connection, so the
                                // two move together when this front opens.
                                previousConnection.SetParentPart(connection);
                            }
                        }
                        else if (part.FrontCell.FrontCellCategoryType != IDMFrontCellTypes.InsertKettle
                                 && part.FrontCell.FrontCellCategoryType != IDMFrontCellTypes.DishwashMid
                                 && part.FrontCell.FrontCellCategoryType != IDMFrontCellTypes.Preparation_sink
                                 && idmObject.TypeKeyClass != IDMTypeKeyClass.InfoStation)
                        {
                            // static
                            frontTransformedGeometry.Children.Add(
                                part.GetAnimatedGeometry()
                            );
                        }

                    }
                }
            }

            return connections;
        }

        /// <summary>
        /// Adds shelf geometry inside fronts whose cells have PARAMETER_1 above 0. The value is
        /// handed to BuildShelfGroup along with a height and a base height covering the cell and
        /// its connected cells.
        /// </summary>
        protected void BuildFrontShelves(List<IDMFrontDivisionPart> frontDivGeometryParts, IDMObject idmObject,
            IDMMaterialData doorMaterialData, double plateThickness,
            Shape leafOutline, Shape wingOutline)
        {
            bool glassMaterial = idmObject.FrontAppearanceType == IDMFrontAppearanceTypes.FaVerticalPullBandle;
            foreach (var divPart in frontDivGeometryParts)
            {
                IList<IDMFrontDivisionGeometryPart> divisionGeometryParts = divPart.GetFrontCellItems();
                for (int index = 0; index < divisionGeometryParts.Count; index++)
                {
                    IDMFrontDivisionGeometryPart part = divisionGeometryParts[index];
                    // Once a shelf front type has been seen, glass material stays on for every
                    // later cell, and so does a 6 mm shelf thickness.
                    glassMaterial = glassMaterial || IsShelfFrontType(part.FrontCell.FRONT_TYPE);

                    if (divisionGeometryParts.Count > 1)
                    {
                        // In a split row only the leftmost cell, with a shift below 1, builds the
                        // shelves, so they are not built twice.
                        if (part.HorizontalShift < 1 && part.FrontCell.PARAMETER_1 > 0 &&
                            (part.FrontCell.FrontCellCategoryType == IDMFrontCellTypes.UltraGloss || part.FrontCell.FrontCellCategoryType == IDMFrontCellTypes.SpingkitVertical))
                        {
                            double height = part.Height;
                            foreach (var connectedCell in part.ConnectedCells)
                            {
                                height += connectedCell.Height;
                            }

                            // The shelf group starts at the lowest of the cell and its connected
                            // cells.
                            double z = part.CurrentCellPosition;
                            foreach (var connectedCell in part.ConnectedCells)
                            {
                                if (z > connectedCell.CurrentCellPosition)
                                    z = connectedCell.CurrentCellPosition;
                            }

                            IDMMaterialData innerData = glassMaterial
                                ? IDMMaterialBuilder.Instance.GetGlassMaterialData()
                                : doorMaterialData;

                            part.ShelveGeometry = BuildShelfGroup(part.FrontCell.PARAMETER_1, height, leafOutline,
                                innerData, z, glassMaterial
                                    ? 6
                                    : plateThickness);
                        }
                    }
                    else if (part.FrontCell.FrontCellType == IDMFrontCellTypes.DishwashMid)
                    {
                        // A mid dishwasher front uses the wing outline, door material and a fixed
                        // framing width of 16 instead of the plate thickness.
                        double glassFramingWidth = 16;

                        double z = part.CurrentCellPosition;
                        part.ShelveGeometry = BuildShelfGroup(part.FrontCell.PARAMETER_1, part.Height, wingOutline,
                            doorMaterialData, z,
                            glassFramingWidth);
                    }
                    else if (part.FrontCell.PARAMETER_1 > 0)
                    {
                        if (part.FrontCell.FrontCellCategoryType == IDMFrontCellTypes.UltraGloss
                            || part.FrontCell.FrontCellCategoryType == IDMFrontCellTypes.RibaltabilSenzaManiglie)
                        {
                            IDMMaterialData innerData = glassMaterial
                                ? IDMMaterialBuilder.Instance.GetGlassMaterialData()
                                : doorMaterialData;

                            double height = part.Height;
                            foreach (var connectedCell in part.ConnectedCells)
                            {
                                height += connectedCell.Height;
                            }

                            double z = part.CurrentCellPosition;
                            foreach (var connectedCell in part.ConnectedCells)
                            {
                                if (z > connectedCell.CurrentCellPosition)
                                    z = connectedCell.CurrentCellPosition;
                            }

                            part.ShelveGeometry = BuildShelfGroup(part.FrontCell.PARAMETER_1, height, leafOutline,
                                innerData, z, glassMaterial
                                    ? 6
                                    : plateThickness);
                        }
                        else if (part.FrontCell.FrontCellCategoryType == IDMFrontCellTypes.SpingkitVertical)
                        {
                            IDMMaterialData innerData = glassMaterial
                                ? IDMMaterialBuilder.Instance.GetGlassMaterialData()
                                : doorMaterialData;

                            double height = part.Height;
                            double z = part.CurrentCellPosition;
                            IDMFrontDivisionGeometryPart prev = part;
                            // Walks down the Previous chain for as long as the earlier parts are
                            // single-cell geometry parts. Each earlier SpingkitVertical cell that
                            // is not above z lowers the start height and adds to the height.
                            while (prev.Previous != null && prev.Previous is IDMFrontDivisionGeometryPart)
                            {
                                prev = (IDMFrontDivisionGeometryPart)prev.Previous;
                                if (prev.FrontCell.FrontCellCategoryType == IDMFrontCellTypes.SpingkitVertical)
                                {
                                    // A matching cell that starts above the current z ends the
                                    // walk.
                                    if (z < prev.CurrentCellPosition)
                                        break;
                                    height += part.Height;
                                    z = prev.CurrentCellPosition;
                                }
                            }

                            part.ShelveGeometry = BuildShelfGroup(part.FrontCell.PARAMETER_1, height, leafOutline,
                                innerData, z, glassMaterial
                                    ? 6
                                    : plateThickness);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Carcase constants in mm: board thickness of the carcase, and the width from which a
        /// single-door front is split into two doors.
        /// </summary>
        protected static class IDMCnst
        {
            public const int eThckCbnt = 16;
            public const int eLmngFa = 600;
        }

        /// <summary>
        /// Gap in mm that a front leaves on its left and right side (as on inner top and bottom edges).
        /// </summary>
        protected static double FrontMarginLeftRight => 1.0;

        /// <summary>
        /// A front is multi-cell when it has more than one cell, or when the object's stored front
        /// division has; each cell then carries its own margins.
        /// </summary>
        protected static bool IsMultiCellFront(IDMObject idmObject, int cellCount)
        {
            // If FrontDivisions or any link in the chain is null, the lifted comparison is false,
            // so only the cellCount test counts.
            return cellCount > 1 ||
                   idmObject.FrontDivisions?.FRONT_GROUP.FirstOrDefault()?.FRONT_DIVISION.FirstOrDefault()?.FRONT_CELL.Count > 1;
        }

        /// <summary>
        /// True when the cabinet carries a worktop.
        /// </summary>
        protected static bool IsCabinetWorktop(IDMObject idmObject)
        {
            return GetWorktop(idmObject) != null;
        }
    }
}
