/*
 * Builds the lights explorer's item list from the document's sun and lights, either as a flat list
 * or grouped under generated root items, and then reorders it by the user's sorting setting.
 * GetLightItems drives the process. In grouped mode each light goes through GetRootItem, which
 * matches it against existing roots with IsRootSuitable, or creates a new root whose key comes
 * from GetTag and whose label comes from GetRootName. GetTag and IsRootSuitable must agree on the
 * same key for each kind of light. A static dictionary keyed by root name keeps each root's
 * expanded state across rebuilds. UpdateRootState writes to it and Clear empties it.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Edges;
using Priteza.Datamodel.Architect.Lights;
using Priteza.Datamodel.Common;
using Priteza.Datamodel.Regions;
using Priteza.Datamodel.Regions.Borders;
using Priteza.Datamodel.Priteza.Datamodel.Tiles;
using Priteza.Framework;
using Priteza.Utils.WPF;
using WPFControls.LightsExplorer;
using WPFControls.Utils;

namespace WPFControls.Explorers.LightsExplorer
{
    /// <summary>
    /// Represents a LightItem's manager
    /// </summary>
    public class LightItemManager
    {
        /// <summary>
        /// Numbers the "chain" roots in creation order. GetLightItems resets it to 1 on each build,
        /// so the first container group of a build is always "CHAIN 1".
        /// </summary>
        private static int m_chainIndex = 1;
        /// <summary>
        /// Numbers the free edge profile roots the same way as the chain counter, and is reset on
        /// each build.
        /// </summary>
        private static int m_edgeProfileIndex = 1;
        /// <summary>
        /// Expanded state of root nodes, keyed by their display name. Because names such as "CHAIN
        /// 2" come from the counters, a stored state attaches to whichever group gets that name in
        /// the next build.
        /// </summary>
        private static Dictionary<string, bool> m_stateOfRootNodes = new Dictionary<string, bool>();
        /// <summary>
        /// Returns <see cref="LightItem"/> collection
        /// </summary>
        /// <returns><see cref="LightItem"/> collection</returns>
        public static ObservableCollection<LightItem> GetLightItems()
        {
            // The counters must be reset before any root is created; otherwise the names would
            // keep growing across rebuilds and no longer match the keys stored in
            // m_stateOfRootNodes.
            m_chainIndex = 1;
            m_edgeProfileIndex = 1;
            ObservableCollection<LightItem> result = new ObservableCollection<LightItem>();
            var sun = Get.Document.Sun;
            LightItem sunItem = new LightItem(null, sun, GetImage(sun));
            var sunImage = WpfImageUtils.ToImageSource(Get.SkinManager.GetIconById(@"RoomEditor\Group_3D.ico", 32));
            List<Light> lightSources = new List<Light>();
            // The direct cast requires the document's light collection to actually be a
            // List<Light>; any other collection type throws InvalidCastException here.
            foreach (Light light in (List<Light>)Get.Document.Lights)
            {
                lightSources.Add(light);
            }
            // Lights are listed in reverse of the document's order, both in grouped and in flat
            // mode.
            lightSources.Reverse();
            // In grouped mode the sun stays a standalone root, and every other light is placed
            // under a root shared with lights of the same kind or container.
            if (Get.PritezaSettings.CurrentUserSettings.GroupLightInSideExplorer)
            {
                sunItem.IsRootItem = true;
                result.Add(sunItem);
                ObservableCollection<LightItem> rootNodes = new ObservableCollection<LightItem>();
                foreach (Light light in lightSources)
                {
                    // GetRootItem either returns an existing root from rootNodes or builds a new
                    // one that is not yet in the list. That is why the Contains check below is
                    // needed before adding it.
                    LightItem rootItem = GetRootItem(light, rootNodes);
                    LightItem item = new LightItem(rootItem, light, GetImage(light));
                    rootItem.ChildrenElements.Add(item);
                    // The root's members are re-initialized after each child is added, so its
                    // displayed data reflects the current set of children.
                    rootItem.InitializeMembers(true);
                    if (!rootNodes.Contains(rootItem))
                    {
                        rootNodes.Add(rootItem);
                    }
                }
                // Collapses trivial groups. A root with two or more children is shown itself,
                // while a root with exactly one child is replaced by that child, which becomes the
                // root item. Example: one spot light and three portal lights produce the spot
                // light item directly plus a "PORTAL_LIGHTS" root holding three children.
                foreach (LightItem obj in rootNodes)
                {
                    LightItem res = null;
                    if (obj.ChildrenElements.Count > 1)
                        res = obj;
                    // A root always has at least one child here, because every root is created for
                    // a light that is then added to it. So one of the two branches applies.
                    if (obj.ChildrenElements.Count == 1)
                        res = obj.ChildrenElements[0];
                    if (res != null)
                    {
                        res.IsRootItem = true;
                        result.Add(res);
                    }
                }
            }
            else
            {
                // In flat mode every item has a null parent and none is marked as a root.
                result.Add(sunItem);
                foreach (Light light in lightSources)
                {
                    ImageSource image = GetImage(light);
                    LightItem item = new LightItem(null, light, image);
                    result.Add(item);
                }
            }

            // The sort runs in both modes. It only reorders the items already in result and never
            // adds or removes any.
            Sort(result);
            return result;
        }
        /// <summary>
        /// This method returns light item's root 
        /// </summary>
        /// <param name="light">Light</param>
        /// <param name="result">result collection</param>
        /// <returns>light item's root</returns>
        private static LightItem GetRootItem(Light light, ObservableCollection<LightItem> result)
        {
            LightItem rootItem;
            // This is a linear search that returns the first matching root, so the cost grows with
            // lights times roots.
            foreach (LightItem root in result)
            {
                if (IsRootSuitable(light, root.Tag)) return root;
            }
            // A group root has no source object and no image. It is identified only by its Tag,
            // which is the grouping key.
            rootItem = new LightItem(null, null, null);
            // GetRootName advances a counter for chain and free edge profile roots, so it is
            // called only when a new root is really created.
            rootItem.Name = GetRootName(light);
            // Restores the expanded state that UpdateRootState saved for a root of the same name.
            // A name without a stored state keeps the LightItem's default.
            if (m_stateOfRootNodes.ContainsKey(rootItem.Name))
                rootItem.IsExpandedItem = m_stateOfRootNodes[rootItem.Name];
            rootItem.CanEditItem = true;
            rootItem.ChildrenElements = new ObservableCollection<LightItem>();
            rootItem.Tag = GetTag(light);
            return rootItem;
        }
        /// <summary>
        /// This method specifies whether roottag object and light is for the same root.
        /// </summary>
        /// <param name="light">Light</param>
        /// <param name="tagObject">tag object</param>
        /// <returns>true if light and object is for same root</returns>
        private static bool IsRootSuitable(Light light, object tagObject)
        {
            // Roots are created with a tag from GetTag, so a null tag never matches any light.
            if (tagObject == null) return false;
            if (light.Container != null)
            {
                // The tag is typed as object, so == compares references here. Lights belong to the
                // same chain group only if they share the very same container instance.
                return light.Container == tagObject;
            }
            else
            {
                EdgeProfileLightContainer edgeLight;
                LightTyps lightTyp;
                // Edge profile lights are matched in three ways. Planar profiles on a region
                // border share a single group tagged EdgeLight. Other planar profiles are grouped
                // by their EdgeBorder. Non-planar profiles are grouped by their edge object's
                // EdgeObjectID.
                if ((edgeLight = light as EdgeProfileLightContainer) != null)
                {
                    PlaneEdgeProfile edgeProfile;
                    if ((edgeProfile = edgeLight.EdgeProfile as PlaneEdgeProfile) != null)
                    {
                        EdgeBorder firstBorder;
                        if ((firstBorder = tagObject as EdgeBorder) != null)
                        {
                            var edge = edgeLight.EdgeProfile.Edge;
                            return edgeProfile.EdgeBorder == firstBorder;
                        }
                        else if (tagObject is LightTyps LIghtType)
                        {
                            // This mirrors GetTag, where a planar profile on a region border gets
                            // the EdgeLight tag instead of its border.
                            if (edgeProfile.EdgeBorder.IsRegionBorder && LIghtType == LightTyps.EdgeLight)
                            {
                                return true;
                            }
                            return false;
                        }
                    }
                    else
                    {
                        EdgeObject objectOwner;
                        if ((objectOwner = tagObject as EdgeObject) != null)
                        {
                            // Compares IDs instead of references, so edge objects that EdgeManager
                            // returns as different instances with the same ID still end up in one
                            // group.
                            return EdgeManager.GetEdgeObject(edgeLight.EdgeProfile.Edge).EdgeObjectID == objectOwner.EdgeObjectID;
                        }
                    }
                    return false;
                }
                else if (tagObject is LightTyps LIghtType)
                {
                    // Lights without a container or edge profile are grouped by kind. The type
                    // tests here must classify each light the same way GetTag does; otherwise a
                    // light would never match its own root and would create a fresh root every
                    // time.
                    lightTyp = (LightTyps)LIghtType;
                    if (light is PortalLight)
                    {
                        return (lightTyp == LightTyps.PortalLight);
                    }
                    else if (light is RoomObjectLight)
                    {
                        return (lightTyp == LightTyps.RoomObjectLight);
                    }
                    else
                    {
                        if (light is SpotLight)
                        {
                            return lightTyp == LightTyps.SpotLight;
                        }
                        else
                        {
                            // Any light that is none of the specific kinds falls into the point
                            // light group.
                            if (lightTyp == LightTyps.PointLight)
                            {
                                return true;
                            }
                            return false;
                        }
                    }
                }
                return false;
            }
        }
        /// <summary>
        /// This method returns light item's tag.
        /// </summary>
        /// <param name="light">Light</param>
        /// <returns>tag object</returns>
        private static object GetTag(Light light)
        {
            // Produces the grouping key that IsRootSuitable later compares against. The key is the
            // container for chained lights, an EdgeBorder, an EdgeObject or the EdgeLight value
            // for edge profile lights, and a LightTyps value for every other kind.
            if (light.Container != null)
            {
                return (object)light.Container;
            }
            else
            {
                {
                    EdgeProfileLightContainer edgeLight;
                    if ((edgeLight = light as EdgeProfileLightContainer) != null)
                    {
                        PlaneEdgeProfile edgeProfile;
                        if ((edgeProfile = edgeLight.EdgeProfile as PlaneEdgeProfile) != null)
                        {
                            // All planar profiles on region borders share the EdgeLight key.
                            // Profiles on other borders are keyed by their own border, so each of
                            // those borders gets its own root.
                            if (edgeProfile.EdgeBorder.IsRegionBorder)
                            {
                                return LightTyps.EdgeLight;
                            }
                            else
                            {
                                return edgeProfile.EdgeBorder;
                            }
                        }
                        else
                        {
                            // Non-planar edge profiles are keyed by the edge object that
                            // EdgeManager resolves for the profile's edge.
                            return EdgeManager.GetEdgeObject(edgeLight.EdgeProfile.Edge);

                        }
                    }
                    else if (light is PortalLight)
                    {
                        return LightTyps.PortalLight;
                    }
                    else if (light is SpotLight)
                    {
                        return LightTyps.SpotLight;
                    }
                    else if (light is RoomObjectLight)
                    {
                        return LightTyps.RoomObjectLight;
                    }
                    else
                    {
                        return LightTyps.PointLight;
                    }
                }
            }
        }
        /// <summary>
        /// This method returns light item's root name.
        /// </summary>
        /// <param name="light">Light</param>
        /// <returns>root name</returns>
        private static string GetRootName(Light light)
        {
            if (light.Container != null)
            {
                // Each new chain root takes the next number, for example "CHAIN 1", then "CHAIN 2"
                // for the second distinct container met in the reversed light order.
                return FrameworkStrings.CHAIN + " " + m_chainIndex++;
            }
            else
            {
                {
                    EdgeProfileLightContainer edgeLight;
                    if ((edgeLight = light as EdgeProfileLightContainer) != null)
                    {
                        PlaneEdgeProfile edgeProfile;
                        if ((edgeProfile = edgeLight.EdgeProfile as PlaneEdgeProfile) != null)
                        {
                            if (edgeProfile.EdgeBorder.IsRegionBorder)
                            {
                                // Region border profiles share one unnumbered root, matching their
                                // shared EdgeLight key.
                                return FrameworkStrings.EDGE_PROFILE;
                            }
                            else
                            {
                                // Free profiles get numbered names from one counter shared by
                                // planar and non-planar ones, so the numbering interleaves across
                                // both kinds.
                                return FrameworkStrings.FREE_EDGE_PROFILE + " " + m_edgeProfileIndex++;
                            }
                        }
                        else
                        {
                            return FrameworkStrings.FREE_EDGE_PROFILE + " " + m_edgeProfileIndex++;
                        }
                    }
                    else if (light is PortalLight)
                    {
                        return FrameworkStrings.PORTAL_LIGHTS;
                    }
                    else if (light is SpotLight)
                    {
                        return FrameworkStrings.SPOT_LIGHTS;
                    }
                    else if (light is RoomObjectLight)
                    {
                        return FrameworkStrings.OBJECT_LIGHTS;
                    }
                    else
                    {
                        return FrameworkStrings.POINT_LIGHTS;
                    }
                }
            }
        }
        /// <summary>
        /// This method sorts light item's by setting for sorting criteria.
        /// </summary>
        /// <param name="result">result</param>
        private static void Sort(ObservableCollection<LightItem> result)
        {
            // With the default setting the order built by GetLightItems is kept unchanged.
            if (Get.PritezaSettings.CurrentUserSettings.DefaultEdgeSortingType == EdgeSortingTypes.Default) return;
            List<LightItem> itemsList = new List<LightItem>();
            GetItems<Sun>(result);
            switch (Get.PritezaSettings.CurrentUserSettings.DefaultEdgeSortingType)
            {
                case EdgeSortingTypes.ClicksOrder:
                    {
                        // For ClicksOrder the target order is: sun, plain point lights, portal,
                        // spot, room object, and then edge profile lights. Root items are
                        // classified by their first child.
                        itemsList.AddRange(GetItems<Sun>(result));
                        itemsList.AddRange(GetLightItems(result));
                        itemsList.AddRange(GetItems<PortalLight>(result));
                        itemsList.AddRange(GetItems<SpotLight>(result));
                        itemsList.AddRange(GetItems<RoomObjectLight>(result));
                        itemsList.AddRange(GetItems<EdgeProfileLightContainer>(result));
                    }; break;
            }

            // Each pass moves the i-th target item to position i, so after the loop the listed
            // items fill the front in target order. Any item that matched no category stays behind
            // them. Example: with items [Spot, Sun, Point], the passes yield [Sun, Spot, Point]
            // and then [Sun, Point, Spot].
            for (int i = 0; i < itemsList.Count; i++)
            {
                result.Move(result.IndexOf(itemsList[i]), i);
            }
        }
        /// <summary>
        /// This method returns common light.
        /// </summary>
        /// <param name="items">items list</param>
        /// <returns> list of common light</returns>
        private static List<LightItem> GetLightItems(ObservableCollection<LightItem> items)
        {
            List<LightItem> result = new List<LightItem>();
            foreach (LightItem item in items)
            {
                AbstractChild curChild = item.SourceType;
                // A group root has no source, so its first child stands for the whole group.
                // Grouping puts only lights of one kind under a root, so the first child
                // represents all of them.
                if (item.SourceType == null && item.ChildrenElements != null && item.ChildrenElements.Count > 0)
                    curChild = item.ChildrenElements[0].SourceType;
                if (curChild != null && curChild is Light)
                {
                    // Keeps only lights that are none of the four specific subtypes, which are the
                    // ones shown as plain point lights.
                    if (!(curChild is PortalLight) && !(curChild is SpotLight) && !(curChild is RoomObjectLight) && !(curChild is EdgeProfileLightContainer))
                    {
                        result.Add(item);
                    }
                }
            }
            return result;
        }
        /// <summary>
        /// This method returns the list of items by specifying sorting criteria.
        /// </summary>
        /// <typeparam name="T">type of specify light</typeparam>
        /// <param name="items">items list</param>
        /// <returns>list of matching items</returns>
        private static List<LightItem> GetItems<T>(ObservableCollection<LightItem> items)
        {
            List<LightItem> result = new List<LightItem>();
            foreach (LightItem item in items)
            {
                // Root items are classified through their first child, and leaf items through
                // their own source. A root's null source never passes the second test, so an item
                // is added at most once.
                if (item.SourceType == null)
                {
                    if (item.ChildrenElements != null && item.ChildrenElements.Count > 0)
                    {
                        if (item.ChildrenElements[0].SourceType is T)
                        {
                            result.Add(item);
                        }
                    }
                }
                if (item.SourceType is T)
                {
                    result.Add(item);
                }
            }
            return result;
        }
        /// <summary>
        /// This method updates the state of root nodes.
        /// </summary>
        /// <param name="name">name of node</param>
        /// <param name="state">node state</param>
        internal static void UpdateRootState(string name, bool state)
        {
            // Adds the key on first use and overwrites the value later. GetRootItem reads it back
            // by root name on the next build.
            if (!m_stateOfRootNodes.ContainsKey(name))
            {
                m_stateOfRootNodes.Add(name, state);
            }
            m_stateOfRootNodes[name] = state;
        }
        /// <summary>
        /// This method clears items state.
        /// </summary>
        public static void Clear()
        {
            // Forgets all saved expanded states, so roots built afterwards fall back to the
            // LightItem default.
            m_stateOfRootNodes.Clear();
        }
        /// <summary>
        /// This method returns image source for specified for sun or light.
        /// </summary>
        /// <param name="curLight">sun or light</param>
        /// <returns>image source</returns>
        public static ImageSource GetImage(AbstractChild curLight)
        {
            Icon Icon = null;
            Sun sun = curLight as Sun;
            Light light = curLight as Light;
            // The icon is chosen by light kind, and each kind has an "_off" variant used when the
            // light is disabled. The sun instead uses its Visible flag.
            if (light != null)
            {
                PortalLight portalLight = curLight as PortalLight;
                SpotLight spotLight = curLight as SpotLight;
                RoomObjectLight roomObjectLight = curLight as RoomObjectLight;
                EdgeProfileLightContainer edgeProfileLight = curLight as EdgeProfileLightContainer;

                if (portalLight != null)
                {
                    Icon = light.IsEnabled ? Get.SkinManager.GetIconById(@"LevelEditor\PortalLight_small.ico", 32) : Get.SkinManager.GetIconById(@"LevelEditor\PortalLight_small_off.ico", 32);
                }
                else
                {
                    if (spotLight != null)
                    {
                        Icon = light.IsEnabled ? Get.SkinManager.GetIconById(@"LevelEditor\SpotLight_small.ico", 32) : Get.SkinManager.GetIconById(@"LevelEditor\SpotLight_small_off.ico", 32); ;
                    }
                    else
                    {
                        if (roomObjectLight != null)
                        {
                            // A room object light prefers the thumbnail of its room object. Only
                            // when that gives null does it fall back to the spot light icons.
                            ImageSource result = GetImage(roomObjectLight.RoomObject);
                            if (result != null) return result;
                            Icon = light.IsEnabled ? Get.SkinManager.GetIconById(@"LevelEditor\SpotLight_small.ico", 32) : Get.SkinManager.GetIconById(@"LevelEditor\SpotLight_small_off.ico", 32); ;
                        }
                        else
                        {
                            if (edgeProfileLight != null)
                            {
                                Icon = light.IsEnabled ? Get.SkinManager.GetIconById(@"LevelEditor\Light_small.ico", 32)
                                                                                               : Get.SkinManager.GetIconById(@"LevelEditor\Light_small_off.ico", 32);
                            }
                            else
                            {
                                Icon = light.IsEnabled ? Get.SkinManager.GetIconById(@"LevelEditor\Light_small.ico", 32) : Get.SkinManager.GetIconById(@"LevelEditor\Light_small_off.ico", 32);
                            }
                        }
                    }
                }
            }
            else if (sun != null)
            {
                Icon = sun.Visible ? Get.SkinManager.GetIconById(@"LevelEditor\Sun.ico", 32) : Get.SkinManager.GetIconById(@"LevelEditor\Sun_off.ico", 32);
            }
            else
            {
                // Any object that is neither a Light nor a Sun has no icon.
                return null;
            }
            // Converts the GDI icon into a WPF BitmapSource at the icon's 32 pixel size; the
            // temporary bitmap and its GDI handle are released after copying.
            return ImageUtils.IconToImageSource(Icon);
        }
        /// <summary>
        /// This method returns image source for specified RoomObject.
        /// </summary>
        /// <param name="roomObj">RoomObject</param>
        /// <returns>image source</returns>
        private static ImageSource GetImage(RoomObject roomObj)
        {
            // Returns null when there is no sanitary object or its thumbnail file does not exist
            // on disk. The caller then falls back to a stock icon.
            if (roomObj.SanitaryObject == null) return null;
            if (!System.IO.File.Exists(roomObj.SanitaryObject.ThumbnailFileName)) return null;
            return WpfImageUtils.ToImageSource(Priteza.Framework.Util.ImageUtil.DecodeVsJpeg(roomObj.SanitaryObject.ThumbnailFileName, true));
        }
        /// <summary>
        /// This enum represents a light's types.
        /// </summary>
        private enum LightTyps
        {
            /// <summary>
            /// These values are the grouping keys for lights grouped by kind. GetTag returns them
            /// boxed as the root's Tag, and IsRootSuitable unboxes them with a type pattern.
            /// </summary>
            PointLight = 1,
            PortalLight = 2,
            SpotLight = 3,
            RoomObjectLight = 4,
            EdgeLight = 5
        }
    }
}
