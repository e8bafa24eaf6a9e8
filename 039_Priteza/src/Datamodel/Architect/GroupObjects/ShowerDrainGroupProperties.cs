/*
 * Holds the drain choice and the dimensions of a shower drain group, and derives values from them.
 * DistanceX and DistanceY store NaN to mean "centred"; their getters then compute the centre from
 * the current width and thickness. The setters snap any value within 1 unit of the centre to NaN.
 * The constructor derives Height from the slope height, the drain depth and a margin of 2.
 * ShowerDrainGroupConstructor reads these values, and GetSlopeHeigth in particular sets mural
 * heights and bevels.
 */
using System;
using System.Runtime.Serialization;
using Priteza.Datamodel.Architect.Murals;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Datamodel.Util;

namespace Priteza.Datamodel.Architect.GroupObjects
{
    [Serializable]
    public class ShowerDrainGroupProperties : ISerializable
    {
        /// <summary>
        /// The width override is kept only for shortable drain types. It is set first because the
        /// DistanceX getter and setter both read DrainWidth. A NaN distanceX is stored directly,
        /// leaving X centred.
        /// </summary>
        public ShowerDrainGroupProperties(ISanitary drainObject, double width, double thickness, double distanceX, double distanceY, double slopeHeightPercent, double drainWidth = double.NaN)
        {
            //drain width must have priority over sani-object's type
            //NOTE: property drain width MUST be set here FIRST! It is used by others
            if (!(Double.IsNaN(drainWidth)) && ShowerDrainGroupConstructor.IsShortable(drainObject.GetObjectTypeID()))
                m_drainWidth = drainWidth;
            
            DrainObject = drainObject;
            Width = width;
            Thickness = thickness;
            SlopeHeightPercentage = slopeHeightPercent;
            if (double.IsNaN(distanceX))
                m_distanceX = distanceX;
            else
                DistanceX = distanceX;
            DistanceY = distanceY;

            // Example: Thickness 1000, drain thickness 100, centred DistanceY 450 and 2 % give 9.
            // With a drain height of 10, Height becomes 9 + 10 + 2 = 21.
            double slopeHeight = (Thickness  - DrainObject.Thickness - DistanceY) * slopeHeightPercent / 100;

            double drainHeight = DrainObject.Height;
            // mht is never positive. A negative default mounting height gives the drain depth;
            // otherwise a wall-mounted drain adds no depth and any other drain adds its height,
            // capped at 30.
            double mht = Math.Min(0, drainObject.GetDefaultMountingHeight(DrainObject.Height));
            if (mht < 0)
                drainHeight = -mht;
            else if (IsWallMountedDrain(DrainObject))
                drainHeight = 0;
            else if (drainHeight > 30)
                drainHeight = 30;

            Height = slopeHeight + drainHeight + 2;
        }

        public ISanitary DrainObject { get; private set; }
        public string DrainID => DrainObject.ObjectID; 
        public string DrainBrandID => DrainObject.BrandID;

        public double m_drainWidth = double.NaN;
        public double DrainWidth
        {
            //return width of object rotate to base position
            get
            {
                // NaN in m_drainWidth means no override, so the drain object's own width is used.
                if (!Double.IsNaN(m_drainWidth))
                    return m_drainWidth;
                return DrainObject.Width;
            }
            set { m_drainWidth = value;}
        }

        public int m_slopesCount = 4;
        public int SlopesCount
        {
            get { return m_slopesCount; }
            // Values are clamped to 1 through 5; the default is 4.
            set
            {
                if (value < 1)
                    m_slopesCount = 1;
                else if (value > 5)
                    m_slopesCount = 5;
                else
                    m_slopesCount = value;
            }
        }

        public double Width { get; private set; } = 1000;
        public double Thickness { get; private set; } = 1000;
        public double Height { get; private set; } = 100;

        private double m_distanceX = double.NaN;
        public double DistanceX
        {
            get
            {
                if (!double.IsNaN(m_distanceX))
                    return m_distanceX;
                return (Width - DrainWidth) / 2;
            }
            // Example: Width 1000, DrainWidth 600 and value 200.5 lie within 1 of the centre 200,
            // so NaN is stored and CenteredX becomes true.
            set => m_distanceX = Math.Abs(value - (Width - DrainWidth) / 2) < 1 ? double.NaN : value;
        }
        public bool CenteredX => double.IsNaN(m_distanceX);
        public bool CenteredY => double.IsNaN(m_distanceY);

        private double m_distanceY = double.NaN;
        public double DistanceY
        {
            get
            {
                if (!double.IsNaN(m_distanceY))
                    return m_distanceY;
                return (Thickness - DrainObject.Thickness) / 2;
            }
            // Uses the drain object's thickness in the same snapping rule as DistanceX.
            set => m_distanceY = Math.Abs(value - (Thickness - DrainObject.Thickness) / 2) < 1 ? double.NaN : value;
        }

        private double m_slopeHeightPercentage = 2;
        public double SlopeHeightPercentage
        {
            get => m_slopeHeightPercentage;
            private set
            {
                // Negative percentages become 0, which makes the slope height 0.
                if (value < 0)
                    m_slopeHeightPercentage = 0;
                else
                    m_slopeHeightPercentage = value;
            }
        }

        /// <summary>
        /// Recomputed on each call from the current dimensions; a wall-mounted or missing drain
        /// counts as zero thickness.
        /// </summary>
        public double GetSlopeHeigth()
        {
            //when drain is wall-mounted, than it has no its own thickness(considered as 0, else it is used)
            double drainThick = DrainObject == null || IsWallMountedDrain(DrainObject) ? 0 : DrainObject.Thickness;
            return (Thickness - drainThick - DistanceY) * SlopeHeightPercentage / 100;
        }

        public bool UseMetalProfile { get; set; } = false;
        public double ShiftZ { get; set; } = 0;

        public ShowerDrainGroupProperties Copy()
        {
            // Passes the raw fields so the centred state and any width override carry over. Height
            // is recomputed by the constructor rather than copied.
            return new ShowerDrainGroupProperties(DrainObject, Width, Thickness, m_distanceX, m_distanceY, SlopeHeightPercentage, m_drainWidth)
            {
                SlopesCount = this.m_slopesCount,
                UseMetalProfile = UseMetalProfile,
                ShiftZ = ShiftZ
            };
        }

        public static bool IsWallMountedDrain(ISanitary sani)
        {
            if (sani == null)
                return false;
            return IsWallMountedDrain(sani.GetObjectTypeID());
        }

        public static bool IsWallMountedDrain(uint typeId)
        {
            return typeId == 504013; //WALL MOUNTED DRAINER
        }

        #region Constructors
            #region Serialization

            /// <summary>
            /// Restores the fields written by GetObjectData, including NaN distances, so the
            /// centred state survives a round trip.
            /// </summary>
            protected ShowerDrainGroupProperties(SerializationInfo info, StreamingContext context)
            {
                DrainObject = (ISanitary)info.GetValue("DrainObject", typeof(ISanitary));
                m_slopesCount = info.GetInt32("m_slopesCount");
                Width = info.GetDouble("Width");
                Thickness = info.GetDouble("Thickness");
                Height = info.GetDouble("Height");
                m_distanceX = info.GetDouble("m_distanceX");
                m_distanceY = info.GetDouble("m_distanceY");
                m_slopeHeightPercentage = info.GetDouble("m_slopeHeightPercentage");
                UseMetalProfile = info.GetBoolean("UseMetalProfile");
                var serializationInfoEx = new SerializationInfoEx(info);
                // Read through SerializationInfoEx with NaN as the fallback value, meaning no
                // override.
                m_drainWidth = serializationInfoEx.GetValue("m_drainWidth", Double.NaN);
            }
            /// <summary>
            /// The entry names must match those read by the serialization constructor.
            /// </summary>
            public void GetObjectData(SerializationInfo info, StreamingContext context)
            {
                info.AddValue("DrainObject", DrainObject);
                info.AddValue("m_slopesCount", m_slopesCount);
                info.AddValue("Width", Width);
                info.AddValue("Thickness", Thickness);
                info.AddValue("Height", Height);
                info.AddValue("m_distanceX", m_distanceX);
                info.AddValue("m_distanceY", m_distanceY);
                info.AddValue("m_slopeHeightPercentage", m_slopeHeightPercentage);
                info.AddValue("UseMetalProfile", UseMetalProfile);
                info.AddValue("m_drainWidth", m_drainWidth);
            }
            #endregion
        #endregion
    }
}
