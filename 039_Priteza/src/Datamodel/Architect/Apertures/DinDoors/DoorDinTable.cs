/*
 * Holds the size and trim measurements for a door built to one of four DIN norms or to a custom
 * size. SetSize(DoorDinNorm) fixes the outer leaf to the norm's width and the shared height, while
 * SetSize(width, height) stores arbitrary dimensions and flags CustomSize. GetDinNorm maps a size
 * back to a norm. Frame width, platband width and platband thickness are per-instance and
 * editable; the other trim values are constants, and the inner leaf size is derived from the outer
 * size. Copy, serialization and deep cloning each carry the size, norm, custom flag and the three
 * editable values.
 */
namespace Priteza.Datamodel.Architect.Apertures.DinDoors
{
    using System;
    using System.Runtime.Serialization;
    using global::Priteza.Datamodel.Details.Common;
    using global::Priteza.Datamodel.Util;

    [Serializable]
    public class DoorDinTable : DeepCloneable
    {
        #region Const (8)
        /// <summary>
        /// Outer leaf widths for each norm; all four norms share DIN_HEIGHT.
        /// </summary>
        private const double DIN_610_WIDTH = 610;
        private const double DIN_735_WIDTH = 735;
        private const double DIN_860_WIDTH = 860;
        private const double DIN_985_WIDTH = 985;
        private const double DIN_HEIGHT = 1985;

        //platband and frame
        private const int FRAME_WIDTH = 19;
        private const int FRAME_LEDGE_WIDTH = 0;
        private const int FRAME_LEDGE_DEPTH = 0;

        private const int PLATBAND_WIDTH = 51;
        private const int PLATBAND_THICKNESS = 15;
        private const double PLATBAND_PARENT_OVERLAPPING = 8.5;

        private const int LEAF_WIDTH_ENLARGEMENT = 13;
        #endregion

        #region Fields (3) 

        /// <summary>
        /// These per-instance values start at the constants. They are the only trim measurements
        /// that Copy, serialization and deep cloning preserve, while ledge, overlap and enlargement
        /// always come from constants.
        /// </summary>
        private int m_frameWidth = FRAME_WIDTH;
        private int m_platbandWidth = PLATBAND_WIDTH;
        private int m_platbandThickness = PLATBAND_THICKNESS;

        #endregion Fields 

        #region Constructors (1) 

        /// <summary>
        /// Goes through SetSize, so only the four named norms are accepted; any other value,
        /// DoorDinNorm.none included, throws NotImplementedException.
        /// </summary>
        public DoorDinTable(DoorDinNorm dinNorm)
        {
            this.DinNorm = dinNorm;
            this.SetSize(this.DinNorm);
        }

        #endregion Constructors 

        #region Properties (9) 

        public bool CustomSize { get; private set; }

        public DoorDinNorm DinNorm { get; private set; }

        /// <summary>
        /// Resets CustomSize and overwrites both outer dimensions. DinNorm and the height are
        /// assigned before the switch, so they are already changed when an unknown norm throws.
        /// </summary>
        public void SetSize(DoorDinNorm dinNorm)
        {
            this.CustomSize = false;
            this.DinNorm = dinNorm;
            this.OuterDoorLeafHeight = DIN_HEIGHT;
            switch (dinNorm)
            {
                case DoorDinNorm.Din610:
                    this.OuterDoorLeafWidth = DIN_610_WIDTH;
                    break;
                case DoorDinNorm.Din735:
                    this.OuterDoorLeafWidth = DIN_735_WIDTH;
                    break;
                case DoorDinNorm.Din860:
                    this.OuterDoorLeafWidth = DIN_860_WIDTH;
                    break;
                case DoorDinNorm.Din985:
                    this.OuterDoorLeafWidth = DIN_985_WIDTH;
                    break;
                default:
                    throw new NotImplementedException("Unknown DIN");
            }
        }

        /// <summary>
        /// Leaves DinNorm unchanged, so after a custom resize it still names the last norm set.
        /// DinDoor.Type keeps reporting that norm's type.
        /// </summary>
        public void SetSize(double width, double height)
        {
            this.CustomSize = true;
            this.OuterDoorLeafWidth = width;
            this.OuterDoorLeafHeight = height;
        }

        public int FrameWidth
        {
            get
            {
                return this.m_frameWidth;
            }
            set
            {
                this.m_frameWidth = value;
            }
        }

        public int FrameLedgeWidth
        {
            get { return FRAME_LEDGE_WIDTH; }
        }

        public int FrameLedgeDepth
        {
            get { return FRAME_LEDGE_DEPTH; }
        }

        //platband

        public int PlatbandWidth
        {
            get
            {
                return this.m_platbandWidth;
            }
            set
            {
                this.m_platbandWidth = value;
            }
        }


        public int PlatbandThickness
        {
            get
            {
                return this.m_platbandThickness;
            }
            set
            {
                this.m_platbandThickness = value;
            }
        }

        public double PlatbandParentOverlapping
        {
            get { return PLATBAND_PARENT_OVERLAPPING; }
        } 

        //doorleaf

        public int LeafWidthEnlargement
        {
            get { return LEAF_WIDTH_ENLARGEMENT; }
        }

        /// <summary>
        /// The enlargement is taken off both sides, so for Din985 the inner width is 985 - 2*13 =
        /// 959.
        /// </summary>
        public double GetInnerDoorLeafWidth()
        {
            return this.OuterDoorLeafWidth - LeafWidthEnlargement*2;
        }

        /// <summary>
        /// Only one enlargement comes off the height, giving 1985 - 13 = 1972 for every norm-sized
        /// table. This matches the leaf box that DinDoor anchors at the outer box's Y.
        /// </summary>
        public double GetInnerDoorLeafHeight()
        {
            return this.OuterDoorLeafHeight - this.LeafWidthEnlargement;
        }

        public static double GetWidth(DoorDinNorm din)
        {
            switch (din)
            {
                case DoorDinNorm.Din610:
                    return DIN_610_WIDTH;
                case DoorDinNorm.Din735:
                    return DIN_735_WIDTH;
                case DoorDinNorm.Din860:
                    return DIN_860_WIDTH;
                case DoorDinNorm.Din985:
                    return DIN_985_WIDTH;
            }

            throw new NotImplementedException("unknown din");
        }

        public static double GetHeight()
        {
            return DIN_HEIGHT;
        }

        /// <summary>
        /// Requires exact equality, so callers pass rounded values, as DinDoor.UpdateElements does.
        /// For example, (735, 1985) gives Din735, while (735, 2000) or (736, 1985) gives none.
        /// </summary>
        public static DoorDinNorm GetDinNorm(double width, double height)
        {
            if (DIN_HEIGHT != height)
            {
                return DoorDinNorm.none;
            }

            if (width == GetWidth(DoorDinNorm.Din610))
            {
                return DoorDinNorm.Din610;
            }

            if (width == GetWidth(DoorDinNorm.Din735))
            {
                return DoorDinNorm.Din735;
            }

            if (width == GetWidth(DoorDinNorm.Din860))
            {
                return DoorDinNorm.Din860;
            }

            if (width == GetWidth(DoorDinNorm.Din985))
            {
                return DoorDinNorm.Din985;
            }

            return DoorDinNorm.none;
        }

        public double OuterDoorLeafWidth { get; private set; }

        public double OuterDoorLeafHeight { get; private set; }

        #endregion Properties 

        #region Methods (2) 

        // Public Methods (1)

        public DoorDinTable Copy()
        {
            // The object initializer runs after the constructor's SetSize, so the copied sizes and
            // CustomSize override the norm's default dimensions.
            var doorTable = new DoorDinTable(this.DinNorm)
            {
                OuterDoorLeafHeight = this.OuterDoorLeafHeight,
                OuterDoorLeafWidth = this.OuterDoorLeafWidth,
                CustomSize = this.CustomSize,
                DinNorm = this.DinNorm,
                PlatbandWidth = this.PlatbandWidth,
                PlatbandThickness = this.PlatbandThickness,
                FrameWidth = this.FrameWidth
            };

            return doorTable;
        } 

        #region serialization

        /// <summary>
        /// Keys match GetObjectData. The three editable values are read through SerializationInfoEx
        /// with their constant as the fallback argument, while the size, flag and norm use plain
        /// SerializationInfo reads.
        /// </summary>
        protected DoorDinTable(SerializationInfo info, StreamingContext context)
        {
            this.OuterDoorLeafHeight = info.GetDouble("OuterDoorLeafHeight");
            this.OuterDoorLeafWidth = info.GetDouble("OuterDoorLeafWidth");
            this.CustomSize = info.GetBoolean("CustomSize");
            this.DinNorm = (DoorDinNorm)info.GetValue("DinNorm", typeof(DoorDinNorm));

            var myInfo = new SerializationInfoEx(info);
            this.m_frameWidth = myInfo.GetValue("m_frameWidth", FRAME_WIDTH);
            this.m_platbandThickness = myInfo.GetValue("m_platbandThickness", PLATBAND_THICKNESS);
            this.m_platbandWidth = myInfo.GetValue("m_platbandWidth", PLATBAND_WIDTH);
        }

        /// <summary>
        /// Writes the backing fields under their field names, which the deserializing constructor
        /// expects exactly as written.
        /// </summary>
        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("OuterDoorLeafHeight", this.OuterDoorLeafHeight);
            info.AddValue("OuterDoorLeafWidth", this.OuterDoorLeafWidth);
            info.AddValue("CustomSize", this.CustomSize);
            info.AddValue("DinNorm", this.DinNorm);

            info.AddValue("m_frameWidth", this.m_frameWidth);
            info.AddValue("m_platbandWidth", this.m_platbandWidth);
            info.AddValue("m_platbandThickness", this.m_platbandThickness);
        }
        #endregion

        #region DeepCloneable
        protected override DeepCloneable DeepCloneHelper(System.Collections.Generic.IDictionary<DeepCloneable, DeepCloneable> mapDict)
        {
            return new DoorDinTable(this, mapDict);
        }

        /// <summary>
        /// Copies the backing fields directly, bypassing SetSize, so a custom size is reproduced
        /// together with whatever norm it last held.
        /// </summary>
        protected DoorDinTable(DoorDinTable s, System.Collections.Generic.IDictionary<Details.Common.DeepCloneable, DeepCloneable> mapDict)
            : base(s, mapDict)
        {
            this.OuterDoorLeafHeight = s.OuterDoorLeafHeight;
            this.OuterDoorLeafWidth = s.OuterDoorLeafWidth;
            this.CustomSize = s.CustomSize;
            this.DinNorm = s.DinNorm;
            this.m_frameWidth = s.m_frameWidth;
            this.m_platbandWidth = s.m_platbandWidth;
            this.m_platbandThickness = s.m_platbandThickness;
        }
        #endregion

        #endregion Methods 
    }
}
