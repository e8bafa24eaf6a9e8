/*
 * A straight outline face whose line runs from the first click point to the second. It is complete
 * once two points are fixed, and it passes its own direction to the next face for smooth joins.
 */
using System;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;

namespace Priteza.Datamodel.Architect.Murals.OutlinedConstruction
{
	public sealed class LineFace : OutlineFace
	{
		public LineFace(Line2D line) : base(line)
		{
		}

		public LineFace(Point2D startPoint, bool smoothShape, OutlineFace prevFace) : base (startPoint, smoothShape, prevFace)
		{
		}

		public override Point2D GetP1()
		{
			return ((Line2D)Shape).GetP1();
		}

		public override Point2D GetP2()
		{
			return ((Line2D)Shape).GetP2();
		}

		public override bool IsShapeCompleted()
		{
			return FixedPoints == 2;
		}

		/// <summary>
		/// With fewer than two click points there is no shape yet.
		/// </summary>
		protected override void RebuildShape()
		{
			if (ClickPoints.Count < 2)
			{
				SetShape(null);
				return;
			}
			SetShape(new Line2D(ClickPoints[0], ClickPoints[1]));
		}

		public override Vector2D GetSmoothVectorForNextFace()
		{
			Line2D line2D = (Line2D)Shape;
			Vector2D vector = line2D.GetP2() - line2D.GetP1();
			vector.Normalize();
			return vector;
		}
	}
}
