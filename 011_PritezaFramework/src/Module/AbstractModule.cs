/*
 * Base class for modules. The constructor fixes the module's descriptor. Init lets the subclass
 * fill its typed resource collections through Initialize, then merges them into the single
 * Resources collection. ProcessControls later walks the control and form resources to apply a skin
 * to every nested control. The typed collections are created with the instance and shared by Init,
 * ProcessControls and the getters, so a subclass must fill them inside Initialize for Init to
 * merge them. Four of the typed getters are virtual, and an override changes what Init merges and
 * what ProcessControls visits.
 */
using System;
using Priteza.Framework;
using System.Windows.Forms;
using Priteza.Framework.Descriptor;
using Priteza.Designer;
using Priteza.Framework.Module.Resource;
using Priteza.Framework.Skin;
using Priteza.Datamodel;


namespace Priteza.Framework.Module
{
    public abstract class AbstractModule : IModule
    {
        /// <summary>
        /// Set only in the constructor; no member replaces it afterwards.
        /// </summary>
        ModuleDescriptor m_descriptor;
        /// <summary>
        /// Initializes the module with the actual framework.
        /// </summary>
        /// <param name="framework">IFramework impl</param>
        protected abstract void Initialize(IFramework framework);

        /// <summary>
        /// A null version or url is rejected with ArgumentNullException before the descriptor is
        /// built; guid is a value type and cannot be null.
        /// </summary>
        protected AbstractModule(Guid guid, Version version, string url)
        {
            if (version == null)
                throw new ArgumentNullException("version");
            if (url == null)
                throw new ArgumentNullException("url");

            m_descriptor = new ModuleDescriptor(guid, version, url);
        }

        public void Init(IFramework framework)
        {
            // Initialize must run first so that the typed collections are already filled when the
            // AddRange calls below read them. Each call to Init runs all of these AddRange calls
            // again.
            this.Initialize(framework);
            // bind resource collections 
            this.Resources.AddRange(this.ControlResources);
            this.Resources.AddRange(this.FormResources);
            this.Resources.AddRange(this.MenuResources);
            this.Resources.AddRange(this.StringResources);
            this.Resources.AddRange(this.ToolbarItemResources);
            this.Resources.AddRange(this.PropertiesResources);
            // Only control resources are linked back this way: the designer returned for each
            // resource's Control is given that resource, which the merge above does not do.
            foreach (ControlResource cr in ControlResources)
            {
                //the resource must be set manually
                ControlDesigner.FromControl(cr.Control).Resource = cr;
            }
        }
        /// <summary>
        /// Reports whether every resource in Resources has a distinct Descriptor.ResourceID. The
        /// inner loop stops when it reaches the outer resource, so each entry is compared only with
        /// the entries before it. For IDs [a, b, a], the third entry meets the first a before
        /// reaching itself, and the method returns false. An empty collection returns true.
        /// </summary>
        bool CheckResources()
        {
            foreach (Priteza.Framework.Module.Resource.Resource res in this.Resources)
            {
                string desc = res.Descriptor.ResourceID;
                foreach (Priteza.Framework.Module.Resource.Resource inner in this.Resources)
                {
                    if (res == inner) break;
                    string innerDesc = inner.Descriptor.ResourceID;
                    if (desc == innerDesc)
                        return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Placeholder text kept until DisplayName is assigned; ModuleManager puts this name into
        /// ModuleInitException messages.
        /// </summary>
        string m_displayName = "[display name not initialised for this module]";
        /// <summary>
        /// Merged collection that Init fills from the six typed collections below; it stays empty
        /// until Init has run.
        /// </summary>
        Priteza.Framework.Module.Resource.ResourceCollection m_resources = new ResourceCollection();
        Priteza.Framework.Module.Resource.StringResourceCollection m_stringResources = new StringResourceCollection();
        Priteza.Framework.Module.Resource.ControlResourceCollection m_controlResources = new ControlResourceCollection();
        Priteza.Framework.Module.Resource.FormResourceCollection m_formResources = new FormResourceCollection();
        Priteza.Framework.Module.Resource.MenuResourceCollection m_menuResources = new MenuResourceCollection();
        Priteza.Framework.Module.Resource.ToolbarItemResourceCollection m_toolbarItemResources = new ToolbarItemResourceCollection();
        Priteza.Framework.Module.Resource.PropertiesResourceCollection m_propertiesResources = new PropertiesResourceCollection();

        /// <summary>
        /// Applies the skin to all control and form resources of the module and their sub controls.
        /// </summary>
        public void ProcessControls(Skin.Skin skin)
        {
            // Control resources are skinned before form resources, and each walk reaches every
            // nested child control.
            foreach (ControlResource res in ControlResources)
            {
                this.ProcessControl(res.Control, skin);
            }
            foreach (FormResource res in FormResources)
            {
                this.ProcessForm(res.Form, skin);
            }
        }
        /// <summary>
        /// Fills in values which need to be read via properties. 
        /// </summary>
        /// <remarks>
        /// It happens after (!) all properties have been read/created.
        /// If there are any properties which need values of the 
        /// other resources, it can be done in this callback.
        /// </remarks>
        public virtual void FinishLoadProperties()
        {
        }
        /// <summary>
        /// Processes a control and all its sub controls. 
        /// </summary>
        /// <param name="control">The control to process</param>
        private void ProcessControl(Control control, Priteza.Framework.Skin.Skin skin)
        {
            // Pre-order walk: the skin sees a parent before its children, and the recursion goes
            // as deep as the control tree is nested.
            skin.ProcessControl(control);
            foreach (Control c in control.Controls)
            {
                ProcessControl(c, skin);
            }
        }

        private void ProcessForm(Form form, Priteza.Framework.Skin.Skin skin)
        {
            // The form itself goes to skin.ProcessForm rather than ProcessControl; only its child
            // controls take the control path.
            skin.ProcessForm(form);
            foreach (Control control in form.Controls)
            {
                ProcessControl(control, skin);
            }
        }

        #region Public properties

        public ModuleDescriptor Descriptor
        {
            get { return m_descriptor; }
        }

        public string DisplayName
        {
            get
            {
                return this.m_displayName;
            }
            set { m_displayName = value; }
        }

        /// <summary>
        /// Callback for a module which must initialize itself after all resources has been registered.
        /// </summary>
        public virtual void ResourceInitCompleted()
        {
        }

        /// <summary>
        /// There is no setter and the property is not virtual, so every caller gets the same merged
        /// collection instance.
        /// </summary>
        public ResourceCollection Resources
        {
            get { return this.m_resources; }
        }

        /// <summary>
        /// StringResources, ControlResources, FormResources and MenuResources are virtual, while
        /// ToolbarItemResources and PropertiesResources are not. Overriding the control or form
        /// getter also changes which controls ProcessControls skins.
        /// </summary>
        public virtual StringResourceCollection StringResources
        {
            get { return this.m_stringResources; }
        }

        public virtual ControlResourceCollection ControlResources
        {
            get { return this.m_controlResources; }
        }

        public virtual FormResourceCollection FormResources
        {
            get { return this.m_formResources; }
        }
        public virtual MenuResourceCollection MenuResources
        {
            get { return this.m_menuResources; }
        }

        public ToolbarItemResourceCollection ToolbarItemResources
        {
            get { return this.m_toolbarItemResources; }
        }
        public PropertiesResourceCollection PropertiesResources
        {
            get { return m_propertiesResources; }
        }
        #endregion
    }
}
