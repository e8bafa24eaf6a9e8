using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

using Priteza.Datamodel.Architect.Apertures;
using Priteza.Datamodel.Architect.Apertures.Elements;
using Priteza.Datamodel.Common;
using Priteza.Datamodel.Details.Common;
using Priteza.Datamodel.Util;
using Priteza.Datamodel.Priteza.Geom3D.Objects3d;

namespace Priteza.Geom3D.Objects3d
{
    /// <summary>
    /// Supports 2-sided rotating geometry and non-rotating
    /// parts. Sets the default angle to ZeroAngle.
    /// </summary>
    [Serializable]
    public sealed class RotatableGeometry : TransformableGeometry
    {
        /// <summary>
        /// The max rotation angle (for optimized rotation applying)
        /// </summary>
        public static readonly double MaxRotationAngle = 170;
        /// <summary>
        /// The min rotation angle (for optimized rotation applying)
        /// </summary>
        public static readonly double MinRotationAngle = -170;

      /// <summary>
      /// Max rotation angle for Windows in degrees
      /// </summary>
      public const double MaxRotationAngleWindows = 100;

        /// <summary>
        /// Angle of rotation in degrees 
        /// </summary>
        private double m_angle;

        /// <summary>
        /// Can this geometry actually be rotated?
        /// </summary>
        private readonly bool m_canBeRotated;

        /// <summary>
        /// Rotation vector.
        /// </summary>
        private readonly Vector3D m_rotateVector;

        /// <summary>
        /// The angle by defalut
        /// </summary>
        private double m_zeroAngle;

        /// <summary>
        /// The point of rotation
        /// </summary>
        private readonly Point3D m_location;

        /// <summary>
        /// Minimal rotation angle
        /// </summary>        
        private double m_minAngle;

        /// <summary>
        /// Maximum rotation angle
        /// </summary>
        private double m_maxAngle;

        /// <summary>
        /// Initial (created) minimal rotation angle
        /// </summary>
        private readonly double m_initMinAngle;

        /// <summary>
        /// Initial (created) maximum rotation angle
        /// </summary>
        private readonly double m_initMaxAngle;

        /// <summary>
        /// Length of movable part 
        /// </summary>
        private readonly double m_movablePartLength = Double.NaN;

        /// <summary>
        /// Direction of hinges
        /// </summary>
        private readonly HingesDirections m_hinges;

        /// <summary>
        /// Cached matrix of the geometry.
        /// </summary>
        [NonSerialized]
        private Matrix4D m_cachedMatrix;

        /// <summary>
        /// Initializes a new instance of the <see cref="RotatableGeometry"/> class.
        /// </summary>
        /// <param name="parent">The parent.</param>
        /// <param name="geometry">The geometry.</param>
        /// <param name="minAngle">The min angle.</param>
        /// <param name="maxAngle">The max angle.</param>
        /// <param name="zeroAngle">The zero angle.</param>
        /// <param name="location">The location.</param>
        /// <param name="rotateVector">The rotate vector.</param>
        /// <param name="canBeRotated">if set to <c>true</c> [can be rotated].</param>
        /// <param name="movablePartLength">Length of movable part</param>
        /// <param name="hinges">Direction of hinges</param>
        public RotatableGeometry(
            AbstractChild parent, Object3DGroup geometry,
            double minAngle, double maxAngle, double zeroAngle,
            Point3D location, Vector3D rotateVector,
            bool canBeRotated, double movablePartLength,
            HingesDirections hinges) : base(parent,geometry)
        {
            // The limits are stored exactly as given, with no check that minAngle is at most
            // maxAngle; the Angle setter clamps against them, so an inverted pair pins every
            // assignment to the max.
            m_minAngle = minAngle;
            m_maxAngle = maxAngle;
            m_zeroAngle = zeroAngle;
            m_location = location;
            // The starting angle is the zero angle, and the Angle setter's clamp is skipped, so a
            // zero angle outside [min, max] is kept until the next assignment.
            m_angle = m_zeroAngle;
            m_rotateVector = rotateVector;
            m_canBeRotated = canBeRotated;

            // The init limits stay as constructed, while SetMinMaxAngle may narrow or widen
            // m_minAngle and m_maxAngle later.
            m_initMinAngle = minAngle;
            m_initMaxAngle = maxAngle;
            // NaN here means "no explicit length"; MovablePartLength then falls back to the parent
            // aperture's width.
            m_movablePartLength = movablePartLength;
            m_hinges = hinges;
        }

        /// <summary>
        /// Gets or sets the angle.
        /// </summary>
        /// <value>The angle.</value>
        public double Angle
        {
            get { return m_angle; }
            set
            {
                double newAngle;
                // The value is clamped into [MinAngle, MaxAngle]; with limits -90 and 90, setting
                // 120 stores 90.
                if
                    (value < MinAngle) newAngle = MinAngle;
                else if (value > MaxAngle) newAngle = MaxAngle;
                else newAngle = value;

                // The cached matrix is dropped only when the clamped angle really changes, so
                // repeated equal assignments keep the cache.
                if (newAngle != m_angle)
                {
                    m_angle = newAngle;
                    InvalidateMatrix();
                }
            }
        }

        /// <summary>
        /// Gets a value indicating whether this instance can be rotated.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this instance can be rotated; otherwise, <c>false</c>.
        /// </value>
        public bool CanBeRotated
        {
            get
            {
                // A NaN location also means no rotation, whatever was passed as canBeRotated.
                if (!m_canBeRotated) return false;
                return !Location.IsNaN();
            }
        }

        /// <summary>
        /// Gets the rotate vector.
        /// </summary>
        /// <value>The rotate vector.</value>
        private Vector3D RotateVector
        {
            get { return m_rotateVector; }
        }

        /// <summary>
        /// Gets or sets the angle by deafault.
        /// </summary>
        /// <value>The zero angle.</value>
        public double ZeroAngle
        {
            get { return m_zeroAngle; }
            set { m_zeroAngle = value; }
        }

        /// <summary>
        /// Gets the location.
        /// </summary>
        /// <value>The location.</value>
        public Point3D Location
        {
            get { return m_location; }
        }

        /// <summary>
        /// Gets the min angle.
        /// </summary>
        /// <value>The min angle.</value>
        public double MinAngle
        {
            get { return m_minAngle; }
        }

        /// <summary>
        /// Gets the max angle.
        /// </summary>
        /// <value>The max angle.</value>
        public double MaxAngle
        {
            get { return m_maxAngle; }
        }

        /// <summary>
        /// Gets or sets the cached matrix.
        /// </summary>
        /// <value>The cached matrix.</value>
        private Matrix4D CachedMatrix
        {
            get { return m_cachedMatrix; }
            set { m_cachedMatrix = value; }
        }

        /// <summary>
        /// Average angle of the currently possible angles
        /// </summary>        
        public double MiddleAngle { get { return (MaxAngle + MinAngle) / 2; } }

        /// <summary>
        /// Initial (created) minimal angle
        /// </summary>
        public double InitMinAngle { get { return m_initMinAngle; } }

        /// <summary>
        /// Initial (created) maximum angle
        /// </summary>
        public double InitMaxAngle { get { return m_initMaxAngle; } }
        
        /// <summary>
        /// Length of movable part 
        /// </summary>
        public double MovablePartLength
        {
            get
            {
                // The aperture width is read on every call while no length was stored; for any
                // other parent type the NaN is returned as is.
                if (double.IsNaN(m_movablePartLength))
                {
                    var aperture = Parent as Aperture;
                    if (aperture != null)
                    {
                        return aperture.Width;
                    }
                }
                return m_movablePartLength;
            }
        }

        /// <summary>
        /// Direction of hinge
        /// </summary>
        public HingesDirections Hinges { get { return m_hinges; } }

        public ApertureElement ApertureElement { get; set; }

        /// <summary>
        /// Set min and max angle
        /// </summary>
        public void SetMinMaxAngle(double minAngle, double maxAngle)
        {
            // The current angle is not re-clamped or invalidated here; it stays as it was until
            // Angle is assigned again.
            m_minAngle = minAngle;
            m_maxAngle = maxAngle;
        }

        /// <summary>
        /// Gets the matrix for the geometry (rotation).
        /// It is inefficient - don't recommend to use.
        /// </summary>
        /// <param name="angle">The angle.</param>
        /// <returns></returns>
        private Matrix4D GetMatrix(double angle)
        {
            // Get the transforming matrix for the aperture to bring it to origin and back
            var apertureMatrix = MatrixTools.CalculateApertureMatrix(Parent as Aperture);
            // Get the rotation matrix
            var m1 = Matrix4D.BuildRotation(apertureMatrix.Transform(RotateVector), angle);
            // Translate the fixed aperture so that the frame is at the origin
            var trans = Matrix4D.BuildTranslation(-Location.X, -Location.Y, -Location.Z);
            // Translate the fixed aperture so that the frame is at its initial position
            var result = new Matrix4D() * trans.Inverse * apertureMatrix.Inverse * m1 * apertureMatrix * trans;
            return result;
        }

        /// <summary>
        /// Gets the matrix for the geometry.
        /// </summary>
        /// <returns></returns>
        public override Matrix4D GetMatrix()
        {
            // Nothing in the shown code ever assigns CachedMatrix, so in practice this branch
            // returns only a value set from outside.
            if (CachedMatrix != null)
            {
                return CachedMatrix;
            }

            if (!CanBeRotated)
            {
                return new Matrix4D();
            }
            if (Location.IsNaN()) return new Matrix4D();

            // Angle is held in degrees and converted here; 90 degrees gives about 1.5708 radians.
            var realAngle = (Angle * Math.PI) / 180;
            return GetMatrix(realAngle);
        }

        /// <summary>
        /// Gets the restoration matrix for the geometry.
        /// </summary>
        /// <returns></returns>
        public Matrix4D GetRestorationMatrix(double angle1)
        {
            // The negated angle yields the inverse rotation, which takes a leaf at angle1 back to
            // its closed position.
            var realAngle = (angle1 * Math.PI) / 180;
            return GetMatrix(-realAngle);
        }

        /// <summary>
        /// Invalidates the matrix.
        /// </summary>
        private void InvalidateMatrix()
        {
            CachedMatrix = null;
        }        

        /// <summary>
        /// Copies the parameters to given geometry.
        /// </summary>
        /// <param name="geom">The geom.</param>
        public override void CopyParametersTo(TransformableGeometry geom)
        {
            var rg = geom as RotatableGeometry;
            if (rg != null)
            {
                // Only the current angle is copied, and the field is written directly, so the
                // target's limits are not applied and its cache is not invalidated.
                rg.m_angle = m_angle;
            }
        }

        /// <summary>
        /// Restores the initial state.
        /// </summary>
        public override void RestoreInitialState()
        {
            // This resets to 0 rather than to ZeroAngle, and the setter clamps it into [MinAngle,
            // MaxAngle].
            Angle = 0;
        }

        #region ISerializable Members

        // For ISerializable with base class that is ISerializable
        // Refer to http://msdn.microsoft.com/library/en-us/dv_vstechart/html/vbtchderivingfromcisisserializable.asp
        private RotatableGeometry(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            m_angle = info.GetDouble("m_angle");
            m_minAngle = info.GetDouble("m_minAngle");
            m_maxAngle = info.GetDouble("m_maxAngle");
            m_zeroAngle = info.GetDouble("m_zeroAngle");
            m_location = (Point3D)info.GetValue("m_location", typeof(Point3D));
            m_rotateVector = (Vector3D)info.GetValue("m_rotateVector", typeof(Vector3D));
            m_canBeRotated = info.GetBoolean("m_canBeRotated");

            // Data written before the init limits, length and hinges existed lacks these entries;
            // all four must be present or all are rebuilt.
            var serializationInfoEx = new SerializationInfoEx(info);
            if (!serializationInfoEx.ContainsEntry("m_initMinAngle")
                || !serializationInfoEx.ContainsEntry("m_initMaxAngle")
                || !serializationInfoEx.ContainsEntry("m_movablePartLength")
                || !serializationInfoEx.ContainsEntry("m_hinges"))
            {
                // For older data the saved current limits stand in as the initial ones.
                m_initMinAngle = m_minAngle;
                m_initMaxAngle = m_maxAngle;
                m_hinges = HingesDirections.none;
                // Parent is set by the base deserialization constructor, so it can already be read
                // here.
                var aperture = Parent as Aperture;
                if (aperture != null)
                {
                    // For older data with a non-aperture parent the length stays at its NaN
                    // default.
                    m_movablePartLength = aperture.Width;
                }
                var standardAperture = Parent as StandardAperture;
                if (standardAperture != null)
                {
                    m_hinges = standardAperture.HingesDirection;
                }
            }
            else
            {
                m_initMinAngle = serializationInfoEx.GetValue<double>("m_initMinAngle");
                m_initMaxAngle = serializationInfoEx.GetValue<double>("m_initMaxAngle");
                m_movablePartLength = serializationInfoEx.GetValue<double>("m_movablePartLength");
                m_hinges = serializationInfoEx.GetValue<HingesDirections>("m_hinges");
            }
            // A missing ApertureElement entry becomes null, so older data still loads.
            ApertureElement = serializationInfoEx.GetValue<ApertureElement>(nameof(ApertureElement), (ApertureElement)null);
        }        

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);

            info.AddValue("m_angle", m_angle);
            info.AddValue("m_minAngle", m_minAngle);
            info.AddValue("m_maxAngle", m_maxAngle);
            info.AddValue("m_zeroAngle", m_zeroAngle);
            info.AddValue("m_location", m_location);
            info.AddValue("m_rotateVector", m_rotateVector);
            info.AddValue("m_canBeRotated", m_canBeRotated);
            info.AddValue("m_initMinAngle", m_initMinAngle);
            info.AddValue("m_initMaxAngle", m_initMaxAngle);
            info.AddValue("m_movablePartLength", m_movablePartLength);
            info.AddValue("m_hinges", m_hinges);
            // The entry name comes from nameof, so renaming the property would break reading of
            // saved data.
            info.AddValue(nameof(ApertureElement), ApertureElement);
        }
        #endregion

        #region DeepCloneable

        /// <summary>
        /// A helper method for the deep cloning operation.
        /// </summary>
        /// <param name="mapDict">A dictionary mapping the already handovered original objects to their deep copies (useful for e.g. recursive calls).</param>
        /// <returns>A clone object of the instance on which this method is called.</returns>
        protected override DeepCloneable DeepCloneHelper(IDictionary<DeepCloneable, DeepCloneable> mapDict)
        {
            return new RotatableGeometry(this, mapDict);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="RotatableGeometry" /> class.   
        /// This constructor is only for internal usage for the deep cloning operation.
        /// </summary>
        /// <param name="srcObj">The object from which to create a deep copy.</param>
        /// <param name="mapDict">A dictionary mapping the already handovered original objects to their deep copies (useful for e.g. recursive calls).</param>
        private RotatableGeometry(RotatableGeometry srcObj, IDictionary<DeepCloneable, DeepCloneable> mapDict) :
            base(srcObj, mapDict)
        {
            m_angle = srcObj.m_angle;
            m_minAngle = srcObj.m_minAngle;
            m_maxAngle = srcObj.m_maxAngle;
            m_zeroAngle = srcObj.m_zeroAngle;
            m_location = srcObj.m_location;
            m_rotateVector = srcObj.m_rotateVector;
            m_canBeRotated = srcObj.m_canBeRotated;
            m_initMinAngle = srcObj.m_initMinAngle;
            m_initMaxAngle = srcObj.m_initMaxAngle;
            m_movablePartLength = srcObj.m_movablePartLength;
            m_hinges = srcObj.m_hinges;
            // The ApertureElement reference is shared with the source, not deep-cloned.
            ApertureElement = srcObj.ApertureElement;
        }
        #endregion
    }
}
