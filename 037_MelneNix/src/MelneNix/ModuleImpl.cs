/*
 * Registers the MelneNix viewer with the framework. The assembly attribute names ModuleImpl as the
 * module type, and its constructor gives the base a fixed GUID, version 1.0 and the assembly path.
 * Initialize starts a background fetch of featured projects, then registers the view operations,
 * forms, controls and strings in a fixed order. The control step reads the static MainForm, so
 * form setup has to run before it. Once every resource is in, ResourceInitCompleted calls the base
 * and then the post-operation and drag-drop hooks.
 */
using Priteza.Framework;
using static Priteza.Framework.Get;
using Priteza.Framework.Module;
using Priteza.Framework.Properties;
using Priteza.MiroTo.OnlineServices;
using System;
using System.Windows;
using System.Windows.Forms;

[assembly: Priteza.Framework.Module.ModuleType(typeof(global::MelneNix.ModuleImpl))]

namespace MelneNix
{
    public class ModuleImpl : AbstractModule
    {

        #region Private members

        /// <summary>
        /// Static and null until InitializeFormResources creates it; other code in this assembly
        /// reaches the main form through this field.
        /// </summary>
        internal static MainViewerForm MainForm;
        #endregion

        #region Constructors and Destructors

        public ModuleImpl()
            : base(new Guid("{F578F6D5-2F64-4982-B6D7-A4AC00569EE7}"),
                   new Version(1, 0),
                   typeof(ModuleImpl).Assembly.Location.ToLower(System.Globalization.CultureInfo.InvariantCulture))
        {
            DisplayName = "MelneNix";
         
        }


        protected override void Initialize(IFramework framework)
        {

            // The fetch runs on its own background thread so it does not hold up initialization,
            // and it will not keep the process alive at exit.
            new System.Threading.Thread(() =>
            {
                // Every exception is swallowed here because an unhandled exception on a worker
                // thread would end the process.
                try
                {
                    Priteza360Helper.GetFeaturedProjectsForViewer();
                }
                catch { }
            })
            { IsBackground = true }.Start();

            InitializeResources();
            InitializeServices();

            // This must come before InitializeControlResources, which reads MainForm.ViewPoints
            // and would throw on a null MainForm.
            InitializeFormResources();

            InitializeControlResources();
            InitializeStringResources();

        }

        private void InitializeResources()
        {
           
        }

        private void InitializeServices()
        {
            // The operations of the main 3D view, which the other parts call by signature.
            View3DCore.View3DOperations.Register();
        }

        private void InitializeControlResources()
        {
            ControlResources.Add(MainForm.ViewPoints, this, 1
                               , "View Points", "View Points");

        }

        private void InitializeFormResources()
        {
            MainForm = new MainViewerForm();
           
            MainForm.Icon = SkinManager.GetIconById("mainapp.ico", 32);
            FormResources.Add(MainForm, this, 1, "Main form", "this is main form");
            FormResources.Add(DialogsController.Instance.SettingsDialog,this, 2, "Settings Dialog", "Settings Dialog");
            FormResources.Add(DialogsController.Instance.LoadingProgressForm, this, 3, "Loading Progress Form", "Loading Progress Form");
           
        }

        private void InitializeStringResources()
        {
            StringResources.Add(Strings.ViewerStringTranslator.Instance, this, 1
                              , "String resources of MelneNix module", "");
        }

        #endregion

        #region  Functions Members

        /// <summary>
        /// The base handler runs before the module's own post steps.
        /// </summary>
        public override void ResourceInitCompleted()
        {
            base.ResourceInitCompleted();
            InitializePostOperations();

            RegisterControlDragDropService();
        }

        private void RegisterControlDragDropService()
        {
           
        }


        private void InitializePostOperations()
        {

        }



        #endregion
    }
}
