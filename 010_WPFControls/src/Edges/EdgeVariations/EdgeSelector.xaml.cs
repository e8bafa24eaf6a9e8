/*
 * Shows edge items in a centered list with left and right buttons and mouse-wheel scrolling, and
 * forwards selection changes to subscribers as the selected EdgeItem. Fill builds the items much
 * as EdgeSelector.PerformFill does, but sets IsFilling around the work so selection changes while
 * items are added are not forwarded. It then selects the first item and refreshes the buttons,
 * each of which is shown only while the list can still move in its direction. AnimateMouseEnter
 * and AnimateMouseLeave start storyboards taken from the resources of the list and of the button
 * templates.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Animation;
using System.Windows.Media.Imaging;
using Priteza.Framework.DB.Edge;
using Priteza.Framework.Settings;
using WPFControls.Controls;

namespace WPFControls.Edges.EdgeVariations
{
	public partial class EdgeSelector_old: UserControl
	{
		public delegate void SelectedIndexChangedHandler(EdgeItem edgeItem);
		public event SelectedIndexChangedHandler SelectedIndexChanged;

		public EdgeSelector_old()
		{			
			InitializeComponent();
			// Subscribed after InitializeComponent, which creates m_centeredList.
			m_centeredList.SelectedIndexChanged += OnSelectedIndexChanged;
		}

		private void OnButtonUpClick(object sender, RoutedEventArgs e)
		{
			m_centeredList.MoveLeft();
		}

		private void OnButtonDownClick(object sender, RoutedEventArgs e)
		{
			m_centeredList.MoveRight();
		}

		private void UpdateUpDownButtonsVisibility()
		{
			leftButton.Visibility = m_centeredList.CanMoveLeft() ? Visibility.Visible : Visibility.Hidden;
			rightButton.Visibility = m_centeredList.CanMoveRight() ? Visibility.Visible : Visibility.Hidden;
		}

		/// <summary>
		/// A negative delta moves right, like the down button, and a positive delta moves left;
		/// zero does nothing.
		/// </summary>
		void OnPreviewMouseWheelHandler(object sender, MouseWheelEventArgs e)
		{
			if (e.Delta < 0)
			{
				OnButtonDownClick(null, e);
			}
			else if (e.Delta > 0)
			{
				OnButtonUpClick(null, e);
			}
		}

		public void AnimateMouseEnter()
		{
			var listMouseEnter = (Storyboard)m_centeredList.Resources["ListMouseEnter"];
			var leftButtonTemplate = (ControlTemplate)Resources["LeftButtonTemplate"];
			var rightButtonTemplate = (ControlTemplate)Resources["RightButtonTemplate"];
			var leftButtonMouseEnter = (Storyboard)leftButtonTemplate.Resources["OnMouseEnter"];
			var rightButtonMouseEnter = (Storyboard)rightButtonTemplate.Resources["OnMouseEnter"];

			// Each storyboard is started against its button's template so it can reach elements
			// named inside that template.
			leftButtonMouseEnter.Begin(leftButton, leftButton.Template);
			rightButtonMouseEnter.Begin(rightButton, rightButton.Template);
			listMouseEnter.Begin();
		}

		public void AnimateMouseLeave()
		{
			var listMouseLeave = (Storyboard)m_centeredList.Resources["ListMouseLeave"];
			var leftButtonTemplate = (ControlTemplate)Resources["LeftButtonTemplate"];
			var rightButtonTemplate = (ControlTemplate)Resources["RightButtonTemplate"];
			var leftButtonMouseLeave = (Storyboard)leftButtonTemplate.Resources["OnMouseLeave"];
			var rightButtonMouseLeave = (Storyboard)rightButtonTemplate.Resources["OnMouseLeave"];

			leftButtonMouseLeave.Begin(leftButton, leftButton.Template);
			rightButtonMouseLeave.Begin(rightButton, rightButton.Template);
			listMouseLeave.Begin();
		}

		private void OnGridMouseEnter(object sender, MouseEventArgs e)
		{

		}

		private void OnGridMouseLeave(object sender, MouseEventArgs e)
		{

		}

		#region 'IsFilling' property

		private bool IsFilling
		{
			get;
			set;
		}

		#endregion

		#region 'SelectedIndexChanged' event handling

		/// <summary>
		/// Casts sender to EdgeItem before raising the event; button visibility is updated even
		/// when nobody subscribes.
		/// </summary>
		private void OnSelectedIndexChanged(object sender)
		{
			// Changes during Fill are dropped, including the button update, which Fill performs
			// itself at the end.
			if (IsFilling)
			{
				return;
			}

			if (SelectedIndexChanged != null)
			{
				SelectedIndexChanged((EdgeItem)sender);
			}

			UpdateUpDownButtonsVisibility();
		}

		#endregion

		#region 'Fill' method

		/// <summary>
		/// Edge configurations without a material variation are skipped, since EdgeItem
		/// rejects an empty material list with an exception.
		/// </summary>
		internal void Fill()
		{
			// Cleared in finally so that an exception while loading does not leave selection
			// events suppressed.
			IsFilling = true;
			try
			{
				var allEdges = DataManager.Instance.GetAllEdgeConfigurations();

				if (allEdges.Count != 0)
				{
					foreach (var currentEdge in allEdges)
					{
						// Skip the shapes we don't want to display
						if (Array.IndexOf(m_skipShapeIDs, currentEdge.ShapeID) != -1)
						{
							continue;
						}

						var series = DataManager.Instance.GetSeriesByID(currentEdge.SerieID);
						var primaryShape = DataManager.Instance.GetShapeByID(currentEdge.ShapeID);
						var secondaryShape = currentEdge.ShapeID2 == null ? null : DataManager.Instance.GetShapeByID((uint)currentEdge.ShapeID2);
						var heights = EdgeDBManager.Instance.GetHeigthsEdge(currentEdge);
						// With no heights, 0.0 is queried and also becomes the item's only height
						// below.
						var height = heights.Count > 0 ? (double)heights[0] : 0.0;
						var allSurfaceTypes = EdgeDBManager.Instance.GetAllSurfaceTypes();
						var allBaseMaterials = EdgeDBManager.Instance.GetAllBaseMaterials();
						var materialVariations = EdgeDBManager.Instance.GetEdgeMaterialVariations(currentEdge, allSurfaceTypes, allBaseMaterials, height);
						if (materialVariations.Count == 0)
						{
							continue;
						}
						var materialVariation = materialVariations.Count > 0 ? materialVariations[0] : null;
						var edgeObject = EdgeDBManager.Instance.GetEdgeObject(series, primaryShape, secondaryShape, materialVariation, height);
						var image = DataManager.Instance.GetEdgeObjectImage(edgeObject);
						List<double> edgeHeights = new List<double>();
						edgeHeights.AddRange((double[])heights.ToArray(typeof(double)));
						if (edgeHeights.Count == 0)
						{
							edgeHeights.Add(height);
						}
						var edgeMaterials = materialVariations.Select(eMaterial => new EdgeMaterial(eMaterial, null)).ToList();
						var edgeItem = new EdgeItem(image, currentEdge, edgeHeights, edgeMaterials) { SeriesName = series.Name, BaseMaterialName = DataManager.Instance.GetBaseMaterialName(currentEdge.BaseMaterialID) };
						m_centeredList.Items.Add(edgeItem);
					}
				}
				m_centeredList.UpdateLayout();
			}
			finally
			{
				IsFilling = false;
			}

			// Select the first item
			m_centeredList.SelectedIndex = 0;
			m_centeredList.m_listBox.SelectedIndex = 0;
			UpdateUpDownButtonsVisibility();
		}
		#endregion

		#region 'PathToEdgesImages' property

		public string PathToEdgesImages
		{
			get { return AllUsersDataPaths.EdgesImagesDirectoryPath; }
		}

		#endregion

		/// <summary>
		/// Reads Items at SelectedIndex; returns null when nothing is selected and throws
		/// InvalidCastException if the entry is not an EdgeItem.
		/// </summary>
		public EdgeItem GetSelectedItem()
		{
			return m_centeredList.SelectedIndex == -1 ? null : (EdgeItem)m_centeredList.Items[m_centeredList.SelectedIndex];
		}

		public void SetCurrentItemImage(BitmapImage bitmapImage)
		{
			if(bitmapImage == null)
			{
				return;
			}
			// Unlike the cast in EdgeSelector, this cast throws when the selection is a non-null
			// object that is not an EdgeItem.
			var edgeItem = (EdgeItem)m_centeredList.GetSelectedItem();
			if(edgeItem != null)
			{
				edgeItem.Thumbnail = bitmapImage;
			}
		}

		/// <summary>
		/// The same skipped primary shape IDs as in EdgeSelector.
		/// </summary>
		private readonly UInt32[] m_skipShapeIDs = new UInt32[] { 117, 120, 121, 122, 123, 124 };
	}
}
