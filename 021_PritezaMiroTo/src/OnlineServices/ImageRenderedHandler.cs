/*
 * Handler signature taking the sender and an ImageRenderedClickArgs.
 */
namespace Priteza.MiroTo.OnlineServices
{
    public delegate void ImageRenderedHandler(object sender, ImageRenderedClickArgs e);
}
