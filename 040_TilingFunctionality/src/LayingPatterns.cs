using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Priteza.Datamodel.Tiles;
using Priteza.Datamodel.Tiling;
using Priteza.Framework;

namespace TilingFunctionality
{
    /// <summary>
    /// The library of laying patterns (the ways of laying tiles that the pattern browser and the tiling
    /// optimisation offer): straight, in bond by a half and a third, diagonal and diagonal in half bond. A
    /// chosen one is laid with the current tile as the current tiling schema.
    /// </summary>
    public static class LayingPatterns
    {
        private static readonly TilingSchemaConfiguration.TSCategory Standard = new TilingSchemaConfiguration.TSCategory(() => "Standard", "01");
        private static readonly TilingSchemaConfiguration.TSCategory Diagonal = new TilingSchemaConfiguration.TSCategory(() => "Diagonal", "02");

        /// <summary>The configuration last chosen, which the pattern assistant edits.</summary>
        public static TilingSchemaConfiguration Current { get; private set; }

        public static TilingSchemaConfigurationCollection GetConfigurations()
        {
            Tile tile = Get.TileSelector.CurrentTile;
            return new TilingSchemaConfigurationCollection
            {
                Make("Straight", Standard, tile, 0, 0),
                Make("Half bond", Standard, tile, 0.5, 0),
                Make("Third bond", Standard, tile, 1.0 / 3, 0),
                Make("Diagonal", Diagonal, tile, 0, Math.PI / 4),
                Make("Diagonal half bond", Diagonal, tile, 0.5, Math.PI / 4),
            };
        }

        private static TilingSchemaConfiguration Make(string name, TilingSchemaConfiguration.TSCategory category, Tile tile, double bandage, double angle)
        {
            var schema = tile != null ? new SimpleSchema(tile.Clone()) : new SimpleSchema();
            schema.Bandage = bandage;
            schema.TileAngle = angle;
            return new TilingSchemaConfiguration { Name = name, Category = category, TilingSchema = schema, TileAngle = angle };
        }

        /// <summary>The configuration's schema laid with the current tile becomes the current tiling schema.</summary>
        public static void SetCurrent(TilingSchemaConfiguration configuration)
        {
            TilingSchema schema = WithCurrentTile(configuration);
            if (schema == null)
                return;
            Current = configuration;
            Get.TileSelector.CurrentTilingSchema = schema;
        }

        private static TilingSchema WithCurrentTile(TilingSchemaConfiguration configuration)
        {
            if (configuration?.TilingSchema == null)
                return null;
            TilingSchema schema = configuration.TilingSchema.Clone();
            Tile tile = Get.TileSelector.CurrentTile;
            // A complex configuration keeps its own tiles; the others take the current tile.
            if (tile != null && !configuration.IsComplex)
                schema.MainTile = tile.Clone();
            schema.TileAngle = configuration.TileAngle;
            return schema;
        }

        /// <summary>The current configuration's schema, with the current tile, edited; OK lays it.</summary>
        public static DialogResult ShowAssistant()
        {
            TilingSchema schema = WithCurrentTile(Current) ?? Get.TileSelector.CurrentTilingSchema?.Clone();
            if (schema == null)
                return DialogResult.Cancel;
            DialogResult result = PropertiesForm.Edit("Pattern assistant", schema);
            if (result == DialogResult.OK)
                Get.TileSelector.CurrentTilingSchema = schema;
            return result;
        }

        /// <summary>The tiling optimisations: each configuration's picture, the configuration and its name.</summary>
        public static List<Tuple<Image, object, string>> GetOptimizationPreviews()
        {
            var previews = new List<Tuple<Image, object, string>>();
            foreach (TilingSchemaConfiguration configuration in GetConfigurations())
                previews.Add(Tuple.Create(Thumbnails.CreateSchemaThumbnail(configuration.TilingSchema, new Size(100, 100), 0, null), (object)configuration, configuration.Name));
            return previews;
        }
    }
}
