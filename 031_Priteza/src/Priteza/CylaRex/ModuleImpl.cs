/*
 * Plugs 3D import and export into the framework as a module, which the assembly attribute names as
 * ModuleImpl. Initialize registers the dialogs and the string translator as resources. The
 * operations are registered only once resource setup has finished, each under a signature string
 * that OperationManager.Execute looks up. Every handler takes its arguments as params object[] and
 * returns null or an imported Object3D. Export handlers usually ask for a path with a
 * SaveFileDialog, sometimes show the shared FbxExportDialog, and then call VeltaZaExportManager.
 * Import handlers work through the shared Import3DObjectForm, IfcRoomImporter, GroupObjectUtil or
 * ObjectImporter.
 */
using System;
using System.Globalization;
using System.IO;
using System.Windows.Forms;

using GeometryMuralImport;
using IfcRoomImport;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.GroupObjects;
using Priteza.Datamodel.Sani;
using Priteza.Framework;
using Priteza.Framework.Forms;
using Priteza.Framework.Module;
using Priteza.Framework.Module.Operations;
using Priteza.Framework.UI;
using Priteza.Framework.Util;
using Priteza.Geom3D.Objects3d;
using Priteza.CylaRex.Export;
using Priteza.CylaRex.Import;

[assembly: Priteza.Framework.Module.ModuleType(typeof(global::Priteza.CylaRex.ModuleImpl))]

namespace Priteza.CylaRex
{
    public class ModuleImpl : AbstractModule
    {
        /// <summary>
        /// The module is identified by a fixed GUID and version 1.0. Its assembly path is
        /// lower-cased with the invariant culture, so the stored path does not vary with the user's
        /// culture.
        /// </summary>
        public ModuleImpl()
            : base(new Guid("{de92a828-a1cc-46a0-abee-37b7115db1e5}"), new Version(1, 0), typeof(ModuleImpl).Assembly
                .Location.ToLower(CultureInfo.InvariantCulture))
        {
            DisplayName = "Priteza 3D Import Export";
        }

        /// <summary>
        /// Only forms and strings are registered here; operations wait for ResourceInitCompleted.
        /// </summary>
        protected override void Initialize(IFramework framework)
        {
            AddImportFormsToResources();
            AddTranslatorsToResources();
        }

        private void AddImportFormsToResources()
        {
            // The numbers 1 to 4 are the ids of these forms within this module; the text pair is
            // the form's name and caption.
            FormResources.Add(DialogController.Instance.Import3DObjectForm, this, 1, "Import 3D object Form",
                "Import 3D");
            FormResources.Add(DialogController.Instance.FbxExportDialog, this, 2, "Fbx Export Dialog",
                "Fbx Export");
            FormResources.Add(DialogController.Instance.IfcRoomSelectorForm, this, 3, "Ifc Room Selector Form",
                "Ifc Room Selector");
            FormResources.Add(DialogController.Instance.IfcProgressForm, this, 4, "Ifc Progress Form",
                "Ifc Progress");
        }

        public override void ResourceInitCompleted()
        {
            // The base method runs first, so operations are registered only after the framework's
            // own completion step.
            base.ResourceInitCompleted();
            AddOperationsToResources();
        }

        private void AddTranslatorsToResources()
        {
            StringResources.Add(ImportExportStrings.Instance, this, 1, "String resources of PriteZa 3D Import Export",
                "String resources of PriteZa 3D Import Export");
        }

        private void AddOperationsToResources()
        {
            // The first argument is the exact string callers must pass to OperationManager.Execute
            // (this file calls "void ExportToVRML()" the same way). The last argument is a
            // description, left empty for several entries.
            Get.OperationManager.Register(new Operation("void Irrlicht3DView::ExportSceneToFile()", ExportScene,
                string.Empty));

            Get.OperationManager.Register(new Operation(
                "void Irrlicht3DView::ExportSceneToFile(string filename, bool useDracoCompression)", ExportSceneWithDracoCompression,
                string.Empty));

            Get.OperationManager.Register(new Operation("void Irrlicht3DView::ExportObject3DToFile()",
                ExportObject3DToFile, string.Empty));

            Get.OperationManager.Register(new Operation("void Irrlicht3DView::ExportObject3DToFile(Object3D, string)",
                ExportObject3DToFileFromParams, string.Empty));

            Get.OperationManager.Register(new Operation("void Irrlicht3DView::ExportSelectedRoomElements()",
                ExportSelectedRoomElements,
                "Export selected room elements to fbx"));

            Get.OperationManager.Register(new Operation("void Irrlicht3DView::ImportObject3D(bool)",
                ImportObject3D, "Import Object3D"));

            Get.OperationManager.Register(new Operation("void Irrlicht3DView::ImportBimRoom(void)", ImportRoom,
                "Import Bim Room"));

            Get.OperationManager.Register(new Operation("void Irrlicht3DView::ImportObject3D(string)",
                ImportObject3DString, "Import Object3D"));

            Get.OperationManager.Register(new Operation("void Irrlicht3DView::ImportMural(void)", ImportMural,
                "Import mural"));

            Get.OperationManager.Register(new Operation("void Irrlicht3DView::ExportEditableSaniObjectToFbx(EditableSaniObject, string)",
                ExportEditableSaniObject, "Export ObjectPartGroup to fbx"));

            Get.OperationManager.Register(new Operation("void Irrlicht3DView::ImportEditableSaniObject(string)",
                ImportEditableSaniObject, "Import EditableSaniObject from fbx"));

            Get.OperationManager.Register(new Operation("Object3D ImportVRMLObject(string fileName)",
                p => VrmlSupport.WrapperConvertation.ObjectFromFile((string)p[0]), "Import a VRML object (door and window handles)"));
        }

        /// <summary>
        /// This ignores its parameters and always returns null; the mural workflow runs entirely in
        /// MuralImportActions.
        /// </summary>
        private object ImportMural(params object[] param)
        {
            MuralImportActions.ImportGeometryMural();
            return null;
        }

        private object ExportSelectedRoomElements(params object[] param)
        {
            // The suggested file name is the current document's name without its extension.
            SaveFileDialog saveFileDialog = new SaveFileDialog
            {
                Filter = "Autodesk FBX (*.fbx)|*.fbx",
                FileName = Path.GetFileNameWithoutExtension(Get.Document.FileName)
            };

            // With zero or one element selected, the room's current object is exported instead,
            // wrapped in a one-item list. With two or more, the whole selection is exported.
            var selectedElements = Get.CurRoom.GetSelectedElements().Count <= 1
                ? new System.Collections.Generic.List<RoomElement> { (RoomElement) Get.CurRoom.CurrentRoomObject }
                : Get.CurRoom.GetSelectedElements();

            if (selectedElements.Count > 0)
                if (saveFileDialog.ShowDialog() == DialogResult.OK)
                {
                    using (WaitCursor cursorWait = new WaitCursor())
                    {
                        try
                        {
                            // The FBX options dialog appears only after a file name is chosen;
                            // cancelling it exports nothing.
                            if (DialogController.Instance.FbxExportDialog.ShowDialog() == DialogResult.OK)
                            {
                                // Binary output is chosen only when the file type text is
                                // non-empty and contains "Binary" (case-sensitive). For example,
                                // "FBX Binary" gives true and "FBX Ascii" gives false.
                                var useBinary = !string.IsNullOrEmpty(DialogController.Instance.FbxExportDialog.GetFileType())
                                                && DialogController.Instance.FbxExportDialog.GetFileType().Contains(("Binary"));

                                using (new WaitCursor())
                                {
                                    VeltaZaExportManager.ExportSelectedRoomElements(
                                        saveFileDialog.FileName,
                                        selectedElements,
                                        false,
                                        DialogController.Instance.FbxExportDialog.GetEmbedMedia(),
                                        useBinary,
                                        DialogController.Instance.FbxExportDialog.GetFileVersion());
                                }
                            }
                        }
                        catch (Exception e)
                        {
                            // The error box shows the generic export text with the exception
                            // message on the next line.
                            PritezaMessageBox.Show(ImportExportStrings.ERROR_EXPORT + "\n" + e.Message, PritezaMessageBoxTypes.Error);
                        }
                    }
                }

            return null;
        }


        /// <summary>
        /// This expects exactly two arguments, the object and a target path. With any other count,
        /// the export is called with a null object and an empty path, and any exception ends in the
        /// error box.
        /// </summary>
        private object ExportEditableSaniObject(params Object[] param)
        {
            EditableSaniObject sanObj = null;
            string path = string.Empty;
            if (param.Length == 2)
            {
                sanObj = param[0] as EditableSaniObject;
                path = param[1] as string;
            }
            try
            {
                using (new WaitCursor())
                {
                    VeltaZaExportManager.ExportEditableSaniObjectToFbx(path, sanObj, "");
                }
            }
            catch (Exception e)
            {
                PritezaMessageBox.Show(ImportExportStrings.ERROR_EXPORT + "\n" + e.Message, PritezaMessageBoxTypes.Error);
            }

            return null;
        }


        /// <summary>
        /// This accepts either a path alone or a path plus a compression flag, and shows no dialog.
        /// A second argument that is not a bool counts as false. Exceptions are not caught here and
        /// reach the caller.
        /// </summary>
        private object ExportSceneWithDracoCompression(params object[] param)
        {
            string path = string.Empty;
            bool useCompressedFormat = false;
            if (param.Length == 1)
                path = param[0] as string;
            else if (param.Length == 2)
            {
                path = param[0] as string;
                useCompressedFormat = param[1] as bool? ?? false;
            }
            // These fixed flags match the plain non-FBX scene export in ExportScene; only the last
            // argument carries the compression choice.
            VeltaZaExportManager.ExportPritezaScene(path, false, true, true, "", useCompressedFormat);
            return null;
        }

        #region Functions which can be Run through Operations

        /// <summary>
        /// The file filter has ten entries, plus an eleventh "FBX for VR" entry with a *.* pattern
        /// in developers mode. Because FilterIndex counts from 1, index 11 always means that VR
        /// entry. The path then decides the route: FBX with options, VR FBX, VRML through another
        /// operation, or the generic scene export.
        /// </summary>
        private object ExportScene(params object[] param)
        {
            SaveFileDialog saveFileDialog = new SaveFileDialog();
            string filter = "Autodesk FBX (*.fbx)|*.fbx"
                            + "|WaveFront Object (*.obj)|*.obj" +
                            "|GLB binary form of GLTF (*.glb)|*.glb" +
                            "|Autodesk 3D Studio (*.3ds)|*.3ds" +
                            "|COLLADA (*.dae)|*.dae" +
                            "|STL 3D files (*.stl)|*.stl" +
                            "|AutoCad Drawing (*.dwg)| *.dwg" +
                            "|DXF (*.dxf)| *.dxf" +
                            "|WRML97 (*.wrl, *.wrz)|*.wrl; *.wrz" +
                            "|IFC (*.ifc)|*.ifc";
            if (Get.PritezaSettings?.CurrentUserSettings?.DevelopersMode == true)
            {
                filter += "|Autodesk FBX for VR (*.*)|*.*";
            }
            saveFileDialog.Filter = filter;
            saveFileDialog.FileName = Path.GetFileNameWithoutExtension(Get.Document.FileName);
            if (saveFileDialog.ShowDialog() == DialogResult.OK)
            {
                using (WaitCursor cursorWait = new WaitCursor())
                {
                    try
                    {
                        string path = saveFileDialog.FileName;
                        // The extension is lower-cased, so "Scene.FBX" also gets the FBX options
                        // dialog. The FilterIndex test keeps a ".fbx" name chosen under the VR
                        // entry out of this branch.
                        if (saveFileDialog.FilterIndex != 11 && Path.GetExtension(saveFileDialog.FileName)?.ToLower() ==
                            ".fbx")
                        {
                            if (DialogController.Instance.FbxExportDialog.ShowDialog() == DialogResult.OK)
                            {
                                var useBinary = !string.IsNullOrEmpty(
                                                    DialogController.Instance.FbxExportDialog.GetFileType())
                                                && DialogController.Instance.FbxExportDialog.GetFileType().Contains(("Binary"));
                                using (new WaitCursor())
                                {
                                    VeltaZaExportManager.ExportPritezaScene(path, false,
                                        DialogController.Instance.FbxExportDialog.GetEmbedMedia(), useBinary,
                                        DialogController.Instance.FbxExportDialog.GetFileVersion(), false);
                                }
                            }
                        }
                        else
                        {
                            // Index 11 can exist only when the VR entry was appended, and
                            // developers mode is checked again here.
                            if (Get.PritezaSettings?.CurrentUserSettings?.DevelopersMode == true &&
                                saveFileDialog.FilterIndex == 11)
                            {
                                path = saveFileDialog.FileName;
                                // A name typed without ".fbx" under the VR entry gets it appended,
                                // so "scene" becomes "scene.fbx"; "scene.fbx" is left unchanged.
                                if (Path.GetExtension(saveFileDialog.FileName)?.ToLower() != ".fbx")
                                {
                                    path += ".fbx";
                                }

                                VeltaZaExportManager.ExportPritezaScene(path, true, false, true, "", false);
                            }
                            else
                            {
                                string extension = Path.GetExtension(saveFileDialog.FileName)?.ToLowerInvariant();
                                // Both ".wrl" and ".wrz" go to the separately registered VRML
                                // export operation instead of VeltaZaExportManager.
                                if (extension == ".wrl" || extension == ".wrz")
                                {
                                    Get.OperationManager.Execute("void ExportToVRML()", saveFileDialog.FileName);
                                }
                                else
                                {
                                    VeltaZaExportManager.ExportPritezaScene(saveFileDialog.FileName, false, true, true, "", false);
                                }
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        // The same error box covers failures in every branch, including the VRML
                        // operation.
                        PritezaMessageBox.Show(ImportExportStrings.ERROR_EXPORT + "\n" + e.Message, PritezaMessageBoxTypes.Error);
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// This takes an optional Object3D as its only argument and asks the user where to save it.
        /// Unlike the scene export, it shows only the generic text on failure, without the
        /// exception message.
        /// </summary>
        private object ExportObject3DToFile(params Object[] param)
        {
            Object3D object3d = null;
            if (param.Length == 1)
            {
                object3d = param[0] as Object3D;
            }

            SaveFileDialog saveFileDialog = new SaveFileDialog();
            String filter = "Autodesk FBX (*.fbx)|*.fbx" +
                            "|GLB binary form of GLTF (*.glb)|*.glb" +
                            "|WaveFront Object (*.obj)|*.obj" +
                            "|Autodesk 3D Studio (*.3ds)|*.3ds" +
                            "|STL 3D file (*.stl)|*.stl";
            saveFileDialog.Filter = filter;
            // The import handlers below set Tag to the source file name without extension, so a
            // re-export suggests that name.
            if (object3d?.Tag != null)
            {
                saveFileDialog.FileName = (object3d.Tag).ToString();
            }

            if (saveFileDialog.ShowDialog() == DialogResult.OK)
            {
                using (WaitCursor cursorWait = new WaitCursor())
                {
                    try
                    {
                        VeltaZaExportManager.ExportObject3D(saveFileDialog.FileName, object3d);
                    }
                    catch (Exception)
                    {
                        PritezaMessageBox.Show(ImportExportStrings.ERROR_EXPORT, PritezaMessageBoxTypes.Error);
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// This is the non-interactive variant: it needs the object and the file name, shows no
        /// dialog and lets exceptions reach the caller.
        /// </summary>
        private object ExportObject3DToFileFromParams(params object[] param)
        {
            Object3D object3d = null;
            string filename = string.Empty;
            if (param.Length == 2)
            {
                object3d = param[0] as Object3D;
                filename = param[1] as string;
            }

            VeltaZaExportManager.ExportObject3D(filename, object3d);
            return null;
        }

        private object ImportRoom(params object[] param)
        {
            // The version check blocks older Windows versions. For example, 6.1.7601 is less than
            // 6.2 and is refused, while 6.2.9200 passes because the undefined build of Version(6,
            // 2) counts as -1.
            if (System.Environment.OSVersion.Version <= new Version(6, 2))
            {
                PritezaMessageBox.Show(ImportExportStrings.BIM_IMPORT_UNAVAILABLE_IN_CURRENT_VERSION,
                    PritezaMessageBoxTypes.Message, true);
                return null;
            }

            string fileName = string.Empty;
            OpenFileDialog dlg = new OpenFileDialog {Filter = "BIM (*.ifc)|*ifc"};

            // A first argument, if given, must be a string path; the open dialog is then skipped.
            if (param.Length > 0)
                fileName = (string) param[0];
            else
            {
                if (dlg.ShowDialog() != DialogResult.OK)
                    return null;

                fileName = dlg.FileName;
            }

            // The file is probed first, so an unreadable model is reported before any project
            // change happens.
            var (containRoom, onlyOneRoom, buildingCount) = IfcRoomImporter.GetBasicModelInformation(fileName);
            // If any of the three facts could not be read from the file, the import stops with the
            // unreadable-file message.
            if(!containRoom.HasValue || !onlyOneRoom.HasValue || !buildingCount.HasValue)
            {
                PritezaMessageBox.Show(FrameworkStrings.FILE_NOT_SUPPORTED_OR_CORRUPTED + ". " + fileName,
                    PritezaMessageBoxTypes.Error, true);
                return null;
            }

            // A model goes through the room import when it contains a room, or when it has exactly
            // one room flag set and more than one building. Otherwise it is imported as an object
            // and the method ends. For example, containRoom false with onlyOneRoom false goes to
            // object import.
            if (!containRoom.Value && !(onlyOneRoom.Value && buildingCount > 1))
            {
                IfcRoomImporter.ImportObject(fileName);
                return null;
            }

            // Starting a new project comes before the import, and cancelling that prompt leaves
            // the current project untouched.
            if ((DialogResult) Get.OperationManager.Execute("DialogResult MiroTo::NewProject(void)") == DialogResult.Cancel)
            {
                return null;
            }

            try
            {
                // If a selector form is already open, it is brought forward instead of starting a
                // second import; the finally block still runs.
                if (DialogController.Instance.IfcRoomSelectorForm.Visible)
                {
                    DialogController.Instance.IfcRoomSelectorForm.BringToFront();
                    return null;
                }

                // The import repeats while the selector form reports RestartDialog. The flag is
                // cleared before each rerun, so the loop ends unless it is set again during that
                // pass.
                while (true)
                {
                    IfcRoomImporter.ImportRoom(fileName);
                    if (!DialogController.Instance.IfcRoomSelectorForm.RestartDialog)
                        break;
                    DialogController.Instance.IfcRoomSelectorForm.RestartDialog = false;
                }
            }
            catch (Exception e)
            {
                // A file locked by another process gets its own message; any other failure is
                // reported as unsupported or corrupted, with the file name.
                if (e is IOException)
                {
                    PritezaMessageBox.Show(ImportExportStrings.FILE_IS_USED_BY_ANOTHER_PROCESS,
                        PritezaMessageBoxTypes.Error, true);
                    return null;
                }

                PritezaMessageBox.Show(FrameworkStrings.FILE_NOT_SUPPORTED_OR_CORRUPTED + ". " + fileName,
                    PritezaMessageBoxTypes.Error, true);
            }
            finally
            {
                // This runs on every exit from the try, including the early return and the error
                // paths, so the status dialog is hidden each time.
                CommonForms.Instance.ProcessStatusDialog.Hide();
            }

            return null;
        }

        /// <summary>
        /// Arguments are positional and optional: whether to add the result to the room (default
        /// true), a file name, and an owner form for error boxes. Casts are unchecked. The method
        /// returns the imported Object3D, or null on cancel, on failure or when a group object was
        /// placed directly.
        /// </summary>
        private object ImportObject3D(params object[] param)
        {
            bool addToRoom = true;
            string filename = null;
            Form owner = null;
            if (param.Length >= 1)
                addToRoom = (bool) param[0];
            if (param.Length >= 2)
                filename = (string) param[1];
            if (param.Length >= 3)
                owner = (Form)param[2];

            string path;
            if (filename == null)
            {
                OpenFileDialog dlg = new OpenFileDialog();
                // The first entry combines every supported pattern, so it is the default view of
                // the open dialog.
                string filter = "All support formats|*.3ds;*.obj;*.dae;*.xml;*.x;*.b3d;*.wrl;*.wrz;*.stl;*.dxf;" +
                                "*.dwg;*.veltaza;*.fbx;*.ifc;*.glb;*.gltf" +
                                "|Autodesk FBX (*.fbx)|*.fbx" +
                                "|Autodesk 3D Studio (*.3ds)|*.3ds" +
                                "|GLTF (*.glb;*.gltf)|*.glb;*.gltf" +
                                "|AutoCAD Drawing (*.dwg)|*.dwg" +
                                "|DXF (*.dxf)|*.dxf" +
                                "|WaveFront Object (*.obj)|*.obj" +
                                "|COLLADA (*.dae;*.xml)|*.dae;*.xml" +
                                "|STL 3D files (*.stl)|*.stl" +
                                "|DirectX (*.x)|*.x" +
                                "|Blitz3D (*.b3d)|*.b3d" +
                                "|WRML97 (*.wrl;*.wrz)|*.wrl;*.wrz"+
                                "|VeltaZa (*.VeltaZa)|*.VeltaZa" +
                                "|IFC (*.ifc)|*.ifc" +
                                "|All files (*.*)|*.*";
                dlg.Filter = filter;
                if (dlg.ShowDialog() != DialogResult.OK)
                    return null;
                path = dlg.FileName;
            }
            else
            {
                path = filename;
            }

            using (WaitCursor cursorWait = new WaitCursor())
            {
                Object3D obj = null;
                // The extension is compared in lower case, so ".veltaza" and ".VELTAZA" both
                // load as group objects.
                if (Path.GetExtension(path)?.ToLowerInvariant() == ".VeltaZa".ToLowerInvariant())
                {
                    // VeltaZa files skip the import form entirely.
                    GroupObject groupObject = GroupObjectUtil.LoadVeltaZaFile(path, true);
                    if (addToRoom)
                    {
                        // When the group is placed straight into the room, obj stays null and null
                        // is returned.
                        DragDropHandler.PlaceGroupObject(this, groupObject);
                    }
                    else
                    {
                        obj = Priteza.Wrapper3D.Object3DBuilder2.Instance.Build((RoomElement) groupObject);
                        obj.Tag = Path.GetFileNameWithoutExtension(path);
                    }
                }
                else
                {
                    // Other formats are loaded into the shared import form first; on false, the
                    // helper has already shown the error.
                    if (!ImportObject3D(path, owner))
                    {
                        return null;
                    }

                    // The flag is set before the form is shown, and Object3D is read from the
                    // form's state after the load has filled it.
                    DialogController.Instance.Import3DObjectForm.AddObjectToRoomAfterClose = addToRoom;
                    obj = DialogController.Instance.Import3DObjectForm.Object3D;
                    if (obj == null) return null;
                    obj.Tag = Path.GetFileNameWithoutExtension(path);

                    if (DialogController.Instance.Import3DObjectForm.ShowDialog() != DialogResult.OK)
                        return null;

                    // On OK, the form's reference is cleared so the next import starts empty; the
                    // local obj still holds the object and is returned.
                    DialogController.Instance.Import3DObjectForm.Object3D = null;
                }

                return obj;
            }
        }

        /// <summary>
        /// Exceptions from loading become an ErrorType: IOException gives IOExeption,
        /// InvalidDataException gives No3DGraphic, and anything else gives Other. Only a load
        /// without an exception returns true.
        /// </summary>
        static bool ImportObject3D(string path, Form owner)
        {
            ErrorType errorType = ErrorType.Fine;
            try
            {
                DialogController.Instance.Import3DObjectForm.ImportObject3D(path);
            }
            catch (Exception e)
            {
                errorType = ErrorType.Other;
                if (e is IOException)
                {
                    errorType = ErrorType.IOExeption;
                }

                if (e is InvalidDataException)
                {
                    errorType = ErrorType.No3DGraphic;
                }
            }

            switch (errorType)
            {
                case ErrorType.IOExeption:
                case ErrorType.Other:
                case ErrorType.No3DGraphic:
                    string message = string.Empty;
                    // The comparison is case-sensitive, so "model.ifc" gets the IFC message while
                    // "model.IFC" falls through to the generic messages.
                    if (new FileInfo(path).Extension == ".ifc")
                    {
                        PritezaMessageBox.Show(FrameworkStrings.FILE_NOT_SUPPORTED_OR_CORRUPTED + ". " + path,
                            PritezaMessageBoxTypes.Error, true);
                        return false;
                    }

                    switch (errorType)
                    {
                        case ErrorType.IOExeption:
                            message = ImportExportStrings.FILE_IS_USED_BY_ANOTHER_PROCESS;
                            break;
                        case ErrorType.Other:
                            message = ImportExportStrings.CAN_NOT_LOAD_OBJECT;
                            break;
                        case ErrorType.No3DGraphic:
                            message = ImportExportStrings.NO3DGRAPHIC;
                            break;
                    }

                    // The file path is appended after a space, for example "Can not load object.
                    // C:\a.obj".
                    message = message + " " + path;
                    // With an owner form, the box is shown over that form instead of with the
                    // default placement.
                    if (owner != null)
                    {
                        PritezaMessageBox.Show(owner, message, PritezaMessageBoxTypes.Error, false, false);
                    }
                    else
                    {
                        PritezaMessageBox.Show(message, PritezaMessageBoxTypes.Error);
                    }

                    return false;
            }

            return true;
        }

        /// <summary>
        /// This imports by path without any dialog or form; with no argument, the path is empty.
        /// Exceptions are not caught here, and Tag is set only when an object comes back.
        /// </summary>
        private object ImportObject3DString(params object[] param)
        {
            string path = string.Empty;
            if (param.Length >= 1)
                path = (string) param[0];

            Object3D obj;
            if (Path.GetExtension(path)?.ToLowerInvariant() == ".VeltaZa".ToLowerInvariant())
            {
                obj =
                    Priteza.Wrapper3D.Object3DBuilder2.Instance.Build((RoomElement) (GroupObjectUtil.LoadVeltaZaFile(path, true)));
            }
            else
            {
                obj = ObjectImporter.ImportObject(path);
            }

            if (obj == null) return null;
            obj.Tag = Path.GetFileNameWithoutExtension(path);
            return obj;
        }

        /// <summary>
        /// This returns whatever ObjectImporter produces for the file; with no argument, an empty
        /// file name is passed.
        /// </summary>
        private object ImportEditableSaniObject(params object[] param)
        {
            string filename = string.Empty;
            if (param.Length >= 1)
                filename = (string) param[0];

            return ObjectImporter.ImportEditableObject(filename);
        }

        #endregion
    }
}
