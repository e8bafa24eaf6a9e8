/*
 * Wraps a 2D point as an MIConvexHull vertex whose Position array holds x, then y.
 */
namespace Priteza.Datamodel.Sanitary
{
    using MIConvexHull;

    public class Vertex : IVertex
    {
        public Vertex(double x, double y)
        {
            this.Position = new[] { x, y };
        }

        public double[] Position { get; }
    }
}
