/*
 * Aperture element that shows a sanitary catalogue object. It stores only the object's numeric id,
 * fetches the object from the sanitary database manager on first use, and keeps it cached until
 * the id changes. Construct turns that object's geometry into a 3D body placed in the parent
 * aperture, and returns null when no object can be fetched. The element has no materials and no
 * schematic presentations. Copy clones the cached object, while deep cloning leaves the cache
 * empty, so the object is fetched again.
 */
#region

using System;
using System.Runtime.Serialization;
using Priteza.Datamodel.Architect.Apertures.Sanitary;
using Priteza.Datamodel.Details.Common;
using Priteza.Datamodel.ExternalManagment;
using Priteza.Datamodel.Materials;
using Priteza.Datamodel.Sani;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Geom3D;
using Priteza.Geom3D.Objects3d;

#endregion

namespace Priteza.Datamodel.Architect.Apertures.Constructive.Elements
{
  [Serializable]
  public class SanitaryObjectElement:ConstructiveElement
  {
    private SaniObject m_saniObject = null;


    public SanitaryObjectElement (SaniAperture parentAperture, ConstructiveElement parentElement)
      : base (parentAperture, parentElement)
    {
    }

    public SanitaryObjectElement (SaniAperture parentAperture, ConstructiveElement parentElement, uint objectID)
      :base(parentAperture, parentElement)
    {
      this.ObjectID = objectID;
    }

    public uint ObjectID
    {
      get;
      private set;
    }

    public void SetObjectID (uint objectId)
    {
      ObjectID = objectId;
      m_saniObject = null;
    }

    /// <summary>
    /// Returns the cached object if there is one, otherwise asks the manager for it. When no
    /// manager is found nothing is cached. A null result is stored as null, so the next read tries
    /// again.
    /// </summary>
    public SaniObject SaniObject
    {
      get
      {
        if (m_saniObject!=null) return m_saniObject;
        var saniBuilder = ExternalManagers.SaniBuilder.GetSaniDatabaseManager ("Welriren");
        if (saniBuilder==null) return null;

        var so = saniBuilder.GetSaniObject (ObjectID);
        m_saniObject = so;

        return m_saniObject;
      }
    }


    protected override Object3D Construct()
    {
      if (SaniObject==null) return null;

      // The body is normalized step by step: its bounding-box minimum moves to the origin, it is
      // flipped about OrtY, turned about Z according to the base plane's X direction, and finally
      // moved to the aperture's lower bound mapped into 3D.
      var o3d = SaniObject.BuildGeometry (false);
      var bb = o3d.CalculateBoundingBox();
      var originNormTr = Matrix4D.BuildTranslation (-bb.MinX, -bb.MinY, -bb.MinZ);
      o3d.CompileTransform (originNormTr);
      o3d.Flip (Vector3D.OrtY);

      var localRect = ParentAperture.Shape.GetBounds();
      // An aperture with no base plane is placed using a default Plane.
      var basePlane = (ParentAperture.BasePlane!=null)?ParentAperture.BasePlane.Clone():new Plane();
      var aptDir = new Vector2D (basePlane.OrtX.X,basePlane.OrtX.Y);

      var rotTr = Matrix4D.BuildRotationZ (-aptDir.GetAngle (Vector2D.OrtX));
      o3d.CompileTransform (rotTr);

      var objOrigin = basePlane.TransformTo3D (
          localRect.Min
        );

      var posTr = Matrix4D.BuildTranslation (objOrigin.X, objOrigin.Y, objOrigin.Z);
      o3d.CompileTransform (posTr);

      return o3d;
    }

    public override ConstructiveElementType ElementType
    {
      get
      {
        return ConstructiveElementType.Sanitary;
      }
    }

    public override ConstructiveElement Copy (ConstructiveAperture newParentAperture, ConstructiveElement newParentElement)
    {
      SanitaryObjectElement dupl = (SanitaryObjectElement) base.Copy (newParentAperture, newParentElement);
      dupl.ObjectID = ObjectID;
      // The copy gets a clone of any cached object; with nothing cached, the copy loads its object
      // on demand.
      dupl.m_saniObject = (m_saniObject!=null)?m_saniObject.Clone():m_saniObject;
      return dupl;
    }

    public override void CopyParameters (ConstructiveElement element)
    {
      base.CopyParameters (element);
    }

    public override System.Collections.Generic.Dictionary<MaterialDestination, Material> GetMaterials()
    {
      return new System.Collections.Generic.Dictionary<MaterialDestination, Material>();
    }

    public override void AssignMaterial (MaterialDestination materialDestination, Material material)
    {
      return;
    }

    public override System.Collections.Generic.IEnumerable<ApertureSchematicPresentation> GetSchematicPresentationOnWall()
    {
      return new System.Collections.Generic.List<ApertureSchematicPresentation>();
    }

    public override System.Collections.Generic.IEnumerable<ApertureSchematicPresentation> GetSchematicPresentationOnFloor()
    {
      return new System.Collections.Generic.List<ApertureSchematicPresentation>();
    }

    private SanitaryObjectElement (SerializationInfo info, StreamingContext context):base(info, context)
    {
      ObjectID = info.GetUInt32 ("ObjectID");
      m_saniObject = (SaniObject) info.GetValue ("SaniObject", typeof (SaniObject));
    }

    /// <summary>
    /// Writes SaniObject through the property, so saving fetches the object first if it has not
    /// been loaded yet.
    /// </summary>
    public override void GetObjectData (SerializationInfo info, StreamingContext context)
    {
      base.GetObjectData (info, context);
      info.AddValue ("ObjectID", ObjectID);
      info.AddValue ("SaniObject", SaniObject);
    }

    #region DeepClone
    protected override DeepCloneable DeepCloneHelper (System.Collections.Generic.IDictionary<DeepCloneable, DeepCloneable> mapDict)
    {
      return new SanitaryObjectElement (this, mapDict);
    }

    /// <summary>
    /// Only ObjectID is copied; the cache starts empty and the object is fetched again on first
    /// read.
    /// </summary>
    private SanitaryObjectElement (SanitaryObjectElement s, System.Collections.Generic.IDictionary<DeepCloneable, DeepCloneable> mapDict)
      :base (s, mapDict)
    {
      ObjectID = s.ObjectID;
    }
    #endregion

  }
}
