using System;
using Priteza.Geom2D.Shapes;
using Priteza.Geom3D;
using Priteza.Geom3D.Objects3d;
using Priteza.Datamodel.Materials;
using Priteza.Datamodel.Document;
using Priteza.Datamodel.Tiles;
using Material = Priteza.Datamodel.Materials.Material;

namespace Priteza.Datamodel.Architect.Edges
{
	public sealed class CornerEdgeBuilder
	{
		//compact constructor to block the derive
		private CornerEdgeBuilder()
		{
		}

		/// <summary>
		/// A NaN radius means a shape-data profile, which is swept around the corner; otherwise
		/// outer corners are built from the radius and inner corners from two extruded copies of
		/// the area. Other corner types give null.
		/// </summary>
		public static Object3D GetCornerGeometry(EdgeType cornerType, PlaneSurface mainSurface, PlaneSurface s1, PlaneSurface s2,
			Point3D basePoint, Material material, double visibleWidth, double visibleHeight, double radiusAbsolute, Area area)
		{
			// The previous flatness is saved so it can be put back once the geometry is built;
			// every branch below falls through to the restore before returning.
			double flatness = BaseTool3D.DefaultFlatness;
			//	set granulation to optimal value for rebuild caps and outlines, also flatness will be back on any exit
			BaseTool3D.DefaultFlatness = 0.05;

			Object3D resObject = null;

			//	for radius-based area
			if (!double.IsNaN(radiusAbsolute))
			{
				if (cornerType == EdgeType.Outer) //z-edge
					resObject = ConstructOuterCornerGeometryByRadius(mainSurface, s1, s2, radiusAbsolute, visibleHeight,
						visibleWidth, basePoint, material);
				else if (cornerType == EdgeType.Inner) //x-edge
					resObject = ConstructInnerCornerGeometryByArea(basePoint, area, mainSurface, s1, s2, material, visibleHeight);
			}
			//	for area might be used shape data
			else
			{
				//	construct edge corner by area
				resObject = ConstructEdgeCornerGeometryByArea(s2, basePoint, area, material);
			}

			BaseTool3D.DefaultFlatness = flatness;
			return resObject;
		}

		private static Object3D ConstructInnerCornerGeometryByArea(Point3D basePoint, Area area, PlaneSurface mainSurface,
			PlaneSurface s1, PlaneSurface s2, Material material, double height)
		{
			//	F I R S T    S I D E
			Object3DGroup resGroup = new Object3DGroup();

			Area firstArea = area.Clone();
			Plane firstPlane = new Plane(basePoint, s1.GlobalPlane.Normal, mainSurface.GlobalPlane.Normal);
			//	thus we have additional information about the z-location of pl1-pl2 intersection line (pl1.ort_z vs. pl2.ort_z)
			//	so the pl1.ort_y vs. "unknown ort Z" matches either "-pl2.ort_z" (if equal, this is what we are looking for), 
			//	or "+pl2.ort_z"
			double eps = 0.000001;
			// If the first plane already faces s2, the profile and the plane's y axis are mirrored
			// so the trim grows away from s2.
			if (Vector3D.AreVectorsEqual(firstPlane.Normal, s2.GlobalPlane.Normal, eps))
			{
				firstArea.Transform(AffineTransform.GetScaleInstance(1, -1));
				firstPlane.ReverseOrtY();
			}

			resGroup.Children.Add(new MaterialObejct3D(
				material,
				BaseTool3D.ExtrudeWithCaps(firstPlane, firstArea, -height, 0, true, true)));

			//	S E C O N D     S I D E
			Area secondArea = area.Clone();
			Plane secondPlane = new Plane(basePoint, s2.GlobalPlane.Normal, mainSurface.GlobalPlane.Normal);
			//	thus we have additional information about the z-location of pl1-pl2 intersection line (pl1.ort_z vs. pl2.ort_z)
			//	so the pl1.ort_y vs. "unknown ort Z" matches either "-pl2.ort_z" (if equal, this is what we are looking for), 
			//	or "+pl2.ort_z"
			if (Vector3D.AreVectorsEqual(secondPlane.Normal, s1.GlobalPlane.Normal, eps))
			{
				secondArea.Transform(AffineTransform.GetScaleInstance(1, -1));
				secondPlane.ReverseOrtY();
			}

			resGroup.Children.Add(new MaterialObejct3D(
				material,
				BaseTool3D.ExtrudeWithCaps(secondPlane, secondArea, -height, 0, true, true)));

			return resGroup;
		}

		private static Object3D ConstructEdgeCornerGeometryByArea(PlaneSurface s2, Point3D basePoint, Area area, Material material)
		{
			Object3D resObject;

			// The x axis is reversed so the quarter sweep turns toward the inner side of s2.
			Vector3D plAxisX = -s2.GlobalPlane.OrtX;
			Vector3D plAxisY = s2.GlobalPlane.OrtY;
			Plane locPlane = new Plane(basePoint, plAxisX, plAxisY, true);

			double sweepAngle = 0.5 * Math.PI;

			var locArea = area;
			double areaWidth = locArea.GetBounds().Width;

			//the only reason of which might find ourselves in this situation is incorrect user data
			//	such as width or height of the 
			if (areaWidth == 0)
			{
				resObject = new Object3DGroup();
			}
			else
			{
				// The slice count grows with the arc length at twice the profile width; e.g. width
				// 6 gives 2*6*(pi/2) = 18.85, so ceil(18.85/3)+1 = 8 slices.
				double extendedLength = 2 * areaWidth * sweepAngle;
				double slice = 3;
				int sweepSlices = (int)Math.Ceiling(extendedLength / slice) + 1;

				resObject = new MaterialObejct3D(
					material,
					ExtrudeAndRotateMaker.ExtrudeAndRotate(locPlane, sweepAngle, sweepSlices, locArea));
			}

			return resObject;
		}

		private static Object3D ConstructOuterCornerGeometryByRadius(PlaneSurface s3, PlaneSurface s1, PlaneSurface s2, double radiusAbsolute,
			double visibleHeight, double visibleWidth, Point3D basePoint, Material material)
		{
			//	somewhat workaround
			if (s1 == s2 || s1 == s3 || s2 == s3)
				return new Object3DGroup();

			// Nudging the radius just below the width keeps firstPlaneShiftX non-zero, so the side
			// pieces are still built; e.g. width 10 and radius 10 give a shift of -0.01.
			if (radiusAbsolute == visibleWidth)
				radiusAbsolute = visibleWidth - 0.01;

			Object3DGroup resObject = new Object3DGroup();

			//	C O R N E R    R A S T E R    A R E A  (upper rectangle)
			double epsForTriangCoeff = 0.0001;
			//	it is optimal to set additional length of the bezier curve equals to (2/3)*remainder 
			double arcAddLen = (radiusAbsolute * 4 / 9);
			GeneralPath roundAreaPath = new GeneralPath();
			roundAreaPath.MoveTo(0, 0);
			roundAreaPath.LineTo(radiusAbsolute, 0);
			roundAreaPath.CurveTo(radiusAbsolute, radiusAbsolute - arcAddLen, radiusAbsolute - arcAddLen, radiusAbsolute, 0, radiusAbsolute);
			roundAreaPath.ClosePath();
			//	updates w.r.t. the user unit
			roundAreaPath.Transform(AffineTransform.GetTranslateInstance(visibleWidth - radiusAbsolute, visibleHeight - radiusAbsolute));
			Area roundArea = new Area(roundAreaPath);

			//	F I R S T    S I D E
			double firstPlaneShiftX = -(visibleWidth - radiusAbsolute);
			double firstPlaneShifty = 0;
			Plane firstPlane = new Plane(basePoint, s1.GlobalPlane.Normal, s3.GlobalPlane.Normal);
			Area firstArea = new Area(0, 0, visibleWidth, visibleHeight - radiusAbsolute);

			Area firstRoundArea = roundArea.Clone();
			//	thus we have additional information about the z-location of pl1-pl2 intersection line (pl1.ort_z vs. pl2.ort_z)
			//	so the pl1.ort_y vs. "unknown ort Z" matches either "-pl2.ort_z" (if equal, this is what we are looking for), 
			//	or "+pl2.ort_z"
			if (Math.Abs(firstPlane.Normal.GetAngle(s2.GlobalPlane.Normal)) < epsForTriangCoeff)
			{
				// The plane faces the other surface, so it is flipped and both profiles are
				// mirrored in x to keep them on the visible side.
				firstPlane.Reverse();
				firstRoundArea.Transform(AffineTransform.GetScaleInstance(-1, 1));
				firstArea.Transform(AffineTransform.GetScaleInstance(-1, 1));
			}
			if (firstPlaneShiftX != 0)
			{
				resObject.Children.Add(new MaterialObejct3D(
					material,
					BaseTool3D.ExtrudeWithCaps(firstPlane, firstRoundArea, firstPlaneShiftX, firstPlaneShifty, true, true)));
			}
			if (firstPlaneShiftX != 0)
			{
				resObject.Children.Add(new MaterialObejct3D(
					material,
					BaseTool3D.ExtrudeWithCaps(firstPlane, firstArea, firstPlaneShiftX, firstPlaneShifty, true, true)));
			}

			//	S E C O N D     S I D E
			Area secondRoundArea = roundArea.Clone();
			Area secondArea = new Area(visibleWidth - radiusAbsolute, 0, radiusAbsolute, visibleHeight - radiusAbsolute);
			Plane secondPlane = new Plane(basePoint, s3.GlobalPlane.Normal, s2.GlobalPlane.Normal);
			if (Math.Abs(secondPlane.Normal.GetAngle(s1.GlobalPlane.Normal)) < epsForTriangCoeff)
			{
				secondPlane.Reverse();
				secondRoundArea.Transform(AffineTransform.GetScaleInstance(-1, 1));
				secondArea.Transform(AffineTransform.GetScaleInstance(-1, 1));
			}
			// The round profile of the second side is extruded from a plane shifted along its own
			// normal; the shift is undone right after so the straight piece starts from the
			// corner.
			secondPlane.Shift(firstPlaneShiftX);

			if (firstPlaneShiftX != 0)
			{
				resObject.Children.Add(new MaterialObejct3D(
					material,
					BaseTool3D.ExtrudeWithCaps(secondPlane, secondRoundArea,
						0, -firstPlaneShiftX, true, true)));
			}
			secondPlane.Shift(-firstPlaneShiftX);

			if (firstPlaneShiftX != 0)
			{
				resObject.Children.Add(new MaterialObejct3D(
					material,
					BaseTool3D.ExtrudeWithCaps(secondPlane, secondArea, firstPlaneShiftX, firstPlaneShifty,
						true, true)));
			}

			//	T H I R D    S I D E	(ort_y is the same for 3rd surface as for 1st, the second is opposite)
			Plane thiredPlane = new Plane(basePoint, s1.GlobalPlane.Normal, s2.GlobalPlane.Normal);
			Area thiredArea = new Area(0, visibleHeight - radiusAbsolute, visibleWidth - radiusAbsolute, radiusAbsolute);
			Area thiredRoundArea = roundArea.Clone();
			if (Math.Abs(thiredPlane.Normal.GetAngle(s3.GlobalPlane.Normal)) <
					epsForTriangCoeff)
			{
				thiredPlane.Reverse();
				thiredRoundArea.Transform(AffineTransform.GetScaleInstance(-1, 1));
				thiredArea.Transform(AffineTransform.GetScaleInstance(-1, 1));
			}
			if (firstPlaneShiftX != 0)
			{
				resObject.Children.Add(new MaterialObejct3D(
					material,
					BaseTool3D.ExtrudeWithCaps(thiredPlane, thiredRoundArea,
						firstPlaneShiftX, firstPlaneShifty, true, true)));
			}
			if (firstPlaneShiftX != 0)
			{
				resObject.Children.Add(new MaterialObejct3D(
					material,
					BaseTool3D.ExtrudeWithCaps(thiredPlane, thiredArea,
						firstPlaneShiftX, firstPlaneShifty, true, true)));
			}

			// S U R F A C E    X Z    -   corner area = third surface of edge

			//	F O U R T H  -   corner area
			Area fourRoundArea = roundArea.Clone();
			fourRoundArea.Normalize();
			double sweepAngle = 0.5 * Math.PI;
			// Roughly one slice per unit of arc length at twice the radius; e.g. radius 6 gives
			// 18.85, so ceil(18.85/1)+1 = 20 slices.
			double extendedLength = 2 * radiusAbsolute * sweepAngle;
			double slice = 1;
			int sweepSlices = (int)Math.Ceiling(extendedLength / slice) + 1;

			//	B A C K   S I D E
			Plane fourPlane = new Plane(basePoint, s1.GlobalPlane.Normal, s2.GlobalPlane.Normal);
			// Unlike the sides, the mirroring here happens when the plane does not face s3.
			if (!(Math.Abs(fourPlane.Normal.GetAngle(s3.GlobalPlane.Normal)) < epsForTriangCoeff))
			{
				fourPlane.ReverseOrtY();
				fourRoundArea.Transform(AffineTransform.GetScaleInstance(1, -1));
			}

			double shiftAngleVal = visibleWidth - radiusAbsolute;
			// The rotation centre of the rounded corner lies inset by width minus radius along all
			// three surface normals.
			fourPlane.BasePoint += s1.GlobalPlane.Normal * shiftAngleVal;
			fourPlane.BasePoint += s2.GlobalPlane.Normal * shiftAngleVal;
			fourPlane.BasePoint += s3.GlobalPlane.Normal * shiftAngleVal;

			// The swept corner goes first in the group, ahead of the flat side pieces.
			resObject.Children.Insert(0, new MaterialObejct3D(material,
				ExtrudeAndRotateMaker.ExtrudeAndRotate(fourPlane, sweepAngle, sweepSlices, fourRoundArea)));

			return resObject;
		}

		public static Area GetEdgeArea(EdgeObject edgeObject, EdgeOverlapType? overlapType = null)
		{
			//	null check
			if (edgeObject == null)
				return null;

			double inWidth = edgeObject.EVisibleWidth;
			double inHeight = edgeObject.EVisibleHeight;

			// Only a Right overlap turns the shape-data profile by a quarter turn.
			bool invert = overlapType.HasValue && (overlapType == EdgeOverlapType.Right);
			double percentageRadius = edgeObject.Shape.PercentRadius;
			double radiusAbsolute = edgeObject.Shape.AbsoluteRadius;
			string shapeData = edgeObject.Shape.Data;

			if (string.IsNullOrEmpty(shapeData))
			{
				var result = GetAreaByRadius(radiusAbsolute, percentageRadius, inWidth, inHeight, overlapType);
				return result;
			}
			var result_S = GetAreaByShapeData(shapeData, inHeight, inWidth, invert);
			return result_S;
		}

		private static Area GetAreaByShapeData(string shapeData, double width, double height, bool inverted)
		{
			var indexedShape = new IndexedShape();

			//	empty area if we have broken edge
			if (!indexedShape.FromString(shapeData))
				return Area.Empty;

			var resArea = indexedShape.GetArea();
			resArea.Normalize();
			var bound = resArea.GetBounds();
			// After normalizing, the profile is stretched to fill the given box exactly; a
			// zero-width or zero-height bound divides by zero.
			resArea.Transform(AffineTransform.GetScaleInstance(width / (bound.Width), height / (bound.Height)));
			if (inverted)
			{
				resArea.Transform(AffineTransform.GetRotateInstance(0.5 * Math.PI));
				resArea.Normalize();
			}

			return resArea;
		}

		private static Area GetAreaByRadius(double radiusAbsolute, double radiusPercentage, double inHeight, double inWidth, EdgeOverlapType? overlapType)
		{
			//	D E C I D E    which will be used as obj with primary data

			double width;
			double height;
			// A Left overlap keeps width and height; any other overlap swaps them.
			if (overlapType.HasValue)
			{
				width = overlapType.Value == EdgeOverlapType.Left ? inWidth : inHeight;
				height = overlapType.Value == EdgeOverlapType.Left ? inHeight : inWidth;
			}
			else
			{
				width = inWidth;
				height = inHeight;
			}

			double radius = double.NaN;
			// A negative absolute radius falls back to the percentage of height; e.g. height 20 at
			// 25% gives 5. If both are negative, null is returned.
			if (radiusAbsolute >= 0)
				radius = radiusAbsolute;
			//	might not work with invert
			else if (radiusPercentage >= 0)
				radius = (height) * radiusPercentage / 100;

			if (double.IsNaN(radius))
				return null;

			double locVisibleHeight = height - radius;
			double locVisibleWidth = width - radius;
			// The control points sit 4/9 of the radius from the ends; e.g. radius 9 puts them 4
			// units in.
			double arcAddLen = radius * 4 / 9;
			GeneralPath roundAreaPath = new GeneralPath();
			roundAreaPath.MoveTo(0, 0);
			roundAreaPath.LineTo(0, height);
			// Straight edges are only drawn when the radius leaves some length on that side.
			if (locVisibleWidth > 0)
				roundAreaPath.LineTo(width - radius, height);
			roundAreaPath.CurveTo(width - arcAddLen, height, width, height - arcAddLen, width, locVisibleHeight);
			if (locVisibleHeight > 0)
				roundAreaPath.LineTo(width, 0);
			roundAreaPath.ClosePath();

			return new Area(roundAreaPath);
		}
	}
}
