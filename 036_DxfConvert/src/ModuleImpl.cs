/*
 * Plugs the DXF/DWG converter into the host framework as a module. On Initialize it registers
 * named operations with the operation manager, then the module's string resources. The three
 * import entry points dispatch on the current user's developer-mode setting: when it is on they
 * call ACadSharpImport, and otherwise they take the DxfConvert and DxfImport paths. The export
 * operations go straight to DxfExport. DxfStrings holds the user-facing texts, one of which
 * ReadDxfDwg shows when a file cannot be opened.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Priteza.Datamodel;
using Priteza.Framework;
using Priteza.Framework.Module;
using Priteza.Framework.Module.Operations;
using Priteza.Framework.Module.Resource;
using Priteza.Framework.UI;
using Priteza.Geom3D.Objects3d;
using System.ComponentModel;
using System.Globalization;

using IModule = Priteza.Framework.Module.IModule;
using System.Windows;
using DxfConvert.Export;
using DxfConvert.Import;
using Priteza.Datamodel.Additional;
using System.Runtime.CompilerServices;
using DxfConvert.CADNet;



[assembly: Priteza.Framework.Module.ModuleType(typeof(global::DxfConvert.ModuleImpl))]

namespace DxfConvert
{
    /// <summary>
    /// Реализация модуля
    /// </summary>
    public class ModuleImpl : AbstractModule
    {
        /// <summary>
        /// Конструктор
        /// </summary>
        public ModuleImpl()
          : base(
              new System.Guid("{2f49cb5d-996a-4b5a-8d1f-daa2be8eeea4}"),
              new Version(1, 0),
              typeof(ModuleImpl).Assembly.Location.ToLower(System.Globalization.CultureInfo.InvariantCulture))
        {
            // The base receives a fixed module GUID, version 1.0 and the assembly location
            // lower-cased with the invariant culture, so the path does not depend on the current
            // culture's casing rules.
            DisplayName = "DxfConvert";
        }

        /// <summary>
        /// Инициализация
        /// </summary>
        /// <param name="framework"></param>
        protected override void Initialize(IFramework framework)
        {
            RegisterAvailableOperations();
            RegisterResources();
        }

        /// <summary>
        /// Регистрация ресурсов модуля
        /// </summary>
        private void RegisterResources()
        {
            StringResources.Add
                (DxfStrings.Instance, this, 1, "Strings of the DxfConvert module",
                "Strings of the DxfConvert module");
        }

        /// <summary>
        /// The setting is read on every call, so switching developer mode takes effect on the next
        /// import without registering again; both branches receive the same parameter array.
        /// </summary>
        public static List<UnderlayDxfLayer> GetUnderlayShape(object[] parameters)
        {
            if (Priteza.Framework.Get.PritezaSettings.CurrentUserSettings.DevelopersMode)
            {
                return ACadSharpImport.ReadDxfLayerList(parameters);
            }
            else
            {
                return DxfConvert.GetUnderlayShape(parameters);
            }
        }

        /// <summary>
        /// Same dispatch as GetUnderlayShape, for reading a file as a single 3D object.
        /// </summary>
        public static Object3D Read3DObject(params object[] parameters)
        {
            if (Priteza.Framework.Get.PritezaSettings.CurrentUserSettings.DevelopersMode)
            {
                return ACadSharpImport.Read3DObject(parameters);
            }
            else
            {
                return DxfImport.Read3DObject(parameters);
            }
        }

        /// <summary>
        /// Same dispatch, for the paths that describe a 2D region.
        /// </summary>
        public static List<Priteza.Geom2D.Shapes.GeneralPath> Read2DRegion(params object[] parameters)
        {
            if (Priteza.Framework.Get.PritezaSettings.CurrentUserSettings.DevelopersMode)
            {
                return ACadSharpImport.Read2DRegion(parameters);
            }
            else
            {
                return DxfImport.Read2DRegion(parameters);
            }
        }

        private void RegisterAvailableOperations()
        {
            try
            {
                // The first string of each Operation is the name callers look it up by, so
                // renaming it breaks callers that use the old name. Each handler method must fit
                // the OperationHandler delegate.
                Priteza.Framework.Get.OperationManager.Register(new Operation("List<UnderlayDxfLayer> DxfConvert::GetUnderlayShape()",
                                                                      new OperationHandler(GetUnderlayShape),
                                                                      "operation return dxf(dwg) 2D graphics"));
                Priteza.Framework.Get.OperationManager.Register(new Operation("Object3D DxfImport::Read3DObject()",
                                                                      new OperationHandler(Read3DObject),
                                                                      "read 3D object from dwg()dxf file"));
                Priteza.Framework.Get.OperationManager.Register(new Operation("void DxfImport::Read2DRegion()",
                                    new OperationHandler(Read2DRegion),
                                    "gets 2D geomerty for region"));
                Priteza.Framework.Get.OperationManager.Register(new Operation("void ExportDxf::Export3D()",
                                                                      new OperationHandler(DxfExport.Export3D),
                                                                      "export whole 3D scene to dxf(dwg) format"));
                // Named as the callers name it: a group (or murals, or with none the level) in 3D.
                Priteza.Framework.Get.OperationManager.Register(new Operation("void ExportToDXF3D(string filename, GroupObject group)",
                                                                      new OperationHandler(DxfExport.ExportToDXF3D),
                                                                      "export a group, murals or the level to 3D dxf(dwg) meshes"));
                // The export handlers always use WW.Cad; the developer-mode switch covers
                // imports only.
                Priteza.Framework.Get.OperationManager.Register(new Operation("void ExportDxf::Export2D()",
                                                                      new OperationHandler(DxfExport.Export2D),
                                                                      "export reseaved objects to 2D dxf(dwg) geometry"));
                Priteza.Framework.Get.OperationManager.Register(new Operation("void ExportMuralToDXF2D()",
                                                          new OperationHandler(DxfExport.ExportMural2D),
                                                          "export mural geometry to 2D dxf(dwg) graphics"));
            }
            catch (Exception e)
            {
                // A failure in any registration skips every registration after it in the try
                // block. The error is reported rather than thrown, so Initialize still returns
                // normally, with fewer operations available.
                Priteza.Framework.Diagnostics.ErrorManager.Report("ModuleImpl::RegisterAvailableOperations", e);
            }
        }

        public class DxfStrings : StringTranslator
        {
            /// <summary>
            /// Created once, eagerly, and handed out through Instance for resource registration.
            /// </summary>
            static readonly DxfStrings instance = new DxfStrings();
            internal static StringTranslator Instance { get { return instance; } }

            /// <summary>
            /// These are static fields that callers such as ReadDxfDwg read directly;
            /// A_LOT_OF_TIME_TO_PROCESS_OBJECT is the text of a continue-or-not question.
            /// </summary>
            public static string FILE_USED_ERROR = "Can not open file, it is used by another process.";
            public static string A_LOT_OF_TIME_TO_PROCESS_OBJECT = "It can take a lot of time to process 3D object. Do you want to continue?";
        }
    }
}
