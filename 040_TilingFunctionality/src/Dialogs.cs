using System.IO;
using System.Linq;
using System.Windows.Forms;
using Priteza.Datamodel.Materials;
using Priteza.Datamodel.Tiles;
using Priteza.Datamodel.Tiles.Tiling;
using Priteza.Framework;
using Priteza.Framework.XmlSerializers;

namespace TilingFunctionality
{
    /// <summary>The module's dialogs as plain forms: a tile's properties, a tiling composition's settings, the grout colour.</summary>
    public static class Dialogs
    {
        /// <summary>The tile's properties edited in place; the result tells the caller whether to take them.</summary>
        public static DialogResult ShowTileProperties(Tile tile)
        {
            if (tile == null)
                return DialogResult.Cancel;
            return PropertiesForm.Edit("Tile " + tile.OrderNumber, tile);
        }

        /// <summary>
        /// The composition (the one given, else the one in the file, else a new one) edited; OK saves it to the
        /// file, or under its name in the compositions folder.
        /// </summary>
        public static void ShowTilingCompositionSettings(string filePath, TilingComposition composition)
        {
            if (composition == null)
                composition = !string.IsNullOrEmpty(filePath) && File.Exists(filePath)
                    ? TilingCompositionXmlSerializer.ReadTileComposition(filePath)
                    : new TilingComposition("Composition");
            if (PropertiesForm.Edit("Tiling composition", composition) != DialogResult.OK)
                return;
            if (string.IsNullOrEmpty(filePath))
                TilingCompositionXmlSerializer.SaveTileComposition(composition);
            else
                TilingCompositionXmlSerializer.SaveTileComposition(filePath, composition);
        }

        /// <summary>The colours of the grout's product (or brand); the chosen grout, null when cancelled.</summary>
        public static Grout ChooseGrout(Grout grout)
        {
            if (grout == null)
                return null;
            GroutProduct product = grout.GroutProduct;
            var grouts = product != null ? Get.GroutDBManager.GetGrouts(product) : new System.Collections.Generic.List<Grout> { grout };
            return ChoiceForm.Choose("Joint colour", grouts.Select(g => new ListEntry(g, g.ColorName ?? g.Name)), v => ((Grout)v).GroutID == grout.GroutID) as Grout;
        }
    }
}
