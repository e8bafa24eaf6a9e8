/*
 * A perspective camera that renders one tile of a larger offscreen image. It builds the projection
 * with the aspect ratio of the whole offscreen image. It then scales and shifts that projection so
 * the tile selected by TileX/TileY fills the output. NumTilesH and NumTilesV are per viewport, and
 * the view must carry OffscreenRenderViewInfo.
 */
namespace Priteza.JALRILIO.Scene
{
    using GalmeRel;

    using Priteza.JALRILIO.Views;

    public class OffscreenPerspectiveTiledCamera : PerspectiveCamera
    {
        public OffscreenPerspectiveTiledCamera(RenderView renderView) : base(renderView) {}

        public override void CalculateProjectionMatrixNearFarPlanes(int viewportIndex, BoundingSphere sceneBounds, out Float4x4 proj, out float zNear, out float zFar)
        {
            // The cast throws InvalidCastException if the view's Info is any other type, so this
            // camera works only on offscreen views.
            OffscreenRenderViewInfo offscreenRenderViewInfo = (OffscreenRenderViewInfo)RenderView.Info;
            float aspectRatio = (float)offscreenRenderViewInfo.Width / offscreenRenderViewInfo.Height;
            CalculateProjectionMatrixNearFarPlanes(sceneBounds, aspectRatio, out proj, out zNear, out zFar);
            // Use the full FOV in offscreen rendering
            proj.M11 *= offscreenRenderViewInfo.NumTilesH[viewportIndex];
            proj.M22 *= offscreenRenderViewInfo.NumTilesV[viewportIndex];

            // Tiled offset
            proj.M32 *= offscreenRenderViewInfo.NumTilesV[viewportIndex];
            // With 3 horizontal tiles, TileX 0, 1 and 2 give M31 = 2, 0 and -2. These are steps of
            // 2, one tile width after x has been scaled by 3.
            proj.M31 = offscreenRenderViewInfo.NumTilesH[viewportIndex] - 1 - (offscreenRenderViewInfo.TileX * 2f);
            // Same formula for rows but negated: with 2 vertical tiles, TileY 0 gives -1 and TileY
            // 1 gives 1.
            float offset = -(offscreenRenderViewInfo.NumTilesV[viewportIndex] - 1 - (offscreenRenderViewInfo.TileY * 2f));
            proj.M32 += offset;
        }
    }
}
