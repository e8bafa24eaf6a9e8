/*
 * Builds the region import menu. In regions work mode it offers a single CAD file item whose click
 * loads a DXF or DWG file through DxfRegionManager and, on success, switches to the
 * CreateDxfRegion tool. A load error or a missing region is reported in an error message box and
 * leaves the tool unchanged.
 */
using System;
using System.Text;
using System.Windows.Forms;
using System.IO;

using Priteza.Framework.Util.DXF;
using Priteza.Framework.UI.Tools;

namespace Priteza.Framework.UI.Auxiliary
{
    class DxfRegionMenuBilder
    {
        #region Fields
        private PritezaView m_view;
        private ToolStripMenuItem m_baseMenuItem;
        private ToolStripMenuItem m_dxfMenuItem;
        #endregion

        #region Constructor
        public DxfRegionMenuBilder(PritezaView view)
        {
            m_view = view;
        }
        #endregion


        #region Public methods...
        /// <summary>
        /// Returns null outside regions work mode, so callers must handle a missing menu.
        /// </summary>
        public ToolStripMenuItem Create()
        {
            if (Get.UIManager.WorkMode != WorkModes.Regions)
                return null;

            m_baseMenuItem = new AdvancedToolStripMenuItem(FrameworkStrings.REGION_IMPORT);
            m_baseMenuItem.Name = "m_baseMenuItem";
            m_baseMenuItem.AccessibleDescription = "DxfRegionMenuBuilder";

            CreateMenuItems();

            return m_baseMenuItem;
        }
        private void CreateMenuItems()
        {
            m_dxfMenuItem = new AdvancedToolStripMenuItem(FrameworkStrings.CAD_FILE + "...", null, OnDxfMenuItemClick);
            m_dxfMenuItem.Name = "m_dxfMeniItem";
            m_dxfMenuItem.AccessibleDescription = "DxfRegionMenuBuilder";

            m_baseMenuItem.DropDownItems.Add(m_dxfMenuItem);
        }

        /// <summary>
        /// Order matters: Load must succeed, then GetRegions must be non-null, and only then is the
        /// tool changed; each failure shows its message and returns early.
        /// </summary>
        private void OnDxfMenuItemClick(object a, EventArgs b)
        {
            var openFileDialog = new OpenFileDialog() { Filter = GetCADFilesFilter() };
            if (openFileDialog.ShowDialog() == DialogResult.OK)
            {
                try
                {
                    DxfRegionManager.Load(openFileDialog.FileName);
                }
                catch (InvalidDataException)
                {
                    // Если в DXF-файле больше чем один допустимый регион, то создавать регион не допускается
                    PritezaMessageBox.Show(FrameworkStrings.TOO_MANY_REGIONS_ERROR, PritezaMessageBoxTypes.Error);
                    return;
                }

                // Если не удалось создать регион
                if (DxfRegionManager.GetRegions() == null)
                {
                    PritezaMessageBox.Show(FrameworkStrings.REGION_3D_ERROR, PritezaMessageBoxTypes.Error);
                    return;
                }

                Get.UIManager.SetCurrentToolType(ToolTypes.CreateDxfRegion);
            }
        }

        /// <summary>
        /// The three appends join into "All CAD files | *.dxf; *.dwg|DXF files (*.dxf) |*.dxf|DWG
        /// (*.dwg)|*.dwg", three description and pattern pairs with the combined DXF and DWG entry
        /// first.
        /// </summary>
        public static string GetCADFilesFilter()
        {
            var strB = new StringBuilder();

            strB.Append("All CAD files | *.dxf; *.dwg|");
            strB.Append("DXF files (*.dxf) |*.dxf");
            strB.Append("|DWG (*.dwg)|*.dwg");

            return strB.ToString();
        }
        #endregion
    }
}
