/*
 * A panel for choosing an edge item, a height and a material, then showing the lengths, prices and
 * order numbers of the resulting edge object. Choosing an item fills the size and material
 * selectors. Changing the height reloads the item's materials for that height. Each of these
 * changes ends in UpdateEdgeObject, which rebuilds the object from the current selections and
 * refreshes the text and preview. The selectors suppress their own change events while filling, so
 * each user change triggers exactly one rebuild. When auto-apply is on, every rebuilt object is
 * also placed in the room, and the place button does the same on demand.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using System.Windows.Shapes;


using Priteza.Framework;
using Priteza.Framework.DB;
using Priteza.Framework.DB.Edge;

using Priteza.Framework.UI;
using Priteza.Framework.UI.Tools;

using WPFControls;
using WPFControls.VariationsWindow;
using Priteza.Datamodel;
using Priteza.Datamodel.Architect.Edges;
using System.Collections;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Priteza.Datamodel.Architect.Edges;
using Priteza.Framework.Util;

using Priteza.Utils.WPF;
namespace WPFControls.Edges.EdgeVariations
{
    using NineRays.Obfuscator;

    /// <summary>
    /// Interaction logic for EdgeVariationsWindow.xaml
    /// </summary>
    [NotObfuscate]
    public partial class EdgeVariationsWindow : VariationsDialog
    {
        /// <summary>
        /// Ensures the DPI compensation runs at most once per window.
        /// </summary>
        private bool m_dpiCompensated;

        public EdgeVariationsWindow()
        {
            InitializeComponent();

            m_objectSelector.SelectedIndexChanged += new Controls.HorizontalSelector.SelectedIndexChangedHandler(OnSelectedIndexChanged);
            m_sizeSelector.HeightChanged += new SizeSelector.HeightChangedHandler(OnSelectedHeightChanged);
            m_materialSelector.MaterialChanged += new MaterialSelector.MaterialChangedHandler(OnSelectedMaterialChanged);
        }

        protected override void OnPositionCorrect()
        {
            if (!m_dpiCompensated)
            {
                m_dpiCompensated = true;
                // Height is saved and restored around the compensation call, so the window keeps
                // the height it had before.
                double h = Height;
                Priteza.Utils.WPF.LayoutUtils.CompensateDpiScaling(this, LayoutRoot, false);
                Height = h;
            }
        }

        protected override bool IsSupportedTool(ToolTypes toolType)
        {
            // Only the Select and CornerSelection tools are accepted.
            return toolType == ToolTypes.Select || toolType == ToolTypes.CornerSelection;
        }

        protected override WorkModes GetSupportedWorkMode()
        {
            return WorkModes.Edge;
        }

        private void OnCloseButtonClick(object sender, RoutedEventArgs e)
        {
            HidePanel();
        }

        private bool m_isFilled;
        public void Fill()
        {
            // The optimal height is recalculated on every call so the size selector's default pick
            // uses the current value, while the logo and item list load only on the first call.
            CalculateOptimalEdgeHeight();

            if (!m_isFilled)
            {
                string pathname = System.IO.Path.Combine(Priteza.Framework.Settings.AllUsersDataPaths.EdgesBrandLogoDirectoryPath, "Britelio.jpg");
                m_brandLogoImage.Source = new BitmapImage(new Uri(pathname));
                
                m_objectSelector.Fill();

                m_isFilled = true;
            }
        }

        private void CalculateOptimalEdgeHeight()
        {
            // SizeSelector.Fill selects the first height that is at least this value, or the last
            // height if none is.
            m_sizeSelector.OptimalEdgeHeight = EdgeUtils.GetOptimalEdgeHeight();
        }

        private void OnWindowMouseEnter(object sender, MouseEventArgs e)
        {
            m_objectSelector.AnimateMouseEnter();
        }

        private void OnWindowMouseLeave(object sender, MouseEventArgs e)
        {
            m_objectSelector.AnimateMouseLeave();
        }

        private void OnSelectedIndexChanged(object item)
        {
            // Both selectors are filled before the rebuild, because UpdateEdgeObject reads their
            // selections.
            SetupSizeSelector(item as EdgeItem);
            SetupMaterialSelector(item as EdgeItem);
            UpdateEdgeObject();
        }
        private void SetupMaterialSelector(EdgeItem edgeItem)
        {
            m_materialSelector.Fill(edgeItem);
        }
        private void SetupSizeSelector(EdgeItem edgeItem)
        {
            
            m_sizeSelector.Fill(edgeItem);
        }

        private void OnButtonPlaceToRoomClick(object sender, RoutedEventArgs e)
        {
            PlaceEdgesToRoom();
        }
        private void PlaceEdgesToRoom()
        {
            // Builds the object on demand when nothing has been built yet; if the selections still
            // give no object, nothing is placed. With auto-apply on, UpdateEdgeObject has placed
            // the new object already.
            if (EdgeObject == null)
            {
                UpdateEdgeObject();

                if (EdgeObject == null || ApplyChangesAutomatically)
                {
                    return;
                }
            }

            ApertureCommands.EdgeCommander2.PlaceEdgeObjectInRoom(EdgeObject, false);
        }
        
        private void OnSelectedHeightChanged(double height)
        {
            // Materials depend on the height, so they are reloaded before the object is rebuilt.
            UpdateItemMaterials(height);
            UpdateEdgeObject();
        }

        private void UpdateItemMaterials(double height)
        {
            EdgeItem item = m_objectSelector.GetSelectedItem() as EdgeItem;
            if (item == null)
            {
                return;
            }
            // Variations are fetched for the selected item's configuration at this height, across
            // all surface types and base materials, and they replace the item's material list.
            List<Priteza.Datamodel.Priteza.Datamodel.Architect.Edges.EdgeMaterialVariation> materials = EdgeDBManager.Instance.GetEdgeMaterialVariations(item.EdgeConfiguration, DataManager.Instance.GetAllSurfaceTypes(), DataManager.Instance.GetAllBaseMaterials(), height);
            item.Materials.Clear();
            foreach (Priteza.Datamodel.Priteza.Datamodel.Architect.Edges.EdgeMaterialVariation edgeMaterialVariation in materials)
            {
                item.Materials.Add(new EdgeMaterial(edgeMaterialVariation));
            }
            // Refilling the material selector selects its first entry without raising
            // MaterialChanged.
            m_materialSelector.Fill(item);

        }

        private void OnSelectedMaterialChanged(Priteza.Datamodel.Priteza.Datamodel.Architect.Edges.EdgeMaterialVariation material)
        {
            UpdateEdgeObject();
        }

        private EdgeObject m_edgeObject;
        private EdgeObject EdgeObject
        {
            get { return m_edgeObject; }
            set { m_edgeObject = value; }
        }

        private void UpdateEdgeObject()
        {
            // Clearing first means EdgeObject stays null when no item is selected or no object
            // matches; in those cases the text boxes keep their earlier values.
            m_edgeObject = null;

            EdgeItem item = m_objectSelector.GetSelectedItem() as EdgeItem;
            if (null == item)
            {
                return;
            }

            Priteza.Datamodel.Priteza.Datamodel.Architect.Edges.EdgeMaterialVariation material = m_materialSelector.GetSelectedItem();
            // This is 0 when no height is selected or the text fails to parse.
            double height = m_sizeSelector.GetSelectedItem();
            EdgeObject = DataManager.Instance.GetEdgeObject(item.EdgeConfiguration.SerieID, item.EdgeConfiguration.ShapeID, item.EdgeConfiguration.ShapeID2, material, height);
            if (EdgeObject == null)
            {
                return;
            }

            ArrayList lenghtes = EdgeDBManager.Instance.GetLengthsEdge(EdgeObject);

            // Builds "a; b; " and then trims the final "; "; for example, lengths 1000 and 2000
            // give "1000; 2000". The Length check avoids calling Remove on an empty string.
            string strLengthes = Enumerable.Aggregate(lenghtes.Cast<double>(), String.Empty, (current, d) => current + (d + "; "));

            if (strLengthes.Length > 0)
            {
                strLengthes = strLengthes.Remove(strLengthes.Length - 2, 2);
            }

            bool exist1Mitre = false;
            bool exist2Mitre = false;
            EdgeDBManager.Instance.IsCornerAvailable(EdgeObject, ref exist1Mitre, ref exist2Mitre);
            string strOrderNumbers = String.Empty;
            string strPrices = String.Empty;
            
            // Each available length yields one price, followed by a currency sign, and one order
            // number; these strings keep their trailing "; ".
            foreach (double d in lenghtes)
            {
                EdgePrice edgePrice = EdgeDBManager.Instance.GetEdgeObjectPrice(EdgeObject, d);
                strPrices += edgePrice.Price + " " + Convert.ToChar(8364) + "; ";
                strOrderNumbers += edgePrice.OrderNumber + "; ";
            }


            m_textBoxOrderNumber.Text = strOrderNumbers;
            m_priceTextBox.Text = strPrices;
            m_textBoxLengthesAvailable.Text = strLengthes;
            m_seriesName.Text = item.SeriesName;
            UpdateEdgePreview();

            // EdgeObject is non-null here, so PlaceEdgesToRoom goes straight to placement without
            // rebuilding.
            if (ApplyChangesAutomatically)
            {
                PlaceEdgesToRoom();
            }
        }

        private void UpdateEdgePreview()
        {
            if (EdgeObject == null)
            {
                return;
            }

            // A null image leaves the previous preview in place.
            BitmapImage image = DataManager.Instance.GetEdgeObjectImage(EdgeObject);
            if (image != null)
            {
                m_objectSelector.SetCurrentItemImage(image);
            }
        }

        public void Translate()
        {
            // Captions come from the framework string resources, so calling this again after a
            // language change relabels the panel.
            m_titleLabel.Content = FrameworkStrings.EDGE_VARIATIONS_PANEL;

            m_textBoxOrderNumberTitle.Text = FrameworkStrings.EDGE_ORDER_NUMBER;

            m_textBoxLengthesAvailableTitle.Text = FrameworkStrings.EDGE_LENGTHS_AVAILABLE;

            m_priceTextBoxTitle.Text = FrameworkStrings.EDGE_PRICE;

            m_buttonPlaceToRoom.Content = FrameworkStrings.PLACE_EDGES_TO_ROOM;

            m_checkBoxApplyAutomatically.Content = FrameworkStrings.PLACE_EDGES_AUTOMATICALLY;
        }

        /// <summary>
        /// Set only by the checkbox handler.
        /// </summary>
        private bool ApplyChangesAutomatically { get; set; }

        private void OnCheckBoxApplyAutomatically_CheckedChanged(object sender, RoutedEventArgs e)
        {
            ApplyChangesAutomatically = m_checkBoxApplyAutomatically.IsChecked.GetValueOrDefault(false);

            if (ApplyChangesAutomatically)
            {
                // Turning auto-apply on places the current object at once; if none exists,
                // PlaceEdgesToRoom builds one, and UpdateEdgeObject places it. Turning it off only
                // clears the flag.
                PlaceEdgesToRoom();
            }
        }

    }
}
