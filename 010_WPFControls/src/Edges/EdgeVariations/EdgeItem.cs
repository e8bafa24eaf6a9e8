/*
 * Holds what one entry of the edge-variation list displays: a configuration with its allowed
 * heights and materials, plus a thumbnail and names that are stored through the base class's
 * SetValue. EdgeMaterial pairs a material variation with its material and an optional thumbnail.
 */
using System;
using System.Collections.Generic;
using System.Windows.Media.Imaging;
using Priteza.Datamodel.Architect.Edges;
using Priteza.Datamodel.Priteza.Datamodel.Architect.Edges;
using EdgeMaterialVariation = Priteza.Datamodel.Priteza.Datamodel.Architect.Edges.EdgeMaterialVariation;

namespace WPFControls.Edges.EdgeVariations
{
	public class EdgeItem: Utils.INPCItem
	{
		public EdgeItem()
		{}

		/// <summary>
		/// Checks run heights, then materials, then config, so with several bad arguments the
		/// heights message is the one thrown; the thumbnail may be null.
		/// </summary>
		public EdgeItem(BitmapImage thumbnail, EdgeConfiguration config, List<double> heights, List<EdgeMaterial> materials)
		{
			if (heights == null || heights.Count == 0)
			{
				throw new ArgumentException("Heights are not specified");
			}
			if (materials == null || materials.Count == 0)
			{
				throw new ArgumentException("Materials are not specified");
			}
			if (config == null)
			{
				throw new ArgumentNullException(@"config");
			}
			Thumbnail = thumbnail;
			EdgeConfiguration = config;
			Heights = heights;
			Materials = materials;
		}

		public BitmapImage Thumbnail
		{
			get { return m_thumbnail; }
			set { SetValue(ref m_thumbnail, value, @"Thumbnail"); }
		}

		public string SeriesName
		{
			get { return m_seriesName; }
			set { SetValue(ref  m_seriesName, value, @"SeriesName"); }
		}

		public string BaseMaterialName
		{
			get { return m_baseMaterialName; }
			set { SetValue(ref m_baseMaterialName, value, @"BaseMaterialName"); }
		}

		public EdgeConfiguration EdgeConfiguration { get; private set; }

		public List<double> Heights { get; private set; }

		/// <summary>
		/// Unlike Heights, this list can be replaced after construction, and the setter does not
		/// repeat the non-empty check.
		/// </summary>
		public List<EdgeMaterial> Materials { get; set; }

		private BitmapImage m_thumbnail = null;
		private string m_seriesName = null;
		private string m_baseMaterialName = null;
	}

	public sealed class EdgeMaterial
	{
		/// <summary>
		/// Reads variation.Material immediately, so a null variation throws here.
		/// </summary>
		public EdgeMaterial(EdgeMaterialVariation variation, BitmapImage thumbnail = null)
		{
			EMaterial = variation.Material;
			Thumbnail = thumbnail;
			MaterialVariation = variation;
		}

		public BitmapImage Thumbnail { get; private set; }

		public EMaterial EMaterial { get; private set; }

		public EdgeMaterialVariation MaterialVariation { get; private set; }
	}
}
