/*
 * Wraps a TransformableGeometry so that a change to it is passed on to the object that owns it.
 * Update does nothing, and GetSimilarObjects is the only query that does real work, while rooms
 * and dependent edges are empty collections. The document is the current global one.
 */
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Edges;
using Priteza.Datamodel.Common;
using Priteza.Datamodel.Document;
using Priteza.Datamodel.Materials;
using Priteza.Datamodel.Output;
using Priteza.Framework.ModuleCommunications;
using Priteza.Geom3D.Objects3d;

namespace Priteza.Framework.ObjectShells
{
	public class TransformableGeometryObjectShell : ObjectShell
	{
		private TransformableGeometry _transformableGeometry;

		#region Constructors

		public TransformableGeometryObjectShell(TransformableGeometry transformableGeometry)
		{
			_transformableGeometry = transformableGeometry;
		}

		#endregion

		#region Overrode Methods

		public override void Update(ChangeAspect aspect)
		{
		}


		internal override ChangedObjectList GetSimilarObjects(ChangeAspect a)
		{
			// Animation, material and image updates are not forwarded and return null, unlike the
			// empty list returned when there is no parent.
			if (a == ChangeAspect.Animation || a == ChangeAspect.MaterialUpdate || a == ChangeAspect.ImageUpdate)
			{
				return null;
			}

			// With no geometry, the expression yields the null field itself, so parent is null and
			// the empty list below is returned.
			AbstractChild parent = _transformableGeometry != null ? _transformableGeometry.Parent : _transformableGeometry;

			if (parent == null)
			{
				return new ChangedObjectList();
			}

			// The owning parent is queued with the same aspect that reached the geometry.
			ChangedObjectList ret = new ChangedObjectList
            		{
            			{parent, a}
            		};

			return ret;
		}

		internal override RoomCollection GetSimilarRoomsCore(ChangeAspect a)
		{
			return new RoomCollection();
		}

		public override int GetUpdatePriority()
		{
			return 0;
		}

		public override string GetName()
		{
			return _transformableGeometry.ID.ToString();
		}

		public override Priteza.Datamodel.Document.Document Document
		{
			get { return Get.Document; }
		}

		public override EdgeCollection GetDependEdges(ChangeAspect aspect)
		{
			return new EdgeCollection();
		}

		#endregion
	}
}
