/*
 * Builds the 3D geometry and placement data for a cabinet carcase whose footprint is a rectangle b
 * wide along x and t deep along y. One corner on the y = t edge is bevelled (b1 along x, t1 along
 * y), and the diagonally opposite corner on the y = 0 edge can take a diagonal cut (be, te);
 * IsRightShape on the construction id mirrors every outline between these two layouts. Build
 * either extrudes the outline as one solid for islands, or has BuildCarcase assemble wall panels
 * and boards and then hands the inner floor outline to the front-division and shelf builders. The
 * other overrides derive worktop, plinth, ceiling filler and recess pieces and the connectors that
 * place them from the same parameters and from GetVisualPartSize's thickness and toothing. Many of
 * them also shorten a piece by the side thickness of the connected neighbour cabinet.
 */
using System;
using System.Collections.Generic;
using Priteza.Datamodel.Architect.Connectors;
using Priteza.Datamodel.Priteza.Datamodel.IDM;
using Priteza.Datamodel.Priteza.Datamodel.IDM.Enums;
using Priteza.Datamodel.Priteza.Datamodel.IDM.Equipment;
using Priteza.Framework.DB.IDM;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Geom3D;
using Priteza.Geom3D.Objects3d;

namespace Priteza.Framework.Sanitary.IDM
{
	public class IDMCarcaseShapeN16 : IDMCarcaseBasicShape
	{
		/// <summary>
		/// Returns the shape parameter "t", the full y depth that the outlines below are built on,
		/// with -1.0 passed as the fallback value.
		/// </summary>
		public override double GetCarcaseThickness(IDMObject idmObject)
		{
			return GetShapeParameter(idmObject, "t", -1.0);
		}

		/// <summary>
		/// Reports the allowed thickness range as a parameter named "t" whose value is the current
		/// thickness; the bounds are narrowed by the bevel depth range "t1" when one is given.
		/// </summary>
		public override IDMProfileShapeParameter GetCarcaseThicknessRange(IDMObject idmObject)
		{
			IDMProfileShapeParameter thicknessRange = GetShapeRangeParameter(idmObject, "t");
			IDMProfileShapeParameter bevelDepthRange = GetShapeRangeParameter(idmObject, "t1");
			IDMProfileShapeParameter result = new IDMProfileShapeParameter("t", GetCarcaseThickness(idmObject));
			// The range is copied only when From, To and StepSize are all set; otherwise the
			// result carries just the current thickness with no bounds.
			if (thicknessRange != null && thicknessRange.From.HasValue && thicknessRange != null && thicknessRange.To.HasValue && thicknessRange != null && thicknessRange.StepSize.HasValue)
			{
				result.StepSize = thicknessRange.StepSize;
				result.From = thicknessRange.From;
				result.To = thicknessRange.To;
				// A bound is reduced by t1 only when the difference stays positive; a null
				// difference becomes 0 through GetValueOrDefault and fails the test. Example: t
				// 500..700 with t1 100..150 gives 400..550, while a t1 From of 600 leaves From at
				// 500.
				if (bevelDepthRange != null && bevelDepthRange.From.HasValue && (thicknessRange?.From - bevelDepthRange?.From).GetValueOrDefault() > 0.0)
				{
					result.From = thicknessRange.From - bevelDepthRange.From;
				}
				if (bevelDepthRange != null && bevelDepthRange.To.HasValue && (thicknessRange?.To - bevelDepthRange?.To).GetValueOrDefault() > 0.0)
				{
					result.To = thicknessRange.To - bevelDepthRange.To;
				}
			}
			return result;
		}

		/// <summary>
		/// Reads all shape parameters, builds the geometry, stores it on idmObject through
		/// SetGeometry and SetTransformableParts, and returns the same group. The corner sizes "be"
		/// and "te" are passed 0.0 as the fallback, so a missing corner yields no corner cut.
		/// </summary>
		public override Object3D Build(IDMObject idmObject)
		{
			double width = GetShapeParameter(idmObject, "b", -1.0);
			(double CarcaseThickness, double CarcaseToothing, double ToothingDepth) thicknesses = GetVisualPartSize(idmObject);
			double thickness = thicknesses.CarcaseThickness;
			double toothing = thicknesses.CarcaseToothing;
			double height = GetShapeParameter(idmObject, "h", -1.0);
			double cornerWidth = GetShapeParameter(idmObject, "be", 0.0);
			double bevelWidth = GetShapeParameter(idmObject, "b1", -1.0);
			double cornerDepth = GetShapeParameter(idmObject, "te", 0.0);
			double bevelDepth = GetShapeParameter(idmObject, "t1", -1.0);
			string constructionId = idmObject.CONSTRUCTION_ID;
			bool rightShape = IsRightShape(constructionId);
			IDMMaterialData carcaseMaterialData = IDMMaterialBuilder.Instance.GetCarcaseMaterialData(idmObject);
			// Island cabinets get only the outer outline from GetBaseShape, extruded to the full
			// height as one solid, with an empty transformable part list and no front divisions.
			if (IsIsland(idmObject, height))
			{
				GeneralPath baseShape = GetBaseShape(constructionId, width, thickness, cornerWidth, bevelWidth, cornerDepth, bevelDepth);
				Object3D geometryByArea = GetGeometry(carcaseMaterialData, new Area(baseShape), height);
				Object3DGroup object3DGroup = new Object3DGroup();
				object3DGroup.Children.Add(geometryByArea);
				idmObject.SetTransformableParts(new List<TransformableObject3DPart>());
				idmObject.SetGeometry(object3DGroup);
				return object3DGroup;
			}
			List<TransformableObject3DPart> list = new List<TransformableObject3DPart>();
			(Object3DGroup Main, GeneralPath ShapeGeneralPath) carcase = BuildCarcase(rightShape, width, thickness, height, cornerWidth, bevelWidth, cornerDepth, bevelDepth, toothing, BoardThickness, carcaseMaterialData, !idmObject.HasEquipment(IDMEquipmentTypes.IDM_REGALE));
			Object3DGroup main = carcase.Main;
			// Front divisions are optional; when there are none, the transformable part list stays
			// empty.
			IDMFrontDivisions objectFrontDivisions = GetObjectFrontDivisions(idmObject, width, height);
			if (objectFrontDivisions != null)
			{
				// The shelf position passed is thickness + toothing, so front cells start past the
				// full depth of the carcase including toothing.
				List<TransformableObject3DPart> collection = BuildFrontDivisionParts(idmObject, objectFrontDivisions, main, carcase.ShapeGeneralPath, rightShape, width, bevelWidth, thickness + toothing, bevelDepth, height, BoardThickness);
				list.AddRange(collection);
			}
			idmObject.SetTransformableParts(list);
			idmObject.SetGeometry(main);
			return main;
		}

		/// <summary>
		/// Returns the panel group and the floor outline that shelves are later cut from. t3 is the
		/// board thickness used for the walls, t2 is the toothing, and b, t, h, be, b1, te, t1 are
		/// the shape parameters from Build.
		/// </summary>
		private (Object3DGroup Main, GeneralPath ShapeGeneralPath) BuildCarcase(bool rightShape, double b, double t, double h, double be, double b1, double te, double t1, double t2, double t3, IDMMaterialData materialData, bool fullShape)
		{
			Object3DGroup object3DGroup = new Object3DGroup();
			// The corner cut is drawn only when both corner sizes exceed the board thickness;
			// smaller values would leave no room for a panel between the diagonal and the walls.
			bool hasCorner = be > t3 && te > t3;
			Segment2D cornerOuter = null;
			Segment2D cornerInner = null;
			if (hasCorner)
			{
				// In the right shape the diagonal joins (0, te) to (be, 0); its inner edge keeps
				// the same end coordinates but moves t3 inward on each wall axis. Example: be = te
				// = 100, t3 = 18 gives outer (0,100)-(100,0) and inner (18,100)-(100,18).
				if (rightShape)
				{
					cornerOuter = new Segment2D(new Point2D(0.0, te), new Point2D(be, 0.0));
					cornerInner = new Segment2D(new Point2D(t3, cornerOuter.P1.Y), new Point2D(cornerOuter.P2.X, t3));
				}
				else
				{
					cornerOuter = new Segment2D(new Point2D(b - be, 0.0), new Point2D(b, te));
					cornerInner = new Segment2D(new Point2D(cornerOuter.P1.X, t3), new Point2D(b - t3, cornerOuter.P2.Y));
				}
				Object3D cornerPanel = GetGeometryByParallelLines(cornerOuter, cornerInner, materialData, h);
				object3DGroup.Children.Add(cornerPanel);
			}
			// The first panel is the x = 0 wall from y = t down to the corner or to y = t3 in the
			// right shape, or the y = 0 wall from the origin to the corner or to x = b - t3 in the
			// left shape. Its inner edge runs t3 inside, so the two walls meet without
			// overlapping.
			Segment2D firstOuter = (rightShape ? new Segment2D(new Point2D(0.0, t), hasCorner ? cornerOuter.P1 : new Point2D(0.0, t3)) : new Segment2D(Point2D.Zero, hasCorner ? cornerOuter.P1 : new Point2D(b - t3, 0.0)));
			Segment2D firstInner = (rightShape ? new Segment2D(new Point2D(t3, firstOuter.P1.Y), hasCorner ? cornerInner.P1 : new Point2D(t3, firstOuter.P2.Y)) : new Segment2D(new Point2D(firstOuter.P1.X, t3), hasCorner ? cornerInner.P1 : new Point2D(firstOuter.P2.X, t3)));
			Object3D firstPanel = GetGeometryByParallelLines(firstOuter, firstInner, materialData, h);
			object3DGroup.Children.Add(firstPanel);
			// The second panel is the y = 0 wall from the corner or origin to x = b in the right
			// shape, or the x = b wall from the corner or y = 0 up to y = t in the left shape. In
			// both layouts the bevelled side has no wall panel.
			Segment2D secondOuter = (rightShape ? new Segment2D(hasCorner ? cornerOuter.P2 : Point2D.Zero, new Point2D(b, 0.0)) : new Segment2D(hasCorner ? cornerOuter.P2 : new Point2D(b, 0.0), new Point2D(b, t)));
			Segment2D secondInner = (rightShape ? new Segment2D(hasCorner ? cornerInner.P2 : new Point2D(secondOuter.P1.X, t3), new Point2D(secondOuter.P2.X, t3)) : new Segment2D(hasCorner ? cornerInner.P2 : new Point2D(b - t3, secondOuter.P1.Y), new Point2D(b - t3, secondOuter.P2.Y)));
			Object3D secondPanel = GetGeometryByParallelLines(secondOuter, secondInner, materialData, h);
			object3DGroup.Children.Add(secondPanel);
			// The floor outline runs along the inner edges of the walls and follows the bevel on
			// the open side. Example, right shape with no corner: b = 600, t = 500, t1 = 100, b1 =
			// 200, t3 = 18 gives (18,18), (600,18), (600,400), (400,500), (18,500).
			GeneralPath generalPath = new GeneralPath();
			if (rightShape)
			{
				if (hasCorner)
				{
					generalPath.MoveTo(cornerInner.P2);
				}
				else
				{
					generalPath.MoveTo(new Point2D(t3, t3));
				}
				generalPath.LineTo(secondInner.P2);
				generalPath.LineTo(new Point2D(b, t - t1));
				generalPath.LineTo(new Point2D(b - b1, t));
				generalPath.LineTo(firstInner.P1);
				if (hasCorner)
				{
					generalPath.LineTo(cornerInner.P1);
				}
			}
			else
			{
				// In the left shape the bevel runs from (b1, t) to (0, t - t1), and the path
				// closes back to (0, t3) along the open x = 0 side.
				generalPath.MoveTo(firstInner.P1);
				if (hasCorner)
				{
					generalPath.LineTo(firstInner.P2);
					generalPath.LineTo(secondInner.P1);
				}
				else
				{
					generalPath.LineTo(new Point2D(b - t3, t3));
				}
				generalPath.LineTo(secondInner.P2);
				generalPath.LineTo(new Point2D(b1, t));
				generalPath.LineTo(new Point2D(0.0, t - t1));
			}
			generalPath.ClosePath();
			// The material is copied before the quarter turn (π/2) is added to its texture
			// alignment, so the horizontal boards get a rotated texture while materialData, still
			// used by the wall panels, keeps its own.
			IDMMaterialData material = materialData.Copy();
			material.TextureAllignment += 1.5707963267948966;
			// The bottom board sits at z = 0 and is BoardThickness high; the top board uses the
			// same outline translated to h - BoardThickness, so both lie inside the panel height.
			Object3D bottom = GetGeometry(material, new Area(generalPath), BoardThickness);
			object3DGroup.Children.Add(bottom);
			if (fullShape)
			{
				Object3D top = GetGeometry(material, new Area(generalPath), BoardThickness);
				top.Transform = Matrix4D.BuildTranslation(0.0, 0.0, h - BoardThickness);
				top.CompileTransform();
				object3DGroup.Children.Add(top);
			}
			// The outline is shifted by the toothing only after both boards are built, so the
			// boards stay at the unshifted position while the returned shelf outline moves t2
			// along y.
			if (t2 > 0.0)
			{
				generalPath = generalPath.CreateTransformedPath(AffineTransform.GetTranslateInstance(0.0, t2));
			}
			AddVirtualBox(object3DGroup, t2, b, h);
			return (Main: object3DGroup, ShapeGeneralPath: generalPath);
		}

		/// <summary>
		/// Builds the outer footprint that Build extrudes for islands and BuildWorktop extrudes as
		/// the worktop. Unlike BuildCarcase, the corner test here compares against BoardThickness
		/// directly. Example, right shape with no corner: b = 600, t = 500, b1 = 200, t1 = 100
		/// gives (0,0), (600,0), (600,400), (400,500), (0,500).
		/// </summary>
		public GeneralPath GetBaseShape(string id, double b, double t, double be, double b1, double te, double t1)
		{
			GeneralPath shape = new GeneralPath();
			bool hasCorner = be > BoardThickness && te > BoardThickness;
			if (IsRightShape(id))
			{
				if (hasCorner)
				{
					shape.MoveTo(new Point2D(be, 0.0));
				}
				else
				{
					shape.MoveTo(Point2D.Zero);
				}
				shape.LineTo(new Point2D(b, 0.0));
				shape.LineTo(new Point2D(b, t - t1));
				shape.LineTo(new Point2D(b - b1, t));
				shape.LineTo(0.0, t);
				// With a corner the path stops at (0, te), and ClosePath draws the diagonal back
				// to the start at (be, 0).
				if (hasCorner)
				{
					shape.LineTo(new Point2D(0.0, te));
				}
			}
			else
			{
				shape.MoveTo(Point2D.Zero);
				if (hasCorner)
				{
					shape.LineTo(new Point2D(b - be, 0.0));
					shape.LineTo(new Point2D(b, te));
				}
				else
				{
					shape.LineTo(new Point2D(b, 0.0));
				}
				shape.LineTo(new Point2D(b, t));
				shape.LineTo(new Point2D(b1, t));
				shape.LineTo(new Point2D(0.0, t - t1));
			}
			shape.ClosePath();
			return shape;
		}

		/// <summary>
		/// Lays out the front cells, then builds shelves inside innerShape and adds each cell's
		/// static geometry to parent. The list returned by AddStaticGeometry becomes the cabinet's
		/// transformable parts.
		/// </summary>
		private List<TransformableObject3DPart> BuildFrontDivisionParts(IDMObject parentCabinet, IDMFrontDivisions frontDivisions, Object3DGroup parent, GeneralPath innerShape, bool rightShape, double w, double b1, double shelfPosition, double bevelDepth, double height, double shelveThickness)
		{
			// The right shape starts the front at y = shelfPosition and runs along x; the left
			// shape starts at the origin and runs along y.
			Point2D origin = (rightShape ? new Point2D(0.0, shelfPosition) : Point2D.Zero);
			Vector2D direction = (rightShape ? Vector2D.OrtX : Vector2D.OrtY);
			List<IDMFrontDivisionPart> frontDivisionParts = BuildFrontGeometry(parentCabinet, frontDivisions, height, w, origin, direction, shelveThickness);
			IDMMaterialData carcaseMaterialData = IDMMaterialBuilder.Instance.GetCarcaseMaterialData(parentCabinet);
			// Only the TYPE_SKRZEK_LEWY front appearance gets the quarter-turn texture on the
			// shelves; this works on material data fetched here, not on the carcase boards' copy.
			if (parentCabinet.FrontAppearanceType == IDMFrontAppearanceTypes.TYPE_SKRZEK_LEWY)
			{
				carcaseMaterialData.TextureAllignment += 1.5707963267948966;
			}
			BuildShelves(frontDivisionParts, carcaseMaterialData, innerShape);
			return AddStaticGeometry(frontDivisionParts, parentCabinet, parent);
		}

		/// <summary>
		/// Only cells of type Shelves get shelf geometry, built from the cell's PARAMETER_1, its
		/// height and position, the shared floor outline and the fixed value 16.0.
		/// </summary>
		private void BuildShelves(List<IDMFrontDivisionPart> divisePartsList, IDMMaterialData materialData, GeneralPath innerShape)
		{
			foreach (IDMFrontDivisionPart item in divisePartsList)
			{
				foreach (IDMFrontDivisionGeometryPart frontCellItem in item.GetFrontCellItems())
				{
					if (frontCellItem.FrontCell.FrontCellType == IDMFrontCellTypes.Shelves)
					{
						frontCellItem.ShelveGeometry = BuildShelfGroup(frontCellItem.FrontCell.PARAMETER_1, frontCellItem.Height, innerShape, materialData, frontCellItem.CurrentCellPosition, 16.0);
					}
				}
			}
		}

		/// <summary>
		/// Adds every cell's static geometry straight into parent. The returned list is never
		/// filled, so the caller receives an empty list.
		/// </summary>
		private List<TransformableObject3DPart> AddStaticGeometry(List<IDMFrontDivisionPart> divisePartsList, IDMObject idmObject, Object3DGroup parent)
		{
			List<TransformableObject3DPart> list = new List<TransformableObject3DPart>();
			foreach (IDMFrontDivisionPart divisionPart in divisePartsList)
			{
				foreach (IDMFrontDivisionGeometryPart frontCellItem in divisionPart.GetFrontCellItems())
				{
					parent.Children.Add(frontCellItem.GetStaticGeometry());
				}
			}
			return list;
		}

		/// <summary>
		/// Builds a closed band that follows the toothed outline along the toothing edge, around
		/// the bevel and along the side. Its inner edge lies on the outline and its outer edge is
		/// offset by lThicknessLeft; lThicknessRight sets where the band starts and ends on the
		/// walls.
		/// </summary>
		private GeneralPath GetToothedShape(bool rightShape, double w, double toothingInner, double toothingDepth, double t1, double lThicknessLeft, double lThicknessRight = 0.0)
		{
			GeneralPath generalPath = new GeneralPath();
			if (rightShape)
			{
				Point2D startPoint = new Point2D(lThicknessRight, toothingDepth);
				Point2D toothingPoint = new Point2D(w - toothingInner, toothingDepth);
				Point2D bevelPoint = new Point2D(w, toothingDepth - t1);
				Point2D cornerPoint = new Point2D(w, lThicknessRight);
				generalPath.MoveTo(startPoint);
				generalPath.LineTo(toothingPoint);
				generalPath.LineTo(bevelPoint);
				generalPath.LineTo(cornerPoint);
				// The outer edge is built from offset copies of the side, bevel and toothing
				// lines. Crossing points of the shifted lines are used instead of shifted end
				// points, so the band keeps an even thickness through the bevel corners.
				generalPath.LineTo(cornerPoint + lThicknessLeft * Vector2D.OrtX);
				Line2D sideLine = new Line2D(cornerPoint + lThicknessLeft * Vector2D.OrtX, bevelPoint + lThicknessLeft * Vector2D.OrtX);
				Line2D bevelLine = new Line2D(toothingPoint, bevelPoint);
				Vector2D direction = -bevelLine.GetNormal(normalize: true);
				bevelLine.Shift(direction, lThicknessLeft);
				Point2D sideCross = bevelLine.CalculateCrossPoint(sideLine);
				Line2D toothingLine = new Line2D(toothingPoint + lThicknessLeft * Vector2D.OrtY, startPoint + lThicknessLeft * Vector2D.OrtY);
				Point2D toothingCross = bevelLine.CalculateCrossPoint(toothingLine);
				generalPath.LineTo(sideCross);
				generalPath.LineTo(toothingCross);
				generalPath.LineTo(toothingLine.GetP2());
				generalPath.ClosePath();
			}
			else
			{
				// The mirrored layout puts the bevel between (0, toothingDepth - t1) and
				// (toothingInner, toothingDepth), and the band ends at x = w with an offset edge
				// shifted along +y.
				Point2D startPoint = new Point2D(0.0, lThicknessRight);
				Point2D bevelPoint = new Point2D(0.0, toothingDepth - t1);
				Point2D toothingPoint = new Point2D(toothingInner, toothingDepth);
				Point2D endPoint = new Point2D(w, toothingDepth - lThicknessRight);
				generalPath.MoveTo(startPoint);
				generalPath.LineTo(bevelPoint);
				generalPath.LineTo(toothingPoint);
				generalPath.LineTo(endPoint);
				generalPath.LineTo(endPoint + lThicknessLeft * Vector2D.OrtY);
				Line2D endLine = new Line2D(endPoint + lThicknessLeft * Vector2D.OrtY, toothingPoint + lThicknessLeft * Vector2D.OrtY);
				Line2D bevelLine = new Line2D(bevelPoint, toothingPoint);
				Vector2D direction = -bevelLine.GetNormal(normalize: true);
				bevelLine.Shift(direction, lThicknessLeft);
				Point2D endCross = bevelLine.CalculateCrossPoint(endLine);
				Line2D sideLine = new Line2D(bevelPoint - lThicknessLeft * Vector2D.OrtX, startPoint - lThicknessLeft * Vector2D.OrtX);
				Point2D sideCross = bevelLine.CalculateCrossPoint(sideLine);
				generalPath.LineTo(endCross);
				generalPath.LineTo(sideCross);
				generalPath.LineTo(sideLine.GetP2());
				generalPath.ClosePath();
			}
			return generalPath;
		}

		/// <summary>
		/// Builds the worktop from the outer footprint and cuts a sink into it when this worktop or
		/// one beside it has a sink. The result is stored on the worktop through SetGeometry.
		/// </summary>
		public override Object3D BuildWorktop(IDMObject idmWorktopObject)
		{
			IDMWorktopObject worktopObject = idmWorktopObject as IDMWorktopObject;
			// The basic profile is rebuilt before any shape parameter is read, so the reads below
			// see the rebuilt values.
			worktopObject.RebuildBasicProfile();
			double toothing = GetVisualPartSize(((IDMObject)worktopObject).Parent).Item2;
			// The worktop depth adds the parent cabinet's toothing (Item2, the CarcaseToothing) to
			// its own "t".
			double depth = GetShapeParameter(worktopObject, "t") + toothing;
			double width = GetShapeParameter(worktopObject, "b");
			double bevelWidth = GetShapeParameter(worktopObject, "b1");
			double bevelDepth = GetShapeParameter(worktopObject, "t1");
			string id = (((IDMObject)worktopObject).Parent != null) ? ((IDMObject)worktopObject).Parent.CONSTRUCTION_ID : ((IDMObject)worktopObject).CONSTRUCTION_ID;
			// The depth gets a further fixed 45, and zero corner sizes are passed, so no corner
			// cut is drawn when BoardThickness is positive. The construction id comes from the
			// parent cabinet when there is one, so the worktop mirrors with its cabinet.
			GeneralPath baseShape = GetBaseShape(id, width, depth + 0.0 + 45.0, 0.0, bevelWidth, 0.0, bevelDepth);
			Object3DGroup object3DGroup = new Object3DGroup();
			double worktopHeight = GetWorktopHeight(worktopObject);
			IDMMaterialData worktopMaterialData = IDMMaterialBuilder.Instance.GetWorktopMaterialData(worktopObject);
			// Neighbours are found through the parent's connected base cabinets, asked with true
			// for one side and false for the other; either may be null, and then the matching
			// worktop is null too.
			IDMObject leftCabinet = idmWorktopObject?.Parent?.GetConnectedCabinet(IDMTypeKeys.BaseCabinet, true);
			IDMWorktopObject leftWorktop = ((leftCabinet == null) ? null : Priteza.Framework.DB.IDM.IDMDatabaseBuilder.GetWorktop(leftCabinet));
			IDMObject rightCabinet = idmWorktopObject?.Parent?.GetConnectedCabinet(IDMTypeKeys.BaseCabinet, false);
			// Only the right neighbour's lookup asks for its left-side worktop, the one that meets
			// this worktop, so a sink on that side is found too.
			IDMWorktopObject rightWorktop = ((rightCabinet == null) ? null : Priteza.Framework.DB.IDM.IDMDatabaseBuilder.GetWorktop(rightCabinet, left: true));
			if (worktopObject.SinkObject != null)
			{
				ExtrudeWorktopWithSink(worktopObject.SinkObject, worktopObject, baseShape, null, worktopHeight, object3DGroup);
			}
			else if (leftWorktop?.SinkObject != null || rightWorktop?.SinkObject != null)
			{
				// When both neighbours have a sink, the one on the left-worktop side wins.
				IDMSinkObject idmSinkObject = leftWorktop?.SinkObject ?? rightWorktop?.SinkObject;
				AbstractConnector sinkConnector = IDMGeometryBuilder.Instance.GetSinkConnector(idmSinkObject);
				// The neighbour's sink connector is moved along x into this worktop's coordinates:
				// by minus the left cabinet's width, or by this worktop's width for the right one.
				// Example: a left cabinet 600 wide shifts the connector by -600.
				double offset = ((leftWorktop?.SinkObject != null) ? (-leftCabinet.Width) : width);
				sinkConnector.Location += offset * Vector3D.OrtX;
				ExtrudeWorktopWithSink(idmSinkObject, worktopObject, baseShape, sinkConnector, worktopHeight, object3DGroup);
			}
			else
			{
				// Without any sink, the worktop offset is first applied from the parent, which may
				// change worktopMaterialData before its texture values are read for the extrusion.
				if (idmWorktopObject.Parent != null)
				{
					SetWorktopOffset(idmWorktopObject.Parent, worktopMaterialData, worktopObject);
				}
				// The texture offset passed is half the material's offset, negated; an offset of
				// 10 gives -5.
				Object3D geometry = IDMCarcaseBasicShape.GetGeometry(worktopMaterialData.Material, new Area(baseShape), worktopHeight, worktopMaterialData.TextureAllignment, worktopMaterialData.TextureHeight, worktopMaterialData.TextureWidth, (0.0 - worktopMaterialData.TextureOffset) / 2.0);
				object3DGroup.Children.Add(geometry);
			}
			idmWorktopObject.SetGeometry(object3DGroup);
			return object3DGroup;
		}

		/// <summary>
		/// The side depth on the left equals the full thickness plus toothing in the right shape
		/// and loses the bevel depth in the left shape, because the bevel sits on the left there.
		/// Example: thickness 500, t1 100, toothing 20 gives 520 for the right shape and 420 for
		/// the left shape.
		/// </summary>
		public override double GetCarcaseThicknessLeft(IDMObject idmObject)
		{
			(double CarcaseThickness, double CarcaseToothing, double ToothingDepth) thicknesses = GetVisualPartSize(idmObject);
			double thickness = thicknesses.CarcaseThickness;
			double toothing = thicknesses.CarcaseToothing;
			double bevelDepth = GetShapeParameter(idmObject, "t1");
			bool rightShape = IsRightShape(idmObject.CONSTRUCTION_ID);
			return (rightShape ? thickness : (thickness - bevelDepth)) + toothing;
		}

		/// <summary>
		/// Mirrors GetCarcaseThicknessLeft: in the right shape the bevel sits on the right, so this
		/// side loses t1. Neighbouring plinths and ceiling fillers read these values to shorten
		/// themselves.
		/// </summary>
		public override double GetCarcaseThicknessRight(IDMObject idmObject)
		{
			(double CarcaseThickness, double CarcaseToothing, double ToothingDepth) thicknesses = GetVisualPartSize(idmObject);
			double thickness = thicknesses.CarcaseThickness;
			double toothing = thicknesses.CarcaseToothing;
			double bevelDepth = GetShapeParameter(idmObject, "t1");
			bool rightShape = IsRightShape(idmObject.CONSTRUCTION_ID);
			return (rightShape ? (thickness - bevelDepth) : thickness) + toothing;
		}

		/// <summary>
		/// Builds a throwaway side panel only to measure it. It is one board thick, runs along y
		/// for the full depth or for depth - t1 on the bevelled side, and is pushed 4 outward along
		/// x.
		/// </summary>
		public override BoundingBox GetBoundingBoxOfLeftOrRightSide(IDMObject idmObject, Matrix4D transform, bool right)
		{
			double width = GetShapeParameter(idmObject, "b");
			double depth = GetShapeParameter(idmObject, "t");
			double height = GetShapeParameter(idmObject, "h");
			double bevelDepth = GetShapeParameter(idmObject, "t1");
			bool rightShape = IsRightShape(idmObject.CONSTRUCTION_ID);
			double t = BoardThickness;
			Segment2D outer = null;
			Segment2D inner = null;
			IDMMaterialData leftRightSidesMaterialData = IDMMaterialBuilder.Instance.GetLeftRightSidesMaterialData();
			Vector2D shift = Vector2D.Zero;
			double offset = 4.0;
			if (right)
			{
				// The right side is shortened only in the right shape and the left side only in
				// the left shape, matching the side the bevel lies on.
				outer = new Segment2D(new Point2D(width, 0.0), new Point2D(width, rightShape ? (depth - bevelDepth) : depth));
				inner = new Segment2D(new Point2D(width - t, 0.0), new Point2D(width - t, rightShape ? (depth - bevelDepth) : depth));
				shift = new Vector2D(offset, 0.0);
			}
			else
			{
				outer = new Segment2D(new Point2D(0.0, rightShape ? depth : (depth - bevelDepth)), Point2D.Zero);
				inner = new Segment2D(new Point2D(t, rightShape ? depth : (depth - bevelDepth)), new Point2D(t, 0.0));
				shift = new Vector2D((0.0 - offset), 0.0);
			}
			// The outward shift is set and compiled before the caller's transform is set and
			// compiled, so the shift is applied first and the transform second.
			Object3D side = GetGeometryByParallelLines(outer, inner, leftRightSidesMaterialData, height);
			side.Transform = Matrix4D.BuildTranslation(shift.X, shift.Y, 0.0);
			side.CompileTransform();
			side.Transform = transform;
			side.CompileTransform();
			return side.CalculateBoundingBox();
		}

		/// <summary>
		/// Builds one plinth board as a rectangle one BoardThickness thick and extrudes it to the
		/// plinth height, which is truncated to a whole number by the int cast. GetPlinthConnector
		/// places the rectangle, which always starts at the origin. Side types with no branch here
		/// get an empty group.
		/// </summary>
		public override Object3D BuildPlinthBlind(IDMObject idmObjectPlinthBlind)
		{
			IDMPlinthObject plinth = idmObjectPlinthBlind as IDMPlinthObject;
			double width = GetShapeParameter(plinth, "b");
			(double CarcaseThickness, double CarcaseToothing, double ToothingDepth) thicknesses = GetVisualPartSize(((IDMObject)plinth).Parent);
			double depth = thicknesses.CarcaseThickness + thicknesses.CarcaseToothing;
			double bevelWidth = GetShapeParameter(plinth, "b1");
			double bevelDepth = GetShapeParameter(plinth, "t1");
			bool rightShape = IsRightShape((idmObjectPlinthBlind.Parent != null) ? idmObjectPlinthBlind.Parent.CONSTRUCTION_ID : ((IDMObject)plinth).CONSTRUCTION_ID);
			Object3DGroup object3DGroup = new Object3DGroup();
			double t = BoardThickness;
			int plinthHeight = (int)Priteza.Framework.DB.IDM.IDMDatabaseBuilder.Instance.GetHeightOfPlinth(idmObjectPlinthBlind);
			IDMMaterialData plinthMaterialData = IDMMaterialBuilder.Instance.GetPlinthMaterialData(plinth);
			Rectangle2D rectangle = null;
			// For TYPE_NAKLADKA_LEWA the length starts at the side depth and is shortened by the
			// neighbour found with false; with no neighbour it loses a fixed 48 plus t. A
			// neighbour whose side is not thinner than the length changes nothing.
			if (plinth.PlinthSideType == IDMPlinthObject.PlinthSideTypes.TYPE_NAKLADKA_LEWA)
			{
				if (rightShape)
				{
					// Example, right shape: depth 520, t1 100, t 18, neighbour left thickness 320
					// gives 420 - (320 - 18) = 118. With no neighbour it gives 420 - 66 = 354.
					double length = depth - bevelDepth;
					IDMObject connectedCabinet = ((IDMObject)plinth).Parent.GetConnectedCabinet(IDMTypeKeys.BaseCabinet, false);
					if (connectedCabinet != null)
					{
						double carcaseThicknessLeft = connectedCabinet.GetCarcaseThicknessLeft();
						if (carcaseThicknessLeft < length)
						{
							length -= carcaseThicknessLeft - t;
						}
					}
					else
					{
						length -= 48.0 + t;
					}
					rectangle = new Rectangle2D(0.0, 0.0, length, t);
				}
				else
				{
					// In the left shape the neighbour's thickness is subtracted whole, with no t
					// added back, unlike the bevelled case above.
					double length = depth;
					IDMObject connectedCabinet = ((IDMObject)plinth).Parent.GetConnectedCabinet(IDMTypeKeys.BaseCabinet, false);
					if (connectedCabinet != null)
					{
						double carcaseThicknessLeft = connectedCabinet.GetCarcaseThicknessLeft();
						if (carcaseThicknessLeft < length)
						{
							length -= carcaseThicknessLeft;
						}
					}
					else
					{
						length -= 48.0 + t;
					}
					rectangle = new Rectangle2D(0.0, 0.0, length, t);
				}
			}
			else if (plinth.PlinthSideType == IDMPlinthObject.PlinthSideTypes.TYPE_NAKLADKA_PRAWA)
			{
				// TYPE_NAKLADKA_PRAWA mirrors the left case: the neighbour is found with true, its
				// right thickness is used, and the t is added back only on the bevelled (left
				// shape) side.
				if (rightShape)
				{
					double length = depth;
					IDMObject connectedCabinet = ((IDMObject)plinth).Parent.GetConnectedCabinet(IDMTypeKeys.BaseCabinet, true);
					if (connectedCabinet != null)
					{
						double carcaseThicknessRight = connectedCabinet.GetCarcaseThicknessRight();
						if (carcaseThicknessRight < length)
						{
							length -= carcaseThicknessRight;
						}
					}
					else
					{
						length -= 48.0 + t;
					}
					rectangle = new Rectangle2D(0.0, 0.0, length, t);
				}
				else
				{
					double length = depth - bevelDepth;
					IDMObject connectedCabinet = ((IDMObject)plinth).Parent.GetConnectedCabinet(IDMTypeKeys.BaseCabinet, true);
					if (connectedCabinet != null)
					{
						double carcaseThicknessRight = connectedCabinet.GetCarcaseThicknessRight();
						if (carcaseThicknessRight < length)
						{
							length -= carcaseThicknessRight - t;
						}
					}
					else
					{
						length -= 48.0 + t;
					}
					rectangle = new Rectangle2D(0.0, 0.0, length, t);
				}
			}
			else if (plinth.PlinthSideType == IDMPlinthObject.PlinthSideTypes.Left || plinth.PlinthSideType == IDMPlinthObject.PlinthSideTypes.Right)
			{
				// Left and Right plinths run along the straight part of the y = t edge, which is
				// the width minus the bevel width.
				rectangle = new Rectangle2D(0.0, 0.0, width - bevelWidth, t);
			}
			else if (plinth.PlinthSideType == IDMPlinthObject.PlinthSideTypes.BACK)
			{
				// The BACK plinth is as long as the bevel edge; the 48 shift along y does not
				// change that length. Example: b1 = 200, t1 = 100 gives about 223.6.
				if (rightShape)
				{
					Point2D start = new Point2D(width, depth - bevelDepth - 48.0);
					Point2D end = new Point2D(width - bevelWidth, depth - 48.0);
					rectangle = new Rectangle2D(0.0, 0.0, start.Distance(end), t);
				}
				else
				{
					Point2D start = new Point2D(bevelWidth, depth - 48.0);
					Point2D end = new Point2D(0.0, depth - bevelDepth - 48.0);
					rectangle = new Rectangle2D(0.0, 0.0, start.Distance(end), t);
				}
			}
			if (rectangle != null)
			{
				Object3D geometry = IDMCarcaseBasicShape.GetGeometry(plinthMaterialData, new Area(rectangle), plinthHeight);
				object3DGroup.Children.Add(geometry);
			}
			idmObjectPlinthBlind.SetGeometry(object3DGroup);
			return object3DGroup;
		}

		/// <summary>
		/// Returns where and at what angle the rectangle from BuildPlinthBlind is placed for each
		/// side type. Types with no branch keep a new DefaultConnector as it is.
		/// </summary>
		public override AbstractConnector GetPlinthConnector(IDMPlinthObject idmObject)
		{
			bool rightShape = IsRightShape((((IDMObject)idmObject).Parent != null) ? ((IDMObject)idmObject).Parent.CONSTRUCTION_ID : ((IDMObject)idmObject).CONSTRUCTION_ID);
			double width = GetShapeParameter(idmObject, "b");
			(double CarcaseThickness, double CarcaseToothing, double ToothingDepth) thicknesses = GetVisualPartSize(((IDMObject)idmObject).Parent);
			double depth = thicknesses.CarcaseThickness + thicknesses.CarcaseToothing;
			double bevelWidth = GetShapeParameter(idmObject, "b1");
			double bevelDepth = GetShapeParameter(idmObject, "t1");
			DefaultConnector defaultConnector = new DefaultConnector();
			if (idmObject.PlinthSideType == IDMPlinthObject.PlinthSideTypes.TYPE_NAKLADKA_LEWA)
			{
				// TYPE_NAKLADKA_LEWA stands one board in from x = width and is turned -90 degrees;
				// its y start loses the bevel depth only in the right shape.
				defaultConnector.Location = new Point3D(width - BoardThickness, rightShape ? (depth - bevelDepth - 48.0) : (depth - 48.0 - BoardThickness), 0.0);
				defaultConnector.RotationZ = -90.0;
			}
			else if (idmObject.PlinthSideType == IDMPlinthObject.PlinthSideTypes.TYPE_NAKLADKA_PRAWA)
			{
				defaultConnector.Location = new Point3D(BoardThickness, 0.0, 0.0);
				defaultConnector.RotationZ = 90.0;
				// The lookup passes true, since this branch has already fixed the type to
				// TYPE_NAKLADKA_PRAWA.
				IDMObject connectedCabinet = ((IDMObject)idmObject).Parent.GetConnectedCabinet(IDMTypeKeys.BaseCabinet, idmObject.PlinthSideType == IDMPlinthObject.PlinthSideTypes.TYPE_NAKLADKA_PRAWA);
				if (connectedCabinet != null)
				{
					double carcaseThicknessRight = connectedCabinet.GetCarcaseThicknessRight();
					double limit = (rightShape ? depth : (depth - bevelDepth));
					// When the neighbour's right side is thinner than this side's depth, the
					// connector moves along y by that thickness minus 48 and BoardThickness; with
					// no neighbour it stays at (BoardThickness, 0).
					if (carcaseThicknessRight < limit)
					{
						defaultConnector.Location += (carcaseThicknessRight - 48.0 - BoardThickness) * Vector3D.OrtY;
					}
				}
			}
			else if (idmObject.PlinthSideType == IDMPlinthObject.PlinthSideTypes.BACK)
			{
				// The BACK connector sits at one end of the bevel edge, shifted 48 along y. Its
				// rotation is the negated angle from the x axis to the edge, in degrees, so the
				// rectangle's x axis lies along the bevel.
				if (rightShape)
				{
					Point2D start = new Point2D(width, depth - bevelDepth - 48.0);
					Point2D end = new Point2D(width - bevelWidth, depth - 48.0);
					Vector2D direction = new Vector2D(start, end);
					defaultConnector.Location = new Point3D(start, 0.0);
					defaultConnector.RotationZ = (0.0 - Vector2D.OrtX.GetAngle(direction)) * 180.0 / Math.PI;
					return defaultConnector;
				}
				Point2D from = new Point2D(bevelWidth, depth - 48.0);
				Point2D to = new Point2D(0.0, depth - bevelDepth - 48.0);
				Vector2D a = new Vector2D(from, to);
				defaultConnector.Location = new Point3D(from, 0.0);
				double angle = Vector2D.OrtX.GetAngle(a);
				double rotationZ = 0.0 - angle * 180.0 / Math.PI;
				defaultConnector.RotationZ = rotationZ;
			}
			else if (idmObject.PlinthSideType == IDMPlinthObject.PlinthSideTypes.Left)
			{
				// The Left and Right plinths sit 48 plus a board in from the depth, starting at x
				// = 0 or at x = bevelWidth with no rotation.
				defaultConnector.Location = new Point3D(0.0, depth - 48.0 - BoardThickness, 0.0);
			}
			else if (idmObject.PlinthSideType == IDMPlinthObject.PlinthSideTypes.Right)
			{
				defaultConnector.Location = new Point3D(bevelWidth, depth - 48.0 - BoardThickness, 0.0);
			}
			return defaultConnector;
		}

		/// <summary>
		/// Lists the plinth types this shape builds: both NAKLADKA types and BACK, plus Left in the
		/// right shape or Right in the left shape.
		/// </summary>
		public override List<IDMPlinthObject.PlinthSideTypes> GetSupportedPlinthTypes(IDMObject idmObject)
		{
			bool rightShape = IsRightShape(idmObject.CONSTRUCTION_ID);
			List<IDMPlinthObject.PlinthSideTypes> list = new List<IDMPlinthObject.PlinthSideTypes>();
			list.Add(IDMPlinthObject.PlinthSideTypes.TYPE_NAKLADKA_PRAWA);
			list.Add(IDMPlinthObject.PlinthSideTypes.TYPE_NAKLADKA_LEWA);
			list.Add(IDMPlinthObject.PlinthSideTypes.BACK);
			if (rightShape)
			{
				list.Add(IDMPlinthObject.PlinthSideTypes.Left);
			}
			else
			{
				list.Add(IDMPlinthObject.PlinthSideTypes.Right);
			}
			return list;
		}

		/// <summary>
		/// Only the Front recess element type is supported, and BuildRecessElement matches that.
		/// </summary>
		public override List<IDMRecessElementObject.RecessElementTypes> GetSupportedRecessElementTypes(IDMObject idmObject)
		{
			return new List<IDMRecessElementObject.RecessElementTypes> { IDMRecessElementObject.RecessElementTypes.Front };
		}

		/// <summary>
		/// Any object that is not a Front recess element yields null, and no geometry is set on it.
		/// </summary>
		public override Object3D BuildRecessElement(IDMObject idmObjectRecessElement)
		{
			if (!(idmObjectRecessElement is IDMRecessElementObject { LocationType: IDMRecessElementObject.RecessElementTypes.Front } recessElement))
			{
				return null;
			}
			return BuildSliderRecessElement(recessElement);
		}

		/// <summary>
		/// Lists the ceiling filler types: TYPE_BACK and both NAKLADKA types, plus Left in the
		/// right shape or Right in the left shape.
		/// </summary>
		public override List<IDMCeilingFiller.CeilingFillerSideTypes> GetSupportedCeilingFillerTypes(IDMObject idmObject)
		{
			bool rightShape = IsRightShape(idmObject.CONSTRUCTION_ID);
			List<IDMCeilingFiller.CeilingFillerSideTypes> list = new List<IDMCeilingFiller.CeilingFillerSideTypes>
			{
				IDMCeilingFiller.CeilingFillerSideTypes.TYPE_BACK,
				IDMCeilingFiller.CeilingFillerSideTypes.TYPE_NAKLADKA_PRAWA,
				IDMCeilingFiller.CeilingFillerSideTypes.TYPE_NAKLADKA_LEWA
			};
			if (rightShape)
			{
				list.Add(IDMCeilingFiller.CeilingFillerSideTypes.Left);
			}
			else
			{
				list.Add(IDMCeilingFiller.CeilingFillerSideTypes.Right);
			}
			return list;
		}

		/// <summary>
		/// Builds a ceiling filler board one BoardThickness thick, extruded to the filler height,
		/// with rules like the plinth but based on connected wall cabinets.
		/// GetCeilingFillerConnector places the rectangle.
		/// </summary>
		public override Object3D BuildCeilingFiller(IDMObject idmObjectCeilingFiller)
		{
			IDMCeilingFiller ceilingFiller = idmObjectCeilingFiller as IDMCeilingFiller;
			double width = GetShapeParameter(ceilingFiller, "b");
			(double CarcaseThickness, double CarcaseToothing, double ToothingDepth) thicknesses = GetVisualPartSize(((IDMObject)ceilingFiller).Parent);
			double depth = thicknesses.CarcaseThickness + thicknesses.CarcaseToothing;
			double bevelWidth = GetShapeParameter(ceilingFiller, "b1");
			double bevelDepth = GetShapeParameter(ceilingFiller, "t1");
			bool rightShape = IsRightShape((((IDMObject)ceilingFiller).Parent != null) ? ((IDMObject)ceilingFiller).Parent.CONSTRUCTION_ID : ((IDMObject)ceilingFiller).CONSTRUCTION_ID);
			Object3DGroup object3DGroup = new Object3DGroup();
			double t = BoardThickness;
			double bodyHeight = GetCeilingFillerHeight(idmObjectCeilingFiller);
			// A zero height returns a new empty group before SetGeometry, so the object's stored
			// geometry is left unchanged.
			if (bodyHeight == 0.0)
			{
				return new Object3DGroup();
			}
			IDMMaterialData variationMaterial = IDMMaterialBuilder.Instance.GetVariationMaterial(ceilingFiller, IDMVariationTypes.IDM_VARIACJA_NAKLEJKA_CIENIUJACA_OD_WEWNATRZ);
			Rectangle2D rectangle = null;
			if (ceilingFiller.LocationType == IDMCeilingFiller.CeilingFillerSideTypes.TYPE_NAKLADKA_LEWA)
			{
				// In the right shape the TYPE_NAKLADKA_LEWA side is bevelled and takes depth - t1
				// with no neighbour check.
				if (rightShape)
				{
					rectangle = new Rectangle2D(0.0, 0.0, depth - bevelDepth, t);
				}
				else
				{
					// The lookup flag and the thickness choice both test for TYPE_NAKLADKA_PRAWA,
					// so in this branch they always take the false side and the left thickness.
					// Example: depth 520, neighbour 320, t 18 gives 520 - 302 = 218, and the
					// rectangle is 200 long.
					double length = depth;
					if (((IDMObject)ceilingFiller).Parent != null)
					{
						IDMObject connectedCabinet = ((IDMObject)ceilingFiller).Parent.GetConnectedCabinet(IDMTypeKeys.WallCabinet, ceilingFiller.LocationType == IDMCeilingFiller.CeilingFillerSideTypes.TYPE_NAKLADKA_PRAWA);
						if (connectedCabinet != null)
						{
							double cabinetThickness = ((ceilingFiller.LocationType == IDMCeilingFiller.CeilingFillerSideTypes.TYPE_NAKLADKA_PRAWA) ? connectedCabinet.GetCarcaseThicknessRight() : connectedCabinet.GetCarcaseThicknessLeft());
							if (cabinetThickness < length)
							{
								length -= cabinetThickness - t;
							}
						}
					}
					rectangle = new Rectangle2D(0.0, 0.0, length - t, t);
				}
			}
			else if (ceilingFiller.LocationType == IDMCeilingFiller.CeilingFillerSideTypes.TYPE_NAKLADKA_PRAWA)
			{
				if (rightShape)
				{
					// In this branch the lookup and thickness tests are always true, so the
					// neighbour's right thickness is used. The length loses one more t, as in the
					// mirrored left case.
					double length = depth;
					if (((IDMObject)ceilingFiller).Parent != null)
					{
						IDMObject connectedCabinet = ((IDMObject)ceilingFiller).Parent.GetConnectedCabinet(IDMTypeKeys.WallCabinet, ceilingFiller.LocationType == IDMCeilingFiller.CeilingFillerSideTypes.TYPE_NAKLADKA_PRAWA);
						if (connectedCabinet != null)
						{
							double cabinetThickness = ((ceilingFiller.LocationType == IDMCeilingFiller.CeilingFillerSideTypes.TYPE_NAKLADKA_PRAWA) ? connectedCabinet.GetCarcaseThicknessRight() : connectedCabinet.GetCarcaseThicknessLeft());
							if (cabinetThickness < length)
							{
								length -= cabinetThickness - t;
							}
						}
					}
					rectangle = new Rectangle2D(0.0, 0.0, length - t, t);
				}
				else
				{
					// On the bevelled side the length starts at depth - t1 and is not reduced by
					// the extra t at the end.
					double length = depth - bevelDepth;
					if (((IDMObject)ceilingFiller).Parent != null)
					{
						IDMObject connectedCabinet = ((IDMObject)ceilingFiller).Parent.GetConnectedCabinet(IDMTypeKeys.WallCabinet, ceilingFiller.LocationType == IDMCeilingFiller.CeilingFillerSideTypes.TYPE_NAKLADKA_PRAWA);
						if (connectedCabinet != null)
						{
							double cabinetThickness = connectedCabinet.GetCarcaseThicknessRight();
							if (cabinetThickness < length)
							{
								length -= cabinetThickness - t;
							}
						}
					}
					rectangle = new Rectangle2D(0.0, 0.0, length, t);
				}
			}
			else if (ceilingFiller.LocationType == IDMCeilingFiller.CeilingFillerSideTypes.Right)
			{
				// Right and Left fillers lie along the bevel, so their length is the bevel edge
				// length, sqrt(b1² + t1²). Right uses the left-shape bevel and Left uses the
				// right-shape bevel.
				Point2D start = new Point2D(bevelWidth, depth);
				Point2D end = new Point2D(0.0, depth - bevelDepth);
				rectangle = new Rectangle2D(0.0, 0.0, start.Distance(end), t);
			}
			else if (ceilingFiller.LocationType == IDMCeilingFiller.CeilingFillerSideTypes.Left)
			{
				Point2D start = new Point2D(width, depth - bevelDepth);
				Point2D end = new Point2D(width - bevelWidth, depth);
				rectangle = new Rectangle2D(0.0, 0.0, start.Distance(end), t);
			}
			else if (ceilingFiller.LocationType == IDMCeilingFiller.CeilingFillerSideTypes.TYPE_BACK)
			{
				// TYPE_BACK spans the straight part of the y = t edge, the width minus the bevel
				// width.
				rectangle = new Rectangle2D(0.0, 0.0, width - bevelWidth, t);
			}
			if (rectangle != null)
			{
				Object3D geometry = IDMCarcaseBasicShape.GetGeometry(variationMaterial, new Area(rectangle), bodyHeight);
				object3DGroup.Children.Add(geometry);
			}
			((IDMObject)ceilingFiller).SetGeometry(object3DGroup);
			return object3DGroup;
		}

		/// <summary>
		/// Places each ceiling filler rectangle. The rules mirror GetPlinthConnector without the 48
		/// offsets, and here TYPE_BACK sits on the straight edge while Right and Left lie on the
		/// bevel.
		/// </summary>
		public override AbstractConnector GetCeilingFillerConnector(IDMCeilingFiller idmObject)
		{
			bool rightShape = IsRightShape((((IDMObject)idmObject).Parent != null) ? ((IDMObject)idmObject).Parent.CONSTRUCTION_ID : ((IDMObject)idmObject).CONSTRUCTION_ID);
			double width = GetShapeParameter(idmObject, "b");
			(double CarcaseThickness, double CarcaseToothing, double ToothingDepth) thicknesses = GetVisualPartSize(((IDMObject)idmObject).Parent);
			double depth = thicknesses.CarcaseThickness + thicknesses.CarcaseToothing;
			double bevelWidth = GetShapeParameter(idmObject, "b1");
			double bevelDepth = GetShapeParameter(idmObject, "t1");
			DefaultConnector defaultConnector = new DefaultConnector();
			if (idmObject.LocationType == IDMCeilingFiller.CeilingFillerSideTypes.TYPE_NAKLADKA_LEWA)
			{
				// Both shape cases give x = width - BoardThickness. Only the y start differs:
				// depth - t1 in the right shape and depth - BoardThickness in the left shape.
				defaultConnector.Location = new Point3D(rightShape ? (width - BoardThickness) : (width - BoardThickness), rightShape ? (depth - bevelDepth) : (depth - BoardThickness), 0.0);
				defaultConnector.RotationZ = -90.0;
			}
			else if (idmObject.LocationType == IDMCeilingFiller.CeilingFillerSideTypes.TYPE_NAKLADKA_PRAWA)
			{
				defaultConnector.Location = new Point3D(BoardThickness, 0.0, 0.0);
				if (((IDMObject)idmObject).Parent != null)
				{
					IDMObject connectedCabinet = ((IDMObject)idmObject).Parent.GetConnectedCabinet(IDMTypeKeys.WallCabinet, idmObject.LocationType == IDMCeilingFiller.CeilingFillerSideTypes.TYPE_NAKLADKA_PRAWA);
					if (connectedCabinet != null)
					{
						double cabinetThickness = ((idmObject.LocationType == IDMCeilingFiller.CeilingFillerSideTypes.TYPE_NAKLADKA_PRAWA) ? connectedCabinet.GetCarcaseThicknessRight() : connectedCabinet.GetCarcaseThicknessLeft());
						// The neighbour's thickness is compared with the full depth, not with the
						// bevel-reduced one. When it is thinner, the connector moves along y by
						// that thickness minus a board.
						if (cabinetThickness < depth)
						{
							defaultConnector.Location += (cabinetThickness - BoardThickness) * Vector3D.OrtY;
						}
					}
				}
				defaultConnector.RotationZ = 90.0;
			}
			else if (idmObject.LocationType == IDMCeilingFiller.CeilingFillerSideTypes.TYPE_BACK)
			{
				// TYPE_BACK starts at x = 0 in the right shape and at x = bevelWidth in the left
				// shape, where the bevel takes the first b1.
				if (rightShape)
				{
					defaultConnector.Location = new Point3D(0.0, depth - BoardThickness, 0.0);
				}
				else
				{
					defaultConnector.Location = new Point3D(bevelWidth, depth - BoardThickness, 0.0);
				}
			}
			else if (idmObject.LocationType == IDMCeilingFiller.CeilingFillerSideTypes.Right)
			{
				// The connector sits at the bevel's start point and is turned by the negated angle
				// from the x axis to the bevel direction, converted to degrees, so the rectangle
				// lies along the bevel.
				Point2D start = new Point2D(bevelWidth, depth);
				Point2D end = new Point2D(0.0, depth - bevelDepth);
				Vector2D direction = new Vector2D(start, end);
				defaultConnector.Location = new Point3D(start, 0.0);
				double angle = Vector2D.OrtX.GetAngle(direction);
				double rotationZ = (0.0 - angle) * 180.0 / Math.PI;
				defaultConnector.RotationZ = rotationZ;
			}
			else if (idmObject.LocationType == IDMCeilingFiller.CeilingFillerSideTypes.Left)
			{
				Point2D start = new Point2D(width, depth - bevelDepth);
				Point2D end = new Point2D(width - bevelWidth, depth);
				Vector2D direction = new Vector2D(start, end);
				defaultConnector.Location = new Point3D(start, 0.0);
				defaultConnector.RotationZ = (0.0 - Vector2D.OrtX.GetAngle(direction)) * 180.0 / Math.PI;
			}
			return defaultConnector;
		}
	}
}
