// Stand-in for IrrlichtLibrary (the product's wrapper of the native Irrlicht engine's mesh
// writers and loaders, which are not available here): only the members 031_Priteza
// (VeltaZaExportManager, ObjectImporter) calls. Without the engine no 3DS, OBJ, COLLADA or STL file
// is written and no model is loaded, so every call fails with NotSupportedException, which the
// callers report like any other export or import error.
using System;
using System.Collections.Generic;
using Priteza.Geom3D.Objects3d;

namespace IrrlichtLibrary
{
    /// <summary>Writes material objects to the mesh formats of the Irrlicht engine.</summary>
    public static class Exporter
    {
        public static void ExportTo3DS(List<MaterialObejct3D> objects, string pathToFile)
        {
            throw new NotSupportedException("3DS export needs the Irrlicht engine, which is not installed.");
        }

        public static void ExportToObj(List<MaterialObejct3D> objects, string pathToFile)
        {
            throw new NotSupportedException("OBJ export needs the Irrlicht engine, which is not installed.");
        }

        public static void ExportToCOLLADA(List<MaterialObejct3D> objects, string pathToFile)
        {
            throw new NotSupportedException("COLLADA export needs the Irrlicht engine, which is not installed.");
        }

        public static void ExportToSTL(List<MaterialObejct3D> objects, string pathToFile)
        {
            throw new NotSupportedException("STL export needs the Irrlicht engine, which is not installed.");
        }
    }

    /// <summary>Loads a model file that the Irrlicht engine reads, unpacking textures to tempFolder.</summary>
    public static class Importer
    {
        public static Object3D Import3DObject(string pathToFile, string tempFolder)
        {
            throw new NotSupportedException("Model import needs the Irrlicht engine, which is not installed.");
        }
    }
}
