using System;
using System.Collections.ObjectModel;
using System.Windows.Media;
using Priteza.Datamodel;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Edges;
using Priteza.Framework;
using WPFControls.Utils;

namespace WPFControls.Explorers.EdgesExplorer
{
    /// <summary>
    /// Represents a Edge's item for EdgesExplorer.
    /// </summary>
    internal class EdgeTreeViewItem : INPCItem, IDisposable
    {
        /// <summary>
        /// The first constructor builds an edge item; the second builds a construction group item
        /// with no SourceType, on which InitializeMembers must not be called.
        /// </summary>
        private ImageSource m_thumbnail;
        private string m_name;
        private string m_text1;
        private string m_text2;
        private bool m_isSelected;
        private bool m_isExpandedItem;
        /// <summary>
        /// Creates <see cref="EdgeTreeViewItem"/> instance.
        /// </summary>
        /// <param name="sourceType">Edge</param>
        /// <param name="parent">parent item</param>
        /// <param name="thumbnail">Icon</param>
        public EdgeTreeViewItem(Edge sourceType, EdgeTreeViewItem parent, ImageSource thumbnail)
        {
            SourceType = sourceType;
            ParentItem = parent;
            Thumbnail = thumbnail;
            InitializeMembers();
        }
        /// <summary>
        /// Creates <see cref="EdgeTreeViewItem"/> instance.
        /// </summary>
        /// <param name="construction">construction</param>
        /// <param name="thumbnail">Icon</param>
        public EdgeTreeViewItem(Construction construction, ImageSource thumbnail)
        {
            ParentSourceType = construction;
            Name = Get.GetObjectName(construction);
            Thumbnail = thumbnail;
            Text2 = string.Empty;
        }
        /// <summary>
        /// This method initialize members.
        /// </summary>
        public void InitializeMembers()
        {
            SetObjectName();
            var edgeObject = EdgeManager.GetEdgeObject(SourceType);
            // Length is taken as millimetres: imperial converts mm to feet, metric shows mm as is
            // or divides by 10 for other units, so 1250 shows as 125.
            double length = ApertureCommands.EdgeCommander2.GetEdgeLength(SourceType).Value;
            if (Priteza.Framework.Get.CurrentMeasurementSystem == Priteza.Framework.Unit.MeasurementSystem.ImperialSystem)
            {
                Text1 = Unit.ConvertMillimetersToFeet(length).ToString();
            }
            else
            {
                Unit unit = Priteza.Framework.Get.PritezaSettings.CurrentUserSettings.CurrentUnit;
                Text1 = (unit == Unit.mm) ? length.ToString() : (length / 10).ToString();
            }
            // Series text appears only when the edge has a profile, in the form brand / series /
            // height.
            Text2 = SourceType.Profile != null ? string.Format("{0} / {1} / {2}", edgeObject.Series.Brand.Name, edgeObject.Series.Name, edgeObject.EHeigth) : string.Empty;
        }
        /// <summary>
        /// Gets/Sets Edge's icon
        /// </summary>
        public ImageSource Thumbnail
        {
            get { return m_thumbnail; }
            set { this.SetValue(ref m_thumbnail, value, "Thumbnail"); }
        }
        /// <summary>
        /// Gets/Sets name
        /// </summary>
        public String Name
        {
            get { return m_name; }
            set { this.SetValue(ref m_name, value, "Name"); }
        }
        /// <summary>
        /// Gets/Sets text1
        /// </summary>
        public String Text1
        {
            get { return m_text1; }
            set { this.SetValue(ref m_text1, value, "Text1"); }
        }
        /// <summary>
        /// Gets/Sets text2
        /// </summary>
        public String Text2
        {
            get { return m_text2; }
            set { this.SetValue(ref m_text2, value, "Text2"); }
        }
        /// <summary>
        /// Gets/Sets Edge
        /// </summary>
        public Edge SourceType { get; set; }
        /// <summary>
        /// Gets/Sets Wall <see cref="Construction"/>
        /// </summary>
        public Construction ParentSourceType { get; set; }
        /// <summary>
        /// Gets/Sets the state of item.
        /// </summary>
        public bool IsSelectedItem
        {
            get { return m_isSelected; }
            set { this.SetValue(ref m_isSelected, value, "IsSelectedItem"); }
        }
        /// <summary>
        /// This method updates Name member according SourceType.
        /// </summary>
        private void SetObjectName()
        {
            if (SourceType.Profile != null)
            {
                Name = Get.GetObjectName(SourceType);
            }
            else
            {
                Name = Get.GetObjectName(SourceType);
            }
        }
        /// <summary>
        /// Gets/Sets item's expanded.
        /// </summary>
        public bool IsExpandedItem
        {
            get
            {
                return m_isExpandedItem;
            }
            set
            {
                this.SetValue(ref m_isExpandedItem, value, "IsExpandedItem");
            }
        }
        /// <summary>
        /// Gets/Sets item's children
        /// </summary>
        public ObservableCollection<EdgeTreeViewItem> Children { get; set; }
        /// <summary>
        /// Gets/Sets parent item.
        /// </summary>
        public EdgeTreeViewItem ParentItem { get; private set; }
        /// <summary>
        /// This method disposes object and removes all links.
        /// </summary>
        public void Dispose()
        {
            // Clears links only; children and the parent item stay referenced.
            SourceType = null;
            Thumbnail = null;
            ParentSourceType = null;
        }
    }
}
