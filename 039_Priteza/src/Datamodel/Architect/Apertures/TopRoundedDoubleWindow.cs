/*
 * Models a double-leaf window whose outline is a rectangle topped by a half-ellipse arch, and
 * builds its flat schematic, 3D geometry and openable leaves from that outline. The arch height is
 * kept both as an absolute value and as a ratio of Height. Width and height changes rebuild the
 * outline from the ratio, while setting RoundedPartHeight recomputes the ratio and rebuilds the
 * outline. ConstructGeometry assembles the fixed parts (outer frame, arched inner frame, arch
 * glazing, connectors), and GetTransformableParts builds one rotatable group per leaf, hinged on
 * axes taken from the four connectors that CreateConnectors places. The two leaves meet at Width /
 * 2.
 */
using System;
using System.Collections.Generic;
using Priteza.Datamodel.Architect.Apertures.Elements;
using Priteza.Datamodel.Common;
using Priteza.Datamodel.Details.Common;
using Priteza.Datamodel.Materials.Textures;
using Priteza.Geom2D.Shapes;
using Priteza.Geom2D.Shapes.Tools;
using Priteza.Geom3D;
using Priteza.Geom3D.Objects3d;

namespace Priteza.Datamodel.Architect.Apertures
{
	[Serializable]
    public class TopRoundedDoubleWindow : WindowAperture, IWindow, ITopRoundedWindow
	{
		/// <summary>
		/// Arch height as a fraction of Height. NaN means it must be recomputed from
		/// m_roundedPartHeight on the next read. The default of 0.4 matches the 0.4 * height the
		/// constructor uses.
		/// </summary>
		private double m_roundedPartValue = 0.4;
		/// <summary>
		/// Absolute arch height, in the same units as Height. It is the only arch value that is
		/// serialized.
		/// </summary>
		private double m_roundedPartHeight = double.NaN;

		private double RoundedPart
		{
			get
			{
				// Rebuilds the ratio lazily after deserialization clears it. For example,
				// m_roundedPartHeight 80 with Height 200 gives 80 * 100 / 200 / 100 = 0.4.
				if (double.IsNaN(m_roundedPartValue))
				{
					m_roundedPartValue = m_roundedPartHeight * 100 / Height / 100;
				}

			    return m_roundedPartValue;
			}
			set { m_roundedPartValue = value; }
		}

		public double RoundedPartHeight
		{
			get { return m_roundedPartHeight; }
			set
			{
				m_roundedPartHeight = value;
				// The ratio is refreshed first, so later width or height changes scale this arch
				// height proportionally. GetShape builds the outline at the origin, so it is
				// lifted by MountingHeight before SetShape, and the built geometry is then
				// invalidated.
				this.RoundedPart = m_roundedPartHeight * 100 / Height / 100;
				var newShape = GetShape(Width, Height, this.RoundedPartHeight);
				newShape.Transform(AffineTransform.GetTranslateInstance(0, MountingHeight));
				SetShape(newShape);
				InvalidateGeometry();
			}
		}

		/// <summary>
		/// The outline passed to the base uses an arch of 0.4 * height, the same value stored here.
		/// This keeps the absolute height and the default ratio of 0.4 in agreement from the start.
		/// </summary>
		public TopRoundedDoubleWindow(double width, double height)
			: base(GetShape(width, height, 0.4 * height)) 
		{
			m_roundedPartHeight = 0.4 * height;
		}


		/// <summary>
		/// Builds the flat wall presentation of the inner frame: a band following the arch, one
		/// rectangular band per leaf, and, when cross beams are enabled, beams inside each leaf's
		/// opening.
		/// </summary>
		protected override List<ApertureSchematicPresentation> GetInnerFrameSchematic(Area shape)
		{
			var list = new List<ApertureSchematicPresentation>();
			var material = new Materials.Material(Materials.TextureSourceFactory.Application(InnerFrameTextureName));
			var bbox = shape.GetBounds();

			var topframe = GetTopFrameShape(shape, bbox, false);
			// The arch shape is offset by 5 and then by -InnerFrameWidth. Subtracting the second
			// from the first leaves a band along the arch outline.
			topframe = ShapeScaler.ScaleShapeProtected(topframe, 5, false);
			var topframeInner = ShapeScaler.ScaleShapeProtected(topframe, -InnerFrameWidth, false);
			topframe.Subtract(topframeInner);
			list.Add(new ApertureSchematicPresentation(ElementType.Frame, topframe, material, false));


			// Each leaf spans half the bounds width and the height below the arch springline.
			// Bounds of 120 by 200 with an arch of 80 give two 60 by 120 rectangles, the right one
			// starting at MinX + 60.
			var leftRect = new Rectangle2D(bbox.MinX, bbox.MinY, bbox.Width/2, bbox.Height-RoundedPartHeight);
			var rightRect = new Rectangle2D(bbox.MinX + bbox.Width / 2, bbox.MinY, bbox.Width / 2, bbox.Height - RoundedPartHeight);

			// leftArea is the leaf opening inside its frame band. It is kept because the cross
			// beams below are laid out in it.
			var leftArea = ShapeScaler.ScaleShapeProtected(new Area(leftRect), -InnerFrameWidth, true);
			var leftFrame = new Area(leftRect);
			leftFrame.Subtract(leftArea);
			list.Add(new ApertureSchematicPresentation(ElementType.Frame, leftFrame, material, false));

			var rightArea = ShapeScaler.ScaleShapeProtected(new Area(rightRect), -InnerFrameWidth, true);
			var rightFrame = new Area(rightRect);
			rightFrame.Subtract(rightArea);
			list.Add(new ApertureSchematicPresentation(ElementType.Frame, rightFrame, material, false));

			if (CrossBeamsEnable)
			{
				// The beams are built on a default plane and zero origin, and only their wall
				// schematic is taken.
				var left_ = new CrossBeams(leftArea, new Plane(), Point3D.Zero, 0)
				{
					TextureName = InnerFrameTextureName,
					HorizontalBeamCount = this.HorizontalBeamCount,
					HorizontalBeamThickness = this.HorizontalBeamThickness,
					HorizontalBeamWidth = this.HorizontalBeamWidth,
					VerticalBeamCount = this.VerticalBeamCount,
					VerticalBeamThickness = this.VerticalBeamThickness,
					VerticalBeamWidth = this.VerticalBeamWidth
				};

				var right_ = new CrossBeams(rightArea, new Plane(), Point3D.Zero, 0)
				{
					TextureName = InnerFrameTextureName,
					HorizontalBeamCount = this.HorizontalBeamCount,
					HorizontalBeamThickness = this.HorizontalBeamThickness,
					HorizontalBeamWidth = this.HorizontalBeamWidth,
					VerticalBeamCount = this.VerticalBeamCount,
					VerticalBeamThickness = this.VerticalBeamThickness,
					VerticalBeamWidth = this.VerticalBeamWidth
				};

				list.AddRange(left_.GetSchematicPresentationOnWall());
				list.AddRange(right_.GetSchematicPresentationOnWall());
			}
			return list;
		}

		/// <summary>
		/// Both limits are NaN here, because each leaf gets its own range in GetTransformableParts
		/// instead.
		/// </summary>
		protected override void GetMinMaxAngle(out double minAngle, out double maxAngle)
		{
			minAngle = double.NaN;
			maxAngle = double.NaN;
		}

		/// <summary>
		/// Keeps the arch ratio fixed: the arch height is recomputed as ratio times the current
		/// Height, and the outline is rebuilt. With a ratio of 0.4, a height of 250 gives an arch
		/// of 100. Nothing happens while Shape is still null.
		/// </summary>
		protected override void OnSetWidth()
		{
			if (Shape != null)
			{
				m_roundedPartHeight = this.RoundedPart * Height;
				Shape.Set(GetShape(Width, Height, this.RoundedPartHeight));
			}
		}

		/// <summary>
		/// Same as OnSetWidth. A new Height rescales the arch by the stored ratio rather than
		/// keeping its absolute height.
		/// </summary>
		protected override void OnSetHeight()
		{
			if (Shape != null)
			{
				m_roundedPartHeight = this.RoundedPart * Height;
				Shape.Set(GetShape(Width, Height, this.RoundedPartHeight));
			}
		}

		/// <summary>
		/// Unions an ellipse of full width, whose top touches height, with a rectangle up to height
		/// - roundedPartHeight, then clips the result to the width-by-height box. For example, 100,
		/// 200 and 80 give an ellipse from y 40 to 200 and a rectangle from 0 to 120, so the result
		/// is a 120-high rectangle under a half-ellipse arch 80 high. The clip trims the ellipse's
		/// lower part when roundedPartHeight exceeds half the height.
		/// </summary>
		private static Area GetShape(double width, double height, double roundedPartHeight)
		{
			var shape = new Area();
			var ellipse = new Area(new Ellipse2D(0, height - 2 * roundedPartHeight, width, roundedPartHeight * 2));
			var rectange = new Area(new Rectangle2D(0, 0, width, height - roundedPartHeight));

			shape.Add(ellipse);
			shape.Add(rectange);

			shape.Intersect(new Area(new Rectangle2D(0, 0, width, height)));

			return shape;
		}

		public override ApertureTypes Type
		{
			get { return ApertureTypes.TopRoundedDoubleWindow; }
		}

		/// <summary>
		/// Builds the fixed parts of the window; the leaves themselves come from
		/// GetTransformableParts. Does nothing without a base plane.
		/// </summary>
		public override void ConstructGeometry()
		{
			if (BasePlane == null)
				return;

			ConstructsElements();

			var outerbbox = Shape.GetBounds();
			var group = new Object3DGroup();
			if (OuterFrameEnable)
				group.Children.Add(GetOuterFrameGeometry());

			// The inner frame and glazing sit half the outer frame thickness toward the opening
			// side. The offset is negative along the plane normal for inside opening.
			var outerFrameOffset = OpeningDirection == OpeningDirections.Inside
				? -OuterFrameThickness / 2
				: +OuterFrameThickness / 2;

			var newPpoint = BasePlane.Clone();
			newPpoint.BasePoint += BasePlane.Normal * outerFrameOffset;

			if (InnerFrameEnable)
			{
				group.Children.Add(GetTopInnerFrame(outerbbox, newPpoint));

				if (ConnectorsEnabled)
				{
					// Connectors are only created here when both the inner frame and connectors
					// are enabled, whereas GetTransformableParts recreates them regardless.
					CreateConnectors();
					foreach (var conn in this.Connectors)
						group.Children.Add(conn.ConstructGeometry());
				}
			}

			if (FillingEnable)
				group.Children.Add(GetTopFilling(outerbbox, newPpoint));

			if (TransformableParts.Count == 0) // if not constructed directly, or constructed before without connector
			{
				// The first connector's point is used when connectors exist. The NaN angles mean
				// closed, since GetTransformableParts reads NaN as 0.
				var connectorPoint = Point3D.NaN;
				if (Connectors != null && Connectors.Count > 0)
					connectorPoint = Connectors[0].GetBasePoint();

				var prevAngles = new List<double> {double.NaN, double.NaN};
				this.UpdateTransformableParts(connectorPoint, prevAngles);
			}

			SetGeometry(group);
		}

		/// <summary>
		/// Builds the two leaves as separately rotatable groups. group0 is the left leaf and group1
		/// the right, each holding its frame, cross beams, handle and glazing as enabled. Returns
		/// null without a base plane.
		/// </summary>
		protected override List<TransformableGeometry> GetTransformableParts(Point3D connectorPoint,
			List<double> previousAngles)
		{
			if (BasePlane == null)
				return null;

			var outerbbox = Shape.GetBounds();
			var group0 = new Object3DGroup();
			var group1 = new Object3DGroup();

			var outerFrameOffset = OpeningDirection == OpeningDirections.Inside
				? -OuterFrameThickness / 2
				: +OuterFrameThickness / 2;

			var newPpoint = BasePlane.Clone();
			newPpoint.BasePoint += BasePlane.Normal * outerFrameOffset;

			if (InnerFrameEnable)
			{
				group0.Children.Add(GetLeftFrameGeometry(outerbbox, newPpoint));
				group1.Children.Add(GetRightFrameGeometry(outerbbox, newPpoint));

				if (CrossBeamsEnable)
				{
					group0.Children.Add(GetLeftCrossBeamsGeometry(outerbbox, newPpoint));
					group1.Children.Add(GetRightCrossBeamsGeometry(outerbbox, newPpoint));
				}

				if (WindowHandleEnabled)
				{
					ConstructHandlesGeometry();
					if (WindowHandle1 != null)
						group0.Children.Add(WindowHandle1.ConstructGeometry());
					if (WindowHandle2 != null)
						group1.Children.Add(WindowHandle2.ConstructGeometry());
				}
			}

			if (FillingEnable)
			{
				group0.Children.Add(GetLeftFillingGeometry(outerbbox, newPpoint));
				group1.Children.Add(GetRightFillingGeometry(outerbbox, newPpoint));
			}

			var prevAngle0 = 0.0;
			var prevAngle1 = 0.0;

			// Previous opening angles are kept where given; a missing entry or a NaN counts as 0.
			if (previousAngles.Count > 0)
				prevAngle0 = double.IsNaN(previousAngles[0]) ? 0 : previousAngles[0];
			if (previousAngles.Count > 1)
				prevAngle1 = double.IsNaN(previousAngles[1]) ? 0 : previousAngles[1];

			// The leaves' ranges mirror each other. When opening inside, the left leaf turns
			// between 0 and 100 and the right between -100 and 0; when opening outside, the signs
			// swap.
			var minAngle0 = OpeningDirection == OpeningDirections.Inside ? 0 : -100;
			var maxAngle0 = OpeningDirection == OpeningDirections.Inside ? 100 : 0;
			var minAngle1 = OpeningDirection == OpeningDirections.Outside ? 0 : -100;
			var maxAngle1 = OpeningDirection == OpeningDirections.Outside ? 100 : 0;

		    // The axes and anchor points stay NaN unless all four connectors exist.
		    // CreateConnectors leaves the list empty for short leaves.
		    Vector3D axis0 = Vector3D.NaN, axis1 = Vector3D.NaN;
			CreateConnectors();
			var connector0Point = Point3D.NaN;
			var connector1Point = Point3D.NaN;
			if (Connectors != null && Connectors.Count >= 4)
			{
				// Connectors are ordered left upper, right upper, left lower, right lower, so
				// axis0 runs up the left edge and axis1 up the right edge. The left leaf is
				// anchored at its upper connector and the right leaf at its lower one.
				axis0 = Connectors[0].GetBasePoint() - Connectors[2].GetBasePoint();
				axis0.Normalize();

				axis1 = Connectors[1].GetBasePoint() - Connectors[3].GetBasePoint();
				axis1.Normalize();

				connector0Point = Connectors[0].GetBasePoint();
				connector1Point = Connectors[3].GetBasePoint();
			}

			var transformableList = new List<TransformableGeometry>();
			// Handles are supported only when handles and both frames are enabled.
			var isWindowHandleSupported = WindowHandleEnabled && InnerFrameEnable && OuterFrameEnable;
			// Each leaf is Width / 2 wide. The left leaf is given HingesDirections.Right and the
			// right leaf HingesDirections.Left.
			transformableList.Add(new RotatableGeometry(this, group0, minAngle0, maxAngle0, prevAngle0, 
				connector0Point, axis0, isWindowHandleSupported, Width / 2, HingesDirections.Right));
			transformableList.Add(new RotatableGeometry(this, group1, minAngle1, maxAngle1, prevAngle1,
				connector1Point, axis1, isWindowHandleSupported, Width / 2, HingesDirections.Left));

			// Both leaves copy the window's own visibility.
			transformableList[0].Visible = base.Visible;
			transformableList[1].Visible = base.Visible;

			return transformableList;
		}

		/// <summary>
		/// Glazing rectangle of the left leaf, inset by the outer frame width on the left and
		/// bottom and by the inner frame width on each side. Width 120, Height 200, an arch of 80,
		/// an outer frame of 6 and an inner frame of 5 give x at MinX + 11, a width of 60 - 6 - 10
		/// = 44 and a height of 200 - 6 - 10 - 80 = 104. Thickness is fixed at 0.1, unlike the arch
		/// glazing.
		/// </summary>
		private Object3D GetLeftFillingGeometry(RectangularShape bbox, Plane plane)
		{
			var s = OuterFrameEnable ? OuterFrameWidth : 0;
			var shape = new Area(new Rectangle2D(s + bbox.MinX + InnerFrameWidth, s + bbox.MinY + InnerFrameWidth,
				Width / 2 - s - 2 * InnerFrameWidth, Height - s - 2 * InnerFrameWidth - RoundedPartHeight));

			var filling = new FrameFilling(shape, plane, Location)
			{
				FillingTransparency = FillingTransparency,
				FillingThickness = 0.1,
				TextureName = FillingTextureName
			};

			return filling.ConstructGeometry();
		}

		/// <summary>
		/// Starts at the centre line plus the inner frame width. With the numbers above, x is MinX
		/// + 65 and the width is again 44, ending 11 short of the right edge.
		/// </summary>
		private Object3D GetRightFillingGeometry(RectangularShape bbox, Plane plane)
		{
			var s = OuterFrameEnable ? OuterFrameWidth : 0;
			var shape = new Area(new Rectangle2D(Width / 2 + bbox.MinX + InnerFrameWidth, s + bbox.MinY + InnerFrameWidth,
				Width / 2 - s - InnerFrameWidth * 2,
				Height - s - InnerFrameWidth * 2 - RoundedPartHeight));

			var filling = new FrameFilling(shape, plane, Location)
			{
				FillingTransparency = FillingTransparency,
				FillingThickness = 0.1,
				TextureName = FillingTextureName
			};

			return filling.ConstructGeometry();
		}

		private Object3D GetLeftFrameGeometry(RectangularShape bbox, Plane plane)
		{
			var frame = new Frame(new Area(GetLeftFrameBBox(bbox, true)), plane, Location)
			{
				FrameWidth = InnerFrameWidth,
				FrameThickness = InnerFrameThickness,
				TextureName = InnerFrameTextureName
			};
			return frame.ConstructGeometry();
		}

		/// <summary>
		/// The leaf frame is inset by the outer frame width on the outer and bottom sides only. Its
		/// top therefore stays at the springline, Height - RoundedPartHeight above MinY, and its
		/// inner edge stays on the centre line. Passing false for considerOuterFrame ignores the
		/// outer frame.
		/// </summary>
		private Rectangle2D GetLeftFrameBBox(RectangularShape bbox, bool considerOuterFrame)
		{
			var offset = OuterFrameEnable & considerOuterFrame ? OuterFrameWidth : 0;
			var bbox2 = new Rectangle2D(offset + bbox.MinX, offset + bbox.MinY, Width / 2 - offset,
				Height - offset - RoundedPartHeight);
			return bbox2;
		}

		private Object3D GetRightFrameGeometry(RectangularShape bbox, Plane plane)
		{
			var frame = new Frame(new Area(GetRightFrameBBox(bbox, true)), plane, Location)
			{
				FrameWidth = InnerFrameWidth,
				FrameThickness = InnerFrameThickness,
				TextureName = InnerFrameTextureName
			};
			return frame.ConstructGeometry();
		}

		/// <summary>
		/// Mirror of GetLeftFrameBBox: it starts at the centre line and ends offset short of the
		/// right edge.
		/// </summary>
		private Rectangle2D GetRightFrameBBox(RectangularShape bbox, bool considerOuterFrame)
		{
			var offset = OuterFrameEnable & considerOuterFrame ? OuterFrameWidth : 0;
			var bbox2 = new Rectangle2D(Width / 2 + bbox.MinX, offset + bbox.MinY,
				Width / 2 - offset, Height - offset - RoundedPartHeight);
			return bbox2;
		}

		// fasad structure 

		private Object3D GetLeftCrossBeamsGeometry(RectangularShape bbox, Plane plane)
		{
			// The beams fill the same rectangle as the left glazing, so the two stay aligned only
			// while both formulas match.
			var offset = OuterFrameEnable ? OuterFrameWidth : 0;
			var cross = new CrossBeams(new Area(new Rectangle2D(offset + bbox.MinX + InnerFrameWidth,
				offset + bbox.MinY + InnerFrameWidth,
				Width / 2 - offset - 2 * InnerFrameWidth,
				Height - offset - 2 * InnerFrameWidth - RoundedPartHeight)),
				plane, Location, 0)
			{
				HorizontalBeamCount = this.HorizontalBeamCount,
				HorizontalBeamWidth = this.HorizontalBeamWidth,
				HorizontalBeamThickness = this.HorizontalBeamThickness,
				VerticalBeamCount = this.VerticalBeamCount,
				VerticalBeamWidth = this.VerticalBeamWidth,
				VerticalBeamThickness = this.VerticalBeamThickness,
				TextureName = InnerFrameTextureName
			};

			return cross.ConstructGeometry();
		}


		private Object3D GetRightCrossBeamsGeometry(RectangularShape bbox, Plane plane)
		{
			// Uses the same rectangle as the right glazing.
			var offset = OuterFrameEnable ? OuterFrameWidth : 0;
			var cross = new CrossBeams(new Area(new Rectangle2D(Width / 2 + bbox.MinX + InnerFrameWidth,
				offset + bbox.MinY + InnerFrameWidth,
				Width / 2 - offset - InnerFrameWidth * 2, 
				Height - offset - InnerFrameWidth * 2 - RoundedPartHeight)),
				plane, Location, 0)
			{
				HorizontalBeamCount = this.HorizontalBeamCount,
				HorizontalBeamWidth = this.HorizontalBeamWidth,
				HorizontalBeamThickness = this.HorizontalBeamThickness,
				VerticalBeamCount = this.VerticalBeamCount,
				VerticalBeamWidth = this.VerticalBeamWidth,
				VerticalBeamThickness = this.VerticalBeamThickness,
				TextureName = InnerFrameTextureName
			};

			return cross.ConstructGeometry();
		}

		/// <summary>
		/// The arch frame is 0.1 thinner than the leaf frames.
		/// </summary>
		private Object3D GetTopInnerFrame(Rectangle2D bbox, Plane plane)
		{
			var frame = new Frame(GetTopFrameShape(Shape, bbox, true), plane, Location)
			{
				TextureName = InnerFrameTextureName,
				FrameThickness = InnerFrameThickness - 0.1,
				FrameWidth = InnerFrameWidth
			};
			return frame.ConstructGeometry();
		}

		/// <summary>
		/// Cuts the window outline down to the arch by removing everything from the bottom up to
		/// bbox.Height - RoundedPartHeight - offset - offset / 3, which leaves the arch plus a
		/// strip below the springline. A bounds height of 200, an arch of 80 and an offset of 6
		/// remove the lowest 112 units and keep 88. When the outer frame counts, the result is then
		/// inset by its width, and the curve is finally linearized at 0.5.
		/// </summary>
		private Area GetTopFrameShape(Area shapeWindow, RectangularShape bbox, bool considerOuterFrame)
		{
			// Side effect: the stored arch height is resynchronized from the ratio and the current
			// Height before it is used.
			m_roundedPartHeight = this.RoundedPart * Height;
			var offset = OuterFrameEnable & considerOuterFrame ? OuterFrameWidth : 0;
			var shape = shapeWindow.Clone();
			shape.Subtract(new Area(bbox.MinX, bbox.MinY, bbox.Width, bbox.Height - RoundedPartHeight - offset - offset / 3));
		    if (offset > 0)
		        shape = ShapeScaler.ScaleShapeProtected(shape, -offset, true, offset);

			shape.Linearize(0.5);
			return shape;
		}

		private Object3D GetTopFilling(RectangularShape bbox, Plane plane)
		{
            // The arch glazing is the arch frame shape inset by a further 0.5 and cleaned. It uses
            // the window's FillingThickness.
            var filling = new FrameFilling(AreaTools.CleanShape(ShapeScaler.ScaleShapeProtected(GetTopFrameShape(Shape, bbox, true), -0.5, false)), plane, Location)
			{
				FillingThickness = this.FillingThickness,
				FillingTransparency = FillingTransparency,
				TextureName = FillingTextureName
			};
			return filling.ConstructGeometry();
		}

		/// <summary>
		/// Runs along the whole outline on the base plane itself, without the opening-side offset
		/// used by the inner parts.
		/// </summary>
		public override Object3D GetOuterFrameGeometry()
		{
			var frame = new Frame(Shape, BasePlane, Location)
			{
				FrameThickness = OuterFrameThickness,
				FrameWidth = OuterFrameWidth,
				TextureName = OuterFrameTextureName
			};
			return frame.ConstructGeometry();
		}

		/// <summary>
		/// Returns the see-through regions: one rectangle per leaf plus the arch opening. With
		/// Width 120, Height 200, an arch of 80, an outer frame of 6 and an inner frame of 5,
		/// offset is 11 and each leaf is 44 by 104, the left at MinX + 11 and the right at MaxX -
		/// 55.
		/// </summary>
		public override List<Shape> GetTransparentShapes()
		{
			var bbox = Shape.GetBounds();
			var offset = OuterFrameEnable ? OuterFrameWidth : 0.0;
			offset += InnerFrameEnable ? InnerFrameWidth : 0;
			var w = bbox.Width / 2 - offset - (InnerFrameEnable ? InnerFrameWidth : 0);
			var h = bbox.Height - RoundedPartHeight - offset - (InnerFrameEnable ? InnerFrameWidth : 0);

			var bbox0 = new Rectangle2D(bbox.MinX + offset, bbox.MinY + offset, w, h);
			var bbox1 = new Rectangle2D(bbox.MaxX - offset - w, bbox.MinY + offset, w, h);
			// The arch opening is the outline's ellipse inset by offset. Everything below the
			// springline plus half an inner frame width is removed from it.
			var area = new Area(new Ellipse2D(bbox.MinX + offset, bbox.MaxY - 2 * RoundedPartHeight + offset,
				bbox.Width - 2 * offset, 2 * RoundedPartHeight - 2 * offset));
			area.Subtract(new Area(new Rectangle2D(bbox.MinX, bbox.MinY, bbox.Width, 
				bbox.Height - RoundedPartHeight + (InnerFrameEnable ? InnerFrameWidth / 2.0 : 0.0))));

			var list = new List<Shape>();
			list.AddRange(GetShapeWithCrossBeams(bbox0));
			list.AddRange(GetShapeWithCrossBeams(bbox1));
			list.Add(area);
			return list;
		}

		/// <summary>
		/// Rebuilds Connectors from scratch on each call with a base plane. They sit 5 toward the
		/// outer edge from the outer frame's inner edge on each side. Their normal offset of half
		/// the outer frame thickness plus 5 is negative unless opening outside.
		/// </summary>
		private void CreateConnectors()
		{
			if (BasePlane == null)
				return;
			Connectors = new List<ApertureConnector>();
			var ortX = BasePlane.OrtX;
			var plane1 = new Plane(BasePlane.BasePoint, BasePlane.OrtY);
			var plane2 = new Plane(BasePlane.BasePoint, BasePlane.OrtY);
			var plane3 = new Plane(BasePlane.BasePoint, BasePlane.OrtY);
			var plane4 = new Plane(BasePlane.BasePoint, BasePlane.OrtY);
			var bbox = Shape.GetBounds();
			plane1.BasePoint += ortX * (bbox.MinX + OuterFrameWidth - 5);
			plane3.BasePoint += ortX * (bbox.MinX + OuterFrameWidth - 5);
			plane2.BasePoint += ortX * (bbox.MaxX - OuterFrameWidth + 5);
			plane4.BasePoint += ortX * (bbox.MaxX - OuterFrameWidth + 5);

			double connectorOffset = - (OuterFrameThickness / 2 + 5);
			if (OpeningDirection == OpeningDirections.Outside)
				connectorOffset *= -1;

			plane1.BasePoint += BasePlane.Normal * connectorOffset;
			plane3.BasePoint += BasePlane.Normal * connectorOffset;
			plane2.BasePoint += BasePlane.Normal * connectorOffset;
			plane4.BasePoint += BasePlane.Normal * connectorOffset;

			// Connectors go at a quarter and at three quarters of the leaf height. Height 300 with
			// an arch of 120 gives a leaf of 180, so y1 is MinY + 135 and y3 is MinY + 45.
			var height = bbox.Height - RoundedPartHeight;
			var y1 = bbox.MinY + 3 * height / 4; // upper height of connector 
			var y3 = bbox.MinY + 1 * height / 4; // lower height of connector
			// Either early return leaves the list empty. Height 200 with an arch of 80 gives a
			// leaf of 120, which is under 160, so no connectors are made.
			if (height * 100 / Height < 10) //too low, due to hendle
				return;
			if (height < 160) // if window frame is too low, connectors can not fit well
				return;

			// The planes' normal is OrtY, so moving along it sets the connector height.
			plane1.BasePoint += plane1.Normal * y1;
			plane2.BasePoint += plane2.Normal * y1;
			plane3.BasePoint += plane3.Normal * y3;
			plane4.BasePoint += plane4.Normal * y3;

			Connectors.Add(new ApertureConnector(plane1, 10, 40));
			Connectors.Add(new ApertureConnector(plane2, 10, 40));
			Connectors.Add(new ApertureConnector(plane3, 10, 40));
			Connectors.Add(new ApertureConnector(plane4, 10, 40));

			foreach (var connector in Connectors)
				connector.TextureName = HandlesTexture;
		}

		/// <summary>
		/// Copies the arch height through the property setter, so the target's ratio and outline
		/// are rebuilt from it.
		/// </summary>
		public override void CopyParameters(Aperture aperture)
		{
			base.CopyParameters(aperture);
			// Other aperture types receive only the base parameters.
			var window = aperture as TopRoundedDoubleWindow;
			if (window == null) return;
			window.RoundedPartHeight = m_roundedPartHeight;
		}

		/// <summary>
		/// Handle of the left leaf: half an inner frame width left of the centre line, at mid leaf
		/// height. It is pushed off the plane by the opening-side outer frame offset plus half the
		/// inner frame thickness plus 27.
		/// </summary>
		protected override Plane CalculateHandlePlane1(Plane basePlane)
		{
			var retVal = basePlane.Clone();
			var ortX = basePlane.OrtX;
			var height = this.GetHandleHeight();
			var offset = Width / 2 - InnerFrameWidth / 2;
			retVal.BasePoint += ortX * (Shape.GetBounds().MinX + offset);
			retVal.BasePoint += retVal.OrtY * height;
			var normalOffset = OpeningDirection == OpeningDirections.Inside
				? -OuterFrameThickness / 2 + InnerFrameThickness / 2 + 27 
				: OuterFrameThickness / 2 + InnerFrameThickness / 2 + 27;
			retVal.BasePoint += retVal.Normal * normalOffset;

			return retVal;
		}

		/// <summary>
		/// Handle of the right leaf, half an inner frame width right of the centre line.
		/// </summary>
		protected override Plane CalculateHandlePlane2(Plane basePlane)
		{
			var retVal = basePlane.Clone();
			var ortX = basePlane.OrtX;
			var height = this.GetHandleHeight();
			var offset = Width / 2 + InnerFrameWidth / 2;
			retVal.BasePoint += ortX * (Shape.GetBounds().MinX + offset);
			retVal.BasePoint += retVal.OrtY * height;
			var normalOffset = OpeningDirection == OpeningDirections.Inside
				? -OuterFrameThickness / 2 + InnerFrameThickness / 2 + 27 
				: OuterFrameThickness / 2 + InnerFrameThickness / 2 + 27;
			retVal.BasePoint += retVal.Normal * normalOffset;

			return retVal;
		}

		/// <summary>
		/// Middle of the part below the arch; Height 200 with an arch of 80 gives MinY + 60.
		/// </summary>
		protected override double GetHandleHeight()
		{
			var rect = Shape.GetBounds();
			var height = Height - RoundedPartHeight;
			return rect.MinY + height / 2;
		}

		/// <summary>
		/// Hinge sides are fixed per leaf in GetTransformableParts, so this property always reads
		/// none and ignores writes.
		/// </summary>
		[System.ComponentModel.Category("Standard settings")]
		public override HingesDirections HingesDirection
		{
			get { return HingesDirections.none; }
			set { }
		}

		protected override void ConstructHandlesGeometry()
		{
			// Leaves shorter than 10% of Height get no handles. Height 200 with an arch of 185
			// leaves 15, which is 7.5%.
			if ((Height - RoundedPartHeight) * 100 / Height < 10)
			{
				WindowHandle1 = null;
				WindowHandle2 = null;
				return;
			}

			base.ConstructHandlesGeometry();
		}

		/// <summary>
		/// Assembles the arch glazing and both leaf glazings on the opening-side plane, regardless
		/// of FillingEnable.
		/// </summary>
		public override Object3D GetFillingGeometry()
		{
			var bbox = Shape.GetBounds();
			var outerFrameOffset = OpeningDirection == OpeningDirections.Inside
				? -OuterFrameThickness / 2
				: +OuterFrameThickness / 2;

			var newPpoint = BasePlane.Clone();
			newPpoint.BasePoint += BasePlane.Normal * outerFrameOffset;
			return new Object3DGroup
			{
				Children =
				{
					GetTopFilling(bbox, newPpoint),
					GetLeftFillingGeometry(bbox, newPpoint),
					GetRightFillingGeometry(bbox, newPpoint)
				}
			};
		}

		/// <summary>
		/// Builds both leaves' cross beams on the opening-side plane, regardless of
		/// CrossBeamsEnable.
		/// </summary>
		public override Object3D GetCrossBeamsGeometry()
		{
			var bbox = Shape.GetBounds();
			var outerFrameOffset = OpeningDirection == OpeningDirections.Inside
				? -OuterFrameThickness / 2
				: +OuterFrameThickness / 2;

			var newPpoint = BasePlane.Clone();
			newPpoint.BasePoint += BasePlane.Normal * outerFrameOffset;

			var cross = new Object3DGroup();
			cross.Children.Add(GetLeftCrossBeamsGeometry(bbox, newPpoint));
			cross.Children.Add(GetRightCrossBeamsGeometry(bbox, newPpoint));
			return cross;
		}

		/// <summary>
		/// Builds the arch frame and both leaf frames together, regardless of InnerFrameEnable.
		/// </summary>
		public override Object3D GetInnerFrameGeometry()
		{
			var bbox = Shape.GetBounds();
			var outerFrameOffset = OpeningDirection == OpeningDirections.Inside
				? -OuterFrameThickness / 2
				: +OuterFrameThickness / 2;

			var newPpoint = BasePlane.Clone();
			newPpoint.BasePoint += BasePlane.Normal * outerFrameOffset;

			var geom = new Object3DGroup();
			geom.Children.Add(GetTopInnerFrame(bbox, newPpoint));
			geom.Children.Add(GetLeftFrameGeometry(bbox, newPpoint));
			geom.Children.Add(GetRightFrameGeometry(bbox, newPpoint));
			return geom;
		}

		public override Aperture Copy()
		{
			TopRoundedDoubleWindow app = (TopRoundedDoubleWindow) base.Copy();

			// Goes through the setter, so the copy's ratio and outline are rebuilt from the arch
			// height.
			app.RoundedPartHeight = this.m_roundedPartHeight;
			return app;
		}

		#region Serialization

		protected TopRoundedDoubleWindow(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
			: base(info, context)
		{
			m_roundedPartHeight = info.GetDouble("m_roundedPartHeight"); 
			// Only the absolute arch height is stored. Clearing the ratio makes its first read
			// recompute it from that height and the restored Height.
			RoundedPart = double.NaN;
		}

		public override void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
		{
			base.GetObjectData(info, context);
			info.AddValue("m_roundedPartHeight", m_roundedPartHeight);
		}

		#endregion
		#region Clone
		protected override DeepCloneable DeepCloneHelper(global::System.Collections.Generic.IDictionary<DeepCloneable, DeepCloneable> mapDict)
		{
			return new TopRoundedDoubleWindow(this, mapDict);
		}

		private TopRoundedDoubleWindow(TopRoundedDoubleWindow s, System.Collections.Generic.IDictionary<DeepCloneable, DeepCloneable> mapDict)
			: base(s, mapDict)
		{
			m_roundedPartHeight = s.m_roundedPartHeight;
			// Reading s.RoundedPart first computes the source's ratio if it is still NaN, so the
			// clone gets a real value.
			RoundedPart = s.RoundedPart;
		}

		#endregion
	}
}
