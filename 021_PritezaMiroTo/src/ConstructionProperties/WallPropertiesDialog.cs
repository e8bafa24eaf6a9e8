/*
 * Edits the building material of one wall and applies it on acceptance. SetWall must be called
 * before the dialog loads, because OnLoad passes the wall's material to the material control. On
 * FormResult the edited parameters go onto a copy of the wall and are applied to every selected
 * wall or just the current one. The Apply to All button writes the material onto every wall of the
 * current level. Both accepting and closing drop the wall reference.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Priteza.Datamodel;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.DraftElements;
using Priteza.Datamodel.DraftElements.Dimensions;
using Priteza.Framework;
using Priteza.Framework.UI;
using ApertureCommands;

namespace Priteza.MiroTo.ConstructionProperties
{
    public partial class WallPropertiesDialog : StandardDialog
    {
        private Wall m_currentWall;
        public WallPropertiesDialog()
        {
            InitializeComponent();
            m_buildingMaterialControl.VisibleCoveringLayer = true;
        }
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            SetCurrent();
        }

        /// <summary>
        /// The as-cast leaves the field null for anything that is not a Wall.
        /// </summary>
        public void SetWall(object wall)
        {
            m_currentWall = wall as Wall;
        }
        private void SetCurrent()
        {
            // The control edits a copy, so the wall is untouched until the dialog is accepted.
            m_buildingMaterialControl.SetMaterials(m_currentWall.BuildingMaterial.Copy(), null);
        }
        
        protected override void InitSkinResources()
        {
            base.InitSkinResources();
            m_buttonApplyToAll.Icon = Get.SkinManager.GetIconById(@"Main\apply_all_32.ico",24);
        }
        protected override void FormResult()
        {
            base.FormResult();
            Wall newValue = m_currentWall.Copy();
            m_buildingMaterialControl.GetBuildingMaterial().CopyParameters(newValue.BuildingMaterial);
            // With two or more walls selected, each one receives the same new value; the selection
            // is first copied into a new list.
            if (Get.CurLevel.Walls.Selected.Count > 1)
            {
                PropertiesCommand.ProcessWalls(new List<Wall>(Get.CurLevel.Walls.Selected), newValue);
            }
            else
            {
                PropertiesCommand.ProcessWall(m_currentWall, newValue);
            }
            m_buildingMaterialControl.ClearControl();
            m_currentWall = null;
        }

        private void button1_Click(object sender, EventArgs e)
        {
            // Wall-size dimensions are gathered once, before the loop over walls.
            List<DraftElement> dims = Get.Document.DraftElements.FindAll(a =>
                a is Dimension && ((Dimension) a).Category == DimensionCategories.WallSize);
            foreach (Wall wall in Get.CurLevel.Walls)
            {
                // Walls with no building material are skipped.
                if (wall.BuildingMaterial == null)
                    continue;
                m_buildingMaterialControl.GetBuildingMaterial().CopyParameters(wall.BuildingMaterial);
                foreach (DraftElement dimen in dims)
                {
                    Dimension dimension = (Dimension) dimen;
                    // Only the first dimension for which ApplyWallColor returns true is updated
                    // for each wall.
                    if (DimensionAutoCreateCommand.ApplyWallColor(dimension, wall))
                    {
                        break;
                    }
                }
            }
        }

        protected override void OnClosing(CancelEventArgs e)
        {
            base.OnClosing(e);
            m_currentWall = null;
        }
    }
}
