using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using Priteza.Datamodel.Architect.Edges;
using Priteza.Datamodel.Materials;
using Priteza.Datamodel.Materials.Textures;
using Priteza.Datamodel.Priteza.Datamodel.Database;
using Priteza.Datamodel.Regions;
using Priteza.Framework;
using Priteza.Framework.DB.Managers;
using Priteza.Framework.Diagnostics;
using Priteza.Framework.Module;
using Priteza.Framework.Module.Operations;
using TilingFunctionality;

[assembly: Priteza.Framework.Module.ModuleType(typeof(global::RegionMaterialHelper.ModuleImpl))]

namespace RegionMaterialHelper
{
    /// <summary>
    /// The region material helper's module: the edge browser (the edge profiles of the edge database, the
    /// chosen one read back) and the baking of a tiled region into a material.
    /// </summary>
    public class ModuleImpl : AbstractModule
    {
        public ModuleImpl()
          : base(
              new Guid("{3e9b7c52-d1a0-4f8e-b6c4-72a9e05d1f68}"),
              new Version(1, 0),
              typeof(ModuleImpl).Assembly.Location.ToLower(System.Globalization.CultureInfo.InvariantCulture))
        {
            DisplayName = "RegionMaterialHelper";
        }

        protected override void Initialize(IFramework framework)
        {
            try
            {
                Get.OperationManager.Register(new Operation("EdgeObject RegionMaterialHelper::ShowEdgeBrowser()", p => ShowEdgeBrowser(), "The edge browser; the chosen edge profile"));
                Get.OperationManager.Register(new Operation("RegionMaterialHelper::PerformBakingOfTiles()", p => BakeTiles(p != null && p.Length > 0 ? p[0] : null), "Bakes the current tiled region into a material"));
            }
            catch (Exception e)
            {
                ErrorManager.Report("RegionMaterialHelper.ModuleImpl::Initialize", e);
            }
        }

        /// <summary>The edge profiles of the edge database by brand and series; the chosen one with its full data, null when cancelled.</summary>
        public static EdgeObject ShowEdgeBrowser()
        {
            var manager = new EdgeDatabaseManager();
            var entries = new List<ListEntry>();
            foreach (IDatabaseBrand brand in manager.GetBrands() ?? new List<IDatabaseBrand>())
                foreach (IDatabaseSeries series in manager.GetSeries(brand) ?? new List<IDatabaseSeries>())
                    foreach (IDatabaseObject edge in manager.GetDatabaseObjects(series) ?? new List<IDatabaseObject>())
                        entries.Add(new ListEntry(edge, brand.Name + " / " + series.Name + " / " + edge.Name));
            var chosen = ChoiceForm.Choose("Edges", entries, null) as EdgeDatabaseObject;
            if (chosen == null)
                return null;
            return (manager.GetEdgeObjectWithFullInfo(chosen) as EdgeDatabaseObject)?.EdgeObject;
        }

        /// <summary>
        /// The current tiled region's tiles drawn into a picture (at the parameters' resolution, joints in
        /// the colour of the region's grout, as its joint material has it) become a material, which is then
        /// the material to paint with. The maps of 3D tiles (normal, height, specular, whose joint colours the
        /// parameters hold), a renderer's work, are not made.
        /// </summary>
        public static RegionMaterial BakeTiles(object parameters)
        {
            var region = Get.CurRegion as TiledRegion;
            if (region == null)
                return null;
            float dpi = Read(parameters, "MaxBitmapDPI", 50f);
            Color joint = (region.JointSettings?.Grout ?? Grout.DefaultGrout).RGB;
            var bounds = region.Area.GetBounds();
            // Millimetres to pixels at the resolution, at most 4096 pixels along the longer side.
            double scale = Math.Min(dpi / 25.4, 4096 / Math.Max(1, Math.Max(bounds.Width, bounds.Height)));
            using (Bitmap picture = Thumbnails.DrawTiles(region, bounds, scale, joint))
            using (var stream = new MemoryStream())
            {
                picture.Save(stream, ImageFormat.Png);
                var material = new RegionMaterial(Color.White) { DiffuseMap = new MemoryTextureSource(stream.ToArray()) };
                Get.CurrentTexture = material;
                return material;
            }
        }

        private static T Read<T>(object parameters, string name, T fallback)
        {
            object value = parameters?.GetType().GetProperty(name)?.GetValue(parameters);
            return value is T typed ? typed : fallback;
        }
    }
}
