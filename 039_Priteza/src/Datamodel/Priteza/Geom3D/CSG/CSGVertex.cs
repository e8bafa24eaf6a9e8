/*
 * One polygon corner with a position, a normal and a texture coordinate. Splitting planes create
 * new corners with interpolate, and flipping a polygon negates each corner's normal.
 */
namespace Priteza.Datamodel.Priteza.Geom3D.CSG
{
    public class CSGVertex
    {
        #region Ctor
        public CSGVertex(CSGVector position, CSGVector normal, CSGVector2D texture)
        {
            // New vector objects are built from the arguments, so the vertex does not keep the
            // caller's texture instance.
            Position = new CSGVector(position);
            Normal = new CSGVector(normal);
            Texture = new CSGVector2D(texture);
        }
        #endregion Ctor

        #region Public Properties
        public CSGVector Position { get; set; }
        public CSGVector2D Texture { get; set; }
        public CSGVector Normal { get; set; }
        #endregion Public Properties
        #region Public Methods
        public CSGVertex clone()
        {
            return new CSGVertex(Position.clone(), Normal.clone(), Texture.clone());
        }

        /// <summary>
        /// Only the normal changes. The winding reversal is done by CSGPolygon.flip.
        /// </summary>
        public void flip()
        {
            Normal = Normal.negated();
        }
        public CSGVertex interpolate(CSGVertex other, double t)
        {
            // Position, normal and texture are all interpolated with the same t. The normal is
            // used exactly as lerp returns it.
            return new CSGVertex(Position.lerp(other.Position, t), Normal.lerp(other.Normal, t), Texture.lerp(other.Texture, t));
        }
        #endregion Public Methods
    }
}
