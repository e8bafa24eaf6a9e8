/*
 * Static shortcuts that build three kinds of file-backed texture sources from a filename; the
 * constructors' checks still apply, so UserImage needs a rooted path and Tile a non-empty name.
 */
using Priteza.Datamodel.Materials.Textures;

namespace Priteza.Datamodel.Materials
{
    public static class TextureSourceFactory
    {
        public static ApplicationDataFileTextureSource Application(string filename)
        {
            return new ApplicationDataFileTextureSource(filename);
        }

        public static UserImageTextureSource UserImage(string filename)
        {
            return new UserImageTextureSource(filename);
        }

        public static TileImageTextureSource Tile(string filename)
        {
            return new TileImageTextureSource(filename);
        }
    }
}
