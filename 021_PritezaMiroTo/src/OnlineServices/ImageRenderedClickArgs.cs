
/*
 * Defines a class that only carries one public float field, which starts at zero.
 */
namespace Priteza.MiroTo.OnlineServices
{
    public class ImageRenderedClickArgs
    {
        public float PathGenerated;
        public ImageRenderedClickArgs()
        {
        }
    }
}
