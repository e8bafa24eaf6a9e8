/*
 * Pairs a geometry ID with an IndexedFaceSet mesh, a transform and a location type ID taken from
 * GeometryLocationTypes. The transform starts as the identity. Clone deep-copies the mesh and the
 * transform.
 */
using Priteza.Geom3D.Objects3d;

namespace Priteza.Datamodel.Sani
{
   public class SaniGeometry
   {
      public SaniGeometry(uint geometryID, IndexedFaceSet geometry)
      {
         m_geometryID = geometryID;
         m_geometry = geometry;
         // The two-argument constructor stores DatabaseTable, which is 0, as the location type.
         GeometryLocationTypeID = (uint)GeometryLocationTypes.DatabaseTable;
      }
      public SaniGeometry(uint geometryID, IndexedFaceSet geometry, uint geometryLocationTypeID)
      {
         m_geometryID = geometryID;
         m_geometry = geometry;
         GeometryLocationTypeID = geometryLocationTypeID;
      }

      public uint GeometryID
      {
         get { return m_geometryID; }
      }

      public IndexedFaceSet Geometry
      {
         get { return m_geometry; }
         set { m_geometry = value; }
      }

      public uint GeometryLocationTypeID { get; set; }

      /// <summary>
      /// The stored values are these numbers cast to uint, not enum values. Any code that compares
      /// GeometryLocationTypeID has to cast back.
      /// </summary>
      public enum GeometryLocationTypes
      {
         DatabaseTable = 0,
         FilesInDbFolder = 10
      }

      public global::Priteza.Geom3D.ITransform3D Tarnsform
      {
         get { return m_tarnsform; }
         set { m_tarnsform = value; }
      }

      public void SetGeometryID(uint geometryID)
      {
         m_geometryID = geometryID;
      }

      public SaniGeometry Clone()
      {
         // Clone uses the two-argument constructor, so the copy's GeometryLocationTypeID is always
         // DatabaseTable. If Geometry.Clone returns something that is not an IndexedFaceSet, the
         // copy's mesh is null.
         var result =  new SaniGeometry(GeometryID, Geometry.Clone() as IndexedFaceSet);
         result.Tarnsform = Tarnsform.Clone();
         return result;
      }


		private uint m_geometryID;
		private IndexedFaceSet m_geometry;
		/// <summary>
		/// The transform starts as the shared IdentityTransform.Instance, so Clone can call
		/// Tarnsform.Clone() unless a caller has assigned null.
		/// </summary>
		private global::Priteza.Geom3D.ITransform3D m_tarnsform = IdentityTransform.Instance;
   }
}
