/*
 * Base type for one section of a wall tile board: it keeps a height made of a height type and an
 * absolute value clamped to 0..10000, an unavailable flag, the geometry regions that make up the
 * section and a custom starting point, while subclasses supply height, region creation, cloning
 * and fixup through virtual members. Bounds, the combined shape and IsValid are derived from the
 * collected regions. The deserialization constructor also accepts a stream with an m_type entry;
 * it parks those values in the readonly m_temp fields, and ConvertToConcreteSection then turns
 * them into a TilingSection or MaterialSection.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Priteza.Datamodel.Materials;
using Priteza.Datamodel.Regions;
using Priteza.Datamodel.Tiles.Tiling;
using Priteza.Datamodel.Util;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;

namespace Priteza.Datamodel.Tiling.Boards
{
    [Serializable]
    public class WallTileBoardSection : ISerializable
    {
        /// <summary>
        /// Upper clamp for AbsoluteHeight; larger values are stored as this limit.
        /// </summary>
        public const double MAXIMUM_SECTION_HEIGHT = 10000;
        public const double MINIMUM_SECTION_HEIGHT = 0;

        /// <summary>
        /// Static, so one switch governs every section's EqualsTo; when false, any two sections of
        /// the same runtime type compare equal regardless of height.
        /// </summary>
        public static bool EqualsCompareHeights = true;

        /// <summary>
        /// The m_temp fields are filled only by the deserialization constructor when the stream has
        /// an m_type entry; ConvertToConcreteSection reads them to build a TilingSection or
        /// MaterialSection.
        /// </summary>
        private readonly double m_tempHeight;
        private readonly float m_tempHorizStartingPoint;
        private readonly JointSettings m_tempJointSettings;
        private readonly RegionMaterial m_tempMaterial;
        private readonly double m_tempTextureAngle;
        private readonly List<int> m_tempTileIndices;
        private readonly TilingSchema m_tempTilingSchema;
        private readonly WBSectionType m_tempType;
        private readonly WBVerticalAlignPoint m_tempVertAlignPoint;
        private readonly float m_tempVertStartingPoint;

        private double m_absoluteHeight;
        private bool m_isUnavailable;

        internal WallTileBoardSection()
        {
        }

        /// <summary>
        /// Regions making up the section; GetBounds, GetShape and IsValid all derive from this
        /// list, and ClearSectionRegions empties it together with ChangedRegions.
        /// </summary>
        public List<Region> SectionRegions { get; } = new List<Region>();
        public List<Region> ChangedRegions { get; } = new List<Region>();
        /// <summary>
        /// Defaults to Point2D.NaN, the same value used when a deserialized stream has no
        /// CustomStartingPoint entry.
        /// </summary>
        public Point2D CustomStartingPoint { get; set; } = Point2D.NaN;

        /// <summary>
        /// Heights count as equal within 0.00001, so 100 and 100.000005 match while 100 and
        /// 100.0001 do not; subclasses can extend the check.
        /// </summary>
        public virtual bool EqualsTo(WallTileBoardSection section)
        {
            if (section == null)
                return false;
            if (GetType() != section.GetType())
                return false;

            if (EqualsCompareHeights)
            {
                if (Math.Abs(AbsoluteHeight - section.AbsoluteHeight) > 0.00001)
                    return false;

                if (HeightType != section.HeightType)
                    return false;
            }
            return true;
        }

        /// <summary>
        /// When true, GetObjectData leaves out SectionRegions, and reading such data yields an
        /// empty region list.
        /// </summary>
        internal bool IsPortableSerialization { get; set; }

        public void ClearSectionRegions()
        {
            SectionRegions.Clear();
            ChangedRegions.Clear();
        }

        /// <summary>
        /// Null throws; a region already in the list by List.Contains equality is not added twice.
        /// </summary>
        public void AddSectionRegion(Region region)
        {
            if (region == null)
                throw new ArgumentNullException(nameof(region));
            if (!SectionRegions.Contains(region))
                SectionRegions.Add(region);
        }

        /// <summary>
        /// Base returns null; concrete sections override this to build their region.
        /// </summary>
        public virtual Region CreateRegion(WallBoardOrientation orientation, bool reversedSurface)
        {
            return null;
        }

        public double AbsoluteHeight
        {
            get { return m_absoluteHeight; }
            // NaN throws; other values are clamped into 0..MAXIMUM_SECTION_HEIGHT, so -5 becomes 0
            // and 12000 becomes 10000.
            set
            {
                if (double.IsNaN(value))
                    throw new ArgumentOutOfRangeException(nameof(value));

                if (value < 0)
                    m_absoluteHeight = 0;
                else if (value > MAXIMUM_SECTION_HEIGHT)
                    m_absoluteHeight = MAXIMUM_SECTION_HEIGHT;
                else
                    m_absoluteHeight = value;
            }
        }

        /// <summary>
        /// Base returns 0; IsValid relies on overrides for a real height.
        /// </summary>
        public virtual double GetHeight(double wallHeight, WallBoardOrientation orientation)
        {
            return 0;
        }

        public virtual WallTileBoardSection Clone()
        {
            return null;
        }

        private WBSectionHeightType m_heightType = WBSectionHeightType.Tile;

        public WBSectionHeightType HeightType
        {
            get => m_heightType;
            set => m_heightType = value;
        }

        public bool IsUnavailable
        {
            get => m_isUnavailable;
            set => m_isUnavailable = value;
        }

        /// <summary>
        /// Default section: the given material with texture angle 0 and a Fill height type, so
        /// IsValid always accepts it.
        /// </summary>
        public static WallTileBoardSection GetDefaultSection(RegionMaterial defaultMaterial)
        {
            return new MaterialSection(defaultMaterial, 0) { HeightType = WBSectionHeightType.Fill };
        }

        public virtual void PerformFixup(WallBoardOrientation orientation)
        {
        }

        public void SetHeight(WBSectionHeightType heightType, double absoluteHeight)
        {
            HeightType = heightType;
            AbsoluteHeight = absoluteHeight;
        }

        /// <summary>
        /// Unions the bounds of every region; with no regions an empty Rectangle2D is returned.
        /// </summary>
        public Rectangle2D GetBounds()
        {
            Rectangle2D b = null;
            foreach (Region region in SectionRegions)
            {
                Rectangle2D rcCur = region.Area.GetBounds();
                // The first bounds are copied so that later Add calls grow a separate rectangle
                // and not the object returned for the first region.
                if (b == null)
                    b = new Rectangle2D(rcCur.X, rcCur.Y, rcCur.Width, rcCur.Height);
                else
                    b.Add(rcCur);
            }

            return b ?? new Rectangle2D();
        }

        /// <summary>
        /// Appends each region area into one GeneralPath in list order; an empty list gives an
        /// empty path.
        /// </summary>
        public Shape GetShape()
        {
            GeneralPath shape = new GeneralPath();

            foreach (Region region in SectionRegions)
            {
                shape.Append(region.Area, false);
            }

            return shape;
        }

        public bool IsValid(WallBoardOrientation orientation)
        {
            // Fill and Tile heights are accepted without any geometry check.
            if (HeightType == WBSectionHeightType.Fill)
                return true;
            if (HeightType == WBSectionHeightType.Tile)
                return true;

            Rectangle2D wallGeo = GetBounds();

            // For SymmetricEdges the height counts twice: a GetHeight of 300 needs bounds at least
            // 600 wide and 600 high, while other orientations need only 300.
            double sectionSize = (orientation == WallBoardOrientation.SymmetricEdges ? 2 : 1) * GetHeight(double.MaxValue, orientation);

            //- otestování, zda u stěny nemůžou výšky dlaždic zalézat přes vedlejší roh
            if (sectionSize > wallGeo.Width)
                return false;
            if (sectionSize > wallGeo.Height)
                return false;

            return true;
        }

        internal WallTileBoardSection ConvertToConcreteSection()
        {
            // With neither a tiling schema nor a material there is nothing to build, so null is
            // returned.
            if (m_tempTilingSchema == null && m_tempMaterial == null)
                return null;

            switch (m_tempType)
            {
                // Uni, Border and Sokel become a TilingSection when a schema exists and fall back
                // to a MaterialSection otherwise; the stored height goes through the clamping
                // AbsoluteHeight setter.
                case WBSectionType.Uni:
                case WBSectionType.Border:
                case WBSectionType.Sokel:
                    if (m_tempTilingSchema != null)
                        return new TilingSection(m_tempJointSettings, m_tempTilingSchema, m_tempType)
                        {
                            IsUnavailable = IsUnavailable,
                            AbsoluteHeight = m_tempHeight,
                            HeightType = m_heightType,
                            TilingAlign = GetTilingAlign(m_tempVertAlignPoint),
                            VertStartingPoint = m_tempVertStartingPoint,
                            HorizStartingPoint = m_tempHorizStartingPoint,
                            TileIndices = m_tempTileIndices
                        };
                    return new MaterialSection(m_tempMaterial, m_tempTextureAngle)
                    {
                        IsUnavailable = IsUnavailable,
                        AbsoluteHeight = m_tempHeight,
                        HeightType = m_heightType
                    };
                case WBSectionType.Texture:
                    return new MaterialSection(m_tempMaterial, m_tempTextureAngle)
                    {
                        IsUnavailable = IsUnavailable,
                        AbsoluteHeight = m_tempHeight,
                        HeightType = m_heightType
                    };

                // Empty yields a section only when a material was stored; any other type value
                // throws NotImplementedException.
                case WBSectionType.Empty:
                    if (m_tempMaterial == null)
                        return null;
                    return new MaterialSection(m_tempMaterial, m_tempTextureAngle)
                    {
                        IsUnavailable = IsUnavailable,
                        AbsoluteHeight = m_tempHeight,
                        HeightType = m_heightType
                    };

                default:
                    throw new NotImplementedException();
            }
        }

        /// <summary>
        /// Maps the stored vertical align onto TilingAlignPoint flags; Top and Bottom are combined
        /// with Center, and unknown values fall back to Center alone.
        /// </summary>
        private TilingAlignPoint GetTilingAlign(WBVerticalAlignPoint vertAlign)
        {
            switch (vertAlign)
            {
                case WBVerticalAlignPoint.Top:
                    return TilingAlignPoint.Top | TilingAlignPoint.Center;
                case WBVerticalAlignPoint.Center:
                    return TilingAlignPoint.Center;
                case WBVerticalAlignPoint.Bottom:
                    return TilingAlignPoint.Bottom | TilingAlignPoint.Center;
                default:
                    return TilingAlignPoint.Center;
            }
        }

        protected WallTileBoardSection(SerializationInfo info, StreamingContext context)
        {
            var infoEx = new SerializationInfoEx(info);

            // Base entries; m_absoluteHeight falls back to 1 when it is absent.
            m_heightType = infoEx.GetValue<WBSectionHeightType>("m_heightType");
            m_isUnavailable = infoEx.GetValue<bool>("m_isUnavailable");
            m_absoluteHeight = infoEx.GetValue<double>("m_absoluteHeight", 1);

            // An m_type entry marks a stream carrying the full section settings, which are parked
            // in the readonly m_temp fields.
            if (infoEx.ContainsEntry("m_type"))
            {
                m_tempType = infoEx.GetValue<WBSectionType>("m_type");

                m_tempHeight = infoEx.GetValue<double>("m_height");
                m_tempHorizStartingPoint = infoEx.GetValue<float>("m_horizStartingPoint");

                m_tempJointSettings = infoEx.GetValue<JointSettings>("m_jointSettings");

                m_tempMaterial = null;
                m_tempTextureAngle = 0;
                // m_material and m_textureAngle are found by walking the entries, so when they are
                // absent null and 0 stay without an exception.
                var infoEnumerator = info.GetEnumerator();
                while (infoEnumerator.MoveNext())
                {
                    SerializationEntry entry = infoEnumerator.Current;
                    if (entry.Name == "m_material")
                        m_tempMaterial = (RegionMaterial)entry.Value;
                    else if (entry.Name == "m_textureAngle")
                        m_tempTextureAngle = (double)entry.Value;
                }
                // Without m_material, a Material stored under m_texture is wrapped in a
                // RegionMaterial instead.
                if (m_tempMaterial == null)
                {
                    Material textureMaterial = infoEx.GetValue<Material>("m_texture");
                    if (textureMaterial != null)
                        m_tempMaterial = new RegionMaterial(textureMaterial);
                }
                // Tile indices arrive as an ArrayList and are copied into a typed List<int>, each
                // element cast to int.
                ArrayList indices = infoEx.GetValue<ArrayList>("m_tileIndices");
                m_tempTileIndices = new List<int>();
                foreach (int index in indices)
                {
                    m_tempTileIndices.Add(index);
                }

                m_tempTilingSchema = infoEx.GetValue<TilingSchema>("m_tilingSchema");

                m_tempVertAlignPoint = infoEx.GetValue<WBVerticalAlignPoint>("m_vertAlign");
                m_tempVertStartingPoint = infoEx.GetValue<float>("m_vertStartingPoint");
            }

            // A missing or null SectionRegions entry gives an empty list, so SectionRegions is
            // never null after loading.
            SectionRegions = infoEx.GetValue("SectionRegions", new List<Region>()) ?? new List<Region>();
            CustomStartingPoint = infoEx.GetValue("CustomStartingPoint", Point2D.NaN);
        }

        /// <summary>
        /// Only the base height settings, the flag, the starting point and the regions are written;
        /// no m_temp value is, so data written here never takes the m_type branch on reading.
        /// </summary>
        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("m_absoluteHeight", m_absoluteHeight);
            info.AddValue("m_heightType", m_heightType);
            info.AddValue("m_isUnavailable", m_isUnavailable);

            info.AddValue("CustomStartingPoint", CustomStartingPoint);

            if (!IsPortableSerialization)
                info.AddValue("SectionRegions", SectionRegions);
        }
    }
}
