/*
 * Wraps a Material for the change handling framework as a passive object: Update does nothing,
 * similar objects and dependent edges are empty collections, and GetSimilarRoomsCore returns null.
 * The document is the current global one rather than one read from the material, and GetName
 * returns the material's name.
 */
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Edges;
using Priteza.Datamodel.Document;
using Priteza.Datamodel.Materials;
using Priteza.Datamodel.Output;
using Priteza.Framework.ModuleCommunications;

namespace Priteza.Framework.ObjectShells
{
	public class MaterialShell : ObjectShell
	{
		private Material _material;

		#region Constructors

		/// <summary>
		/// The material is stored as given, and GetName later reads its Name.
		/// </summary>
		public MaterialShell(Material material)
		{
			_material = material;
		}

		#endregion

		#region Overrode Methods

		public override void Update(ChangeAspect aspect)
		{
		}

		internal override ChangedObjectList GetSimilarObjects(ChangeAspect a)
		{
			return new ChangedObjectList();
		}

		internal override RoomCollection GetSimilarRoomsCore(ChangeAspect a)
		{
			return null;
		}

		public override int GetUpdatePriority()
		{
			return 0;
		}

		public override string GetName()
		{
			return _material.Name;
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
