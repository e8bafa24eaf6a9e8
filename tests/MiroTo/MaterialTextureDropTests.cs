/*
 * Tests the material browser's drop handling. A three-byte PNG is written into a fresh temporary
 * folder, wrapped as a file drop and passed by reflection to GetTextureFiles. The test then checks
 * that the source file remains, and that exactly one texture path comes back, with a .jpg
 * extension and the same bytes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using Priteza.MiroTo.MaterialBrowser;
using Xunit;

namespace Program.Tests.MiroTo
{
    /// <summary>
    /// Picture files dropped on the material browser (CustomMaterialOperation.GetTextureFiles): a PNG is taken in under a
    /// .jpg name, and the user's own file stays where and as it was.
    /// </summary>
    [Collection(FrameworkCollection.Name)]
    public class MaterialTextureDropTests
    {
        [Fact]
        public void ADroppedPngStaysInItsFolder()
        {
            string folder = Path.Combine(Path.GetTempPath(), "MaterialTextureDrop_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            try
            {
                string file = Path.Combine(folder, "Wall.png");
                File.WriteAllBytes(file, new byte[] { 1, 2, 3 });
                var data = new DataObject(DataFormats.FileDrop, new[] { file });

                Type operation = typeof(MaterialLibraryDatabaseTreeView).Assembly.GetType("Priteza.MiroTo.MaterialBrowser.CustomMaterialOperation");
                // GetTextureFiles is invoked as a static method (null target), and its result is
                // cast to List<string>, so any other return type fails here.
                var textures = (List<string>)operation.GetMethod("GetTextureFiles").Invoke(null, new object[] { new DragEventArgs(data, 0, 0, 0, DragDropEffects.Copy, DragDropEffects.Copy) });

                Assert.True(File.Exists(file));
                Assert.Equal(".jpg", Path.GetExtension(Assert.Single(textures)));
                Assert.Equal(new byte[] { 1, 2, 3 }, File.ReadAllBytes(textures[0]));
                // The returned copy is deleted by its own path, since the finally removes only the
                // test folder.
                File.Delete(textures[0]);
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }
    }
}
