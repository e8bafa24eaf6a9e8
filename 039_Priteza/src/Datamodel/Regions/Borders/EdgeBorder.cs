/*
 * Builds a border region along a chain of edge profiles and draws it as tiled border pieces. It
 * keeps an ordered list of PlaneEdgeProfile objects, and each profile in the list is pointed back
 * at this border through SetParentBorder. The border's Thickness is taken from the width of the
 * first profile's edge object. UpdateBorders turns BorderPath into a ComplexBorder and maps each
 * single border piece onto a cosmetic region at the same index. It then merges the piece shapes
 * into FullArea. Serialization and deep cloning carry the profile list and the Autocreated flag,
 * but the shallow Clone starts the copy with no profiles.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Priteza.Datamodel.Architect.Edges;
using Priteza.Datamodel.Details.Common;
using Priteza.Datamodel.Util;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Geom2D.Shapes.BorderTools;
using Priteza.Geom2D.Shapes.Tools;

namespace Priteza.Datamodel.Regions.Borders
{
    [Serializable]
    public class EdgeBorder : FreeBorderRegion
    {
        #region Construction & Init
        /// <summary>
        /// Thickness is read from the given profile's edge object width, and that profile becomes
        /// the first entry of the chain and is linked back to this border.
        /// </summary>
        public EdgeBorder(BorderCreationParams cParams, PlaneEdgeProfile profile)
            : base(cParams, true)
        {
            Thickness = profile.EdgeObject.EWidth;
            m_profiles = new List<PlaneEdgeProfile>();
            m_profiles.Add(profile);
            SetAsParentToEdge();
        }

        /// <summary>
        /// UpdateBorders passes this value to ComplexBorder, so tiles on edge borders are never
        /// rotated automatically.
        /// </summary>
        public override bool AutoRotateTiles { get { return false; } }

        public bool Autocreated { get; set; }

        #endregion

        #region Calculations
        /// <summary>
        /// Returns a new list, so callers cannot reorder or change the internal chain. A border
        /// whose profile list is null, for example after deserializing data without the
        /// "m_profiles" key, gives an empty list.
        /// </summary>
        public List<PlaneEdgeProfile> GetProfiles()
        {
            List<PlaneEdgeProfile> result = new List<PlaneEdgeProfile>();
            if (m_profiles != null)
            {
                result.AddRange(m_profiles);
            }

            return result;
        }

        /// <summary>
        /// The list is kept as a chain in which, where possible, each profile follows the profile
        /// whose edge ends where its own edge starts.
        /// </summary>
        private List<PlaneEdgeProfile> m_profiles { get; set; }

        /// <summary>
        /// When the list is empty, a profile is added only if the parent is a WallTileBoardRegion;
        /// otherwise the call does nothing. When the list is not empty, the profile goes right
        /// after the first profile whose Edge.End equals its Edge.Start. If no profile matches, it
        /// goes to the front. For example, with [A(0→1)], adding B(1→2) gives [A, B], and then
        /// adding C(5→0) gives [C, A, B].
        /// </summary>
        public void AddProfile(PlaneEdgeProfile profile)
        {
            if (m_profiles.Count == 0)
            {
                if (ParentRegion is WallTileBoardRegion)
                {
                    m_profiles.Insert(0, profile);
                    profile.SetParentBorder(this);
                }
                return;
            }

            for (int i = 0; i < m_profiles.Count; i++)
            {
                if (m_profiles[i].Edge.End == profile.Edge.Start)
                {
                    m_profiles.Insert(i + 1, profile);
                    profile.SetParentBorder(this);
                    return;
                }
            }

            m_profiles.Insert(0, profile);
            profile.SetParentBorder(this);
        }

        /// <summary>
        /// This only seeds an empty chain and, unlike AddProfile, does not check the parent type.
        /// On a non-empty list it does nothing.
        /// </summary>
        public void SetFirstProfile(PlaneEdgeProfile profile)
        {
            if (m_profiles.Count > 0)
            {
                return;
            }

            m_profiles.Insert(0, profile);
            profile.SetParentBorder(this);
        }

        /// <summary>
        /// The Contains check makes sure only this border's own profiles get their parent link
        /// cleared, so a profile that belongs to another border keeps its link.
        /// </summary>
        public void RemoveProfile(PlaneEdgeProfile profile)
        {
            if (!m_profiles.Contains(profile))
            {
                return;
            }

            m_profiles.Remove(profile);
            profile.SetParentBorder(null);
        }

        public int ProfilesCount => m_profiles.Count;

        public override bool SupportsCornerType => true;

        protected override bool ReverseTilingAngle => CreatingType == CreatingTypes.Center;

        /// <summary>
        /// The clone starts with an empty profile list, so ProfilesCount is 0 and no profile is
        /// shared between the two borders; only the deep clone copies the profiles.
        /// </summary>
        public override Region Clone()
        {
            EdgeBorder clone = (EdgeBorder)base.Clone();
            clone.m_profiles = new List<PlaneEdgeProfile>();
            clone.Autocreated = Autocreated;
            return clone;
        }

        private void SetAsParentToEdge()
        {
            foreach (PlaneEdgeProfile epp in m_profiles)
            {
                epp.SetParentBorder(this);
            }
        }

        /// <summary>
        /// Takes the normal of the first line that ShapeTools extracts from BorderPath and negates
        /// it, then flips it back for Right orientation. If the path yields no lines, the result
        /// stays Vector2D.NaN.
        /// </summary>
        public Vector2D GetNormal()
        {
            Vector2D result = Vector2D.NaN;
            Line2DCollection lines = ShapeTools.CreateLinesFromShape(BorderPath, null, double.NaN);
            if (lines.Count > 0)
            {
                result = -lines[0].GetNormal(true);
                if (Orientation == CreatingTypes.Right)
                {
                    result *= -1;
                }
            }

            return result;
        }
        public void SetBorderClosed(bool closed)
        {
            IsClosedBorder = closed;
        }

        #endregion

        #region TiledBoard

        /// <summary>
        /// After the base invalidation, each profile is asked to Update so it follows the changed
        /// border geometry.
        /// </summary>
        protected override void OnInvalidateArea()
        {
            base.OnInvalidateArea();
            if (m_profiles != null)
            {
                foreach (var profile in m_profiles)
                {
                    profile.Update();
                }
            }
        }

        /// <summary>
        /// The first loop grows CosmeticRegions until it holds at least one region per border
        /// piece, so existing regions are reused by index. For example, 3 pieces and 1 region give
        /// 2 new empty regions, while 3 pieces and 5 regions leave regions 3 and 4 emptied. Each
        /// reused entry is cast to TexturedRegion, so any other region type at that index throws
        /// InvalidCastException.
        /// </summary>
        public override void UpdateBorders()
        {
            if (BorderPath == null)
            {
                return;
            }

            var bd = new ComplexBorder(
                CheckPath(BorderPath),
                IsClosedBorder, CreatingType, CornerType, BorderTS, CornerTS, JointSettings, true, IsInverted, false,
                AutoRotateTiles, Thickness);

            GeneralPath path = new GeneralPath();
            int regionCount = CosmeticRegions.Count;
            if (bd.Borders.Count > regionCount)
            {
                for (int i = 0, iEnd = bd.Borders.Count - regionCount; i < iEnd; i++)
                {
                    CosmeticRegions.Add(new TexturedRegion { FullArea = new Area() });
                }
            }

            int iMax = CosmeticRegions.Count - 1;
            int idx = 0;
            foreach (SingleBorder border in bd.Borders)
            {
                TexturedRegion newBorderArea;
                bool newRegion = false;
                if (idx > iMax)
                {
                    newBorderArea = new TexturedRegion();
                    newRegion = true;
                }
                else
                {
                    newBorderArea = (TexturedRegion)CosmeticRegions[idx];
                }

                // A null entry ends the whole update early, leaving FullArea and any later regions
                // as they were.
                if (newBorderArea == null)
                {
                    return;
                }

                newBorderArea.FullArea = new Area(border.Shape);
                if (newRegion)
                {
                    CosmeticRegions.Add(newBorderArea);
                }

                path.Append(border.Shape, false);
                idx++;
            }

            // Extra regions are emptied rather than removed, so the list keeps its indices for the
            // next update.
            for (int i = bd.Borders.Count; i < CosmeticRegions.Count; i++)
            {
                CosmeticRegions[i].FullArea = new Area();
            }


            // FullArea becomes the combined path of all pieces. A missing FillRegion is created
            // with an empty area, so it exists but covers nothing.
            FullArea = new Area(path);
            if (FillRegion == null)
            {
                FillRegion = new TexturedRegion();
                FillRegion.SetArea(Area.Empty);
            }
        }
        #endregion

        #region ISerializable methods
        protected EdgeBorder(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            var infoEx = new SerializationInfoEx(info);

            // If the "m_profiles" key is missing, the list is null, which is why the other members
            // check m_profiles for null.
            m_profiles = infoEx.GetValue<List<PlaneEdgeProfile>>("m_profiles", default(List<PlaneEdgeProfile>));
            Autocreated = infoEx.GetValue<bool>("Autocreated", false);
        }

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue("m_profiles", m_profiles);
            info.AddValue("Autocreated", Autocreated);
        }
        #endregion

        #region DeepClone methods
        protected override DeepCloneable DeepCloneHelper(IDictionary<DeepCloneable, DeepCloneable> mapDict)
        {
            return new EdgeBorder(this, mapDict);
        }

        /// <summary>
        /// The source list is copied before the loop. Each profile is deep-cloned through mapDict,
        /// so objects shared within one clone operation map to the same copy, and each copy is
        /// relinked to the new border.
        /// </summary>
        protected EdgeBorder(EdgeBorder srcObj, IDictionary<DeepCloneable, DeepCloneable> mapDict)
            : base(srcObj, mapDict)
        {
            // 1. Клонирование коллекции компонентов, элементов класса Edge
            m_profiles = new List<PlaneEdgeProfile>();
            if (srcObj.m_profiles != null)
            {
                foreach (PlaneEdgeProfile epp in new List<PlaneEdgeProfile>(srcObj.m_profiles))
                {
                    var clonedEPP = (PlaneEdgeProfile)epp.DeepClone(mapDict);
                    m_profiles.Add(clonedEPP);
                    clonedEPP.SetParentBorder(this);
                }
            }

            // 2. Копирование атрибутов
            Autocreated = srcObj.Autocreated;
        }
        #endregion

        public override string ToString()
        {
            // Reports the first profile's edge object ID and height, or 0 for both when there is
            // no profile.
            EdgeObject frontObject = m_profiles == null || m_profiles.Count == 0 ? null : m_profiles[0].EdgeObject;
            uint profileId = frontObject == null ? 0 : frontObject.EdgeObjectID;
            double profileHeight = frontObject == null ? 0 : frontObject.EHeigth;
            return $"{InternalID}; {GetType().Name}; Parent:{ParentRegion?.InternalID.ToString() ?? "NULL"}; ProfileId:{profileId}; ProfileHeight:{profileHeight}";
        }
    }
}
