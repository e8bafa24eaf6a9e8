using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Priteza.Datamodel.Architect.Lights;
using Priteza.Framework;

namespace App.Apertures
{
    public partial class AdvancedLightSettingsControl
    {
        /// <summary>
        /// The panel edits these lights through its controller and shows their common settings.
        /// </summary>
        public void EditLights(List<ICommonLightPropertiesProvider> lights)
        {
            Controller.CommonLightProperties = lights;
            Initialize();
            FromLightmapPortal(lights);
            FromLightmapProperties(lights);
        }

        /// <summary>
        /// Edits the selected lights of the document, or its current light when none is selected.
        /// </summary>
        public void EditCurrentLight()
        {
            List<ICommonLightPropertiesProvider> lights = new List<ICommonLightPropertiesProvider>();
            if (Get.Document != null)
            {
                lights.AddRange(Get.Document.Lights.Selected.Cast<ICommonLightPropertiesProvider>());
            }
            if (lights.Count == 0 && Get.CurLight != null)
            {
                lights.Add(Get.CurLight);
            }
            EditLights(lights);
        }

        /// <summary>
        /// The lights were changed through the controller: the panel shows them as they are now.
        /// </summary>
        private void OnFromLightProvider(object sender, EventArgs e)
        {
            FromLightmapProperties(Controller.CommonLightProperties);
        }

        /// <summary>
        /// The document changed (an undo, another editor): the panel shows the lights again.
        /// </summary>
        private void OnModifyingDocument()
        {
            if (Controller != null)
            {
                FromLightmapProperties(Controller.CommonLightProperties);
            }
        }

        private void OnShowSpecularHighlightsChanged(object sender, EventArgs e)
        {
            if (m_isInternal) return;

            Controller.SetVisible(m_checkBoxShowSpecularHighlights.Checked);
        }

        private void OnVisibleToRenderChanged(object sender, EventArgs e)
        {
            if (m_isInternal) return;

            Controller.SetEnabledLight(m_checkBoxVisible.Checked);
        }

        /// <summary>
        /// Reads an IES profile from a file into the library (the list then shows it) and gives it
        /// to the lights.
        /// </summary>
        private void OnOpenIesLibraryClick(object sender, EventArgs e)
        {
            using (OpenFileDialog dialog = new OpenFileDialog { Filter = "IES (*.ies)|*.ies" })
            {
                if (dialog.ShowDialog(this) != DialogResult.OK) return;

                IesLightMap map = IesLibraryManager.Instance.GeIesFromFile(dialog.FileName);
                if (map == null) return;
                IesLibraryManager.Instance.AddCustomMap(map);
                m_comboBoxIes.SelectedItem = map;
            }
        }

        /// <summary>
        /// A click on the profile's picture opens the library as the button does.
        /// </summary>
        private void OnIesPictureMouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                OnOpenIesLibraryClick(sender, e);
            }
        }
    }
}
