/*
 * Outline face built on an Arc2D; GetP1 and GetP2 read the arc's endpoints, and everything else is
 * inherited from OutlineFace.
 */
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;

namespace Priteza.Datamodel.Architect.Murals.OutlinedConstruction
{
	public sealed class ArcFace : OutlineFace
	{
		public ArcFace(Arc2D arc) : base(arc)
		{
		}
		public ArcFace(Point2D startPoint, bool smoothShape, OutlineFace prevFace) : base (startPoint, smoothShape, prevFace)
		{
		}

		public override Point2D GetP1()
		{
			return (this.Shape as Arc2D).GetP1();
		}

		public override Point2D GetP2()
		{
			return (this.Shape as Arc2D).GetP2();
		}
	}
}
