/*
 * Loads a material's image and initializes its texture size.
 */
using System.Drawing;
using Priteza.Datamodel.Materials;

namespace Priteza.Datamodel.Architect.Apertures.Util
{
  public interface IMaterialLoader
  {
    Image LoadMaterialImage (Material material);
    void InitTextureSize (Material material);
  }
}
