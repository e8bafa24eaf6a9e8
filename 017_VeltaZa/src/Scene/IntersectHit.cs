/*
 * Holds one intersection result: the drawing effect, an object id, a polygon number, U and V
 * values and a distance, all set by the constructor.
 */
using VeltaZa.Rendering.DrawingEffects;

namespace VeltaZa.Scene
{
    public class IntersectHit
    {
        public IntersectHit(
            IDrawingEffect drawingEffectID, int drawingObjectID, int polygonNumber,
            float texU, float texV, float distance)
        {
            Effect = drawingEffectID;
            ObjectID = drawingObjectID;
            PolygonNumber = polygonNumber;
            U = texU;
            V = texV;
            Distance = distance;
        }

        /// <summary>
        /// Effect is the one property with a public setter; the others stay fixed after
        /// construction.
        /// </summary>
        public IDrawingEffect Effect { get; set; }
        public int ObjectID { get; private set; }
        public int PolygonNumber { get; private set; }

        public float U { get; private set; }
        public float V { get; private set; }
        public float Distance { get; private set; }
    }
}
