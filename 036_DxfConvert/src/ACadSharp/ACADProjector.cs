/*
 * Rescales an imported model's layers by one uniform factor so that the largest width or height
 * among them lands between 2000 and the current room's longer side. When there is no room, or its
 * bounds are empty, 30000 is used in place of the room's side. Every layer's bounds are read
 * before ScaleLayers is called once.
 */
using System;
using System.Linq;
using Priteza.Framework;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Geom3D;
using Priteza.Datamodel;
using Priteza.Datamodel.Additional;
using DxfConvert.Collectors;

namespace DxfConvert.ACadSharp
{
    public sealed class ACADProjector
    {
      private static void FitImportedModelToRoom(ref DrawerCollector model)
      {
         double maxLayerDim = 0;
         foreach (var layer in model.Layers)
         {
            var layerBounds = layer.GeneralPath.GetBounds();
            double layerWidth = Math.Max(layerBounds.Width, layerBounds.Height);
            if (layerWidth > maxLayerDim) maxLayerDim = layerWidth;
         }

         var roomBounds = (Get.CurRoom != null) ? Get.CurRoom.GetShape().GetBounds() : Rectangle2D.Empty;
         double roomMax = roomBounds.IsEmpty() ? 30000 : Math.Max(roomBounds.Width, roomBounds.Height);
         double scale = 1;
         // Example: a largest side of 500 gives scale 4, and 60000 against a 20000 room gives 1/3.
         // Sizes in between leave scale at 1, so nothing is transformed.
         if (maxLayerDim < 2000)
         {
            scale = 2000 / maxLayerDim;
         }
         else if (maxLayerDim > roomMax)
         {
            scale = roomMax / maxLayerDim;
         }

         if (scale != 1)
            model.ScaleLayers(AffineTransform.GetScaleInstance(scale, scale));
      }
   }
}
