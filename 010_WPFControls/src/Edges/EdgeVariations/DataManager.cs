/*
 * Loads edge data from the edge database singleton and prepares it for the edge-variation
 * controls, limited to one brand matched by a fixed name. GetAllEdgeConfigurations walks that
 * brand's series to their configurations and stores the series in a field, so GetSeriesByID
 * returns null until it has run once. Shapes, surface types and base materials are fetched on
 * first use and kept for later lookups. GetEdgeObject combines the series and shape caches with
 * the database call that builds an edge object. GetAllEdgeObjects instead expands every series,
 * configuration, height and material variation into edge objects in one pass.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Media.Imaging;
using Priteza.Datamodel.Architect.Edges;
using Priteza.Datamodel.Priteza.Datamodel.Architect.Edges;
using Priteza.Framework.DB.Edge;
using Priteza.Framework.Settings;
using EdgeMaterialVariation = Priteza.Datamodel.Priteza.Datamodel.Architect.Edges.EdgeMaterialVariation;

namespace WPFControls.Edges.EdgeVariations
{
	internal sealed class DataManager
	{
		public DataManager()
		{
		}

		/// <summary>
		/// Created on first access and shared afterwards; the public constructor still allows
		/// separate instances with their own caches.
		/// </summary>
		public static DataManager Instance => m_instance ?? (m_instance = new DataManager());

		/// <summary>
		/// Builds every edge object for the shown brand with one database lookup per series,
		/// configuration, height and material variation at that height, dropping null results.
		/// Returns an empty collection when no brand's short name matches.
		/// </summary>
		public EdgeObjectCollection GetAllEdgeObjects()
		{
			var objects = new EdgeObjectCollection();
			var brands = EdgeDBManager.Instance.GetAllBrands();

			var brandToShow = new EdgeBrandCollection();
			// Only one brand is shown
			foreach (var brand in brands)
			{
				// Case-insensitive match on ShortName; the first match ends the search, so later
				// duplicates are ignored.
				if (string.Compare(brand.ShortName, "Britelio", true) == 0)
				{
					brandToShow.Add(brand);
					break;
				}
			}
			if (brandToShow.Count == 0)
			{
				return objects;
			}

			// Fetched once before the loops and passed into each variation query rather than
			// reloaded per configuration.
			var allShapes = EdgeDBManager.Instance.GetAllShapes();
			var allSurfaceTypes = EdgeDBManager.Instance.GetAllSurfaceTypes();
			var allBaseMaterials = EdgeDBManager.Instance.GetAllBaseMaterials();
			foreach (var currentSeries in EdgeDBManager.Instance.GetAllSeries(brandToShow))
			{
				foreach (var currentConfiguration in EdgeDBManager.Instance.GetEdgeConfiguratinBySerie(currentSeries))
				{
					var primaryShape = allShapes.GetByID(currentConfiguration.ShapeID);
					// A configuration has a secondary shape only when ShapeID2 has a value.
					var secondaryShape = currentConfiguration.ShapeID2 == null ? null : allShapes.GetByID(currentConfiguration.ShapeID2.Value);
					foreach (double currentHeight in EdgeDBManager.Instance.GetHeigthsEdge(currentConfiguration))
					{
						foreach (var currentMaterialVariation in EdgeDBManager.Instance.GetEdgeMaterialVariations(currentConfiguration, allSurfaceTypes, allBaseMaterials, currentHeight))
						{
							var edgeObject = EdgeDBManager.Instance.GetEdgeObject(currentSeries, primaryShape, secondaryShape, currentMaterialVariation, currentHeight);
							if (edgeObject != null)
							{
								objects.Add(edgeObject);
							}
						}
					}
				}
			}

			return objects;
		}

		/// <summary>
		/// Unlike GetAllEdgeObjects, the brand here is matched by Name, not ShortName.
		/// </summary>
		public EdgeConfigurationCollection GetAllEdgeConfigurations()
		{
			var allEdges = new EdgeConfigurationCollection();
			var showedBrands = GetBrandsToShow();
			if (showedBrands.Count == 0)
			{
				return allEdges;
			}

			var showedSeries = EdgeDBManager.Instance.GetAllSeries(showedBrands);
			// Cached for GetSeriesByID and GetEdgeObject; each call replaces it with the latest
			// query result.
			m_seriesCollection = showedSeries;
			foreach (var currentSeries in showedSeries)
			{
				var configurations = EdgeDBManager.Instance.GetEdgeConfiguratinBySerie(currentSeries);
				allEdges.AddRange(configurations);
			}
			return allEdges;
		}

		private static EdgeBrandCollection GetBrandsToShow()
		{
			var allBrands = EdgeDBManager.Instance.GetAllBrands();
			var brandToShow = new EdgeBrandCollection();
			// Only one brand is shown
			foreach (var brand in allBrands)
			{
				if (string.Compare(brand.Name, "Britelio", true) == 0)
				{
					brandToShow.Add(brand);
					break;
				}
			}
			return brandToShow;
		}

		/// <summary>
		/// Linear search of the cached series; null when GetAllEdgeConfigurations has not run or no
		/// series has that ID.
		/// </summary>
		public ESeries GetSeriesByID(uint seriesId)
		{
			if (m_seriesCollection == null)
			{
				return null;
			}
			return m_seriesCollection.FirstOrDefault(series => series.SeriesID == seriesId);
		}

		/// <summary>
		/// Loads all shapes on the first call; if the database returns null, the next call tries
		/// again.
		/// </summary>
		public EShape GetShapeByID(uint shapeId)
		{
			if (m_shapeCollection == null)
			{
				m_shapeCollection = EdgeDBManager.Instance.GetAllShapes();
			}
			if (m_shapeCollection == null)
			{
				return null;
			}
			return m_shapeCollection.FirstOrDefault(shape => shape.EShapeID == shapeId);
		}

		/// <summary>
		/// Collects distinct materials over all heights of the configuration in first-seen order:
		/// if heights 18 and 20 both offer material 5, it is added once.
		/// </summary>
		public EMaterialCollection GetMaterials(EdgeConfiguration config, ESeries series, EShape shape)
		{
			var allSurfaceTypes = EdgeDBManager.Instance.GetAllSurfaceTypes();
			var allBaseMaterials = EdgeDBManager.Instance.GetAllBaseMaterials();
			var heights = EdgeDBManager.Instance.GetHeigthsEdge(config);
			var materials = new EMaterialCollection();
			foreach (double height in heights)
			{
				var materialVariations = EdgeDBManager.Instance.GetEdgeMaterialVariations(config, allSurfaceTypes, allBaseMaterials, height);
				foreach (var materialVariation in materialVariations)
				{
					bool materialFound = false;
					foreach (var material in materials)
					{
						if (materialVariation.Material.EMaterialID == material.EMaterialID)
						{
							materialFound = true;
							break;
						}
					}
					if (!materialFound)
					{
						materials.Add(materialVariation.Material);
					}
				}
			}
			return materials;
		}

		/// <summary>
		/// Resolves IDs through the caches, so GetAllEdgeConfigurations must have run first, or the
		/// series is null and so is the result. A missing secondary shape is passed on as null.
		/// </summary>
		public EdgeObject GetEdgeObject(uint seriesID, uint shapeId, uint? shapeId2, EdgeMaterialVariation materialVariation, double height)
		{
			var series = GetSeriesByID(seriesID);
			var shape = GetShapeByID(shapeId);
			var shape2 = shapeId2 == null ? null : GetShapeByID((uint)shapeId2);
			if (series == null || shape == null)
			{
				return null;
			}
			var edgeObject = EdgeDBManager.Instance.GetEdgeObject(series, shape, shape2, materialVariation, height);
			return edgeObject;
		}

		/// <summary>
		/// Prefers a surface-specific PNG preview, then falls back to the plain thumbnail in the
		/// images directory without checking that this file exists.
		/// </summary>
		public BitmapImage GetEdgeObjectImage(EdgeObject edge)
		{
			var imageFileName = edge?.ThumbnailFileName;
			// Names under five characters are rejected so that stripping a four-character
			// extension leaves at least one character; a null edge also returns here.
			if (string.IsNullOrEmpty(imageFileName) || imageFileName.Length < 5)
			{
				return null;
			}
			// For example, corner.jpg with a surface short name of M becomes corner_M.png.
			imageFileName = imageFileName.Remove(imageFileName.Length - 4, 4);
			imageFileName += "_" + edge.EMaterial.ESurfaceType.ShortName + ".png";
			var thumbnailPath = Path.Combine(AllUsersDataPaths.EdgesPreviewsDirectoryPath, imageFileName);
			if (File.Exists(thumbnailPath))
			{
				return new BitmapImage(new Uri(thumbnailPath, UriKind.Absolute));
			}
			thumbnailPath = Path.Combine(AllUsersDataPaths.EdgesImagesDirectoryPath, edge.ThumbnailFileName);
			return new BitmapImage(new Uri(thumbnailPath, UriKind.Absolute));
		}

		/// <summary>
		/// Both getters keep the first non-null database result; a null result is fetched again on
		/// the next call.
		/// </summary>
		public ESurfaceTypeCollection GetAllSurfaceTypes()
		{
			return m_allSurfaceTypes ?? (m_allSurfaceTypes = EdgeDBManager.Instance.GetAllSurfaceTypes());
		}

		public EBaseMaterialCollection GetAllBaseMaterials()
		{
			return m_allBaseMaterials ?? (m_allBaseMaterials = EdgeDBManager.Instance.GetAllBaseMaterials());
		}

		/// <summary>
		/// Linear search; returns an empty string, not null, when no base material has the ID.
		/// </summary>
		public string GetBaseMaterialName(uint baseMaterialID)
		{
			foreach (var baseMaterial in GetAllBaseMaterials())
			{
				if (baseMaterial.EBaseMaterialID == baseMaterialID)
				{
					return baseMaterial.Name;
				}
			}
			return string.Empty;
		}

		private static DataManager m_instance = null;
		private EdgeSeriesCollection m_seriesCollection = null;
		private EdgeShapeCollection m_shapeCollection = null;
		private ESurfaceTypeCollection m_allSurfaceTypes = null;
		private EBaseMaterialCollection m_allBaseMaterials = null;
	}
}
