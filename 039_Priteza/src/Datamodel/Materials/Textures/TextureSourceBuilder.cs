/*
 * Creates a FileTextureSource of type T by passing a folder-prefixed file name to T's
 * single-string constructor; the result is null when T is not a FileTextureSource.
 */
using System;
using System.IO;

namespace Priteza.Datamodel.Materials.Textures
{
    public class TextureSourceBuilder<T> : ITextureSourceBuilde
        where T : class
    {
        public TextureSourceBuilder(string relativeFilePath)
        {
            RelativeFileName = relativeFilePath;
        }

        private string RelativeFileName { get; set; }

        public FileTextureSource Build(string fileName)
        {
             return Activator.CreateInstance(typeof(T), Path.Combine(RelativeFileName, fileName)) as FileTextureSource;
        }
    }
}
