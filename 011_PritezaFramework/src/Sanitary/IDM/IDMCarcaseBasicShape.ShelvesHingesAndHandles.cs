/*
 * Builds the per-cell 3D parts of a carcase front: shelves, horizontal partition plates, separator
 * shelves, inside-carcase handles, front handles and opening animations. It also works out hinge
 * sides and links handle-less doors to a neighbouring door that has a handle. Each protected
 * method walks the rows (division parts) and the front cell items in each row, and writes its
 * result onto those items: geometry, HingesPositionType, HandlePositionID, ConnectedCells and
 * ConnectedTo. GetColumnParts rewrites Previous and Next on every call, so code reading those
 * links sees the column gathered last. The door links then decide separator shelves, the door
 * pivot for hinges on both sides, and which geometry is animated together.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Priteza.Datamodel.Priteza.Datamodel.IDM;
using Priteza.Datamodel.Priteza.Datamodel.IDM.Enums;
using Priteza.Datamodel.Priteza.Datamodel.Sani;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Geom3D;
using Priteza.Geom3D.Objects3d;
using Priteza.Datamodel.Sani;



namespace Priteza.Framework.Sanitary.IDM
{
	public abstract partial class IDMCarcaseBasicShape
	{
		/// <summary>
		/// Builds shelf geometry for cells of type Shelf. In a row with several cells, a shelf is
		/// built only for a cell that is not first in the row and whose left neighbour is not a
		/// cell space. industrialOrShelfFront is computed here but never read.
		/// </summary>
		protected void BuildShelvesGeometry(List<IDMFrontDivisionPart> frontDivisions, IDMObject idmObject, IDMMaterialData materialData, Shape shape)
		{
			bool industrialOrShelfFront = idmObject.FrontAppearanceType == IDMFrontAppearanceTypes.IndustrialLook;
			// Rows are visited in list order, and the cells of each row by index, so the
			// left-neighbour test can use i - 1.
			using (List<IDMFrontDivisionPart>.Enumerator enumerator = frontDivisions.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					IDMFrontDivisionPart part = enumerator.Current;
					IList<IDMFrontDivisionGeometryPart> frontCellItems = part.GetFrontCellItems();
					for (int i = 0; i < frontCellItems.Count; i++)
					{
						IDMFrontDivisionGeometryPart geometryPart = frontCellItems[i];
						if (geometryPart.FrontCell.FrontCellType == IDMFrontCellTypes.Shelf)
						{
							industrialOrShelfFront = (industrialOrShelfFront || this.IsShelfFrontType(geometryPart.FrontCell.FRONT_TYPE));
							if (frontCellItems.Count > 1)
							{
								// Worked case for a row Shelf, X, Shelf, where X's category is
								// CellSpace: index 0 is skipped as the first cell, index 1 is not
								// a Shelf, and index 2 is skipped because its left neighbour is
								// CellSpace. That row gets no shelf.
								if (i > 0 && frontCellItems[i - 1].FrontCell.FrontCellCategoryType != IDMFrontCellTypes.CellSpace)
								{
									double divisionLength = geometryPart.Height;
									// When the cell is taller than it is wide, the texture is
									// turned by 90° (π/2) while BuildShelfGroup runs and then restored. The
									// subtraction and the addition must stay paired, or the
									// rotation leaks into later cells through the shared
									// materialData.
									double textureTurn = (divisionLength > geometryPart.DivisionLength) ? 1.5707963267948966 : 0.0;
									materialData.TextureAllignment -= textureTurn;
									// The start lies Height - 16 below the cell position. For
									// example, position 800 and Height 300 give 516. The
									// single-cell branch uses the same formula.
									double shelfStart = geometryPart.CurrentCellPosition - (geometryPart.Height - 16.0);
									Rectangle2D rectangle2D = shape.GetBounds();
									// The bounds take the cell's X and DivisionLength but the
									// whole outline's Y and Height. BuildShelfGroup is therefore
									// limited to this cell's column instead of the full shape.
									Rectangle2D columnBounds = new Rectangle2D(geometryPart.CellLocation.X, rectangle2D.Y, geometryPart.DivisionLength, rectangle2D.Height);
									// Height is passed both as the second argument and as
									// divisionLength. Only this cell's ShelveGeometry is written,
									// and its row neighbours are left untouched.
									geometryPart.ShelveGeometry = this.BuildShelfGroup(geometryPart.FrontCell.PARAMETER_1, geometryPart.Height, columnBounds, materialData, shelfStart, divisionLength);
									materialData.TextureAllignment += textureTurn;
								}
							}
							else
							{
								double divisionLength = geometryPart.Height;
								double shelfStart = geometryPart.CurrentCellPosition - (geometryPart.Height - 16.0);
								// A row with a single cell gets its shelf over the whole shape,
								// with no column clipping and no texture turn.
								geometryPart.ShelveGeometry = this.BuildShelfGroup(geometryPart.FrontCell.PARAMETER_1, geometryPart.Height, shape, materialData, shelfStart, divisionLength);
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Matches FRONT_TYPE against a fixed list of codes. Any other value, including zero or a
		/// negative number, gives false.
		/// </summary>
		private bool IsShelfFrontType(int frontParameter1)
		{
			return frontParameter1 == 99 || frontParameter1 == 51 || frontParameter1 == 54 || frontParameter1 == 55 || frontParameter1 == 353 || frontParameter1 == 352 || frontParameter1 == 351 || frontParameter1 == 752;
		}

        /// <summary>
        /// Builds horizontal partition plates and separator shelves between stacked cells. The
        /// shape is translated once up front so that every BuildShelfGroup call gets outline coordinates that
        /// are already positioned.
        /// </summary>
        protected void BuildPartitionsGeometry(List<IDMFrontDivisionPart> frontDivisions, IDMObject idmObject, IDMMaterialData materialData, 
             double width, double height, Shape shape, Point2D translatePos)
        {
            Shape translatedShape = AffineTransform.GetTranslateInstance(translatePos.X, translatePos.Y).CreateTransformedShape(shape);
            using (List<IDMFrontDivisionPart>.Enumerator enumerator = frontDivisions.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
            IDMFrontDivisionPart part = enumerator.Current;
            foreach (IDMFrontDivisionGeometryPart geometryPart in part.GetFrontCellItems())
            {
                        // Previous holds whatever the last GetColumnParts call stored. A cell with
                        // no upper neighbour in that column gets neither a partition nor a
                        // separator.
                        if (geometryPart.Previous != null)
                        {
                    // Only the first front cell item of the upper neighbour is looked at. Its
                    // category decides both the partition kind and the separator offset.
                    IDMFrontDivisionGeometryPart previous = geometryPart.Previous.GetFrontCellItems().FirstOrDefault<IDMFrontDivisionGeometryPart>();
                    IDMFrontCellTypes frontCellTypes = previous.FrontCell.FrontCellCategoryType;
                            if (geometryPart.FrontCell.FrontCellType == IDMFrontCellTypes.FixedHorizontalPartition)
                            {
                                // This relies on the numeric order of IDMFrontCellTypes. Any upper
                                // category whose value lies from Doors up to, but not including,
                                // Partition gets a flat plate.
                                if (frontCellTypes >= IDMFrontCellTypes.Doors && frontCellTypes < IDMFrontCellTypes.Partition)
                                {
                            // The plate is 9 thick only when the object has the thick-partition
                            // equipment and the cell is lower than 500; otherwise it is 4.
                            // GetGeometryByParallelLines receives one more than this. For example,
                            // Height 450 with the equipment gives 10, while Height 500 gives 5.
                            int plateSize = (this.HasThickPartitionEquipment(idmObject) && geometryPart.Height < 500.0) ? 9 : 4;
                                    // Both lines span the inner width, inset by BoardThickness at
                                    // each side. With width 600 and BoardThickness 18, they run
                                    // from x 18 to 582, lineA at y 18 and lineB at y = height.
                                    Segment2D lineA = new Segment2D(new Point2D(BoardThickness, BoardThickness), new Point2D(width - BoardThickness, BoardThickness));
                                    Segment2D lineB = new Segment2D(new Point2D(BoardThickness, height), new Point2D(width - BoardThickness, height));
                                    // The plate uses the inner material from IDMMaterialBuilder,
                                    // not the materialData passed in.
                                    Object3D objectByParallelLines = GetGeometryByParallelLines(lineA, lineB, IDMMaterialBuilder.Instance.GetInnerMaterialData(), plateSize + 1);
                                    // The plate is placed at translatePos in X and Y and one unit
                                    // below the cell position in Z. The transform is compiled only
                                    // after it has been set.
                                    objectByParallelLines.Transform = Matrix4D.BuildTranslation(translatePos.X, translatePos.Y, geometryPart.CurrentCellPosition - 1.0);
                                    objectByParallelLines.CompileTransform();
                                    geometryPart.ShelftGeometry2 = objectByParallelLines;
                                }
                                else if (frontCellTypes == IDMFrontCellTypes.FixedHorizontalPartition)
                                {
                                    // A partition under another partition becomes a 16-thick shelf
                                    // group at the cell position, with parameter 0 and height 0,
                                    // built on the pre-translated outline.
                                    geometryPart.ShelftGeometry2 = this.BuildShelfGroup(0, 0.0, translatedShape, materialData, geometryPart.CurrentCellPosition, 16.0);
                                }
                            }
                            if (this.NeedsSeparatorShelf(geometryPart, previous, geometryPart.Height))
                            {
                                // This is the offset of the separator below the cell position: 8
                                // by default, 1 under a fixed partition, and -12 (that is, above)
                                // when IsHorizontalRibbedHandleCellType holds for the type above. A separator built here
                                // replaces any partition geometry assigned earlier to the same
                                // cell.
                                int separatorOffset = 8;
                                if (frontCellTypes == IDMFrontCellTypes.FixedHorizontalPartition)
                                {
                                    separatorOffset = 1;
                                }
                                else if (IsHorizontalRibbedHandleCellType(previous.FrontCell.FrontCellType, false))
                                {
                                    separatorOffset = -12;
                                }
                                // Worked offsets for a cell at position 700: the separator starts
                                // at 692 by default, at 699 under a fixed partition, and at 712
                                // under a ribbed-handle type.
                                geometryPart.ShelftGeometry2 = this.BuildShelfGroup(0, 16.0, translatedShape, materialData, geometryPart.CurrentCellPosition - separatorOffset, 16.0);
                            }
                        }
                    }
                }
            }


        }

		/// <summary>
		/// Returns true as soon as any type-key equipment carries number 24. An empty equipment
		/// list gives false.
		/// </summary>
		private bool HasThickPartitionEquipment(IDMObject idmObject)
		{
			foreach (IDMTkEquipment idmtkEquipment in idmObject.TypeKey.TK_EQUIPMENTS)
			{
				if (idmtkEquipment.TK_EQUIPMENT_NO == 24U)
				{
					return true;
				}
			}
			return false;
		}

        /// <summary>
        /// The rules below are tried in order and the first one that matches decides. Moving a
        /// check changes which cells get separators.
        /// </summary>
        private bool NeedsSeparatorShelf(IDMFrontDivisionGeometryPart currentPart, IDMFrontDivisionGeometryPart upperPart, double cellHeight)
		{
			// With no upper cell, no separator is built.
			if (upperPart == null)
			{
				return false;
			}
			IDMFrontCell frontCell = currentPart.FrontCell;
			IDMFrontCell frontCell2 = upperPart.FrontCell;
			IDMFrontCellTypes frontCellCategoryType = frontCell2.FrontCellCategoryType;
			// These two cell types never get a separator. They are tested before the ribbed-handle
			// rule, so they win even under a ribbed-handle cell.
			if (frontCell.FrontCellType == IDMFrontCellTypes.DivisionNonEmptyCellSpace)
			{
				return false;
			}
			if (frontCell.FrontCellType == IDMFrontCellTypes.PartitionCELLSpace)
			{
				return false;
			}
			// An empty cell, or empty front-zone space, gets a separator only when the cell above
			// has a horizontal ribbed handle.
			if ((frontCell.FrontCellType == IDMFrontCellTypes.Empty || frontCell.FrontCellType == IDMFrontCellTypes.FrontZoneEmptySpace) && IsHorizontalRibbedHandleCellType(frontCell2.FrontCellType, false))
			{
				return true;
			}
			// From here on, only cells in the Doors or FrontZone category can get a separator.
			if (frontCell.FrontCellCategoryType != IDMFrontCellTypes.Doors && frontCell.FrontCellCategoryType != IDMFrontCellTypes.FrontZone)
			{
				return false;
			}
			if (IsHorizontalRibbedHandleCellType(frontCell2.FrontCellType, false))
			{
				return true;
			}
			// The upper cell's FrontCellType, cast to int, is checked against
			// AcceptedInsideCellWidths. A match means no separator.
			if (this.AcceptedInsideCellWidths((int)frontCell2.FrontCellType))
			{
				return false;
			}
			if (frontCellCategoryType == IDMFrontCellTypes.CellSpace)
			{
				return false;
			}
			// Any door or front-zone cell under an exterior or interior drawer gets a separator.
			if (frontCellCategoryType == IDMFrontCellTypes.DrawerExterior || frontCellCategoryType == IDMFrontCellTypes.DrawerInterior)
			{
				return true;
			}
			// Two stacked doors get no separator when they are linked to each other or to the same
			// owner, because they open as one front. Otherwise a separator is drawn when either
			// door, or its owner, has a positive PARAMETER_1. With no such value, a separator is
			// drawn only when FRONT_CELL_NO is at least 4 and the cell is lower than DefaultHeight.
			if (frontCell.FrontCellCategoryType == IDMFrontCellTypes.Doors && frontCellCategoryType == IDMFrontCellTypes.Doors)
			{
				if (currentPart.ConnectedCells.Contains(upperPart))
				{
					return false;
				}
				if (upperPart.ConnectedCells.Contains(currentPart))
				{
					return false;
				}
				if (currentPart.ConnectedTo != null && currentPart.ConnectedTo == upperPart.ConnectedTo)
				{
					return false;
				}
				// If this door is linked to an owner, the owner's PARAMETER_1 is used in place of
				// the door's own value. The same substitution is made for the upper door below.
				int parameter1 = frontCell.PARAMETER_1;
				if (currentPart.ConnectedTo != null)
				{
					parameter1 = currentPart.ConnectedTo.FrontCell.PARAMETER_1;
				}
				if (parameter1 > 0)
				{
					return true;
				}
				int parameter2 = frontCell2.PARAMETER_1;
				if (upperPart.ConnectedTo != null)
				{
					parameter2 = upperPart.ConnectedTo.FrontCell.PARAMETER_1;
				}
				if (parameter2 > 0)
				{
					return true;
				}
				// Worked case with both PARAMETER_1 values at zero or below: FRONT_CELL_NO 4 in a
				// cell lower than DefaultHeight gives a separator. FRONT_CELL_NO 3, or a cell at
				// DefaultHeight or taller, gives none.
				return frontCell.FRONT_CELL_NO >= 4U && cellHeight < this.DefaultHeight;
			}
			else
			{
				// Reached for a FrontZone cell, or for a door under a category other than doors. A
				// separator is built when FRONT_CELL_NO is 2 or more, so 1 gives none.
				return frontCell.FRONT_CELL_NO >= 2U;
			}
		}

		/// <summary>
		/// Adds inside-carcase handles to cells whose front type passes AcceptedInsideCellWidths. Cells in the last
		/// division are flagged, because that membership is passed to BuildHandleRibbedCylinder. When the list is empty,
		/// nothing is built.
		/// </summary>
		protected void BuildInsideCarcaseHandles(List<IDMFrontDivisionPart> frontDivisions, double thickness, double borderRadius, Point2D moveToPos)
		{
			if (frontDivisions.Count == 0)
			{
				return;
			}
			// The last row's cells are collected once, so that every cell can be tested for
			// membership in that row.
			IList<IDMFrontDivisionGeometryPart> frontCellItems = frontDivisions[frontDivisions.Count - 1].GetFrontCellItems();
			foreach (IDMFrontDivisionPart part in frontDivisions)
			{
				IList<IDMFrontDivisionGeometryPart> frontCellItems2 = part.GetFrontCellItems();
				foreach (IDMFrontDivisionGeometryPart divisionPart in frontCellItems2)
				{
					// Here AcceptedInsideCellWidths receives the cell's FRONT_TYPE.
					if (this.AcceptedInsideCellWidths(divisionPart.FrontCell.FRONT_TYPE))
					{
						Object3D geometryDrawer = this.BuildHandleRibbedCylinder(divisionPart.FrontCell.FRONT_TYPE, frontCellItems.Contains(divisionPart), divisionPart.Height, thickness, borderRadius, divisionPart.CurrentCellPosition, moveToPos);
						// When BuildHandleRibbedCylinder returns null,
						// HorizontalInsideCarcaseHandleGeometry keeps whatever it held before.
						if (geometryDrawer != null)
						{
							divisionPart.HorizontalInsideCarcaseHandleGeometry = geometryDrawer;
						}
					}
				}
			}
		}

        /// <summary>
        /// Fronts open with an animation for every type key class except info stations, whose
        /// fronts stay fixed.
        /// </summary>
        private bool IsAnimatedTypeKeyClass(uint typeKeyClass)
        {
            return typeKeyClass != (uint)IDMTypeKeyClass.InfoStation;
        }

        /// <summary>
        /// Groups this cell's animated geometry with that of every cell linked to it, so linked
        /// doors move as one. It returns null, and leaves TransformableObject3DPart unset, for info
        /// stations or when GetAnimation finds no animation.
        /// </summary>
        private TransformableObject3DPart CreateAnimatedFrontPart(IDMFrontDivisionGeometryPart cellItem, IDMObject idmObject,
           Vector3D frontDirection, Vector2D drawerDirection, double angle)
        {
            TransformableObject3DPart transformableObject3DPart = null;
            Object3DGroup object3DGroup = new Object3DGroup();
            object3DGroup.Children.Add(cellItem.GetAnimatedGeometry());
            foreach (IDMFrontDivisionGeometryPart cell in cellItem.ConnectedCells)
                object3DGroup.Children.Add(cell.GetAnimatedGeometry());
            AnimationProperties animationProperties = null;
            if (this.IsAnimatedTypeKeyClass((uint)idmObject.TypeKeyClass))
                animationProperties = this.GetAnimation(idmObject, cellItem, cellItem.DivisionLength, cellItem.HingesPositionType, frontDirection, drawerDirection, angle);
            if (animationProperties != null)
            {
                transformableObject3DPart = new TransformableObject3DPart(object3DGroup, animationProperties, null);
                cellItem.TransformableObject3DPart = transformableObject3DPart;
            }
            return transformableObject3DPart;
        }

        /// <summary>
        /// The category is computed from FrontCellType with the static GetFrontCellCategoryType,
        /// not read from the cell's property. The default pivot is the cell location at the height
        /// CurrentCellPosition. Any type that matches no branch returns null.
        /// </summary>
        protected virtual AnimationProperties GetAnimation(IDMObject idmObject, IDMFrontDivisionGeometryPart cellItem, double cellWidth, IDMHingesPositionTypes hingesPositionType, Vector3D frontDirection, Vector2D drawerDirection, double angle = 1.5707963267948966)
        {
            AnimationProperties animationProperties = null;
            IDMFrontCell frontCell = cellItem.FrontCell;
            IDMFrontCellTypes frontCellType = frontCell.FrontCellType;
            double cellHeight = cellItem.Height;
            Point3D point3d1 = new Point3D(cellItem.CellLocation, cellItem.CurrentCellPosition);
            IDMFrontCellTypes frontCellCategoryType = IDMFrontCell.GetFrontCellCategoryType((int)frontCellType);
            if (frontCellCategoryType == IDMFrontCellTypes.Doors)
            {
                // With hinges on both sides, the pivot drops to the lowest CurrentCellPosition
                // among the linked cells. For example, a cell at 900 linked to cells at 500 and
                // 700 pivots at 500.
                if (hingesPositionType == IDMHingesPositionTypes.Both)
                {
                    double z = point3d1.Z;
                    foreach (IDMFrontDivisionGeometryPart connectedCell in cellItem.ConnectedCells)
                    {
                        if (connectedCell.CurrentCellPosition < z)
                            z = connectedCell.CurrentCellPosition;
                    }
                    point3d1 = new Point3D(cellItem.CellLocation, z);
                }
                animationProperties = FrontPanelBuilder.GetDoorAnimation(frontCell.FRONT_CELL_NO, point3d1, cellWidth, cellHeight, hingesPositionType, BoardThickness, frontDirection, angle);
            }
            else if (frontCellCategoryType == IDMFrontCellTypes.DrawerExterior)
                animationProperties = new AnimationProperties(frontCell.FRONT_CELL_NO, drawerDirection.X, drawerDirection.Y, 0.0, 0.0, 0.0, 0.0, AnimationTypes.ContinuousMove, 0.0, 0.0);
            else if (frontCellCategoryType == IDMFrontCellTypes.FrontZone)
            {
                switch (frontCellType)
                {
                    case IDMFrontCellTypes.DoorQuartzDishWasher:
                        // The dishwasher offset is measured from the origin, not from the cell
                        // location. For example, Height 600 gives (0, 80, 400).
                        Point3D zero = Point3D.Zero + new Vector3D(0.0, 80.0, cellHeight * 2.0 / 3.0);
                        animationProperties = new AnimationProperties(frontCell.FRONT_CELL_NO, zero.X, zero.Y, zero.Z, 0.0, 0.0, 0.0, AnimationTypes.ContinuousMove, 0.0, 0.0);
                        break;
                    case IDMFrontCellTypes.FrontHtoL:
                    case IDMFrontCellTypes.DoorQuartsTap:
                        Vector3D vector3D1 = -Vector3D.OrtX;
                        // The pivot is at (0, -0.5h, 0.8h) from the origin, and the swing axis is
                        // -X. For example, Height 500 gives (0, -250, 400).
                        Point3D point3d2 = Point3D.Zero - 0.5 * cellHeight * Vector3D.OrtY + 0.8 * cellHeight * Vector3D.OrtZ;
                        animationProperties = new AnimationProperties(frontCell.FRONT_CELL_NO, point3d2.X, point3d2.Y, point3d2.Z, vector3D1.X, vector3D1.Y, vector3D1.Z, AnimationTypes.Swing, 0.6283185307179586, 0.0);
                        break;
                    default:
                        // Left-handed quartz fronts swing about +X and all other front-zone types
                        // about -X. The pivot is at the cell's top edge, which is the cell
                        // position plus Height.
                        int swingSign = frontCellType == IDMFrontCellTypes.DoorQuartsLeft || frontCellType == IDMFrontCellTypes.DoorQuartzLeftSintered ? 1 : -1;
                        Vector3D swingAxis = (double)swingSign * Vector3D.OrtX;
                        Point3D point = point3d1 + cellHeight * Vector3D.OrtZ;
                        animationProperties = new AnimationProperties(frontCell.FRONT_CELL_NO, point.X, point.Y, point.Z, swingAxis.X, swingAxis.Y, swingAxis.Z, AnimationTypes.Swing, 2.356194490192345, 0.0);
                        break;
                }
            }
            else if (frontCellType == IDMFrontCellTypes.DrawerInterior || frontCellType == IDMFrontCellTypes.DoorDrawerDark)
                animationProperties = new AnimationProperties(frontCell.FRONT_CELL_NO, drawerDirection.X, drawerDirection.Y, 0.0, 0.0, 0.0, 0.0, AnimationTypes.ContinuousMove, 0.0, 0.0);


            return animationProperties;
        }

        /// <summary>
        /// Sets HingesPositionType and HandlePositionID on every cell, starting from the values
        /// derived from HANDLE_POSITION_1. The cell is then adjusted by the hinge string, the
        /// object's left/right handing and special cases. It must run before ConnectSlidingDoors
        /// and BuildHandlesGeometry, which read these values.
        /// </summary>
        protected virtual void BuildFDHingesAndHandlesPosition(List<IDMFrontDivisionPart> frontDivGeometryParts, 
    IDMObject idmObject)
        {
            string hinge = idmObject.Hinge;
            bool isHingesLeft = true;
            bool shiftedHingesLeft = false;
            // "J" or "L" sets only shiftedHingesLeft, and isHingesLeft stays true. "R" makes
            // isHingesLeft false. Any other value, including "N" or null, keeps the defaults:
            // left, and not shifted to the left.
            if (hinge == "J" || hinge == "L")
                shiftedHingesLeft = true;
            else if (hinge == "R")
                isHingesLeft = false;
            IDMHingesPositionTypes hingesPositionTypes1 = IDMHingesPositionTypes.None;
            foreach (IDMFrontDivisionPart divGeometryPart in frontDivGeometryParts)
            {
                IList<IDMFrontDivisionGeometryPart> frontCellItems = divGeometryPart.GetFrontCellItems();
                foreach (IDMFrontDivisionGeometryPart frontDivisionGeometryPart in frontCellItems)
                {
                    int handlePositionParam = frontDivisionGeometryPart.FrontCell.HANDLE_POSITION_1;
                    IDMHandlePositionTypes handlePositionType = IDMHandlesBuilder.GetHandlePositionType(handlePositionParam);
                    IDMHingesPositionTypes hingesPositionType = IDMHandlesBuilder.GetHingesPositionType(handlePositionParam);
                    frontDivisionGeometryPart.HingesPositionType = hingesPositionType;
                    frontDivisionGeometryPart.HandlePositionID = new int?(handlePositionParam);
                    // With hinge "N" and several cells in a row, a cell with HorizontalShift above
                    // 1 takes its hinge side from shiftedHingesLeft and the others from isHingesLeft. When
                    // the object is handed and the cell already has a left or right hinge, the
                    // values derived from the handle position are kept unchanged.
                    if (hinge == "N" && frontCellItems.Count > 1)
                    {
                        int id = handlePositionParam;
                        if (idmObject.LeftRightHandingType != IDMLeftRightHandingTypes.None && (hingesPositionType == IDMHingesPositionTypes.Right || hingesPositionType == IDMHingesPositionTypes.Left))
                        {
                            frontDivisionGeometryPart.HandlePositionID = new int?(id);
                            frontDivisionGeometryPart.HingesPositionType = IDMHandlesBuilder.GetHingesPositionType(id);
                        }
                        else
                        {
                            if (frontDivisionGeometryPart.HorizontalShift > 1.0)
                                frontDivisionGeometryPart.HingesPositionType = shiftedHingesLeft ? IDMHingesPositionTypes.Left : IDMHingesPositionTypes.Right;
                            else
                                frontDivisionGeometryPart.HingesPositionType = isHingesLeft ? IDMHingesPositionTypes.Left : IDMHingesPositionTypes.Right;
                        }
                    }
                    else
                    {
                        if (idmObject.LeftRightHandingType != IDMLeftRightHandingTypes.None)
                        {
                            if (hingesPositionType == IDMHingesPositionTypes.None)
                            {
                                // Bakery sliding glass doors with the auto sliding equipment get
                                // hinges on both sides. Here continue skips every later step for
                                // this cell, so HandlePositionID keeps the raw value set above.
                                if (idmObject.BaseType == IDMTypeKeys.BakerySlidingGlassDoors && idmObject.HasEquipment(IDMEquipmentTypes.AutoAnalyticalSlidingGlassDoors))
                                {
                                    frontDivisionGeometryPart.HingesPositionType = IDMHingesPositionTypes.Both;
                                    continue;
                                }
                                // When the handle position yields no hinge side, the object's
                                // handing supplies one before it is passed to
                                // ApplyLeftRightHanding.
                                hingesPositionType = idmObject.LeftRightHandingType == IDMLeftRightHandingTypes.Left ? IDMHingesPositionTypes.Left : IDMHingesPositionTypes.Right;
                            }
                            (handlePositionParam, hingesPositionType) = this.ApplyLeftRightHanding(idmObject.LeftRightHandingType, handlePositionType, handlePositionParam, hingesPositionType);
                        }
                        frontDivisionGeometryPart.HingesPositionType = hingesPositionType;
                        frontDivisionGeometryPart.HandlePositionID = new int?(handlePositionParam);
                    }
                    // This is a last fallback: a cell still without hinges takes the object's
                    // handing side, if there is one.
                    if (frontDivisionGeometryPart.HingesPositionType == IDMHingesPositionTypes.None)
                    {
                        if (idmObject.LeftRightHandingType == IDMLeftRightHandingTypes.Left)
                            frontDivisionGeometryPart.HingesPositionType = IDMHingesPositionTypes.Left;
                        else if (idmObject.LeftRightHandingType == IDMLeftRightHandingTypes.Right)
                            frontDivisionGeometryPart.HingesPositionType = IDMHingesPositionTypes.Right;
                    }
                    if (hingesPositionTypes1 != IDMHingesPositionTypes.None && IDMFrontCell.GetFrontCellCategoryType((int)frontDivisionGeometryPart.FrontCell.FrontCellType) == IDMFrontCellTypes.Doors)
                    {
                        if (frontDivisionGeometryPart.HingesPositionType == IDMHingesPositionTypes.Left || frontDivisionGeometryPart.HingesPositionType == IDMHingesPositionTypes.Right)
                        {
                            if (hingesPositionTypes1 == IDMHingesPositionTypes.None)
                                hingesPositionTypes1 = frontDivisionGeometryPart.HingesPositionType;
                            else if (hingesPositionTypes1 != frontDivisionGeometryPart.HingesPositionType)
                                hingesPositionTypes1 = IDMHingesPositionTypes.None;
                        }
                    }
                }
            }
            if (hingesPositionTypes1 == IDMHingesPositionTypes.None)
                hingesPositionTypes1 = IDMHingesPositionTypes.None;
            idmObject.HingesOutputType = hingesPositionTypes1;
        }

        /// <summary>
        /// Flips both the handle position ID and the hinge side only when the handle sits on the
        /// same side as the handing. For example, Left handing with a Left handle gives the
        /// opposite ID, while Left handing with a Right handle, or no handing at all, returns the
        /// inputs unchanged.
        /// </summary>
        protected (int, IDMHingesPositionTypes) ApplyLeftRightHanding(IDMLeftRightHandingTypes leftRightHandingType, IDMHandlePositionTypes handlePostionType, int handlePostionID, IDMHingesPositionTypes hingesPostionType)
        {
            if (leftRightHandingType == IDMLeftRightHandingTypes.Left)
            {
                if (handlePostionType == IDMHandlePositionTypes.Left)
                {
                    handlePostionID = IDMHandlesBuilder.GetHandleOpositePositionID(handlePostionID);
                    hingesPostionType = IDMHandlesBuilder.GetHingesOpositePositionType(hingesPostionType);
                }
            }
            else if (leftRightHandingType == IDMLeftRightHandingTypes.Right)
            {
                if (handlePostionType == IDMHandlePositionTypes.Right)
                {
                    handlePostionID = IDMHandlesBuilder.GetHandleOpositePositionID(handlePostionID);
                    hingesPostionType = IDMHandlesBuilder.GetHingesOpositePositionType(hingesPostionType);
                }
            }

            return (handlePostionID, hingesPostionType);
        }

        protected void BuildHandlesGeometry(List<IDMFrontDivisionPart> frontDivGeometryParts, IDMObject idmObject, double carcasePlateThickness)
        {
            foreach (IDMFrontDivisionPart divGeometryPart in frontDivGeometryParts)
            {
                IList<IDMFrontDivisionGeometryPart> frontCellItems = divGeometryPart.GetFrontCellItems();
                foreach (IDMFrontDivisionGeometryPart divisionGeometryPart in frontCellItems)
                {
                    int? handlePositionID = divisionGeometryPart.HandlePositionID;
                    int noHandlePosition = 0;
                    // Only a HandlePositionID holding exactly 0 skips the cell. A null ID still
                    // builds handles, because GetOpeningLinesForHandle then falls back to
                    // HANDLE_POSITION_1.
                    if (!(handlePositionID.GetValueOrDefault() == noHandlePosition & handlePositionID.HasValue))
                    {
                        // The row's cell count is passed so that overrides can place opening lines
                        // differently in multi-cell rows.
                        List<(Line2D, int)> openingLines = this.GetOpeningLinesForHandle(divisionGeometryPart, idmObject, carcasePlateThickness, frontCellItems.Count);
                        Object3DGroup handleGeometry = new Object3DGroup();
                        foreach ((Line2D line, int stencilID) geometryOpeningLine in openingLines)
                        {
                            // Each opening line's stencil ID is passed as the handle position, so
                            // overrides that return several lines can give each line its own
                            // handle.
                            Object3D shape3d = this.HandlesBuilder(idmObject, divisionGeometryPart.FrontCell, geometryOpeningLine.stencilID, divisionGeometryPart.FrontCell.HANDLE_ORIENTATION_1, geometryOpeningLine.line, divisionGeometryPart.Height, divisionGeometryPart.CurrentCellPosition);
                            if (shape3d != null)
                                handleGeometry.Children.Add(shape3d);
                        }
                        // HandleGeometry is assigned only when at least one handle was built.
                        // Otherwise the cell keeps its previous value.
                        if (handleGeometry.Children.Count > 0)
                            divisionGeometryPart.HandleGeometry = handleGeometry;
                    }
                }
            }
        }

        /// <summary>
        /// Returns one line along the cell's Direction, inset by MargineLeftRight at both ends and
        /// offset by plateThickness along the negated normal. For example, DivisionLength 600 with
        /// margin 3 gives a 594-long line that starts 3 along Direction from CellLocation.
        /// </summary>
        protected virtual List<(Line2D, int)> GetOpeningLinesForHandle(IDMFrontDivisionGeometryPart cellItem, IDMObject idmObject, double plateThickness, int rowItemsCount)
        {
            Point2D cellLocation = cellItem.CellLocation;
            Vector2D vector2d1 = -cellItem.Direction.Normal();
            Point2D point2 = cellLocation + cellItem.MargineLeftRight * cellItem.Direction + plateThickness * vector2d1;
            Point2D p2 = point2 + (cellItem.DivisionLength - cellItem.MargineLeftRight * 2.0) * cellItem.Direction;
            int handlePositionParam = cellItem.FrontCell.HANDLE_POSITION_1;
            if (cellItem.HandlePositionID.HasValue)
                handlePositionParam = cellItem.HandlePositionID.Value;
            return new List<(Line2D, int)>()
      {
        (new Line2D(point2, p2), handlePositionParam)
      };
        }


        /// <summary>
        /// The number of columns is taken from the first row. Each column is gathered by
        /// GetColumnParts, which also relinks Previous and Next, before its handle-less doors are
        /// linked to neighbours.
        /// </summary>
        protected void ConnectDoorsWithoutHandles(List<IDMFrontDivisionPart> frontDivGeometryParts)
        {
            if (frontDivGeometryParts.Count < 1)
                return;
            int count = frontDivGeometryParts[0].GetFrontCellItems().Count;
            for (int index = 0; index < count; index++)
            {
                List<IDMFrontDivisionGeometryPart> frontDivisionGeometryPartList = this.GetColumnParts(index, frontDivGeometryParts);
                List<IDMFrontDivisionGeometryPart> dvaGeometryParts = new List<IDMFrontDivisionGeometryPart>();
                using (List<IDMFrontDivisionGeometryPart>.Enumerator enumerator = frontDivisionGeometryPartList.GetEnumerator())
                {
                    while (enumerator.MoveNext())
                    {
                        IDMFrontDivisionGeometryPart frontDivisionGeometryPart = enumerator.Current;
                        // Only doors whose raw HANDLE_POSITION_1 is 0 are candidates. The
                        // handling-adjusted HandlePositionID is not consulted.
                        if (frontDivisionGeometryPart.FrontCell.HANDLE_POSITION_1 == 0 && frontDivisionGeometryPart.FrontCell.FrontCellCategoryType == IDMFrontCellTypes.Doors)
                            dvaGeometryParts.Add(frontDivisionGeometryPart);
                    }
                }
                this.ConnectToNeighbourDoors(dvaGeometryParts);
            }
        }

        /// <summary>
        /// Links runs of handle-less doors with hinges on both sides to the last door of their
        /// column. It needs at least two rows and the auto sliding glass-door equipment, and it
        /// depends on HingesPositionType having been set already.
        /// </summary>
        protected void ConnectSlidingDoors(IDMObject idmObject, List<IDMFrontDivisionPart> frontDivisionParts)
        {
            if (!idmObject.HasEquipment(IDMEquipmentTypes.AutoAnalyticalSlidingGlassDoors) || frontDivisionParts.Count < 2)
                return;
            int count = frontDivisionParts[0].GetFrontCellItems().Count;
            for (int index1 = 0; index1 < count; index1++)
            {
                List<IDMFrontDivisionGeometryPart> frontDivisionGeometryPartList = this.GetColumnParts(index1, frontDivisionParts);
                int count1 = frontDivisionGeometryPartList.Count;
                if (count1 >= 1)
                {
                    IDMFrontDivisionGeometryPart frontDivisionGeometryPart1 = frontDivisionGeometryPartList[count1 - 1];
                    if (frontDivisionGeometryPart1.FrontCell.FrontCellCategoryType == IDMFrontCellTypes.Doors && frontDivisionGeometryPart1.HingesPositionType == IDMHingesPositionTypes.Both && frontDivisionGeometryPart1.FrontCell.HANDLE_POSITION_1 == 0)
                    {
                        // The walk goes upward from the second-to-last part and stops at the first
                        // part that is not a handle-less door with hinges on both sides. For
                        // example, parts 0, 1 and 2, where all qualify, link 1 and 0 to part 2,
                        // but a failing part 1 leaves part 0 unlinked.
                        for (int index2 = count1 - 2; index2 >= 0; --index2)
                        {
                            IDMFrontDivisionGeometryPart frontDivisionGeometryPart2 = frontDivisionGeometryPartList[index2];
                            if (frontDivisionGeometryPart2.FrontCell.HANDLE_POSITION_1 != 0 || frontDivisionGeometryPart2.FrontCell.FrontCellCategoryType != IDMFrontCellTypes.Doors || frontDivisionGeometryPart2.HingesPositionType != IDMHingesPositionTypes.Both)
                                break;
                            else
                            {
                                frontDivisionGeometryPart1.ConnectedCells.Add(frontDivisionGeometryPart2);
                                frontDivisionGeometryPart2.ConnectedTo = frontDivisionGeometryPart1;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Picks one cell per row for column index. A row shorter than index uses its first cell if
        /// it has more than one cell, and is skipped if it has one cell or none. For example, rows
        /// with 3, 2 and 1 cells at index 2 give row 0's cell 2 and row 1's cell 0.
        /// </summary>
        private List<IDMFrontDivisionGeometryPart> GetColumnParts(int index, List<IDMFrontDivisionPart> frontDivGeometryParts)
        {
            List<IDMFrontDivisionGeometryPart> divisionGeometryPartList = new List<IDMFrontDivisionGeometryPart>();
            foreach (IDMFrontDivisionPart divGeometryPart in frontDivGeometryParts)
            {
                IList<IDMFrontDivisionGeometryPart> frontCellItems = divGeometryPart.GetFrontCellItems();
                int cellIndex = -1;
                if (index < frontCellItems.Count)
                    cellIndex = index;
                else if (frontCellItems.Count > 1)
                    cellIndex = 0;
                if (cellIndex >= 0)
                {
                    IDMFrontDivisionGeometryPart divisionGeometryPart = frontCellItems[cellIndex];
                    divisionGeometryPartList.Add(divisionGeometryPart);
                }
            }
            // Chains the gathered parts through Previous and Next in row order. This overwrites
            // links from earlier calls, so a cell shared by several columns keeps the links from
            // the last column gathered.
            for (int index1 = 0; index1 < divisionGeometryPartList.Count; ++index1)
            {
                if (index1 == 0)
                    divisionGeometryPartList[index1].Previous = null;
                else
                    divisionGeometryPartList[index1].Previous = divisionGeometryPartList[index1 - 1];
                if (index1 == divisionGeometryPartList.Count - 1)
                    divisionGeometryPartList[index1].Next = null;
                else
                    divisionGeometryPartList[index1].Next = divisionGeometryPartList[index1 + 1];
            }
            return divisionGeometryPartList;
        }

        /// <summary>
        /// Mutates the list it receives by removing every door it links. Each door is tried in
        /// order against a handled door above, a handled door below, the owner of the door below,
        /// and then the owner of the door above.
        /// </summary>
        private void ConnectToNeighbourDoors(List<IDMFrontDivisionGeometryPart> dvaGeometryParts)
        {
            List<IDMFrontDivisionGeometryPart> divisionGeometryPartList = new List<IDMFrontDivisionGeometryPart>();
            foreach (IDMFrontDivisionGeometryPart dvaGeometryPart in dvaGeometryParts)
            {
                IDMFrontDivisionPart part = dvaGeometryPart.Previous;
                IDMFrontDivisionGeometryPart previousGeometryPart = part != null ? part.GetFrontCellItems().FirstOrDefault<IDMFrontDivisionGeometryPart>() : null;
                part = dvaGeometryPart.Next;
                IDMFrontDivisionGeometryPart nextDivisionGeometryPart = part != null ? part.GetFrontCellItems().FirstOrDefault<IDMFrontDivisionGeometryPart>() : null;
                // The first item reached through Previous counts only when it is itself a door
                // with a positive handle position. That door becomes the owner and receives this
                // door in its ConnectedCells.
                if (previousGeometryPart != null && previousGeometryPart.FrontCell.HANDLE_POSITION_1 > 0 && previousGeometryPart.FrontCell.FrontCellCategoryType == IDMFrontCellTypes.Doors)
                {
                    previousGeometryPart.ConnectedCells.Add(dvaGeometryPart);
                    dvaGeometryPart.ConnectedTo = previousGeometryPart;
                    divisionGeometryPartList.Add(dvaGeometryPart);
                }
                else if (nextDivisionGeometryPart != null && nextDivisionGeometryPart.FrontCell.HANDLE_POSITION_1 > 0 && nextDivisionGeometryPart.FrontCell.FrontCellCategoryType == IDMFrontCellTypes.Doors)
                {
                    nextDivisionGeometryPart.ConnectedCells.Add(dvaGeometryPart);
                    dvaGeometryPart.ConnectedTo = nextDivisionGeometryPart;
                    divisionGeometryPartList.Add(dvaGeometryPart);
                }
                else if (nextDivisionGeometryPart != null && nextDivisionGeometryPart.ConnectedTo != null)
                {
                    nextDivisionGeometryPart.ConnectedTo.ConnectedCells.Add(dvaGeometryPart);
                    dvaGeometryPart.ConnectedTo = nextDivisionGeometryPart.ConnectedTo;
                    divisionGeometryPartList.Add(dvaGeometryPart);
                }
                else if (previousGeometryPart != null && previousGeometryPart.ConnectedTo != null)
                {
                    previousGeometryPart.ConnectedTo.ConnectedCells.Add(dvaGeometryPart);
                    dvaGeometryPart.ConnectedTo = previousGeometryPart.ConnectedTo;
                    divisionGeometryPartList.Add(dvaGeometryPart);
                }
            }
            foreach (IDMFrontDivisionGeometryPart divisionGeometryPart in divisionGeometryPartList)
                dvaGeometryParts.Remove(divisionGeometryPart);
            // Recursion continues only while a pass linked at least one door and candidates
            // remain. Each round shrinks the list, so it ends, and doors with no reachable owner
            // stay unlinked.
            if (divisionGeometryPartList.Count <= 0 || dvaGeometryParts.Count <= 0)
                return;
            this.ConnectToNeighbourDoors(dvaGeometryParts);
        }

		protected uint defaultKind = 2U;

		public static string DB_BURGER = "Burger";
	}
}
