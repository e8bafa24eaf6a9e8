/*
 * Builds a cubic-curve outline face from the user's click points, adding any missing points so
 * that a curve can be shown while drawing. RebuildShape turns ClickPoints into a four-point
 * working list kept in m_virtualPoints. In smooth mode the curve's start follows the previous
 * face's exit direction, and GetSmoothVectorForNextFace hands this face's own exit direction on to
 * the next face in the same way.
 */
using System;
using System.Collections.Generic;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;

namespace Priteza.Datamodel.Architect.Murals.OutlinedConstruction
{
	public sealed class CubicFace : OutlineFace
	{
		public CubicFace(Point2D startPoint, bool smoothShape, OutlineFace prevFace) : base (startPoint, smoothShape , prevFace)
		{
		}

		public override Point2D GetP1()
		{
			return ((CubicCurve2D)Shape).GetP1();
		}

		public override Point2D GetP2()
		{
			return ((CubicCurve2D)Shape).GetP2();
		}

		/// <summary>
		/// The face is complete after four fixed points: the start, the end and two control points.
		/// </summary>
		public override bool IsShapeCompleted()
		{
			return this.FixedPoints == 4;
		}

		protected override void RebuildShape()
		{
			if (this.ClickPoints.Count < 2)
			{
				this.SetShape(null);
				return;
			}
			// This is NaN when there is no previous face, and a NaN vector turns off the smooth
			// branch below.
			Vector2D vector2D = (this.PrevFace == null) ? Vector2D.NaN : this.PrevFace.GetSmoothVectorForNextFace();
			List<Point2D> clickPoints = new List<Point2D>();
			clickPoints.AddRange(this.ClickPoints);
			if (this.SmoothShape && !vector2D.IsNaN())
			{
				StreightLine2D vectorLine = new StreightLine2D(this.ClickPoints[0], vector2D);
				Vector2D vector = vectorLine.Vector;
				vector.Normalize();
				// With only a start and an end, each control point sits a third of the chord away.
				// For example, start (0,0), end (3,0) and previous direction (1,0) give a first
				// control at (1,0).
				if (clickPoints.Count == 2)
				{
					double controlDistance = clickPoints[0].Distance(clickPoints[1]) / 3.0;
					Vector2D vector2 = clickPoints[1] - clickPoints[0];
					vector2 = vector2.Rotate(-0.5235987755982988);
					vector2.Normalize();
					Point2D firstControl = clickPoints[0] + vector * controlDistance;
					Point2D secondControl = clickPoints[1] - vector2 * controlDistance;
					firstControl = vectorLine.Project(firstControl);
					clickPoints.Add(firstControl);
					clickPoints.Add(secondControl);
				}
				if (clickPoints.Count >= 3)
				{
					// Keeps the first control on the tangent line through the start, so the curve
					// leaves in the previous face's direction.
					clickPoints[2] = vectorLine.Project(clickPoints[2]);
				}
				if (clickPoints.Count == 3)
				{
					// When a third click fixes the first control, the second control is placed by
					// taking the end point back by the same offset.
					Vector2D vector2 = clickPoints[2] - clickPoints[0];
					clickPoints.Add(clickPoints[1] - vector2);
				}
				this.m_virtualPoints = clickPoints;
				if (clickPoints.Count >= 4)
				{
					CubicCurve2D shape = new CubicCurve2D(clickPoints[0], clickPoints[2], clickPoints[3], clickPoints[1]);
					this.SetShape(shape);
					return;
				}
				this.SetShape(null);
				return;
			}
			// In the non-smooth path, a two-click input gets a made-up third point and then falls
			// through to the three-point step below.
			if (clickPoints.Count == 2)
			{
				Vector2D vector = clickPoints[1] - clickPoints[0];
				vector = vector.Rotate(0.5235987755982988);
				Point2D thirdPoint = clickPoints[0] + vector;
				vector = vector.Rotate(0.5235987755982988);
				thirdPoint += vector;
				clickPoints.Add(thirdPoint);
			}
			if (clickPoints.Count == 3)
			{
				Vector2D vector = clickPoints[1] - clickPoints[0];
				Vector2D vector2 = clickPoints[2] - clickPoints[0];
				Vector2D diagonal = vector + vector2;
				// Completes the parallelogram, so the points (0,0), (2,0) and (0,1) give a fourth
				// point at (2,1).
				Point2D fourthPoint = clickPoints[0] + diagonal;
				clickPoints.Add(fourthPoint);
			}
			this.m_virtualPoints = clickPoints;
			Point2D[] array = CubicCurve2D.FindControlPoints(clickPoints[0], clickPoints[1], clickPoints[2], clickPoints[3]);
			CubicCurve2D shape2 = new CubicCurve2D(clickPoints[0], array[0], array[1], clickPoints[3]);
			this.SetShape(shape2);
		}

		/// <summary>
		/// The exit direction runs from the second control point toward the end point and is
		/// normalized.
		/// </summary>
		public override Vector2D GetSmoothVectorForNextFace()
		{
			CubicCurve2D cubicCurve2D = (CubicCurve2D)Shape;
			Vector2D vector2D = cubicCurve2D.GetP2() - cubicCurve2D.GetCtrlP2();
			vector2D.Normalize();
			return vector2D;
		}

		public List<Point2D> m_virtualPoints;
	}
}
