/*
 * A user control that turns the mosaic from its assistant control, together with the entered
 * details, into a new library material object. Each MaterialChanged from the assistant builds a
 * fresh object from the assistant's result texture in the project's TextureImages folder and the
 * details control's values, stores it in CurrentMaterialObject and then raises this control's own
 * MaterialChanged. SetMaterialAssistant activates the assistant as the current special control and
 * Deactivate shuts it down again.
 */
using System;
using System.Windows.Forms;
using Priteza.Datamodel.Materials;
using Priteza.Datamodel.Details;
using Priteza.Datamodel.Priteza.Datamodel.Materials.MaterilaLibrary;
using Priteza.Framework;
using Priteza.Framework.Forms;
using Priteza.Framework.Materials;
using Priteza.Framework.Forms.MaterialAssistant;
using System.Drawing;
using System.IO;
using static Priteza.Framework.Get;

namespace Priteza.MiroTo.MaterialBrowser
{
    /// <summary>
    /// This user control creates a Priteza.Datamodel.Priteza.Datamodel.Materials.MaterilaLibrary.MaterialObject from the mosaic created by the
    /// Priteza.Framework.Forms.MaterialAssistant.MaterialAssistantControl.
    /// </summary>
    public partial class MaterialAssistantConstructor : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the MaterialAssistantConstructor class.
        /// </summary>
        public MaterialAssistantConstructor()
        {
            InitializeComponent();
            // The assistant must know the details control before any change event, since the
            // handler reads both.
            this.m_materialAssistantControl.DetailsControl = this.m_materialDetailsControl;
            this.m_materialAssistantControl.MaterialChanged += new EventHandler(MaterialAssistantConstructor_MaterialChanged);
        }

        /// <summary>
        /// Gets the created material object.
        /// </summary>
        public MaterialObject CurrentMaterialObject
        {
            get;
            private set;
        }

        /// <summary>
        /// This event will be invoked if the user chages the materialobject.
        /// </summary>
        public event EventHandler MaterialChanged;

        /// <summary>
        /// Handles the MaterialChanged event.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MaterialAssistantConstructor_MaterialChanged(object sender, EventArgs e)
        {
            // The assistant's result is a name relative to the current project's
            // Data\TextureImages folder.
            string path = Path.Combine(DocumentManager.CurrentProjectFolder, "Data\\TextureImages");
            path = Path.Combine(path, m_materialAssistantControl.GetResultMaterial());

            MaterialObject materialObject = new MaterialObject(0);
            MaterialDetails materialDetails = m_materialDetailsControl.GetMaterialDetails();
            // The brand ID is the manufacturer prefixed with "MASSISTANT_", so manufacturer "Acme"
            // gives brand ID "MASSISTANT_Acme" named "Acme".
            materialObject.Brand = new MaterialBrand("MASSISTANT_" + materialDetails.Manufacturer);
            materialObject.Brand.Name = materialDetails.Manufacturer;
            materialObject.Series = new MaterialSeries(0, materialDetails.Series, "");
            materialObject.OrderNumber = materialDetails.OrderNumber;
            materialObject.Name = materialDetails.Name;
            materialObject.Description = materialDetails.Description;
            materialObject.Price = materialDetails.Price.Value;
            materialObject.TextureWidth = materialDetails.Size.Width;
            materialObject.TextureHeight = materialDetails.Size.Height;
            // Background previews are stored as rendered, without the shadow merge.
            materialObject.PreviewGeometryType = MaterialObject.PreviewGeometryTypes.Background;

            RegionMaterial result = MaterialConstructor.Create(path, true, MaterialAssociation.DoubleAssociation);
            // Reflection is entered as a percentage, so 35 becomes 0.35.
            result.Reflectivity = materialDetails.Reflection / 100.0f;
            result.Transparency = 0.0f;
            result.SetParameter("Ambient", 0.4f);
            result.Glossiness = 0.6f;
            materialObject.Material = result;

            // Set before the event is raised so that listeners reading CurrentMaterialObject see
            // the new object.
            this.CurrentMaterialObject = materialObject;

            if (this.MaterialChanged != null)
            {
                // The assistant's sender and arguments are passed on unchanged.
                this.MaterialChanged.Invoke(sender, e);
            }
        }

        protected STSpecialControl SpecialControl
        {
            get;
            set;
        }

        /// <summary>
        /// Deactivates the current special controll.
        /// </summary>
        public void Deactivate()
        {
            // Clearing the reference after deactivating means a second call does nothing.
            if (this.SpecialControl != null)
            {
                this.SpecialControl.Deactivate();
                this.SpecialControl = null;
            }
        }
        
        /// <summary>
        /// Sets a special control
        /// </summary>
        /// <param name="name">The name of the special control</param>
        public void SetMaterialAssistant(string name, System.Drawing.Rectangle bounds)
        {
            // Always activates the embedded assistant control, whatever name is passed, and keeps
            // it for Deactivate.
            STSpecialControl specialControl = m_materialAssistantControl;
            SpecialControl = specialControl;
            specialControl.Activate(name);
        }
    }
}
