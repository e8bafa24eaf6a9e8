/*
 * Two serializable wrappers carry a tile, or a material with its UV transform, as one object
 * during drag operations.
 */
using System;

using Priteza.Datamodel.Materials;
using Priteza.Geom2D.Shapes;

namespace Priteza.Framework.UI
{
  [Serializable]
  public class TileDragWrapper
  {
    public Priteza.Datamodel.Tiles.Tile Tile { get; set; }

    public TileDragWrapper(Datamodel.Tiles.Tile tile)
    {
      Tile = tile;
    }
  }

  [Serializable]
  public class ExplorerMaterialDragWrapper : IDisposable
  {
    public Material Material { get; private set; }
    public AffineTransform UVTransform { get; private set; }

    public ExplorerMaterialDragWrapper(Material material, AffineTransform uVTransform)
    {
      Material = material;
      UVTransform = uVTransform;
    }

    /// <summary>
    /// Only drops the material reference; the UV transform stays set.
    /// </summary>
    public void Dispose()
    {
      Material = null;
    }
  }
}
