using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Common;
using Priteza.Datamodel.Details.Common;
using Priteza.Datamodel.Util;

namespace Priteza.Geom3D.Objects3d
{
  /// <summary>
  /// Transformable RoomObject geometry.
  /// </summary>
  [Serializable]
  public abstract class TransformableRoomObjectGeometry : TransformableGeometry
  {
    /// <summary>
    /// The transformable part for this geometry.
    /// </summary>
    private TransformableObject3DPart m_transformableObject3DPart;

    /// <summary>
    /// Gets the transformation matrix.
    /// </summary>
    protected abstract Matrix4D TransformationMatrix { get; }

    /// <summary>
    /// Initializes a a new instance of the <see cref="TransformableRoomObjectGeometry"/> class.
    /// </summary>
    /// <param name="parent">The parent.</param>
    /// <param name="part">The part.</param>
    protected TransformableRoomObjectGeometry(AbstractChild parent, TransformableObject3DPart part) : base(parent, part.Object3D)
    {
      // part.Object3D is already read in the base call, so a null part fails there with a
      // NullReferenceException before this check.
      if (part == null)
      {
        throw new ArgumentNullException(nameof(part));
      }

      TransformablePart = part;
      // The back-link lets child parts reach this geometry through ParentPart.ParentGeometry in
      // ParentMatrix.
      TransformablePart.ParentGeometry = this;
    }

    /// <summary>
    /// Gets the transformable part.
    /// </summary>
    /// <value>The transformable part.</value>
    public TransformableObject3DPart TransformablePart
    {
      get { return m_transformableObject3DPart; }
      private set { m_transformableObject3DPart = value; }
    }

    /// <summary>
    /// The list of child room object geometries.
    /// </summary>
    private readonly List<TransformableRoomObjectGeometry> m_children = new List<TransformableRoomObjectGeometry>();


    /// <summary>
    /// The child room object geometry.
    /// </summary>
    public List<TransformableRoomObjectGeometry> Children
    {
      get { return m_children; }
    }

    /// <summary>
    /// Gets the matrix for the geometry.
    /// </summary>
    /// <returns></returns>
    public override Matrix4D GetMatrix()
    {
      if (TransformablePart.CachedMatrix != null)
      {
        return TransformablePart.CachedMatrix;
      }

      if (TransformablePart.IsCorrectBasePoint == false)
      {
        return new Matrix4D();
      }

      var roomObjectMatrix = GetRoomObjectMatrix();
      // Order: room-object global matrix, then the chain of ancestor part transforms, then this
      // part's own motion; this result is not written to the cache.
      var localMatrix = new Matrix4D() * roomObjectMatrix * ParentMatrix * TransformationMatrix;
      return localMatrix;
    }

    /// <summary>
    /// Gets the room object matrix, 'translate * rotate' matrix.
    /// </summary>
    /// <returns></returns>
    public Matrix4D GetRoomObjectMatrix()
    {
      var roomObject = Parent as RoomObject;
      if (roomObject == null)
      {
        return new Matrix4D();
      }
      return roomObject.GlobalMatrix;
    }

    /// <summary>
    /// Gets the matrix of this transformable's parent.
    /// </summary>
    /// <value>The parent matrix.</value>
    public Matrix4D ParentMatrix
    {
      get
      {
        // A part with no parent, or whose parent has no geometry, contributes identity; this ends
        // the recursion at the root part.
        if (TransformablePart.ParentPart?.ParentGeometry == null)
        {
          return new Matrix4D();
        }              
        TransformableRoomObjectGeometry rg = TransformablePart.ParentPart.ParentGeometry;
        // The matrices are built up recursively from the root down to the direct parent; a cycle
        // in ParentPart would recurse without end.
        var matrix = rg.ParentMatrix * rg.TransformationMatrix;
        return matrix;
      }
    }

    #region ISerializable Members

    protected TransformableRoomObjectGeometry(SerializationInfo info, StreamingContext context)
      : base(info, context)
    {
      var serializationInfoEx = new SerializationInfoEx(info);      
      m_transformableObject3DPart = serializationInfoEx.GetValue<TransformableObject3DPart>("m_transformableObject3DPart", (TransformableObject3DPart)null);
      if (m_transformableObject3DPart != null)
      {
        // The back-link is not serialized, so it is rebuilt here.
        m_transformableObject3DPart.ParentGeometry = this;
      }
    }

    public override void GetObjectData(SerializationInfo info, StreamingContext context)
    {
      base.GetObjectData(info, context);

      info.AddValue("m_transformableObject3DPart", m_transformableObject3DPart);              
    }
    #endregion

    #region DeepCloneable    

    /// <summary>
    /// Initializes a new instance of the <see cref="TransformableRoomObjectGeometry" /> class.   
    /// This constructor is only for internal usage for the deep cloning operation.
    /// </summary>
    /// <param name="srcObj">The object from which to create a deep copy.</param>
    /// <param name="mapDict">A dictionary mapping the already handovered original objects to their deep copies (useful for e.g. recursive calls).</param>
    protected TransformableRoomObjectGeometry(TransformableRoomObjectGeometry srcObj, IDictionary<DeepCloneable, DeepCloneable> mapDict) :
      base(srcObj, mapDict)
    {
      m_transformableObject3DPart = CopyIfNotNull(srcObj.m_transformableObject3DPart, mapDict);

      // Children are cloned through the shared mapping, so a child reached twice maps to one copy.
      m_children = new List<TransformableRoomObjectGeometry>();
      foreach (TransformableRoomObjectGeometry child in srcObj.Children)
      {
        m_children.Add((TransformableRoomObjectGeometry)child.DeepClone(mapDict));
      }
    }
    #endregion
  }
}
