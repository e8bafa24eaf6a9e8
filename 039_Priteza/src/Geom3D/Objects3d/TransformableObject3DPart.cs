using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

using Priteza.Datamodel.Architect;
using Priteza.Datamodel.drametro.Geo;
using Priteza.Datamodel.Drametro;
using Priteza.Datamodel.Details.Common;
using Priteza.Datamodel.Sani;
using Priteza.Datamodel.Priteza.Datamodel.drametro.Geo;

namespace Priteza.Geom3D.Objects3d
{
  /// <summary>
  /// Class encapsulates one transformable part of an RoomObject3d object
  /// </summary>  
  [Serializable]
  public class TransformableObject3DPart : DeepCloneable, ISerializable
  {
    /// <summary>
    /// Actual 3d object of this part
    /// </summary>
    private Object3DGroup m_object3D;

    /// <summary>
    /// Type of allowed transformation
    /// </summary>
    private TransformationTypes m_transformationType;

    /// <summary>
    /// Maximale Winkel (in Grad absolut, p.s. not current extenden angle)
    /// </summary>
    private double m_maxAngle;

    /// <summary>
    /// Minimale Winkel (in Grad absolut)
    /// </summary>
    private double m_minAngle;

    /// <summary>
    /// Drehachse (nach Initialisierung wird der Vektor normiert und verliert seine Bedeutung!)
    /// </summary>
    private Vector3D m_rotVector;

    /// <summary>
    /// t.z. x-Koodinate des Drehpunktes
    /// </summary>
    private double m_maxX;

    /// <summary>
    /// t.z. y-Koodinate des Drehpunktes
    /// </summary>	
    private double m_maxY;

    /// <summary>
    /// t.z. z-Koodinate des Drehpunktes
    /// </summary>	
    private double m_maxZ;

    /// <summary>
    /// t.z  
    /// </summary>
    private Vector3D m_shiftVector;

    /// <summary>
    /// Verschiebung auf dem Schienenweg ( Verlauf the Vektor 'm_shiftVector')
    /// Inital maximal 1.0f, nach Initialisierung wird der Vektor normiert und enthaelt x-,y-,z--Koordinaten für die Verschiebung (!)
    /// </summary>
    private double m_shift;

    /// <summary>
    /// Aktueller Winkel in Grad
    /// </summary>
    private double m_angle;

    /// <summary>
    /// Parent part of this part
    /// </summary>
    private TransformableObject3DPart m_parentPart;

    /// <summary>
    /// Cached matrix to be sure we calculate it only once for each Invalidate.
    /// </summary>
    [NonSerialized]
    private Matrix4D m_cachedMatrix;

    /// <summary>
    /// Initializes an instance of the <see cref="TransformableObject3DPart"/> with given properties.
    /// </summary>
    /// <param name="obj3D">Object3D class for this part </param>
    /// <param name="variation">Properties of this part from the dat file</param>
    /// <param name="parentPart">Parent part of this part </param>
    public TransformableObject3DPart(Object3DGroup obj3D, GeoVariation variation, TransformableObject3DPart parentPart)
    {
      if (variation == null)
      {
        throw new ArgumentNullException(nameof(variation));
      }

      Object3D = obj3D;
      ParentPart = parentPart;
      // Object3D must be set before SetProperties, because the AnimationProperties overload
      // transforms through Object3D.Transform.
      SetProperties(variation);
    }    
        
    /// <summary>
    /// Initializes an instance of the <see cref="TransformableObject3DPart"/> with given properties.
    /// </summary>
    /// <param name="obj3D">Object3D class for this part </param>
    /// <param name="animation">Properties of this part from the sani file</param>
    /// <param name="parentPart">Parent part of this part </param>
    public TransformableObject3DPart(Object3DGroup obj3D, AnimationProperties animation, TransformableObject3DPart parentPart)
    {
      if (animation == null)
      {
        throw new ArgumentNullException(nameof(animation));
      }

      Object3D = obj3D;
      ParentPart = parentPart;
      SetProperties(animation);
    }

    /// <summary>
    /// Gets or sets the object that this part should visualize.
    /// </summary>
    public Object3DGroup Object3D
    {
      get { return m_object3D; }
      set { m_object3D = value; }
    }

    /// <summary>
    /// Gets the part's type of allowed transformation.
    /// </summary>
    public TransformationTypes TransformationType
    {
      get { return m_transformationType; }
      private set { m_transformationType = value; }
    }

    /// <summary>
    /// The maximal angle (in degrees).
    /// </summary>
    public double MaxAngle
    {
      get { return m_maxAngle; }
      private set { m_maxAngle = value; }
    }

    /// <summary>
    /// The minimal angle (in degrees).
    /// </summary>
    public double MinAngle
    {
      get { return m_minAngle; }
      private set { m_minAngle = value; }
    }

    /// <summary>
    /// The part's rotation vector.
    /// </summary>
    public Vector3D RotVector
    {
      get { return m_rotVector; }
      private set { m_rotVector = value; }
    }

    /// <summary>
    /// The part's rotation point's X coordinate.
    /// </summary>
    public double MaxX
    {
      get { return m_maxX; }
      private set { m_maxX = value; }
    }

    /// <summary>
    /// The part's rotation point's Y coordinate.
    /// </summary>
    public double MaxY
    {
      get { return m_maxY; }
      private set { m_maxY = value; }
    }

    /// <summary>
    /// The part's rotation point's Z coordinate.
    /// </summary>
    public double MaxZ
    {
      get { return m_maxZ; }
      private set { m_maxZ = value; }
    }

    /// <summary>
    /// The part's shifting vector
    /// </summary>
    public Vector3D ShiftVector
    {
      get { return m_shiftVector; }
      private set { m_shiftVector = value; }
    }

    /// <summary>
    /// The part's max shifting
    /// </summary>    
    public double MaxShift { get { return ShiftVector.Length(); } }

    /// <summary>
    /// The part's shifting direction
    /// </summary>    
    public Vector3D ShiftDirection
    {
      get
      {
        double maxShift = MaxShift;
        // A zero ShiftVector makes MaxShift 0, and every component becomes NaN from 0/0.
        return new Vector3D(ShiftVector.X / maxShift, ShiftVector.Y / maxShift, ShiftVector.Z / maxShift);
      }
    }

    /// <summary>
    /// The part's current shifting distance
    /// </summary>
    public double Shift
    {
      get
      {
        return m_shift;
      }
      set
      {
        // Clamped into [0, MaxShift]; with MaxShift 50, setting -5 stores 0 and 80 stores 50.
        var realValue = value < 0 ? 0 : (value > MaxShift ? MaxShift : value);
        if (realValue != m_shift)
        {
          m_shift = realValue;
          InvalidateMatrix();
        }
      }
    }

    /// <summary>
    /// The part's current extended angle
    /// </summary>
    public double Angle
    {
      get
      {
        return m_angle;
      }
      set
      {
        // Clamped into [MinAngle, MaxAngle]; with -30 and 60, setting 75 stores 60.
        var realValue = value < MinAngle ? MinAngle : (value > MaxAngle ? MaxAngle : value);

        if (realValue != m_angle)
        {
          m_angle = realValue;
          InvalidateMatrix();
        }
      }
    }

    /// <summary>
    /// A part's unique ID.
    /// </summary>    
    public uint PartID { get; set; }

    /// <summary>
    /// A part's description trakt from the file
    /// </summary>
    public string Description { get; set; }

    /// <summary>
    /// A part's parent ID
    /// </summary>
    public TransformableObject3DPart ParentPart
    {
      get { return m_parentPart; }
      private set { m_parentPart = value; }
    }

    /// <summary>
    /// Set the parent 3D object part for this 3D object part.
    /// </summary>    
    public void SetParentPart(TransformableObject3DPart parentPart)
    {
      m_parentPart = parentPart;
    }

    /// <summary>
    /// A part's parent geometry, 3d Visuelle
    /// </summary>
    public TransformableRoomObjectGeometry ParentGeometry { get; set; }

    /// <summary>
    /// Set the initial properties of this part reading from GeoVariation.
    /// </summary>    
    public void SetProperties(GeoVariation variation)
    {
      if (variation == null)
      {
        throw new ArgumentNullException(nameof(variation));
      }

      PartID = variation.Variation_ID;
      Description = variation.Description;
      RotVector = variation.RotVector;

      // Calculate by set angle and correction factor and true rotational direction
      var angle = variation.Angle * variation.CorFactor;
      // Exactly 1 is treated as 0, so the whole sweep goes to variableAngle.
      if (variation.CorFactor == 1)
        angle = 0; // CorrectionFactor = 1, the greatest angles.
      // Example: Angle 90 and CorFactor 0.25 give angle 22.5 and variableAngle 67.5, so the range
      // is [-22.5, 67.5].
      var variableAngle = variation.Angle - angle;
      // Max/Min keep MinAngle at most MaxAngle even for a negative variation angle.
      MaxAngle = Math.Max(variableAngle, -angle);
      MinAngle = Math.Min(variableAngle, -angle);
      MaxX = variation.PosX;
      MaxY = variation.PosY;
      MaxZ = variation.PosZ;
      ShiftVector = variation.ShiftVector;
      TransformationType = variation.TransformationType;
    }

    /// <summary>
    /// Set the initial properties of this part reading from AnimationProperties.
    /// </summary>    
    public void SetProperties(AnimationProperties animation)
    {
      if (animation == null)
      {
        throw new ArgumentNullException(nameof(animation));
      }

      RotVector = animation.RotVector;
      MaxAngle = animation.MaxAngle;
      MinAngle = animation.MinAngle;
      MaxX = animation.PosX;
      MaxY = animation.PosY;
      MaxZ = animation.PosZ;
      // The pivot coordinates also act as the shift vector, so MaxShift is the pivot's distance
      // from the origin.
      ShiftVector = new Vector3D(MaxX, MaxY, MaxZ);
      //Shift direction should be transformed also (otherwise an unclosed drawer
      //can't be positioned correctly)
      ShiftVector = Object3D.Transform.Transform(ShiftVector);

      if (animation.Type == AnimationTypes.Rotation)
      {
        TransformationType = TransformationTypes.Rotation;
      }
      else
      {
        TransformationType = TransformationTypes.Translation;
      }
    }

    /// <summary>
    /// Whether it has a valid base point
    /// </summary>
    public bool IsCorrectBasePoint
    {
      // A NaN coordinate in the pivot marks the part as not movable; GetMatrix then returns the
      // identity.
      get { return !Double.IsNaN(MaxX) && !Double.IsNaN(MaxY) && !Double.IsNaN(MaxZ); }
    }

    /// <summary>
    /// Compiles the transform, 3d Visuelle
    /// </summary>    
    /// <param name="transform">Transformation matrix</param>
    /// <param name="sign">if sign less zero, invert this object.</param>            
    public void CompileTransform(Matrix4D transform, int sign = 1)
    {
      // The pivot is first brought into world space by the object's own transform, then through
      // the new transform, before Object3D is compiled.
      var maxPoint1 = Object3D.Transform.Transform(new Point3D(MaxX, MaxY, MaxZ));
      var newMaxPoint1 = transform.Transform(maxPoint1);
      // A mirroring transform reverses the turning direction, so the limits are swapped and
      // negated: [-30, 60] becomes [-60, 30].
      if (sign < 0)
      {
        var a = MaxAngle;
        MaxAngle = -MinAngle;
        MinAngle = -a;
      }
      MaxX = newMaxPoint1.X;
      MaxY = newMaxPoint1.Y;
      MaxZ = newMaxPoint1.Z;
      var realRotVector = Object3D.Transform.Transform(RotVector);
      RotVector = transform.Transform(realRotVector);
      // Normalizing after the transform keeps a scaled transform from changing the axis length.
      RotVector.Normalize();
      var realShiftVector = Object3D.Transform.Transform(ShiftVector);
      // The shift vector is not normalized, so scaling changes MaxShift along with the geometry.
      ShiftVector = transform.Transform(realShiftVector);
      Object3D.CompileTransform(transform);
    }

    /// <summary>
    /// Compiles the transform, 3d Visuelle
    /// </summary>    
    /// <param name="currTransform">Current Transformation matrix</param>
    /// <param name="parentTransform">Parent's Transformation matrix</param>
    /// <param name="sign">if sign less zero, invert this object.</param>
    /// <param name="data">Build Data</param>    
    /// <param name="geoVariations">List of geo variations.</param>
    public void CompileTransformExtend(Matrix4D currTransform, Matrix4D parentTransform, int sign, BuildData data, List<GeoVariation> geoVariations)
    {
      // Here currTransform replaces the object's own transform, and each geo variation adjusts the
      // pivot in list order before the parent transform is applied.
      var maxPoint1 = currTransform.Transform(new Point3D(MaxX, MaxY, MaxZ));
      foreach (var geoVariation in geoVariations)
      {
        maxPoint1 = GeoGeometryTransformation.ApplyGeoVariation(data, geoVariation, maxPoint1);
      }
      var newMaxPoint1 = parentTransform.Transform(maxPoint1);
      if (sign < 0)
      {
        var a = MaxAngle;
        MaxAngle = -MinAngle;
        MinAngle = -a;
      }
      MaxX = newMaxPoint1.X;
      MaxY = newMaxPoint1.Y;
      MaxZ = newMaxPoint1.Z;
      var realRotVector = currTransform.Transform(RotVector);
      RotVector = parentTransform.Transform(realRotVector);
      RotVector.Normalize();
      var realShiftVector = currTransform.Transform(ShiftVector);
      ShiftVector = parentTransform.Transform(realShiftVector);
      // Only parentTransform is compiled into the mesh; currTransform affects the pivot, axis and
      // shift only.
      Object3D.CompileTransform(parentTransform);
    }

    /// <summary>
    /// Scales the specified sx.
    /// </summary>
    /// <param name="sx">The sx.</param>
    /// <param name="sy">The sy.</param>
    /// <param name="sz">The sz.</param>
    public void Scale(double sx, double sy, double sz)
    {
      // Sign 1 leaves the angle limits as they are, even when a negative scale mirrors the part.
      CompileTransform(Matrix4D.BuildScale(sx, sy, sz), 1);
      Object3D.Normalize();
    }

    /// <summary>
    /// Rotates the specified rotate vector.
    /// </summary>
    /// <param name="rotateVector">The rotate vector.</param>
    /// <param name="angle">The angle.</param>
    public void Rotate(Vector3D rotateVector, double angle)
    {
      var matrix = new Matrix4D();
      // Only the three unit axes are handled; any other vector leaves the identity matrix, which
      // is still compiled and normalized.
      if (rotateVector == Vector3D.OrtX)
      {
        matrix.RotateX(angle * GeomUtils.Deg2Rad);
      }
      else
        if (rotateVector == Vector3D.OrtY)
        {
          matrix.RotateY(angle * GeomUtils.Deg2Rad);
        }
        else
          if (rotateVector == Vector3D.OrtZ)
          {
            matrix.RotateZ(angle * GeomUtils.Deg2Rad);
          }
      CompileTransform(matrix, 1);
      Object3D.Normalize();
    }

    /// <summary>
    /// Flips through the specified vector.
    /// </summary>
    /// <param name="vector">The vector.</param>
    public void Flip(Vector3D vector)
    {
      Object3D.Flip(vector);
      // Mirroring reverses the turning direction, so the limits are swapped and negated as in
      // CompileTransform.
      double a = MaxAngle;
      MaxAngle = -MinAngle;
      MinAngle = -a;
      if (vector == Vector3D.OrtX)
      {
        MaxX = -MaxX;
        RotVector = new Vector3D(-RotVector.X, RotVector.Y, RotVector.Z);
        RotVector.Normalize();
        ShiftVector = new Vector3D(-ShiftVector.X, ShiftVector.Y, ShiftVector.Z);
      }
      else if (vector == Vector3D.OrtY)
      {
        MaxY = -MaxY;
        RotVector = new Vector3D(RotVector.X, -RotVector.Y, RotVector.Z);
        RotVector.Normalize();
        ShiftVector = new Vector3D(ShiftVector.X, -ShiftVector.Y, ShiftVector.Z);
      }
      else if (vector == Vector3D.OrtZ)
      {
        MaxZ = -MaxZ;
        RotVector = new Vector3D(RotVector.X, RotVector.Y, -RotVector.Z);
        RotVector.Normalize();
        ShiftVector = new Vector3D(ShiftVector.X, ShiftVector.Y, -ShiftVector.Z);
      }
    }

    /// <summary>
    /// Flips this instance.
    /// </summary>
    public void Flip()
    {      
      // Unlike Flip(Vector3D), the angle limits are left as they are here.
      Object3D.Flip();      
      MaxX = -MaxX;
      RotVector = new Vector3D(-RotVector.X, RotVector.Y, RotVector.Z);
      RotVector.Normalize();
      ShiftVector = new Vector3D(-ShiftVector.X, ShiftVector.Y, ShiftVector.Z);
    }

    /// <summary>
    /// Gets or sets the cached matrix.
    /// </summary>
    /// <value>The cached matrix.</value>
    public Matrix4D CachedMatrix
    {
      get { return m_cachedMatrix; }
      private set { m_cachedMatrix = value; }
    }

    /// <summary>
    /// Invalidates the cached matrix of this part.
    /// </summary>
    private void InvalidateMatrix()
    {
      CachedMatrix = null;
    }

    #region ISerializable Members
    protected TransformableObject3DPart(SerializationInfo info, StreamingContext context)
    {
      // m_angle is restored, but the current angle is not clamped against the restored limits.
      m_angle = info.GetDouble("m_angle");
      m_maxAngle = info.GetDouble("m_maxAngle");
      m_minAngle = info.GetDouble("m_minAngle");
      m_maxX = info.GetDouble("m_maxX");
      m_maxY = info.GetDouble("m_maxY");
      m_maxZ = info.GetDouble("m_maxZ");
      m_rotVector = (Vector3D)info.GetValue("m_rotVector", typeof(Vector3D));
      m_shift = info.GetDouble("m_shift");
      m_shiftVector = (Vector3D)info.GetValue("m_shiftVector", typeof(Vector3D));
      m_transformationType = (TransformationTypes)info.GetValue("m_transformationType", typeof(TransformationTypes));
      // PartID, Description and ParentGeometry are not written; ParentGeometry is set again by the
      // owning geometry's deserialization constructor.
      m_object3D = (Object3DGroup)info.GetValue("m_object3D", typeof(Object3DGroup));
      m_parentPart = (TransformableObject3DPart)info.GetValue("m_parentPart", typeof(TransformableObject3DPart));
    }

    public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
    {
      info.AddValue("m_angle", m_angle);
      info.AddValue("m_maxAngle", m_maxAngle);
      info.AddValue("m_minAngle", m_minAngle);
      info.AddValue("m_rotVector", m_rotVector);
      info.AddValue("m_maxX", m_maxX);
      info.AddValue("m_maxY", m_maxY);
      info.AddValue("m_maxZ", m_maxZ);
      info.AddValue("m_shift", m_shift);
      info.AddValue("m_shiftVector", m_shiftVector);
      info.AddValue("m_transformationType", m_transformationType);
      info.AddValue("m_object3D", m_object3D);
      info.AddValue("m_parentPart", m_parentPart);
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
      return new TransformableObject3DPart(this, mapDict);
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="TransformableObject3DPart" /> class.   
    /// This constructor is only for internal usage for the deep cloning operation.
    /// </summary>
    /// <param name="srcObj">The object from which to create a deep copy.</param>
    /// <param name="mapDict">A dictionary mapping the already handovered original objects to their deep copies (useful for e.g. recursive calls).</param>
    private TransformableObject3DPart(TransformableObject3DPart srcObj, IDictionary<DeepCloneable, DeepCloneable> mapDict) :
      base(srcObj, mapDict)
    {
      m_angle = srcObj.m_angle;
      m_minAngle = srcObj.m_minAngle;
      m_maxAngle = srcObj.m_maxAngle;
      m_rotVector = srcObj.m_rotVector;
      m_maxX = srcObj.m_maxX;
      m_maxY = srcObj.m_maxY;
      m_maxZ = srcObj.m_maxZ;
      m_shift = srcObj.m_shift;
      m_shiftVector = srcObj.m_shiftVector;
      m_transformationType = srcObj.m_transformationType;
      m_object3D = (Object3DGroup)srcObj.m_object3D?.Clone();
      // Passing mapDict lets parts that share a parent end up sharing one cloned parent.
      m_parentPart = (TransformableObject3DPart)srcObj.m_parentPart?.DeepClone(mapDict);
      // The cloned part points to the cloned geometry when the mapping already holds it.
      ParentGeometry = CopyIfNotNull(srcObj.ParentGeometry, mapDict);
    }
    #endregion
  }
}
