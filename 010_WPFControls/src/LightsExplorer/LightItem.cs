using System;
using System.Collections.ObjectModel;
using System.Windows.Media;
using Priteza.Datamodel.Architect.Edges;
using Priteza.Datamodel.Architect.Lights;
using Priteza.Datamodel.Common;
using Priteza.Framework.Util;
using Priteza.Utils;

namespace WPFControls.LightsExplorer
{
    /// <summary>
    /// LightItem represent <see cref="Priteza.Datamodel.Architect.Lights.Light"/> object in Light explorer control
    /// In LightExplorer items are grouped in expandable nodes (<see cref="ObservableCollection{T}"/> or <see cref="ChildrenElements"/>)..
    /// Root nodes are for example: Lights, Sun / Reflectors, Profiles
    /// Child nodes are for example individual lights or profiles
    /// </summary>
    public class LightItem : WPFControls.Utils.INPCItem, IComparable<LightItem>, IDisposable
    {
        /// <summary>
        /// This is the factor between the sun's brightness multiplier and the brightness shown in
        /// the explorer.
        /// </summary>
        const int BRIGHTNESS_KOEF = 50;
        public LightItem(LightItem parentElement, AbstractChild sourceType, ImageSource thumbnail)
        {
            // Name is set only when there is a source. Root nodes get their name from the caller
            // after construction.
            if (sourceType != null)
            {
                Name = Priteza.Framework.Get.GetObjectName(sourceType);                
            }
            SourceType = sourceType;
            Thumbnail = thumbnail;
            ParentElement = parentElement;
            // During construction the children collection is still null, so only the sun or light
            // branch can apply here. Groups get their values when InitializeMembers is called
            // again after their children are added.
            InitializeMembers(true);
            AdditionalInfo = "";
            // Nodes without a source are root or group nodes, and their icon is hidden.
            HideIcon = sourceType == null;
            //fill Additional Info
            if (sourceType is RoomObjectLight)
            {
                // A room light shows the name of the room object that holds it.
                AdditionalInfo = ((RoomObjectLight)sourceType).RoomObject.Name;
            }
            else if (sourceType is EdgeProfileLightContainer)
            {
                // An edge-profile container may have no profile or edge. In that case
                // AdditionalInfo stays empty.
                Edge profile = ((EdgeProfileLightContainer)sourceType).EdgeProfile?.Edge;
                if (profile != null)
                {
                    EdgeObject obj = EdgeManager.GetEdgeObject(profile);
                    // This shows as "brand / series / height".
                    AdditionalInfo = $"{obj.Series.Brand.Name} / {obj.Series.Name} / {obj.EHeigth}";
                }
            }
        }

        public void InitializeMembers(bool initBrightness = false)
        {
            Sun sun = SourceType as Sun;
            Light light = SourceType as Light;
            if (sun != null)
            {
                // A sun's brightness is its multiplier scaled by BRIGHTNESS_KOEF, so a multiplier
                // of 2 shows as 100, and the maximum of 300 matches a multiplier of 6.
                Brightness = BRIGHTNESS_KOEF * sun.BrightnessMultiplier;
                MaxBrightness = 300;
                IsEnabled = sun.Visible;
            }
            else if (light != null)
            {
                // NaN is checked before the decimal cast because casting NaN to decimal throws
                // OverflowException. An unset intensity therefore shows as 0.
                if (Priteza.Framework.Util.Util.IsNan(light.IntensityLumen))
                    Brightness = 0;
                else
                    Brightness = (double)Math.Round((decimal)light.IntensityLumen, 0);
                MaxBrightness = 10000;
                IsEnabled = light.IsEnabled;
            }
            // Group and root nodes have no source of their own and take their values from their
            // children. With no children the values stay as they were, and MaxBrightness stays 0.
            if (sun == null && light == null && ChildrenElements != null && ChildrenElements.Count > 0)
            {
                bool isEnabled = false;
                // A group counts as enabled as soon as any one child is enabled.
                foreach (LightItem item in ChildrenElements)
                {
                    if (item.IsEnabled)
                        isEnabled = true;
                }
                IsEnabled = isEnabled;
                // The group brightness is copied from the first child only on the first
                // initialization. Later refreshes keep the value set on the group itself.
                if (initBrightness)
                {
                    Brightness = ChildrenElements[0].Brightness;
                }
                // Every child of a group is taken to share the first child's range, so sun and
                // light items are never mixed under one group.
                MaxBrightness = ChildrenElements[0].MaxBrightness;
            }                       
            // Every refresh makes the item editable again, whatever EnabledItem was before.
            EnabledItem = true;
        }

        private ObservableCollection<LightItem> m_childrenElements;
        private ImageSource m_thumbnail;
        private bool m_hideIcon;
        private bool m_isExpandedItem;
        private string m_name;
        private string m_additionalInfo;
        private double m_brightness = 0;
        private bool m_isEnabled = false;
        private bool m_isSelected = false;
        private bool m_showSelection = false;
        private double m_maxBrightness;
        private bool m_canEditItem = true;
        private bool m_isRootItem = false;
        private bool m_enabledItem = true;

        /// <summary>
        /// Thumbnail of object in WPF Image source. Can be null.
        /// </summary>
        public ImageSource Thumbnail
        {
            get { return m_thumbnail; }
            set { this.SetValue(ref m_thumbnail, value); }
        }
        /// <summary>
        /// Parent element of this item in tree structure.
        /// </summary>
        public LightItem ParentElement { get; set; }

        /// <summary>
        /// Returns list of child elements.
        /// </summary>
        /// <returns></returns>
        public ObservableCollection<LightItem> GetChildren()
        {
            return m_childrenElements;
        }

        /// <summary>
        /// Adds child node.
        /// </summary>
        /// <param name="child"></param>
        public void AddChild(LightItem child)
        {
            m_childrenElements.Add(child);
        }

        /// <summary>
        /// Adds list of child nodes.
        /// </summary>
        /// <param name="children"></param>
        public void AddChildren(ObservableCollection<LightItem> children)
        {
            foreach (LightItem item in children)
            {
                m_childrenElements.Add(item);
            }
        }

        /// <summary>
        /// Removes all child nodes.
        /// </summary>
        public void RemoveChildren()
        {
            m_childrenElements.Clear();
        }

        /// <summary>
        /// Observable collection of child nodes.
        /// </summary>
        public ObservableCollection<LightItem> ChildrenElements
        {
            get { return m_childrenElements; }
            set { m_childrenElements = value; }
        }

        /// <summary>
        /// Can user edit this item?
        /// </summary>
        public bool CanEditItem
        {
            get { return m_canEditItem; }
            set { this.SetValue(ref m_canEditItem, value); }
        }

        /// <summary>
        /// Icon is hidden for root nodes.
        /// </summary>
        public bool  HideIcon
        {
            get { return m_hideIcon; }
            set { this.SetValue(ref m_hideIcon, value); }
        }

        /// <summary>
        /// Is node expanded?
        /// </summary>
        public bool IsExpandedItem
        {
            get { return m_isExpandedItem; }
            set { this.SetValue(ref m_isExpandedItem, value); }
        }

        /// <summary>
        /// Name of profile, light or group of lights.
        /// </summary>
        public string Name
        {
            get { return m_name; }
            set { this.SetValue(ref m_name, value); }
        }

        /// <summary>
        /// Additional info. Room name for light or profile size for edge profiles.
        /// </summary>
        public string AdditionalInfo
        {
            get { return m_additionalInfo; }
            set { this.SetValue(ref m_additionalInfo, value); }
        }

        /// <summary>
        /// Instance of light or profile. Can be null for root nodes.
        /// </summary>
        public AbstractChild SourceType
        {
            get;
            set;
        }

        /// <summary>
        /// Sets brightness to light.
        /// </summary>
        public double Brightness
        {
            get { return m_brightness; }
            set
            {
                // The value is rounded to one decimal before SetValue, so 12.34 is stored as 12.3.
                // A change smaller than the rounding step then raises no change notification.
                double val = Math.Round(value,1);
                this.SetValue(ref m_brightness, val);
            }
        }

        /// <summary>
        /// True if light is enabled.
        /// </summary>
        public bool IsEnabled
        {
            get { return m_isEnabled; }
            set { this.SetValue(ref m_isEnabled, value); }
        }

        /// <summary>
        /// Is light selected?
        /// </summary>
        public bool IsSelectedItem
        {
            get { return m_isSelected; }
            set { this.SetValue(ref m_isSelected, value); }
        }

        /// <summary>
        /// Shows selection rectangle around object.
        /// </summary>
        public bool ShowSelection
        {
            get { return m_showSelection; }
            set { this.SetValue(ref m_showSelection, value); }
        }

        /// <summary>
        /// Maximum brightness of light.
        /// </summary>
        public double MaxBrightness
        {
            get { return m_maxBrightness; }
            set { this.SetValue(ref m_maxBrightness, value); }
        }

        /// <summary>
        /// True if light is root light. E.g. WithinRoomLight
        /// </summary>
        public bool IsRootItem
        {
            get { return m_isRootItem; }
            set { this.SetValue(ref m_isRootItem, value); }
        }

        public bool EnabledItem
        {
            get { return m_enabledItem; }
            set { this.SetValue(ref m_enabledItem, value); }
        }

        /// <summary>
        /// Reference to other data.
        /// </summary>
        public object Tag { get; internal set; }

        /// <summary>
        /// Dispose only drops the references to the source object and the thumbnail. Children are
        /// neither disposed nor removed here.
        /// </summary>
        public void Dispose()
        {
            SourceType = null;
            Thumbnail = null;
        }

        public int CompareTo(LightItem other)
        {
            return 0;
        }
    }
}
