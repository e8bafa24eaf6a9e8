/*
 * Serves as the abstract base for draft elements drawn as placed symbols. It keeps a location, a
 * rotation angle in degrees, a width and height that are never negative, and an anchor kind. The
 * anchor kind decides which point of the symbol's bounds sits on the location. GetTransformation
 * turns these values into the placement transform used for drawing. Subclasses may compute their
 * size by overriding Width and Height. The values are persisted through ISerializable.
 */
using System;
using System.Diagnostics.Contracts;
using Priteza.Datamodel.Common;

using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using System.Runtime.Serialization;
using NotImplementedException = System.NotImplementedException;
using ArgumentException = System.ArgumentException;
using Priteza.Datamodel.Util;

namespace Priteza.Datamodel.DraftElements.OutputSymbols
{
    [Serializable]
    public abstract class OutputSymbol : DraftElement
    {
        /// <summary>
        /// Picks the point of the bounds that is placed on Location. TopLeft applies no offset, and
        /// the other values shift by half the width and by zero, half or all of the height.
        /// </summary>
        public enum OutputSymbolLocationType
        {
            TopLeft,
            Center,
            BottomCenter,
            TopCenter
        }
        
        #region private fields

        Point2D m_location;
        double  m_angle;
        double  m_width;
        /// <summary>
        /// Stored under the key "m_hight"; that key must stay the same for existing streams to
        /// load.
        /// </summary>
        double  m_hight;
        OutputSymbolLocationType m_locationType;

        #endregion

        #region Ctor

        protected OutputSymbol(AssociatedMode associatedMode)
          : base(associatedMode)
        {
        }

        #endregion

        #region Copy Ctor

        /// <summary>
        /// Copies through the properties, so a NaN angle arrives as 0, and overridden Width or
        /// Height supply their computed values.
        /// </summary>
        protected OutputSymbol(OutputSymbol symbol)
          : base(symbol)
        {
            m_location = symbol.Location;
            m_angle = symbol.Angle;
            m_width = symbol.Width;
            m_hight = symbol.Height;
            m_locationType = symbol.LocationType;
        }

        #endregion

        #region Properties

        public Point2D      Location              
        { 
            get { return  m_location; }
            set { m_location = value; }
        }

        /// <summary>
        /// NaN is turned into 0 both when read and when written, so this property never returns
        /// NaN.
        /// </summary>
        public double       Angle                 
        {
            get
            {
                if (Double.IsNaN(m_angle))
                {
                    m_angle = 0;
                }
                return  m_angle; 
            }
            set { m_angle = (Double.IsNaN(value)) ? 0 : value; }
        }

        /// <summary>
        /// Negative values are clamped, so setting -3 stores 0.
        /// </summary>
        public virtual double       Width                 
        {
            get
            {
                return m_width;
            }
            set
            {
                if (value < 0)
                {
                    value = 0;
                }
                m_width = value;
            }
        }

        public virtual double       Height                
        {
            get
            {
                return m_hight;
            }
            set
            {
                if (value < 0)
                {
                    value = 0;
                }
                m_hight = value;
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// The transform translates to Location, then rotates by Angle converted to radians, then
        /// applies the anchor offset, so the offset turns with the symbol. Only the width and
        /// height of bounds are used. For example, with Center and bounds 10 by 4, the symbol is
        /// shifted by (-5, -2) in its own rotated frame.
        /// </summary>
        public AffineTransform  GetTransformation(Rectangle2D bounds)
        {
            AffineTransform affineTransform = new AffineTransform();

            affineTransform.Translate(Location.X, Location.Y);
            affineTransform.Rotate(Angle * Math.PI / 180.0);

            if (LocationType == OutputSymbolLocationType.Center)
            {
                affineTransform.Translate(-bounds.Width / 2.0, -bounds.Height / 2.0);
            }
            else if (LocationType == OutputSymbolLocationType.BottomCenter)
            {
                affineTransform.Translate(-bounds.Width / 2.0, -bounds.Height);
            }
            else if (LocationType == OutputSymbolLocationType.TopCenter)
            {
                affineTransform.Translate(-bounds.Width / 2.0, 0);
            }

            return affineTransform;
        }

        /// <summary>
        /// Uses the virtual Width and Height, so a subclass's computed size sets the anchor offset.
        /// </summary>
        public AffineTransform  GetTransformation()
        {
            return GetTransformation(new Rectangle2D(0, 0, Width, Height));
        }

        #endregion

        

        /// <summary>
        /// Always true for every output symbol.
        /// </summary>
        public override bool ReadOnly { get { return true;} }

        public OutputSymbolLocationType LocationType
        {
            get { return m_locationType; }
            set { m_locationType = value; }
        }

        #region Serialization Stuff

        /// <summary>
        /// m_angle and m_location must be present. The width, height and anchor kind are read with
        /// defaults of 0, 0 and TopLeft.
        /// </summary>
        protected OutputSymbol(SerializationInfo info, StreamingContext context) : base(info, context)
        {
            m_angle = info.GetDouble("m_angle");
            if (Double.IsNaN(m_angle))
            {
                m_angle = 0;
            }
            m_location = (Point2D)info.GetValue("m_location", typeof(Point2D));
            var infoEx = new SerializationInfoEx(info);
            m_width = infoEx.GetValue<double>("m_width", 0);
            m_hight = infoEx.GetValue<double>("m_hight", 0);

            m_locationType = infoEx.GetValue<OutputSymbolLocationType>("m_locationType", OutputSymbolLocationType.TopLeft);

        }

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);

            info.AddValue("m_angle", m_angle);
            info.AddValue("m_location", m_location);
            info.AddValue("m_width", m_width);
            info.AddValue("m_hight", m_hight);
            info.AddValue("m_locationType", m_locationType);
        }

        #endregion Serialization Stuff
    }
}
