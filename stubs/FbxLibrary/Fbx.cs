// Stand-in for FbxLibrary (the product's wrapper of the native Autodesk FBX SDK, which is not
// available here): only the members 031_Priteza (FbxHelper, ObjectImporter) calls. Without the SDK
// no FBX scene can be written or read, so every call fails with NotSupportedException, which the
// callers report like any other export or import error.
using System;
using Priteza.Datamodel.Sani;
using Priteza.Geom3D.Objects3d;

namespace FbxLibrary
{
    /// <summary>Writes an object tree or an editable sanitary object to an FBX file.</summary>
    public class ExporterFbx
    {
        public void ExportScene(string pathToFile, Object3D scene, bool embedMedia, bool binaryFormat, string fileVersion)
        {
            throw new NotSupportedException("FBX export needs the Autodesk FBX SDK, which is not installed.");
        }

        public void ExportScene(string pathToFile, EditableSaniObject editableSaniObject, bool embedMedia, bool binaryFormat, string fileVersion)
        {
            throw new NotSupportedException("FBX export needs the Autodesk FBX SDK, which is not installed.");
        }
    }

    /// <summary>Reads an FBX file into an object tree or an editable sanitary object.</summary>
    public class FbxImport
    {
        public Object3D ImportScene(string pathToFile)
        {
            throw new NotSupportedException("FBX import needs the Autodesk FBX SDK, which is not installed.");
        }

        public EditableSaniObject CreateEditableSaniObjectFromScene(string pathToFile)
        {
            throw new NotSupportedException("FBX import needs the Autodesk FBX SDK, which is not installed.");
        }
    }
}
