// Stand-in for Loading.GeometryLoader, the 3D engine's model file loader that the preview controls
// ship with (the engine is not part of this tree). It hands the file to the import operation that
// the engine module registers ("void Irrlicht3DView::ImportObject3D(string)"), so it loads what the
// running program can import and returns null when no importer is registered.
using Priteza.Framework;
using Priteza.Geom3D.Objects3d;

namespace Loading
{
    public static class GeometryLoader
    {
        private const string ImportOperation = "void Irrlicht3DView::ImportObject3D(string)";

        public static Object3D Load(string path)
        {
            if (!Get.OperationManager.Exist(ImportOperation))
            {
                return null;
            }
            return Get.OperationManager.Execute(ImportOperation, path) as Object3D;
        }
    }
}
