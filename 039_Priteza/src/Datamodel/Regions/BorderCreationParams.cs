/*
 * Carries the nine inputs of a border build as one immutable value: the path, the corner and
 * creating types, three flags, the joint settings and separate tiling schemas for the border and
 * its corners. Every field is readonly and assigned once in the constructor, and each property
 * only returns its field. An instance can therefore be passed around and read without being
 * changed.
 */
using Priteza.Datamodel.Tiling;
using Priteza.Geom2D.Shapes;
using Priteza.Geom2D.Shapes.BorderTools;

namespace Priteza.Datamodel.Regions
{
    public sealed class BorderCreationParams
    {
        readonly GeneralPath m_shape;
        readonly CornerTypes m_cornerType;
        readonly CreatingTypes m_creatingType;
        /// <summary>
        /// IsClosed, IsRegionBorder and IsInverted are fixed at construction, so a variant with a
        /// different flag needs a new instance.
        /// </summary>
        readonly bool m_isClosed;
        readonly bool m_isRegionBorder;
        readonly bool m_isInverted;
        readonly JointSettings m_jointSettings;
        /// <summary>
        /// BorderSchema and CornerSchema are stored independently and may differ; nothing here
        /// requires them to be distinct or non-null.
        /// </summary>
        readonly TilingSchema m_borderSchema;
        readonly TilingSchema m_cornerSchema;

        /// <summary>
        /// No argument is checked: null shapes, joint settings or schemas are stored as given and
        /// only surface when a consumer reads them.
        /// </summary>
        public BorderCreationParams(GeneralPath shape,
                                    CornerTypes cornerType,
                                    CreatingTypes creatingType,
                                    bool isClosed,
                                    bool isRegionBorder,
                                    bool isInverted,
                                    JointSettings jointSettings,
                                    TilingSchema borderSchema,
                                    TilingSchema cornerSchema)
        {
            m_shape = shape;
            m_cornerType = cornerType;
            m_creatingType = creatingType;
            m_isClosed = isClosed;
            m_isRegionBorder = isRegionBorder;
            m_isInverted = isInverted;
            m_jointSettings = jointSettings;
            m_borderSchema = borderSchema;
            m_cornerSchema = cornerSchema;
        }

        public GeneralPath Shape
        {
            get
            {
                return m_shape;
            }
        }

        public CornerTypes CornerType
        {
            get
            {
                return m_cornerType;
            }
        }

        public CreatingTypes CreatingType
        {
            get
            {
                return m_creatingType;
            }
        }

        public bool IsClosed
        {
            get
            {
                return m_isClosed;
            }
        }

        public bool IsRegionBorder
        {
            get
            {
                return m_isRegionBorder;
            }
        }

        public bool IsInverted
        {
            get
            {
                return m_isInverted;
            }
        }

        public JointSettings JointSettings
        {
            get
            {
                return m_jointSettings;
            }
        }

        public TilingSchema BorderSchema
        {
            get
            {
                return m_borderSchema;
            }
        }

        public TilingSchema CornerSchema
        {
            get
            {
                return m_cornerSchema;
            }
        }
    }
}
