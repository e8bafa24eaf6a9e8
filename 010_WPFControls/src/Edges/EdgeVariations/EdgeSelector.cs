/*
 * Fills a horizontal selector with one item per edge configuration of the shown brand, leaving out
 * a set of shape IDs, using the data manager and the edge database. Each item's thumbnail comes
 * from an edge object built for the configuration's first height and the first material variation
 * at that height. After filling, the first entry is selected; a caller can later replace the
 * selected item's thumbnail.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using System.Windows.Media.Imaging;
using Priteza.Framework.DB.Edge;
using WPFControls.Controls;

namespace WPFControls.Edges.EdgeVariations
{
    public sealed class EdgeSelector : HorizontalSelector
    {
        protected override string GetNoItemsInfoText()
        {
            // leave nothing visible while loading
            return string.Empty;
        }

        protected override void PerformFill()
        {
            // Must run before the GetSeriesByID calls below, because it fills the series cache
            // they read.
            var allEdges = DataManager.Instance.GetAllEdgeConfigurations();

            if(allEdges.Count != 0)
            {
                foreach(var currentEdge in allEdges)
                {
                    // Skip the shapes we don't want to display
                    if(Array.IndexOf(m_skipShapeIDs, currentEdge.ShapeID) != -1)
                    {
                        continue;
                    }

                    var series = DataManager.Instance.GetSeriesByID(currentEdge.SerieID);
                    var primaryShape = DataManager.Instance.GetShapeByID(currentEdge.ShapeID);
                    var secondaryShape = currentEdge.ShapeID2 == null ? null : DataManager.Instance.GetShapeByID((uint)currentEdge.ShapeID2);
                    var heights = EdgeDBManager.Instance.GetHeigthsEdge(currentEdge);
                    // Heights come back as an untyped list; with none, 0.0 is used for the
                    // material query.
                    var height = heights.Count > 0 ? (double)heights[0] : 0.0;
                    var allSurfaceTypes = EdgeDBManager.Instance.GetAllSurfaceTypes();
                    var allBaseMaterials = EdgeDBManager.Instance.GetAllBaseMaterials();
                    var materialVariations = EdgeDBManager.Instance.GetEdgeMaterialVariations(currentEdge, allSurfaceTypes, allBaseMaterials, height);
                    var materialVariation = materialVariations.Count > 0 ? materialVariations[0] : null;
                    // Configurations with no material variation at that height add no item.
                    if (materialVariation != null)
                    {
                        var edgeObject = EdgeDBManager.Instance.GetEdgeObject(series, primaryShape, secondaryShape, materialVariation, height);
                        var image = DataManager.Instance.GetEdgeObjectImage(edgeObject);
						List<double> edgeHeights = new List<double>();
						edgeHeights.AddRange((double[])heights.ToArray(typeof(double)));
						// Keeps the list non-empty so the EdgeItem constructor does not throw.
						if (edgeHeights.Count == 0)
						{
							edgeHeights.Add(height);
						}
						// Only the materials available at the first height are offered.
						var edgeMaterials = materialVariations.Select(eMaterial => new EdgeMaterial(eMaterial, null)).ToList();
						var edgeItem = new EdgeItem(image, currentEdge, edgeHeights, edgeMaterials) { SeriesName = series.Name, BaseMaterialName = DataManager.Instance.GetBaseMaterialName(currentEdge.BaseMaterialID) };
                        m_centeredList.Items.Add(edgeItem);
                    }
                }
            }
            // Layout is refreshed before the first item is selected on both the selector list and
            // its inner list box.
            m_centeredList.UpdateLayout();
            // Select the first item
            m_centeredList.SelectedIndex = 0;
            m_centeredList.m_listBox.SelectedIndex = 0;
        }

        /// <summary>
        /// Null images and selections that are not an EdgeItem are ignored.
        /// </summary>
        public void SetCurrentItemImage(BitmapImage bitmapImage)
        {
            if (bitmapImage == null)
            {
                return;
            }
            var edgeItem = m_centeredList.GetSelectedItem() as EdgeItem;
            if (edgeItem != null)
            {
                edgeItem.Thumbnail = bitmapImage;
            }
        }

        /// <summary>
        /// Loads the resource dictionary on every call and returns its EdgeVariationsStyle entry.
        /// </summary>
        protected override Style GetItemContainerStyle()
        {
            var resource = new ResourceDictionary { Source = new Uri("WPFControls;component/Edges/EdgeVariations/EdgeVariationsResources.xaml", UriKind.Relative) };
            return (Style)resource["EdgeVariationsStyle"];
        }

        /// <summary>
        /// Matched against each configuration's primary ShapeID; matching configurations are left
        /// out.
        /// </summary>
        private readonly uint[] m_skipShapeIDs = new uint[] { 117, 120, 121, 122, 123, 124 };
    }
}
