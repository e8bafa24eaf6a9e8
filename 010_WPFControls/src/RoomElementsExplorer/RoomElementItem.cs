/*
 * View-model node for a tree of room elements that wraps one RoomElement, handled as a mural, a
 * room object or a group object, and exposes name, info text, thumbnail, visibility icon and
 * selection state through properties updated with the INPCItem SetValue helper. The constructor
 * sorts the source into three typed fields and then calls InitializeMembers. That method fills
 * Name, IsHidden and the polygon count and then lets UpdateAdditionalInfo pick the Text2 line from
 * the user's sorting setting. Children live in an ObservableCollection held by the item, and
 * Dispose disposes every descendant. CompareTo orders items by source kind and then by InternalID.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows.Media;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.GroupObjects;
using Priteza.Datamodel.Architect.Murals;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Datamodel.Common;
using Priteza.Datamodel.Priteza.Datamodel.IDM.Enums;
using Priteza.Datamodel.Priteza.Datamodel.Sanitary;
using Priteza.Framework;
using WPFControls.Utils;
using Priteza.Utils.WPF;

namespace WPFControls.RoomElementsExplorer
{
    public class RoomElementItem : INPCItem, IComparable<RoomElementItem>, IDisposable
    {
        private bool m_isGrouped;
        private RoomObject m_roomObject;
        private Mural m_mural;
        private GroupObject m_groupObject;

        private string m_text1;
        private string m_text2;
        private string m_text3;
        private bool m_collapseImage;

        private ImageSource m_thumbnail;
        private string m_name;

        private bool m_isExpandedItem;
        private bool m_showVisibuilityIcon;
        private ImageSource m_visibuilityIcon;
        private bool m_isSelected;

        private static ImageSource m_imageVisible;
        private static ImageSource m_imageNotVisible;
        private bool m_isHidden;

        private ObservableCollection<RoomElementItem> m_childrenElements;

        /// <summary>
        /// Each typed field is set only when sourceType is of that type, and a null source leaves
        /// all three null. The grouped flag and IsVirtualGroup are stored before InitializeMembers
        /// runs, because the name choice and UpdateAdditionalInfo read them.
        /// </summary>
        public RoomElementItem(RoomElementItem parentElement, RoomElement sourceType, ImageSource thumbnail, bool isVirtualGroup = false, bool isGrouped = false)
        {
            m_roomObject = sourceType as RoomObject;
            m_mural = sourceType as Mural;
            m_groupObject = sourceType as GroupObject;

            ParentElement = parentElement;
            SourceType = sourceType;
            Thumbnail = thumbnail;
            m_childrenElements = new ObservableCollection<RoomElementItem>();

            Text1 = string.Empty;
            Text2 = string.Empty;
            Text3 = string.Empty;
            m_isGrouped = isGrouped;

            // Assigned through the property so VisibuilityIcon gets an image even though the value
            // stays false.
            IsHidden = false;
            IsVirtualGroup = isVirtualGroup;

            InitializeMembers();
        }

        /// <summary>
        /// Recomputes Name, IsHidden and PoligonsQuantity from the source, trying mural, room
        /// object and group in that order, and then refreshes Text2. During construction IDMTypeKey
        /// is still null and ChildrenElements is empty, so the last branch only has an effect on a
        /// later call, once both have been filled.
        /// </summary>
        public void InitializeMembers()
        {
            if (m_mural != null)
            {
                Name = Get.GetObjectName(m_mural);
                IsHidden = m_mural.Hidden;
            }
            else if (m_roomObject != null)
            {
                // A grouped room object backed by a vendor-catalog sanitary entry is named by its
                // order number instead of the object name.
                if (m_roomObject.SanitaryObject != null && m_roomObject.SanitaryObject.DatabaseType == SanitaryDatabaseTypes.VendorCatalog && m_isGrouped)
                {
                    Name = m_roomObject.SanitaryObject.OrderNumber;
                }
                else
                {
                    Name = Get.GetObjectName(SourceType);
                }

                IsHidden = m_roomObject.Hidden;
                // Object3D must be non-null here. Murals never get a polygon count and keep 0.
                PoligonsQuantity = m_roomObject.Object3D.GetCountPolygons();
            }
            else if (m_groupObject != null)
            {
                Name = Get.GetObjectName(m_groupObject);
                IsHidden = m_groupObject.Hidden;

                // Sums the polygons of the group's RoomObjects; members with 1200 and 800 polygons
                // give 2000.
                long polyCount = 0;
                foreach (RoomObject rObj in m_groupObject.RoomObjects)
                {
                    polyCount += rObj.Object3D.GetCountPolygons();
                }
                PoligonsQuantity = polyCount;
            }
            else if (IDMTypeKey.HasValue)
            {
                // The item counts as hidden as soon as one child's source is hidden. Children
                // without a source are skipped, and an item with no children is not hidden.
                bool isHidden = false;
                foreach (RoomElementItem element in ChildrenElements)
                {
                    if (element.SourceType != null && element.SourceType.Hidden)
                    {
                        isHidden = true;
                        break;
                    }
                }
                IsHidden = isHidden;
            }

            UpdateAdditionalInfo();
        }

        /// <summary>
        /// Virtual groups always count. For groups only the direct Children are checked, so an IDM
        /// object inside a nested group does not make the outer group count.
        /// </summary>
        private bool IsIDMItem()
        {
            if (IsVirtualGroup)
            {
                return true;
            }
            if (m_roomObject != null && m_roomObject.SanitaryObject is Priteza.Datamodel.Priteza.Datamodel.Architect.SanitaryObjects.IDM.IDMObjectData)
            {
                return true;
            }
            if (m_groupObject != null && m_groupObject.Children != null)
            {
                foreach (AbstractChild child in m_groupObject.Children)
                {
                    if (child is RoomObject rObj && rObj.SanitaryObject is Priteza.Datamodel.Priteza.Datamodel.Architect.SanitaryObjects.IDM.IDMObjectData)
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Writes only Text2, and only for an item that has a source and is not an IDM item.
        /// Otherwise Text2 keeps its previous value, which is empty after construction.
        /// </summary>
        public void UpdateAdditionalInfo()
        {
            if (SourceType == null)
            {
                return;
            }

            if (IsIDMItem())
            {
                return;
            }

            string brandInfo = string.Empty;

            if (m_roomObject != null)
            {
                // Gives "Brand / Series" when Brand is not empty. Mural and group items always get
                // an empty brand line.
                brandInfo = m_roomObject.Brand == string.Empty ? string.Empty : string.Format("{0} / {1}", m_roomObject.Brand, m_roomObject.Series);
            }

            string fullSizeInfo = string.Empty;
            // Sizes are treated as millimetres. For width 805.6, thickness 40 and height 2000, the
            // mm branch gives 806x40x2000 and the last branch divides by 10 to give 80.6x4x200.
            if (Get.CurrentMeasurementSystem == Unit.MeasurementSystem.Fractional)
            {
                string width     = Unit.ConvertMillimetersToFeet(SourceType.Width).ToString();
                string thickness = Unit.ConvertMillimetersToFeet(SourceType.Thickness).ToString();
                string height    = Unit.ConvertMillimetersToFeet(SourceType.Height).ToString();

                fullSizeInfo = string.Format("{0}x{1}x{2}", width, thickness, height);
            }
            else if (Get.PritezaSettings.CurrentUserSettings.CurrentUnit == Unit.mm)
            {
                fullSizeInfo = string.Format("{0}x{1}x{2}", Math.Round(SourceType.Width), Math.Round(SourceType.Thickness), Math.Round(SourceType.Height));
            }
            else
            {
                fullSizeInfo = string.Format("{0}x{1}x{2}", Math.Round(SourceType.Width / 10, 1), Math.Round(SourceType.Thickness / 10, 1), Math.Round(SourceType.Height / 10, 1));
            }

            // The user's default sorting decides what Text2 shows: the brand line for name, type
            // and brand sorting, and the size or polygon count for those sortings. Any other value
            // leaves Text2 unchanged.
            switch (Get.PritezaSettings.CurrentUserSettings.DefaultRoomElementSortingType)
                {
                    case RoomElementSortingTypes.ByName:
                    case RoomElementSortingTypes.ByType:
                    case RoomElementSortingTypes.ByBrand:
                        Text2 = brandInfo;
                        break;

                    case RoomElementSortingTypes.ByDimensions:
                        Text2 = fullSizeInfo;
                        break;

                    case RoomElementSortingTypes.ByPolygonCount:
                        Text2 = PoligonsQuantity.ToString();
                        break;
                    default:
                        break;
                }
        }

        /// <summary>
        /// Stays 0 for murals and for items that have neither a room object nor a group object.
        /// </summary>
        public long PoligonsQuantity { get; private set; }

        public string Text1
        {
            get { return m_text1; }
            set { SetValue(ref m_text1, value, nameof(Text1)); }
        }

        public string Text2
        {
            get { return m_text2; }
            set { SetValue(ref m_text2, value, nameof(Text2)); }
        }
        
        public string Text3
        {
            get { return m_text3; }
            set { SetValue(ref m_text3, value, nameof(Text3)); }
        }

        public bool CollapseImage
        {
            get { return m_collapseImage; }
            set { SetValue(ref m_collapseImage, value, nameof(CollapseImage)); }
        }

        public ImageSource Thumbnail
        {
            get { return m_thumbnail; }
            set { SetValue(ref m_thumbnail, value, nameof(Thumbnail)); }
        }

        public string SourceTypeText { get; set; }

        public string Name
        {
            get { return m_name; }
            set { SetValue(ref m_name, value, nameof(Name)); }
        }
        public RoomElementItem ParentElement { get; set; }
              
        public RoomElement SourceType { get; set; }

        public bool IsExpandedItem
        {
            get { return m_isExpandedItem; }
            set { SetValue(ref m_isExpandedItem, value, nameof(IsExpandedItem)); }
        }

        public bool ShowVisibuilityIcon
        {
            get { return m_showVisibuilityIcon; }
            set { SetValue(ref m_showVisibuilityIcon, value, nameof(ShowVisibuilityIcon)); }
        }

        public ImageSource VisibuilityIcon
        {
            get { return m_visibuilityIcon; }
            set { SetValue(ref m_visibuilityIcon, value, nameof(VisibuilityIcon)); }
        }

        public bool IsSelectedItem
        {
            get { return m_isSelected; }
            set { SetValue(ref m_isSelected, value, nameof(IsSelectedItem)); }
        }

        /// <summary>
        /// The icon is assigned before the flag, so VisibuilityIcon is refreshed on every
        /// assignment, even when the value does not change. A hidden item gets m_imageVisible,
        /// loaded from the visibilityOff icon, and a shown item gets m_imageNotVisible. Both icons
        /// are static and loaded once, so all items share them.
        /// </summary>
        public bool IsHidden
        {
            get { return m_isHidden; }
            set
            {
                if (m_imageVisible == null)
                {
                    m_imageVisible = Get.SkinManager.GetIconById("Menu\\visibilityOff.ico", 32).ToImageSource();
                    m_imageNotVisible = Get.SkinManager.GetIconById("Menu\\visibilityOn.ico", 32).ToImageSource();
                }

                VisibuilityIcon = value ? m_imageVisible : m_imageNotVisible;

                SetValue(ref m_isHidden, value, nameof(IsHidden));
            }
        }

        /// <summary>
        /// Returns the live collection, the same instance as ChildrenElements.
        /// </summary>
        public ObservableCollection<RoomElementItem> GetChildren()
        {
            return m_childrenElements;
        }

        public void AddChild(RoomElementItem child)
        {
            m_childrenElements.Add(child);
        }

        public void AddChildren(ObservableCollection<RoomElementItem> children)
        {
            foreach (var child in children)
            {
                m_childrenElements.Add(child);
            }
        }

        public void RemoveChildren()
        {
            m_childrenElements.Clear();
        }

        public ObservableCollection<RoomElementItem> ChildrenElements
        {
            get { return m_childrenElements; }
            // Replacing the collection goes around SetValue, and later AddChild, AddChildren and
            // RemoveChildren calls work on the new instance.
            set { m_childrenElements = value; }
        }

        public SanitaryCategory SaniCategory { get; internal set; }

        /// <summary>
        /// Read by InitializeMembers to decide whether the hidden state comes from the children.
        /// </summary>
        public IDMTypeKeys? IDMTypeKey { get; internal set; }

        public bool IsVirtualGroup { get; private set; }

        /// <summary>
        /// Items with a source rank before those without. Among items with a source, murals come
        /// before room objects, which come before groups, and items of the same kind sort by
        /// ascending InternalID, so room objects with InternalID 5 and 9 compare as -1. A null
        /// other throws when its SourceType is read.
        /// </summary>
        public int CompareTo(RoomElementItem other)
        {
            if (SourceType == null && other.SourceType != null)
            {
                return 1;
            }
            if (SourceType != null && other.SourceType == null)
            {
                return -1;
            }
            if (SourceType == null && other.SourceType == null)
            {
                return 0;
            }

            if (SourceType is Mural && other.SourceType is RoomObject)
            {
                return -1;
            }
            if (SourceType is Mural && other.SourceType is GroupObject)
            {
                return -1;
            }
            if (SourceType is RoomObject && other.SourceType is Mural)
            {
                return 1;
            }
            if (SourceType is RoomObject && other.SourceType is GroupObject)
            {
                return -1;
            }

            if (SourceType is GroupObject && other.SourceType is Mural)
            {
                return 1;
            }
            if (SourceType is GroupObject && other.SourceType is RoomObject)
            {
                return 1;
            }

            // Pairs of the same kind, and sources outside the three known kinds, reach this
            // InternalID comparison.
            if (SourceType.InternalID < other.SourceType.InternalID)
            {
                return -1;
            }
            if (SourceType.InternalID > other.SourceType.InternalID)
            {
                return 1;
            }

            return 0;
        }

        /// <summary>
        /// Drops the references this item holds, disposes every descendant through
        /// RemoveChildrenElements and then empties its own child list.
        /// </summary>
        public void Dispose()
        {
            Thumbnail = null;
            SourceType = null;
            ParentElement = null;
            m_roomObject = null;
            m_mural = null;
            m_groupObject = null;
            if (ChildrenElements != null)
            {
                RemoveChildrenElements(this);
                ChildrenElements.Clear();
            }
        }

        /// <summary>
        /// Works depth first: a child's own children are disposed before the child itself, whose
        /// Dispose then clears its own list.
        /// </summary>
        private void RemoveChildrenElements(RoomElementItem roomElement)
        {
            foreach (RoomElementItem item in roomElement.ChildrenElements)
            {
                if (item.ChildrenElements != null && item.ChildrenElements.Count > 0)
                {
                    RemoveChildrenElements(item);
                }
                item.Dispose();
            }
        }
    }
}
