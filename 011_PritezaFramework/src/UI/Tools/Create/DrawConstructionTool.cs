/*
 * Lets the user draw a contour of straight or arc faces click by click. The faces are stored in a
 * coordinate frame taken from an origin connector and mapped back to view coordinates for drawing.
 * A click fixes the trailing face and appends a new one, and each mouse move replaces that
 * trailing face so it follows the cursor. Cursor points pass through Transform, which applies, in
 * turn, arc-apex projection, Shift guide-line locking, closing-point snap, extended snap lines and
 * collision-map clipping. Closing the contour, pressing Enter or typing a length all end in
 * OnAccept, which drops degenerate faces and rejects self-crossing shapes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Priteza.Framework.UI.Tools.Snaping;
using Priteza.Datamodel;
using Priteza.Datamodel.Architect;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Geom2D.Shapes.Tools;
using Priteza.Framework.UI.Graphics;
using System.Globalization;
using Priteza.Framework.UI.Tools.Transform;
using Priteza.Datamodel.Architect.Connectors;
using System.Drawing;
using System.Drawing.Drawing2D;
using Priteza.Framework.Skin.Controls;
using Priteza.Framework.Skin;
using Priteza.Framework.UI.Tools.Util;
using System.ComponentModel;


namespace Priteza.Framework.UI.Tools.Create
{
	/// <summary>
	/// Faces live in DrawingObject in face coordinates. OriginObjectMatrix maps view points into
	/// that frame, and its Inverse maps faces back for drawing. After the first mouse move, the
	/// last face is a rubber-band face that is not yet fixed, which is why many methods look at the
	/// face before last.
	/// </summary>
	public class DrawConstructionTool : CollisionMapTool
	{

		/// <summary>
		/// Distance, in view units, by which the snap line along the last fixed face is extended
		/// past each of its ends, so snapping to it keeps working far beyond the face itself.
		/// </summary>
		private const double Cuc = 10000;

		/// <summary>
		/// Lighted guide lines
		/// </summary>
		private List<TechLine> gudeLines;

		/// <summary>
		/// Set when a click brings the construction to three faces with arc faces enabled. While
		/// set, mouse moves bend the face before last into an arc instead of moving the trailing
		/// face, and the next click only clears it.
		/// </summary>
		private bool drawArcPoint;

		public override bool AllowRightMouseButton
		{
			get
			{
				return true;
			}
		}

		public override ToolModes Mode
		{
			get
			{
				return ToolModes.SelfCyclic
					   | ToolModes.Draw;
			}
		}

		/// <summary>
		/// View point of the first click. It is drawn as the start hot point and is reset to the
		/// cursor when all faces are removed.
		/// </summary>
		public Point2D StartPointEx
		{
			get;
			set;
		}

		/// <summary>
		/// Holds the connector chosen on the first click. A null Connector means no contour has
		/// been started, and OnMouseMove does nothing until one is set.
		/// </summary>
		public LightConnectable OriginObject
		{
			get;
			set;
		}

		public LightConstruction DrawingObject
		{
			get;
			set;
		}

		/// <summary>
		/// Inverse of the origin's XY transform, mapping view points into face coordinates. It
		/// stays null until a first click finds a connector.
		/// </summary>
		public AffineTransform OriginObjectMatrix
		{
			get;
			set;
		}

		/// <summary>
		/// Delete is handled in OnKeyDown, where it removes the last side or closes the length box.
		/// </summary>
		public override bool HandlesDeleteKeyItself
		{
			get
			{
				return true;
			}
		}

		public Shape DrawingObjectShape
		{
			get
			{
				return OriginalPath;
			}
		}

		public GeneralPath DrawingObjectPath
		{
			get
			{
				return new GeneralPath(DrawingObjectShape);
			}
		}

		/// <summary>
		/// Appends every face shape, connected, into a new path in face coordinates; a new path is
		/// built on each read. Returns null before a connector exists or when there are no faces.
		/// </summary>
		public GeneralPath OriginalPath
		{
			get
			{
				if (OriginObject == null || OriginObject.Connector == null || DrawingObject.Count == 0)
				{
					return null;
				}

				GeneralPath areaPath = new GeneralPath();

				foreach (LightFace face in DrawingObject.Faces)
				{
					areaPath.Append(face.Shape, true);
				}
				return areaPath;
			}
		}

		/// <summary>
		/// The same path mapped back to view coordinates through the inverse matrix; used for
		/// drawing and for the size labels.
		/// </summary>
		public Shape ShapeForDrawing
		{
			get
			{
				GeneralPath drawPath = OriginalPath;
				if (drawPath == null)
				{
					return null;
				}
				return drawPath.CreateTransformedShape(OriginObjectMatrix.Inverse);
			}
		}

		protected virtual bool DrawClosingShape
		{
			get
			{
				return true;
			}
		}

		/// <summary>
		/// Arc faces are drawn while the Control key is held
		/// </summary>
		protected virtual bool EnabledArcFace
		{
			get
			{
				return ToolEventArgs.Control;
			}
		}

		protected bool DrawArcPoint
		{
			get
			{
				return drawArcPoint;
			}
		}


		/// <summary>
		/// Point of the last click when it fell inside the collision map, otherwise NaN. Mouse
		/// movement starting from it is clipped at the map boundary in GetCollisionMapPoint.
		/// </summary>
		protected Point2D orthoStartPoint = Point2D.NaN;

		/// <summary>
		/// Pens and brushes are created on first use and then kept for the tool's lifetime.
		/// </summary>
		protected readonly Lazy<SolidBrush> backBrush = new Lazy<SolidBrush>(() => new SolidBrush(ColorSchema.CreateObjectBackColor));
		protected readonly Lazy<Pen> guidePen = new Lazy<Pen>(() => new Pen(Color.FromArgb(150, Color.LightGray), 3) { DashStyle = DashStyle.Dash });
		protected readonly Lazy<Pen> guidePenSmall = new Lazy<Pen>(() => new Pen(Color.FromArgb(150, Color.LightGray), 0.5f) { DashStyle = DashStyle.Dash });
		protected readonly Lazy<Pen> guideSelectedPen = new Lazy<Pen>(() => new Pen(Color.DarkGray, 1));
		protected readonly Lazy<Pen> guidePen2 = new Lazy<Pen>(() => new Pen(Color.Gray) { DashStyle = DashStyle.Dash });
		protected readonly Lazy<Pen> solidPen = new Lazy<Pen>(() => new Pen(Color.Blue, 2));
		protected readonly Lazy<Pen> greenPen = new Lazy<Pen>(() => new Pen(Color.DarkBlue, 2) { DashStyle = DashStyle.Dot });
		protected readonly Lazy<Pen> facePen = new Lazy<Pen>(() => new Pen(Color.DarkBlue, 3));
		protected readonly Lazy<Pen> textPen = new Lazy<Pen>(() => new Pen(ColorSchema.TransformObjectDimensionColor));
		protected readonly Lazy<Brush> sectorBrush = new Lazy<Brush>(() => new SolidBrush(Color.FromArgb(100, Color.Blue)));
		protected readonly Lazy<Brush> startArcPointBrush = new Lazy<Brush>(() => new SolidBrush(Color.FromArgb(100, Color.Yellow)));
		protected readonly Lazy<Brush> endArcPointBrush = new Lazy<Brush>(() => new SolidBrush(Color.FromArgb(100, Color.Red)));


		private readonly Pen fullCirclePen = new Pen(ColorSchema.CreateToolFullCirclePenColor, 1.5f);
		private readonly List<Shape> snapLines = new List<Shape>();
		private List<Shape> SnapLines
		{
			get
			{
				return snapLines;
			}
		}

		private ToolStripItem[] dropDownItems;
		private ToolStripMenuItem modifyContourDropDownItem;

		private ToolStripMenuItem removeLastSideDropDownItem;
		private NumericUpDownEx numericUpDownEx;

		public DrawConstructionTool(PritezaToolManager manager)
			: base(manager)
		{

		}

		/// <summary>
		/// Each activation starts with an empty construction and an origin without a connector, so
		/// the first click begins a new contour.
		/// </summary>
		protected override void OnActivate()
		{
			base.OnActivate();
			DrawingObject = new LightConstruction(new Area());
			OriginObject = new LightConnectable(null);
			SnapLines.Clear();
			CollisionMap = GetCollisionMap();
		}

		/// <summary>
		/// Leaves arc bending and closes the length box so neither carries into the next
		/// activation.
		/// </summary>
		protected override void OnDeactivate()
		{
			drawArcPoint = false;
			HideNumericUpDown();
			base.OnDeactivate();
		}

		protected override void OnStartOperation()
		{
			base.OnStartOperation();
			HideNumericUpDown();

			// Right clicks only close the length box; they add no face.
			if (ToolEventArgs.MouseButton == MouseButtons.Right)
			{
				return;
			}

			// A click while bending an arc keeps the arc as it is and adds no new face.
			if (drawArcPoint)
			{
				drawArcPoint = false;
				RefreshStartShapeSnapLines();
				return;
			}

			Point2D p = ToolEventArgs.CursorPosition;

			if (CollisionMap != null && CollisionMap.ApproximateContains(p))
			{
				orthoStartPoint = p;
			}
			else
			{
				orthoStartPoint = Point2D.NaN;
			}

            // The first click, or the first after all faces were removed, picks a connector. If
            // GetConnector returns null, nothing is started or added.
            if (OriginObject.Connector == null || DrawingObject.Count == 0)
            {
                StartPointEx = ToolEventArgs.CursorPosition;
                AbstractConnector connector = GetConnector(StartPointEx);
                if (connector == null)
                {
                    return;
                }
                OriginObject.Connector = connector;
                XYTransformable transformable = new XYTransformable(OriginObject, new Area());
                OriginObjectMatrix = transformable.Matrix.CreateInverse();
            }
			// Appends a zero-length face at the click, so the face that was following the cursor
			// stays behind as a fixed side and the new face becomes the rubber band.
			CreateAndAddNewFace(ToolEventArgs.CursorPosition);
			RefreshStartShapeSnapLines();

			// With Control held, reaching three faces switches to arc bending of the side just
			// fixed; see UpdateArcPoint.
			if (EnabledArcFace && DrawingObject.Count == 3)
			{
				drawArcPoint = true;
				return;
			}

			if (EnableCloseShape && DrawingObject.Count > 1)
			{
				if (ToolEventArgs.MouseButton == MouseButtons.Left)
				{
					// Closing: when the last face ends within 1 unit of the first start point, the
					// face just added is dropped. The contour is then accepted if any face has
					// length, and the default tool is restored either way.
					if (DrawingObject.Faces[0].StartPoint.DistanceSqr(DrawingObject.Faces[DrawingObject.Count - 1].EndPoint) < 1)
					{
						if (DrawingObject.Count > 0)
						{
							DrawingObject.Faces.RemoveAt(DrawingObject.Count - 1);
						}

						if (DrawingObject.Faces.Any(f => f.Length > 0))
						{
							OnAccept();
						}
						Get.UIManager.SetDefaultToolType();
					}
				}
			}
		}

		protected override bool OnMouseMove()
		{
			if (OriginObject.Connector == null)
			{
				return true;
			}

			if (!CanOpenNumericUpDown() && numericUpDownEx != null)
			{
				HideNumericUpDown();
			}

			if (drawArcPoint)
			{
				UpdateArcPoint();
				return true;
			}
			else
			{
				// Replaces the trailing face with one ending at the cursor. With a single face,
				// that face is kept and a trailing face is appended after it.
				if (DrawingObject.Count > 1)
				{
					DrawingObject.Faces.RemoveAt(DrawingObject.Count - 1);
				}
				CreateAndAddNewFace(ToolEventArgs.CursorPosition);
			}

			if (numericUpDownEx != null)
			{
				UpdateNumericUpDownLocationUsingCurrentData();
			}

			return true;
		}

		/// <summary>
		/// Hook for subclasses to reject a finished shape; the base accepts every shape.
		/// </summary>
		protected virtual bool IsObjectCorrect()
		{
			return true;
		}

		protected override void OnAccept()
		{
			base.OnAccept();
			RemoveLastObjectFaceIfLess();
			// Drops every face shorter than 1 unit. i is stepped back after each removal so the
			// face that moves into the same index is checked too.
			for (int i = 0; i < DrawingObject.Count; i++)
			{
				LightFace face = DrawingObject.Faces[i];
				Point2D checkPoint = face.StartPoint;
				if (checkPoint.DistanceSqr(face.EndPoint) < 1)
				{
					DrawingObject.Faces.RemoveAt(i);
					i--;
				}
			}
			// Subclasses that refuse another node lose the last face.
			if (!CanAddNode())
			{
				DrawingObject.Faces.RemoveLast();
			}

			// Null when no connector is set or no faces remain, so there is nothing to validate.
			if (DrawingObjectShape == null)
			{
				return;
			}

			GeneralPath dpath = (GeneralPath)DrawingObjectShape;
			dpath.ClosePath();

			if (!IsObjectCorrect())
			{
				DrawingObject.Faces.Clear();
				PritezaMessageBox.Show(FrameworkStrings.CANT_CREATE_OBJECT_WITH_SHAPE, PritezaMessageBoxTypes.Warning);
				return;
			}
			// The closed path is turned back into lines. When the cursor is farther than the snap
			// distance from the first start point, the closing line is left out, so an open
			// contour is not judged by its closing segment.
			Line2DCollection lines = ShapeTools.CreateLinesFromShape(dpath);
			Point2D checkP = DrawingObject.Faces[0].StartPoint;
			if (checkP.Distance(ToolEventArgs.CursorPosition) > ToolSnapDistance)
			{
				lines.RemoveAt(lines.Count - 1);
			}
			// An invalid shape clears all faces and shows a warning.
			if (!CheckIsCorrectShape(lines, 0.1))
			{
				DrawingObject.Faces.Clear();
				PritezaMessageBox.Show(FrameworkStrings.CANT_CREATE_OBJECT_WITH_SHAPE, PritezaMessageBoxTypes.Warning);
			}
		}

		/// <summary>
		/// Rejects a line set that is not simple. It fails when there are more than two lines and
		/// the first and last end at the same point within delta. It also fails when two distinct
		/// lines share both end points in either order, or when two lines cross at a point on both
		/// segments that is not within delta (as a squared distance) of any of the four end points.
		/// Touching at end points is allowed, so neighbouring sides pass; each pair is tested in
		/// both orders.
		/// </summary>
		private bool CheckIsCorrectShape(Line2DCollection c, double delta)
		{
			if (c.Count > 2)
			{
				if (((Line2D)c[0]).GetP2().Equals(((Line2D)c[c.Count - 1]).GetP2(), delta))
				{
					return false;
				}
			}
			foreach (Line2D item1 in c)
			{
				foreach (Line2D item2 in c)
				{
					if (item1 != item2)
					{
						if ((item1.GetP1().Equals(item2.GetP2(), delta)
							&& item1.GetP2().Equals(item2.GetP1(), delta)) ||
							(item1.GetP1().Equals(item2.GetP1(), delta)
							&& item1.GetP2().Equals(item2.GetP2(), delta)))
						{
							return false;
						}
						else if (item1.IntersectsLine(item2))
						{
							Point2D one = RingTools.CalculateCrossPoint(item1, item2);
							if (!Point2D.IsNaN(one)
								&& !(item1.PtSegDistSq(one) > delta)
								&& !(item2.PtSegDistSq(one) > delta)
								&& !(one.DistanceSqr(item1.GetP1()) < delta)
								&& !(one.DistanceSqr(item1.GetP2()) < delta)
								&& !(one.DistanceSqr(item2.GetP1()) < delta)
								&& !(one.DistanceSqr(item2.GetP2()) < delta))
							{
								return false;
							}
						}
					}
				}
			}
			return true;
		}

		/// <summary>
		/// Looks at the face before last. When it is a straight line whose end, after snapping
		/// through Transform, falls within 0.1 squared distance of its start, that face is removed;
		/// arcs are left alone. Snap lines are cleared once there are at least two faces.
		/// </summary>
		private void RemoveLastObjectFaceIfLess()
		{
			if (DrawingObject.Count < 2)
			{
				return;
			}

			SnapLines.Clear();

			LightFace face = DrawingObject[DrawingObject.Count - 2];
			if (!(face.Shape is Line2D))
			{
				return;
			}

			Point2D face_p1 = OriginObjectMatrix.Transform(face.StartPoint);
			Point2D face_p2 = OriginObjectMatrix.Transform(face.EndPoint);
			SnapEntity snapEntity;
			face_p2 = Transform(face_p2, out snapEntity);

			if (face_p1.DistanceSqr(face_p2) < 0.1)
			{
				DrawingObject.Faces.RemoveAt(DrawingObject.Count - 2);
				return;
			}
		}

		protected virtual bool DrawTechnicalInfo
		{
			get
			{
				return true;
			}
		}

		public override void Draw(Graphic2D g)
		{
			base.Draw(g);
			SmoothingMode mode = g.Graphics.SmoothingMode;
			// Anti-aliasing is switched on for the tool's drawing, and the previous mode is
			// restored at the end.
			g.Graphics.SmoothingMode = SmoothingMode.AntiAlias;

			if (DrawTechnicalInfo)
			{
				// Guide lines are set only when the Shift lock ran in the last Transform;
				// otherwise the extended snap lines are shown.
				if (gudeLines != null)
				{
					foreach (TechLine tl in gudeLines)
					{
						Pen p = tl.Active ? guideSelectedPen.Value : tl.IsMain ? guidePen.Value : guidePenSmall.Value;
						g.DrawLine(p, tl.Line);
					}
				}
				if (gudeLines == null)
				{
					foreach (Shape s in SnapLines)
					{
						g.DrawShape(s, guidePen2.Value);
					}
				}
				DrawFullObjectSize(g);

				Shape path = ShapeForDrawing;

				if (path == null)
				{
					return;
				}

				AffineTransform matrix = OriginObjectMatrix.Inverse;

				// Dashed closing line from the current end back to the first start. Once the two
				// meet within 1 unit, the shape is filled to show it will close.
				if (DrawClosingShape && DrawingObject.Count > 1)
				{
					Point2D dp1 = matrix.Transform(DrawingObject.Faces[0].StartPoint);
					Point2D dp2 = matrix.Transform(DrawingObject.Faces[DrawingObject.Count - 1].EndPoint);
					g.DrawLine(guidePen2.Value, dp1, dp2);
					if (DrawingObject.Faces[0].StartPoint.DistanceSqr(DrawingObject.Faces[DrawingObject.Count - 1].EndPoint) < 1)
					{
						g.DrawShape(path, backBrush.Value);
					}
				}
				DrawArcFace(g, matrix);
				DrawLengthFace(g, matrix);
				DrawAngle(g, matrix);
			}
			else
			{
				DrawFullObjectSize(g);
			}

			if (OriginObjectMatrix != null)
			{
				DrawArcPoints(g, OriginObjectMatrix.Inverse);
			}
			DrawStartPoint(g);
			g.Graphics.SmoothingMode = mode;
		}

		/// <summary>
		/// Writes the overall width and height of the shape drawn so far below and beside its
		/// bounds, in cm (or feet in the imperial system).
		/// </summary>
		private void DrawFullObjectSize(Graphic2D g)
		{
			Shape path = ShapeForDrawing;
			if (path == null)
			{
				return;
			}
			Rectangle2D bounds = path.GetBounds();
			// Skipped until the shape is at least 1 unit wide or tall.
			if (bounds.Width < 1 && bounds.Height < 1)
			{
				return;
			}
			using (Font font = new Font(FontFamily.GenericSansSerif, 10f))
			using (SolidBrush brush = new SolidBrush(ColorSchema.TransformObjectDimensionColor))
			{
				// One font height, converted from pixels to view units by the view scale, keeps
				// the labels clear of the bounds at any zoom.
				double offset = font.Height / g.Scale;
				g.DrawString(GetSizeText(bounds.Width), font, brush, new Point2D(bounds.CenterX, bounds.MaxY + offset));
				g.DrawString(GetSizeText(bounds.Height), font, brush, new Point2D(bounds.MaxX + offset, bounds.CenterY));
			}
		}

		/// <summary>
		/// Rounds to whole millimetres. Metric output is centimetres with an invariant decimal
		/// point; for example, 2345.6 rounds to 2346 and prints as 234.6.
		/// </summary>
		private static string GetSizeText(double size)
		{
			size = Math.Round(size, 0);
			return Get.CurrentMeasurementSystem == Unit.MeasurementSystem.Imperial
				? Unit.ConvertMillimetersToFeet(size).ToString()
				: (size / 10).ToString(CultureInfo.InvariantCulture);
		}

		/// <summary>
		/// Labels only the trailing face, passing its predecessor when there is more than one face.
		/// </summary>
		private void DrawLengthFace(Graphic2D g, AffineTransform matrix)
		{
			if (DrawingObject.Faces.Count == 0)
			{
				return;
			}
			LightFace face = DrawingObject.Faces[DrawingObject.Count - 1];
			LightFace prevFace = DrawingObject.Count > 1 ? DrawingObject.Faces.GetPrevFace(face) : null;

			LightFaceDimensionHelper.DrawFaceLength(g, face, prevFace, matrix, ToolSnapDistance);
		}

		/// <summary>
		/// Needs two faces: the angle is measured between the trailing face and the one before it.
		/// </summary>
		private void DrawAngle(Graphic2D g, AffineTransform matrix)
		{
			if (DrawingObject.Faces.Count < 2)
			{
				return;
			}
			LightFace face = DrawingObject.Faces[DrawingObject.Count - 1];
			LightFace prevFace = DrawingObject.Faces[DrawingObject.Count - 2];
			LightFaceDimensionHelper.DrawFaceAngle(g, matrix, face, prevFace);
		}

		/// <summary>
		/// Draws every face in view coordinates with the solid pen. The trailing face uses a
		/// thicker pen, or a dotted one when there are exactly two faces and arcs are enabled. Arcs
		/// with a view radius under 10000 also get dashed radius lines, a centre marker with a
		/// 5-pixel half-size, start and end markers 1.5 times that size, and a radius label; larger
		/// arcs are only outlined.
		/// </summary>
		private void DrawArcPoints(Graphic2D g, AffineTransform matrix)
		{
			int count = 0;
			Pen pen = this.solidPen.Value;
			foreach (LightFace face in DrawingObject.Faces)
			{
				if (count == DrawingObject.Count - 1)
				{
					pen = (DrawingObject.Count == 2 && EnabledArcFace)
							  ? greenPen.Value
							  : facePen.Value;
				}
				double pdWidth = 5 / g.Scale;
				Shape newShape = new GeneralPath(face.Shape).CreateTransformedShape(matrix);
				g.DrawShape(newShape, pen);


				Arc2D arc = face.Shape as Arc2D;
				if (arc == null)
				{
					count++;
					continue;
				}

				Point2D center = matrix.Transform(arc.Center);
				Point2D start = matrix.Transform(arc.GetStartPoint());
				Point2D end = matrix.Transform(arc.GetEndPoint());

				Ellipse2D centerPointControl = new Ellipse2D(center.X - pdWidth, center.Y - pdWidth, pdWidth * 2, pdWidth * 2);
				if (center.Distance(start) < 10000)
				{
					pdWidth *= 1.5;
					g.DrawDashLine(System.Drawing.Pens.Gray, center, start, false);
					g.DrawDashLine(System.Drawing.Pens.Gray, center, end, false);
					g.DrawShape(centerPointControl, System.Drawing.Pens.Gray, sectorBrush.Value);
					Ellipse2D startPointControl = new Ellipse2D(start.X - pdWidth, start.Y - pdWidth, pdWidth * 2, pdWidth * 2);
					Ellipse2D endPointControl = new Ellipse2D(end.X - pdWidth, end.Y - pdWidth, pdWidth * 2, pdWidth * 2);
					g.DrawShape(endPointControl, System.Drawing.Pens.Gray, endArcPointBrush.Value);
					g.DrawShape(startPointControl, System.Drawing.Pens.Gray, startArcPointBrush.Value);
					TransformationsHelper.DrawArcRadiusValue(g, arc, matrix, textPen.Value);
				}
				count++;
			}
		}

		/// <summary>
		/// Dashed full circle of the arc being edited: the trailing face normally, or the face
		/// before it while bending.
		/// </summary>
		private void DrawArcFace(Graphic2D g, AffineTransform matrix)
		{
			LightFace face = DrawingObject.Faces.Last;
			if (DrawArcPoint)
			{
				face = DrawingObject.Faces[DrawingObject.Count - 2];
			}

			if (face == null)
			{
				return;
			}

			Arc2D arc = face.Shape as Arc2D;
			if (arc == null)
			{
				return;
			}

			GeneralPath path = new GeneralPath(new Ellipse2D(arc.Center, arc.Radius));

			path.Transform(matrix);

			fullCirclePen.DashStyle = DashStyle.Dash;
			g.DrawShape(path, fullCirclePen);
		}

		/// <summary>
		/// Marks StartPointEx with a hot-point marker sized for the current view scale.
		/// </summary>
		protected void DrawStartPoint(Graphic2D g)
		{
			if (DrawingObject == null)
			{
				return;
			}
			if (DrawingObject.Faces.Count == 0)
			{
				return;
			}
			HotPoint hp = new HotPoint(HotPointTypes.Left);
			hp.Update(StartPointEx, View.GetScale());
			g.DrawShape(hp.Area, Pens.Black, Brushes.White);
		}

		public override Rectangle2D GetDrawingBounds()
		{
			return null;
		}

		/// <summary>
		/// While at most two faces exist, draws distances from the first start point (or from the
		/// cursor before any face) to the line x = 0, to x = ts1 and to the line y = 0. The first
		/// two are drawn only when ts1 &gt;= p.X and when p.X &gt;= 0, respectively.
		/// </summary>
		protected void DrawDistanceOnFullObject(Graphic2D g, double ts1)
		{
			if (DrawingObject.Count > 2)
			{
				return;
			}

			PritezaGraphic2D vg = g as PritezaGraphic2D;

			if (vg == null)
			{
				return;
			}

			Point2D p = DrawingObject.Count == 0
							? ToolEventArgs.CursorPosition
							: DrawingObject[0].StartPoint;

			if (ts1 >= p.X)
			{
				vg.DrawDistance(p, new Point2D(0, p.Y));
			}

			if (p.X >= 0)
			{
				vg.DrawDistance(p, new Point2D(ts1, p.Y));
			}

			vg.DrawDistance(p, new Point2D(p.X, 0));
		}

		/// <summary>
		/// Hook used by OnAccept: returning false drops the last face before validation.
		/// </summary>
		protected virtual bool CanAddNode()
		{
			return true;
		}

		/// <summary>
		/// Bends the face before last into the circular arc through its two end points and the
		/// cursor's projection onto their perpendicular bisector. The centre is where the bisectors
		/// of the two chords from the ends to the projected point cross; for example, ends (0,0)
		/// and (100,0) with the cursor projected to (50,50) give centre (50,0) and radius 50. The
		/// sign of RelativeCCW picks the sweep so the arc passes on the cursor's side, and nothing
		/// changes if the projection or the centre is NaN.
		/// </summary>
		private void UpdateArcPoint()
		{
			LightFace prevFace = DrawingObject[DrawingObject.Count - 2];
			Point2D sp = prevFace.StartPoint;
			Point2D ep = prevFace.EndPoint;

			Line2D line = new Line2D(sp, ep);
			Line2D dimensionLine = line.GetPerpendicularLineAtPoint(line.GetCenterPoint());
			StreightLine2D checkPointLine = new StreightLine2D(dimensionLine.GetP1(), dimensionLine.GetP2());

			Point2D projectionPoint = OriginObjectMatrix.Transform(ToolEventArgs.OriginalCursorPosition);
			Point2D proejctedPointLocal = checkPointLine.Project(projectionPoint);
			if (proejctedPointLocal.IsNaN())
			{
				return;
			}
			Line2D extraLine = new Line2D(sp, proejctedPointLocal);
			Line2D extraLine2 = new Line2D(ep, proejctedPointLocal);

			Line2D extDim = extraLine.GetPerpendicularLineAtPoint(extraLine.GetCenterPoint());
			Line2D extDim2 = extraLine2.GetPerpendicularLineAtPoint(extraLine2.GetCenterPoint());


			Point2D center = extDim.CalculateCrossPoint(extDim2);
			if (center.IsNaN())
			{
				return;
			}

			double rad = sp.Distance(center);
			Arc2D shape = new Arc2D(new Rectangle2D(center.X - rad, center.Y - rad, rad * 2, rad * 2), 0, 0, Arc2DType.Open);
			shape.SetAngles(sp, ep);
			if (Line2D.RelativeCCW(sp, ep, proejctedPointLocal) >= 0)
			{
				shape.SetAngles(ep, sp);
				shape.SetAngleStart(shape.Start + shape.Extent);
				shape.SetAngleExtent(-shape.Extent);
			}
			prevFace.Shape = shape;
		}

		/// <summary>
		/// Maps the view point into face coordinates with the same inverse transform as
		/// OriginObjectMatrix. It then appends a face from the last face's end to that point; when
		/// there are no faces, the face starts at the point itself and so has zero length.
		/// </summary>
		protected void CreateAndAddNewFace(Point2D mp)
		{
			mp = ((XYTransformable)new XYTransformable(OriginObject, new Area())).Matrix.CreateInverse().Transform(mp);
			Point2D startPoint = mp;
			Point2D prevPoint = Point2D.NaN;
			if (DrawingObject.Count > 0)
			{
				startPoint = DrawingObject.Faces[DrawingObject.Count - 1].EndPoint;
				prevPoint = GetPreviousPoint(mp);
			}

			LightFace face = new LightFace(GetNewShape(startPoint, mp, prevPoint));
			DrawingObject.Faces.Add(face);
		}

		/// <summary>
		/// Supplies the previous point passed to GetNewShape. With one face, it invents a point 100
		/// units back diagonally from the start, on the side opposite the cursor: a start at (0,0)
		/// with the cursor at (50,-20) gives (-100,100). When the cursor shares an axis with the
		/// start, no case applies and the start itself is returned. With more faces, the last
		/// face's snap point is used.
		/// </summary>
		private Point2D GetPreviousPoint(Point2D mp)
		{
			if (DrawingObject.Count == 0)
			{
				throw new InternalError("Wrong working object");
			}

			if (DrawingObject.Count == 1)
			{
				Point2D p = DrawingObject[0].StartPoint;
				Vector2D v = mp - p;
				double x = v.X;
				double y = v.Y;
				Point2D prev = Point2D.Zero;
				if (x < 0 && y < 0)
				{
					prev = new Point2D(100, 100);
				}
				if (x > 0 && y > 0)
				{
					prev = new Point2D(-100, -100);
				}
				if (x < 0 && y > 0)
				{
					prev = new Point2D(100, -100);
				}
				if (x > 0 && y < 0)
				{
					prev = new Point2D(-100, 100);
				}


				return new Point2D(p.X + prev.X, p.Y + prev.Y);
			}

			return DrawingObject.Faces[DrawingObject.Count - 1].GetSnapPoint(false);
		}

		/// <summary>
		/// With arcs enabled and more than one face, builds an arc tangent at startPoint to the
		/// direction from previousPoint. Its centre is where the normal at startPoint meets the
		/// chord's perpendicular bisector, and RelativeCCW decides which way the arc sweeps. It
		/// falls back to a straight line when there is no previous point, when those lines do not
		/// cross, or when the radius exceeds 1000000.
		/// </summary>
		private Shape GetNewShape(Point2D startPoint, Point2D endPoint, Point2D previousPoint)
		{
			if (EnabledArcFace && DrawingObject.Count > 1)
			{
				Line2D sb = new Line2D(startPoint, endPoint);
				Line2D dim1 = sb.GetPerpendicularLineAtPoint(sb.GetCenterPoint());
				Line2D dimPrev = previousPoint.IsNaN()
					? new Line2D(startPoint, new Point2D(startPoint.X - 1, startPoint.Y))
					: new Line2D(previousPoint, startPoint).GetPerpendicularLineAtPoint(startPoint);
				int ccw = Line2D.RelativeCCW(previousPoint, startPoint, endPoint);
				Point2D ctr = dimPrev.CalculateCrossPoint(dim1);
				if (previousPoint.IsNaN() || ctr.IsNaN())
				{
					return new Line2D(startPoint, endPoint);
				}
				double rad = startPoint.Distance(ctr);
				if (rad > 1000000)
				{
					return new Line2D(startPoint, endPoint);
				}
				Arc2D shape = new Arc2D(ctr.X - rad, ctr.Y - rad, rad * 2, rad * 2, 0, 0, Arc2DType.Open);
				if (ccw < 0)
				{
					shape.SetAngles(endPoint, startPoint);
					shape.SetAngleStart(shape.Start + shape.Extent);
					shape.SetAngleExtent(-shape.Extent);
				}
				else
				{
					shape.SetAngles(startPoint, endPoint);
				}
				return shape;
			}
			return new Line2D(startPoint, endPoint);
		}

		/// <summary>
		/// Subclasses may return null to refuse starting a contour at the point; the base starts
		/// one with a new DefaultConnector.
		/// </summary>
		protected virtual AbstractConnector GetConnector(Point2D p)
		{
			return new DefaultConnector();
		}

		public override bool SelfESCProcessing
		{
			get
			{
				return true;
			}
		}

		protected override bool OnKeyDown(KeyEventArgs e)
		{
			// Refreshes the trailing face first, so a changed modifier such as Control for arcs
			// takes effect at once.
			OnMouseMove();

			// Escape and Delete close an open length box; otherwise they remove the last side.
			if (e.KeyCode == Keys.Escape || e.KeyCode == Keys.Delete)
			{
				if (numericUpDownEx != null)
				{
					HideNumericUpDown();
				}
				else
				{
					RemoveLastSide();
				}

				return true;
			}
			else if (e.KeyCode == Keys.Return)
			{
				// Enter closes the contour when closing is allowed and there are more than two
				// faces; otherwise it accepts the contour as it is.
				if (CloseShapeOnEnter && EnableCloseShape && DrawingObject.Count > 2)
				{
					contextMenuItemCloseContour_Click(null, EventArgs.Empty);
				}
				else
				{
					StopDrawing();
				}
				return true;
			}
			else if (numericUpDownEx == null && CanOpenNumericUpDown() && DrawingObject.Count > 0)
			{
				string valueAdded;

				try
				{
					char symb = Convert.ToChar(e.KeyValue);

					if (char.IsDigit(symb))
					{
						valueAdded = symb.ToString(CultureInfo.InvariantCulture);
					}
					else if (e.KeyValue >= (int)Keys.NumPad0 && e.KeyValue <= (int)Keys.NumPad9)
					{
						valueAdded = (e.KeyValue - Convert.ToInt32(Keys.NumPad0)).ToString(CultureInfo.InvariantCulture);
					}
					else
					{
						valueAdded = string.Empty;
					}

				}
				catch (Exception)
				{
					valueAdded = string.Empty;
				}

				ShowNumericUpDown(valueAdded);
				return true;
			}

			return base.OnKeyDown(e);
		}

		/// <summary>
		/// Length entry is off while Control or Alt is held, so modifier keys do not open the box.
		/// </summary>
		private bool CanOpenNumericUpDown()
		{
			return ToolEventArgs.Control == false
				&& ToolEventArgs.Alt == false;
		}

		/// <summary>
		/// With at most one face, the whole edit is cancelled. With two, only the start face and
		/// the trailing face exist, so everything is cleared and the connector reset, making the
		/// next click a fresh first click. Otherwise the trailing face is removed here, and
		/// OnMouseMove removes one more and re-adds a trailing face at the cursor, so one fixed
		/// side disappears: four faces become three.
		/// </summary>
		private void RemoveLastSide()
		{
			if (DrawingObject.Count <= 1)
			{
				Manager.CancelEditMode(false);
				Get.UIManager.SetDefaultToolType();
				return;
			}

			if (DrawingObject.Count == 2)
			{
				DrawingObject.Faces.Clear();
				OriginObject.Connector = null;
				StartPointEx = ToolEventArgs.CursorPosition;
				OnFacesClear();
			}
			else
			{
				DrawingObject.Faces.RemoveAt(DrawingObject.Count - 1);
			}

			OnMouseMove();
			this.View.HardInvalidate();
		}

		protected virtual void OnFacesClear()
		{ }

		/// <summary>
		/// Refreshes the trailing face when a modifier is released, unless the length box is open.
		/// </summary>
		protected override bool OnKeyUp(KeyEventArgs e)
		{
			if (numericUpDownEx == null)
			{
				OnMouseMove();
			}
			return base.OnKeyUp(e);
		}

		/// <summary>
		/// With no faces this cancels the edit; otherwise it accepts the contour open and restores
		/// the default tool.
		/// </summary>
		protected virtual void StopDrawing()
		{
			if (DrawingObject.Faces.Count == 0)
			{
				contextMenuItemCancel_Click(null, EventArgs.Empty);
				return;
			}
			OnAccept();
			Get.UIManager.SetDefaultToolType();
		}

		protected override bool DrawSnapEntities
		{
			get
			{
				return false;
			}
		}

		/// <summary>
		/// True only when every flag of mode is set in the global snap mode.
		/// </summary>
		private static bool IsSnapMode(ToolSnapModes mode)
		{
			return (Get.UIManager.SnapMode & mode) == mode;
		}

		/// <summary>
		/// Decides where the cursor lands, in this order. Arc bending projects the cursor onto the
		/// bisector; before a connector exists, the base snap result is returned. Next come the
		/// Shift lock onto guide lines and the first start point within half the snap distance, so
		/// the contour can close. Last are the extended snap lines when snapping to objects, then
		/// collision-map clipping. Guide lines are cleared on every call, and only the Shift lock
		/// sets them again.
		/// </summary>
		public override Point2D Transform(Point2D p, out SnapEntity snapEntity)
		{
			gudeLines = null;

			if (drawArcPoint)
			{
				return TransformArc(p, out snapEntity);
			}

			Point2D pt = base.Transform(p, out snapEntity);
			AffineTransform matrix = OriginObjectMatrix;
			if (matrix == null)
			{
				return pt;
			}

			Point2D lockPoint = CalculateLockModePoint(p);
			if (!Point2D.IsNaN(lockPoint))
			{
				return lockPoint;
			}

			Point2D pt1 = matrix.Transform(p);
			Point2D pt2;
			if (DrawingObject.Count > 0)
			{
				pt2 = DrawingObject.Faces[0].StartPoint;
				if (pt2.Distance(pt1) < ToolSnapDistance / 2)
				{
					return matrix.Inverse.Transform(DrawingObject.Faces[0].StartPoint);
				}
			}
			if (IsSnapMode(ToolSnapModes.ToObjects))
			{
				// Each snap-line distance is square-rooted before comparing with the snap
				// distance. The base snap of the nearest point is kept only if it stays on the
				// line: within 0.00001 without a collision map, or within 1 when the point is
				// inside the map.
				foreach (Shape snapLine in snapLines)
				{
					Point2D nearestPoint = default(Point2D);
					double snapDist = ShapeTools.CalculateDistance(snapLine, p, out nearestPoint);
					if (Math.Sqrt(snapDist) < ToolSnapDistance)
					{
						if (CollisionMap == null || CollisionMap.IsEmpty())
						{
							Point2D localAx = base.Transform(nearestPoint, out snapEntity);
							Point2D localDist = default(Point2D);

							double distance = Math.Sqrt(ShapeTools.CalculateDistance(snapLine, localAx, out localDist));
							pt2 = distance < 0.00001 ? localAx : nearestPoint;
							return pt2;
						}

						if (CollisionMap.ApproximateContains(nearestPoint))
						{
							Point2D localGrid = base.Transform(nearestPoint, out snapEntity);
							Point2D localDist = default(Point2D);

							double distance = Math.Sqrt(ShapeTools.CalculateDistance(snapLine, localGrid, out localDist));
							pt2 = distance < 1 ? localGrid : nearestPoint;
							return pt2;
						}
					}
				}
			}

			if (CollisionMap != null && IsSnapMode(ToolSnapModes.ToObjects))
			{
				SnapEntity newSnapEntity;
				pt = GetCollisionMapPoint(pt, out newSnapEntity);
				if (newSnapEntity != null)
				{
					snapEntity = newSnapEntity;
				}
			}

			return pt;
		}

		/// <summary>
		/// Shift lock, which needs Shift and at least two faces. Guide lines run through the
		/// trailing face's start, along the previous face's direction. The line closest to the
		/// cursor, measured to the infinite line, is marked active, and the cursor is projected
		/// onto it. The projection is replaced by the nearest collision-map crossing when that is
		/// closer to the start. Otherwise it is replaced by its grid snap when that stays within 1
		/// unit of the line.
		/// </summary>
		private Point2D CalculateLockModePoint(Point2D mp)
		{
			if (ToolEventArgs.Shift == false
				|| DrawingObject == null
				|| DrawingObject.Count < 2)
			{
				return Point2D.NaN;
			}

			AffineTransform transformMatrix = OriginObjectMatrix;
			LightFace currentFace = DrawingObject.Faces[DrawingObject.Count - 1];
			Point2D lfsp = transformMatrix.Inverse.Transform(currentFace.StartPoint);
			Vector2D v = Vector2D.OrtX;
			if (DrawingObject.Count > 1)
			{
				LightFace prevFace = DrawingObject.Faces[DrawingObject.Count - 2];
				v = transformMatrix.Inverse.Transform(prevFace.Direction);
			}
			List<TechLine> guideLines = CreateGuideLines(lfsp, v);
			gudeLines = guideLines;
			double minDistance = double.MaxValue;
			Line2D nearestLine = null;
			int nearestLineIndex = -1;
			for (int i = 0; i < guideLines.Count; ++i)
			{
				TechLine guideLine = guideLines[i];
				double dist = guideLine.Line.PtLineDistSq(mp);
				if (dist < minDistance)
				{
					nearestLine = guideLine.Line;
					minDistance = dist;
					nearestLineIndex = i;
				}
			}
			if (nearestLine == null)
			{
				return Point2D.NaN;
			}
			if (nearestLineIndex >= 0)
			{
				guideLines[nearestLineIndex] = new TechLine(nearestLine, guideLines[nearestLineIndex].IsMain, true);
			}
			Point2D newProjection = RingTools.FindNearestPoint(nearestLine, mp);

			if (CollisionMap != null && IsSnapMode(ToolSnapModes.ToObjects))
			{
				Point2D lockPoint = ShapeTools.SearchNearestPoint(GetIntersection(CollisionMap, new Segment2D(lfsp, newProjection)), lfsp);
				if (lfsp.DistanceSqr(lockPoint) < lfsp.DistanceSqr(newProjection))
				{
					return lockPoint;
				}
			}

			SnapEntity lockSnapEntity;
			Point2D lockGridPoint = base.Transform(newProjection, out lockSnapEntity);
			if (nearestLine.PtLineDistSq(lockGridPoint) < 1)
			{
				return lockGridPoint;
			}

			return newProjection;
		}

		/// <summary>
		/// Collects the crossings of seg with every segment of shape. A crossing within 0.1 of
		/// seg's own start is dropped when seg's end lies in the current room's floor area, so a
		/// lock starting on the boundary does not stop at its own start.
		/// </summary>
		private static Point2DCollection GetIntersection(Shape shape, Segment2D seg)
		{
			Point2DCollection result = new Point2DCollection();
			Point2D tempPoint = default(Point2D);
			Segment2DCollection segments = ShapeTools.CreateSegmentsFromShape(shape);
			foreach (Segment2D segment in segments)
			{
				if (segment.CrossedWith(seg, out tempPoint, true))
				{
					result.Add(tempPoint);
				}
			}
			Area area = Get.CurRoom.Floor.Area;
			for (int i = 0; i < result.Count; ++i)
			{
				if (result[i].DistanceSqr(seg.P1) < 0.01 && area.ApproximateContains(seg.P2, 0.01))
				{
					result.RemoveAt(i);
					--i;
				}
			}
			return result;
		}

		/// <summary>
		/// Returns twelve lines centred on p, with half-length 5000 along each direction vector.
		/// The four main ones run along v, its normal and the two diagonals. The eight minor ones
		/// fill the 15-degree steps between them, at 15, 30, 60, 75, 105, 120, 150 and 165 degrees
		/// from v. A zero or NaN direction falls back to the X axis.
		/// </summary>
		private static List<TechLine> CreateGuideLines(Point2D p, Vector2D v)
		{
			if (v.IsNaN() || v.IsZero())
			{
				v = Vector2D.OrtX;
			}
			else
			{
				v.Normalize();
			}
			Vector2D n = v.Normal();
			const double halfLength = 5000;
			List<TechLine> result = new List<TechLine>()
			{
				new TechLine(new Line2D(p - halfLength * (v), p + halfLength * (v)), true),
				new TechLine(new Line2D(p - halfLength * (n), p + halfLength * (n)), true),
				new TechLine(new Line2D(p - halfLength * (v + n), p + halfLength * (v + n)), true),
				new TechLine(new Line2D(p - halfLength * (v -n), p + halfLength * (v - n)), true),
			};
			const double dA = 15;
			for (int i = 1; i <= 2; ++i)
			{
				Vector2D vA = v.Rotate(dA * i * Math.PI / 180);
				Vector2D nA = vA.Normal();
				result.Add(new TechLine(new Line2D(p + halfLength * (vA), p - halfLength * (vA)), false));
				result.Add(new TechLine(new Line2D(p + halfLength * (nA), p - halfLength * (nA)), false));
				vA = v.Rotate((90 - dA * i) * Math.PI / 180);
				nA = vA.Normal();
				result.Add(new TechLine(new Line2D(p + halfLength * (vA), p - halfLength * (vA)), false));
				result.Add(new TechLine(new Line2D(p + halfLength * (nA), p - halfLength * (nA)), false));
			}
			return result;
		}

		/// <summary>
		/// Immutable guide line: IsMain picks the thick or thin dashed pen, and Active marks the
		/// line the cursor is locked to.
		/// </summary>
		private struct TechLine
		{
			private readonly bool isMain;
			private readonly Line2D line;
			private readonly bool active;

			public TechLine(Line2D line, bool isMain)
			{
				this.isMain = isMain;
				this.line = line;
				this.active = false;
			}

			public TechLine(Line2D line, bool isMain, bool isActive)
			{
				this.isMain = isMain;
				this.line = line;
				this.active = isActive;
			}

			public bool IsMain
			{
				get
				{
					return isMain;
				}
			}

			public Line2D Line
			{
				get
				{
					return line;
				}
			}

			public bool Active
			{
				get
				{
					return active;
				}
			}
		}

		/// <summary>
		/// While bending, the cursor is projected onto the perpendicular bisector of the face
		/// before last, in view coordinates, so the arc apex moves along it. The point is returned
		/// unchanged if the projection fails.
		/// </summary>
		private Point2D TransformArc(Point2D p, out SnapEntity snapEntity)
		{
			snapEntity = null;
			if (DrawingObject.Count == 0)
			{
				return p;
			}

			AffineTransform transformMatrix = OriginObjectMatrix.Inverse;
			LightFace prevFace = DrawingObject[DrawingObject.Count - 2];
			Point2D lfsp = transformMatrix.Transform(prevFace.StartPoint);
			Point2D lfep = transformMatrix.Transform(prevFace.EndPoint);
			Line2D line = new Line2D(lfsp, lfep);
			Line2D dimensionLine = line.GetPerpendicularLineAtPoint(line.GetCenterPoint());
			StreightLine2D checkPointLine = new StreightLine2D(dimensionLine.GetP1(), dimensionLine.GetP2());
			Point2D projectionPoint = checkPointLine.Project(p);
			if (!projectionPoint.IsNaN())
			{
				return projectionPoint;
			}
			return p;
		}

		/// <summary>
		/// Does nothing when the map covers less than 1 square unit. Before any face, a cursor
		/// outside the map is pulled onto the nearest boundary edge. It then moves to a grid point
		/// when grid snapping is on and that point stays within 0.1 squared distance of the edge.
		/// While drawing, the move from the last in-map click is clipped where it first crosses the
		/// boundary; failing that, the cursor is kept if inside the map or sent back to that click
		/// point.
		/// </summary>
		private Point2D GetCollisionMapPoint(Point2D p, out SnapEntity snapEntity)
		{
			snapEntity = null;
			if (CollisionMap == null || CollisionMap.CalculateArea() < 1)
			{
				return p;
			}

			Line2DCollection shapeLines = ShapeTools.CreateLinesFromShape(CollisionMap);
			double minDistance = double.MaxValue;
			Line2D nearestLine = null;
			if (DrawingObject.Count == 0)
			{
				if (!CollisionMap.ApproximateContains(p))
				{
					foreach (Line2D item in shapeLines)
					{
						double dist = item.PtSegDistSq(p);
						if (dist < minDistance)
						{
							minDistance = dist;
							nearestLine = item;
						}
					}

					if (nearestLine != null)
					{
						Point2D newProjection = RingTools.FindNearestPoint(nearestLine, p);

						Point2D result = newProjection;

						if (IsSnapMode(ToolSnapModes.ToGrid) && this.View.EnableDrawGrid)
						{
							Point2D gridPoint = DoAutoGrid(newProjection, out snapEntity);
							result = !gridPoint.IsNaN() ? gridPoint : newProjection;
						}

						if (!(nearestLine.PtSegDistSq(result) < 0.1))
						{
							return newProjection;
						}

						return result;
					}
				}
			}
			else
			{
				Segment2D check = new Segment2D(orthoStartPoint, p);
				Point2D newProjection = GetHardLockCollisionMapPoint(CollisionMap, orthoStartPoint, check, orthoStartPoint);
				if (Point2D.IsNaN(newProjection) == false)
				{
					return newProjection;
				}

				return CollisionMap.ApproximateContains(p) ? p : orthoStartPoint;
			}

			return p;
		}

		/// <summary>
		/// Takes a half-unit step from onRect toward the segment's end; if that step leaves the
		/// map, movement stops at onRect. Otherwise it returns the crossing with the boundary
		/// nearest onRect, ignoring crossings within 0.5 squared distance of startSnap. That
		/// crossing moves to a grid point when grid snapping is on and the grid point is inside the
		/// map and within 1 unit of the crossed edge's line. Returns NaN when onRect is NaN or
		/// nothing is crossed.
		/// </summary>
		private Point2D GetHardLockCollisionMapPoint(Shape shape, Point2D onRect, Segment2D segment, Point2D startSnap)
		{
			if (Point2D.IsNaN(onRect))
			{
				return Point2D.NaN;
			}
			Vector2D v = new Vector2D(segment.P1, segment.P2);
			v.Normalize();
			Point2D p = onRect + v * 0.5;
			if (!CollisionMap.ApproximateContains(p, 0.01))
			{
				return onRect;
			}

			Segment2DCollection segments = ShapeTools.CreateSegmentsFromShape(shape);
			double nearestDist = double.MaxValue;
			Point2D nearestPoint = Point2D.NaN;
			Point2D res = default(Point2D);
			Line2D nearestLine = null;
			foreach (Segment2D item in segments)
			{
				if (item.CrossedWith(segment, out res, true) == false)
				{
					continue;
				}
				if (res.DistanceSqr(startSnap) < 0.5)
				{
					continue;
				}
				double dist = res.DistanceSqr(onRect);
				if (dist < nearestDist)
				{
					nearestDist = dist;
					nearestPoint = res;
					nearestLine = new Line2D(item.P1, item.P2);
				}
			}
			if (nearestLine == null)
			{
				return nearestPoint;
			}

			if (!IsSnapMode(ToolSnapModes.ToGrid) || !this.View.EnableDrawGrid)
			{
				return nearestPoint;
			}
			SnapEntity newSnapEntity;
			Point2D gridPoint = DoAutoGrid(nearestPoint, out newSnapEntity);

			if (CollisionMap.ApproximateContains(gridPoint) && nearestLine.PtLineDistSq(gridPoint) < 1)
			{
				return gridPoint;
			}

			return nearestPoint;
		}

		/// <summary>
		/// Rebuilds the single snap line: the face before last, in view coordinates, extended by
		/// Cuc beyond both ends so the next side can be lined up with it. Left empty with fewer
		/// than two faces.
		/// </summary>
		private void RefreshStartShapeSnapLines()
		{
			SnapLines.Clear();
			if (DrawingObject.Count < 2)
			{
				return;
			}

			LightFace drawingFace = DrawingObject[DrawingObject.Count - 2];

			AffineTransform matrix = OriginObjectMatrix.Inverse;
			Point2D dfsp = matrix.Transform(drawingFace.GetSnapPoint(false));
			Point2D dfep = matrix.Transform(drawingFace.EndPoint);
			Line2D dfLine = new Line2D(dfsp, dfep);
			Vector2D v = dfep - dfsp;
			v.Normalize();
			dfLine.SetP1(dfsp - v * Cuc);
			dfLine.SetP2(dfep + v * Cuc);
			SnapLines.Add(dfLine);
		}

		protected virtual void CloseContour()
		{ }

		protected virtual bool EnableCloseShape
		{
			get
			{
				return true;
			}
		}

		protected virtual bool CloseShapeOnEnter
		{
			get
			{
				return true;
			}
		}

		protected override ToolStripItem[] GetMenuItems()
		{
			// The menu items are built on first request and reused afterwards.
			return dropDownItems ?? (dropDownItems = ConstructDropDownItems());
		}

		private ToolStripItem[] ConstructDropDownItems()
		{
			List<ToolStripItem> items = new List<ToolStripItem>();

			modifyContourDropDownItem = new AdvancedToolStripMenuItem(FrameworkStrings.CLOSE_CONTOUR, null, contextMenuItemCloseContour_Click)
			{
				Name = "m_menuItemCloseContour",
				AccessibleDescription = "DrawConstructionTool",
				Image = GetImage("\\Menu\\CloseContour.ico"),
			};
			modifyContourDropDownItem.OwnerChanged += this.OnContextMenu_OwnerChanged;
			items.Add(modifyContourDropDownItem);

			removeLastSideDropDownItem = new AdvancedToolStripMenuItem(FrameworkStrings.DELETE_LAST_SIDE, null, contextMenuItemRemoveLastSide_Click)
			{
				Name = "m_menuItemRemoveLastSide",
				AccessibleDescription = "DrawConstructionTool",
				Image = GetImage("\\Menu\\delete_small.ico"),
			};
			items.Add(removeLastSideDropDownItem);

			items.Add(CancelMenuItem);

			return items.ToArray();
		}

		/// <summary>
		/// Hooks the drop-down's Opening event so the items' state is refreshed each time the menu
		/// opens.
		/// </summary>
		protected virtual void OnContextMenu_OwnerChanged(object sender, EventArgs e)
		{
			if (modifyContourDropDownItem.Owner != null)
			{
				ToolStripDropDown dropDown = modifyContourDropDownItem.Owner as ToolStripDropDown;
				if (dropDown != null)
				{
					dropDown.Opening += this.OnContextMenu_OwnerOpening;
				}
			}
		}

		/// <summary>
		/// Close contour is shown only when closing is allowed, and enabled only with more than two
		/// faces.
		/// </summary>
		protected virtual void OnContextMenu_OwnerOpening(object sender, CancelEventArgs e)
		{
			modifyContourDropDownItem.Visible = EnableCloseShape;
			modifyContourDropDownItem.Enabled = DrawingObject.Count > 2;
			removeLastSideDropDownItem.Enabled = DrawingObject.Count >= 1;
		}

		/// <summary>
		/// CloseContour lets a subclass add the closing side before the contour is accepted.
		/// </summary>
		void contextMenuItemCloseContour_Click(object sender, EventArgs e)
		{
			CloseContour();
			OnAccept();
			Get.UIManager.SetDefaultToolType();
		}

		void contextMenuItemRemoveLastSide_Click(object sender, EventArgs e)
		{
			RemoveLastSide();
			RefreshStartShapeSnapLines();
			drawArcPoint = false;
		}

		protected void contextMenuItemCancel_Click(object sender, EventArgs e)
		{
			Manager.CancelEditMode(false);
			Get.UIManager.SetDefaultToolType();
		}

		public override Control GetActiveControl()
		{
			return numericUpDownEx;
		}

		/// <summary>
		/// Replaces any open box with a new one accepting 1 to 100000, placed at the middle of the
		/// trailing face. An empty initial value focuses the box and shows the unit; otherwise the
		/// typed digit is written in.
		/// </summary>
		protected void ShowNumericUpDown(string initialValue)
		{
			HideNumericUpDown();
			numericUpDownEx = new NumericUpDownEx
			{
				Maximum = 100000,
				Minimum = 1,
				Size = new System.Drawing.Size(64, 20),
				VisibleButtons = false,
				VisibleIncrementButton = true,
				UseUnitsFromSettings = true,
				VisibleUnit = true,
				BorderStyle = BorderStyle.FixedSingle,
			};
			numericUpDownEx.ValueChanged += this.OnNumericValueChanged;
			UpdateNumericUpDownLocationUsingCurrentData();
			View.Controls.Add(numericUpDownEx);

			if (String.IsNullOrEmpty(initialValue))
			{
				numericUpDownEx.FocusAndShowUnit();
			}
			else
			{
				numericUpDownEx.Focus();
				numericUpDownEx.WriteValue(initialValue);
			}

			this.View.Invalidate();
		}

		/// <summary>
		/// Unsubscribes, removes from the view and disposes the box, leaving the field null so key
		/// handling treats it as closed.
		/// </summary>
		private void HideNumericUpDown()
		{
			if (numericUpDownEx == null)
			{
				return;
			}

			numericUpDownEx.ValueChanged -= this.OnNumericValueChanged;

			View.Controls.Remove(numericUpDownEx);

			if (numericUpDownEx == null)
			{
				return;
			}
			numericUpDownEx.Dispose();
			numericUpDownEx = null;
		}

		/// <summary>
		/// Applies a typed length to the trailing face: its end becomes its start plus the value
		/// along the face's direction in view coordinates. For example, a start of (0,0) heading
		/// along X with 250 gives (250,0). The cursor is moved there, and an end/start operation
		/// pair fixes the side as if clicked. Nothing happens with fewer than two faces, and a zero
		/// direction falls back to the X axis.
		/// </summary>
		private void OnNumericValueChanged(object sender, EventArgs e)
		{
			numericUpDownEx = sender as NumericUpDownEx;
			if (numericUpDownEx.Empty == false)
			{
				decimal dValue = numericUpDownEx.Value;
				double value = (double)dValue;
				HideNumericUpDown();
				if (DrawingObject.Count < 2)
				{
					return;
				}

				LightFace currentObjFace = DrawingObject[DrawingObject.Count - 1];
				Point2D rp = OriginObjectMatrix.Inverse.Transform(currentObjFace.StartPoint);

				Vector2D vsp = currentObjFace.Direction;
				vsp = OriginObjectMatrix.Inverse.Transform(vsp);
				vsp.Normalize();
				if (vsp.IsZero())
				{
					vsp = Vector2D.OrtX;
				}
				rp += value * vsp;
				currentObjFace.EndPoint = OriginObjectMatrix.Transform(rp);
				Manager.SetCursorPosition(rp);
				OnMouseMove();
				OnEndOperation();
				OnStartOperation();
				this.View.Focus();
				this.View.SetMousePointerPosition(rp);
				this.View.Invalidate();
			}
		}

		/// <summary>
		/// Centres the box on the midpoint of the trailing face, converted from face to view to
		/// screen coordinates.
		/// </summary>
		private void UpdateNumericUpDownLocationUsingCurrentData()
		{
			if (DrawingObject.Count == 0 ||
				numericUpDownEx == null)
			{
				return;
			}
			LightFace lastFace = DrawingObject[DrawingObject.Count - 1];
			double x = (lastFace.StartPoint.X + lastFace.EndPoint.X) / 2;
			double y = (lastFace.StartPoint.Y + lastFace.EndPoint.Y) / 2;
			Point2D worldCoord = OriginObjectMatrix.Inverse.Transform(new Point2D(x, y));
			Point2D screenCoord = (Point2D)this.View.Transform(worldCoord);
			numericUpDownEx.Location = new System.Drawing.Point(
				(int)screenCoord.X - numericUpDownEx.Width / 2,
				(int)screenCoord.Y - numericUpDownEx.Height / 2);
		}

		/// <summary>
		/// Drops the origin so no connector or faces are tied to the tool after its data is
		/// cleared.
		/// </summary>
		public override void ClearData()
		{
			base.ClearData();
			OriginObject = null;
		}
	}
}
