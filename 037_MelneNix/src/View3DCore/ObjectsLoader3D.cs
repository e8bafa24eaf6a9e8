using Priteza.Datamodel.Architect.Apertures.Util;
using Priteza.Framework;
using Priteza.Geom3D.Objects3d;

namespace View3DCore
{
	/// <summary>
	/// Loads the door and window handles of apertures from the handle library (.wrl files under the
	/// handles folder) through the VRML importer that a module registers; null when no importer is
	/// registered.
	/// </summary>
	public class ObjectsLoader3D : I3DObjectsLoader
	{
		private const string ImportVrmlOperation = "Object3D ImportVRMLObject(string fileName)";

		public Object3D LoadDoorHandle(string relativePath)
		{
			return Load(relativePath);
		}

		public Object3D LoadWindowHandle(string relativePath)
		{
			return Load(relativePath);
		}

		private static Object3D Load(string relativePath)
		{
			if (string.IsNullOrEmpty(relativePath) || !Get.OperationManager.Exist(ImportVrmlOperation))
				return null;
			return Get.OperationManager.Execute(ImportVrmlOperation, Get.PritezaSettings.HandlesPath + relativePath) as Object3D;
		}
	}
}
