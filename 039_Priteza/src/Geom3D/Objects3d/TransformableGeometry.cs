using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

using Priteza.Datamodel.Common;
using Priteza.Datamodel.Details.Common;
using Priteza.Datamodel.Util;

namespace Priteza.Geom3D.Objects3d
{
  /// <summary>
  /// Base class for all transformable geometries.
  /// </summary>
  [Serializable]
  public abstract class TransformableGeometry : AbstractChild
  {
    /// <summary>
    /// The geometry of the part, static, for showing.
    /// </summary>
    [NonSerialized]
    private readonly Object3DGroup m_geometry;

    /// <summary>
    /// Initializes a new instance of the <see cref="TransformableGeometry"/> class.
    /// </summary>
    /// <param name="parent">The parent.</param>
    /// <param name="geometry">The geometry.</param>
    protected TransformableGeometry(AbstractChild parent, Object3DGroup geometry) : base(parent)
    {
      // Base(parent) is already called before this check, so a null parent reaches the base
      // constructor first.
      if (parent == null)
      {
        throw new ArgumentNullException(nameof(parent));
      }
      if (geometry == null)
      {
        throw new ArgumentNullException(nameof(geometry));
      }

      m_geometry = geometry;
    }

    /// <summary>
    /// Gets the geometry.
    /// </summary>
    /// <value>The geometry.</value>
    public Object3DGroup Geometry
    {
      get
      {
        // A null geometry is possible after deserialization or cloning; asking the parent to
        // Update is expected to rebuild it.
        if (UpdateParentAutomatically && m_geometry == null && Parent != null)
        {
          Parent.Update();
        }
        return m_geometry;
      }
    }

    /// <summary>
    /// Copies the parameters to given geometry.
    /// </summary>
    /// <param name="geom">The geom.</param>
    public abstract void CopyParametersTo(TransformableGeometry geom);

    /// <summary>
    /// Gets the matrix for the geometry.
    /// </summary>
    /// <returns></returns>
    public abstract Matrix4D GetMatrix();

    /// <summary>
    /// Gets a value indicating whether the parent should be updated automatically.
    /// </summary>
    /// <value>
    /// <c>true</c> if the parent should be updated automatically; otherwise, <c>false</c>.
    /// </value>
    protected virtual bool UpdateParentAutomatically
    {
      get { return true; }
    }

    #region ISerializable Members
    /// <summary>
    /// Restores the initial state.
    /// </summary>
    public virtual void RestoreInitialState()
    {
    }

    protected TransformableGeometry(SerializationInfo info, StreamingContext context)
      : base(info, context)
    {
      var serializationInfoEx = new SerializationInfoEx(info);
      // m_geometry is marked NonSerialized, yet it is read here by name; a missing entry gives
      // null, and the Geometry getter then asks the parent to update.
      m_geometry = serializationInfoEx.GetValue<Object3DGroup>("m_geometry", (Object3DGroup)null);
    }

    /// <summary>
    /// Returns the object data.
    /// </summary>
    /// <param name="info">The info.</param>
    /// <param name="context">The context.</param>
    public override void GetObjectData(SerializationInfo info, StreamingContext context)
    {
      base.GetObjectData(info, context);

      info.AddValue("m_geometry", m_geometry);
    }
    #endregion

    #region DeepCloneable        

    /// <summary>
    /// Initializes a new instance of the <see cref="TransformableGeometry"/> class.
    /// This constructor is only for internal usage for the deep cloning operation.
    /// </summary>
    /// <param name="srcObj">The object from which to create a deep copy.</param>
    /// <param name="mapDict">A dictionary mapping the already handovered original objects to their deep copies (useful for e.g. recursive calls).</param>        
    protected TransformableGeometry(TransformableGeometry srcObj, IDictionary<DeepCloneable, DeepCloneable> mapDict) : base(srcObj, mapDict)
    {
      // The geometry is copied, not shared, so the clone's mesh can be transformed on its own.
      m_geometry = (Object3DGroup)srcObj.m_geometry?.Clone();
    }
    #endregion
  }
}
