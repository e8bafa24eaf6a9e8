using System;
using System.Collections.Generic;
using ApertureCommands;
using DralaVan;
using Priteza.Datamodel.Architect.Apertures;
using Priteza.Datamodel.Materials;
using Priteza.Framework;
using Priteza.Framework.Materials.MaterialsInfo;

namespace WPFControls.Actions
{
    /// <summary>
    /// An entry of the materials explorer's menu. The explorer's click handler reads which kind of
    /// entry was clicked and does the work, so running the entry itself does nothing more.
    /// </summary>
    public abstract class MaterialsActionItemData : CommandAction
    {
        protected MaterialsActionItemData(string description) : base(description) { }

        public override void Execute() { }

        /// <summary>
        /// Raised by the explorer after it has handled the entry.
        /// </summary>
        public event EventHandler MaterialChanged;

        public void InvokeMaterialChanged(object sender, EventArgs e)
        {
            MaterialChanged?.Invoke(sender, e);
        }

        /// <summary>
        /// Gives the listed region and aperture materials the new material, as one undo step.
        /// </summary>
        protected static void ReplaceMaterials(Material material, List<Tuple<Material, MaterialOwner>> regionMaterials, List<Tuple<Material, Aperture>> apertureMaterials)
        {
            if (material == null)
                return;
            MaterialReplaceCommand command = new MaterialReplaceCommand();
            command.SetSources(material, regionMaterials, apertureMaterials);
            command.SetEnabled(true);
            command.Invoke(null, null);
        }
    }

    /// <summary>
    /// Exchanges the selected rows' material for one picked in the material library.
    /// </summary>
    public class ChangeSelectionActionItemData : MaterialsActionItemData
    {
        public ChangeSelectionActionItemData(string description) : base(description) { }

        public void ChangeMaterial(Material material, List<Tuple<Material, MaterialOwner>> regionMaterials, List<Tuple<Material, Aperture>> apertureMaterials)
        {
            ReplaceMaterials(material, regionMaterials, apertureMaterials);
        }
    }

    /// <summary>
    /// As ChangeSelectionActionItemData, for every row that shares the selected material.
    /// </summary>
    public class ChangeAllActionItemData : ChangeSelectionActionItemData
    {
        public ChangeAllActionItemData(string description) : base(description) { }
    }

    public class CopyActionItemData : MaterialsActionItemData
    {
        public CopyActionItemData(string description) : base(description) { }
    }

    public class PasteActionItemData : MaterialsActionItemData
    {
        public PasteActionItemData(string description) : base(description) { }

        public void PasteMaterial(Material material, List<Tuple<Material, MaterialOwner>> regionMaterials, List<Tuple<Material, Aperture>> apertureMaterials)
        {
            ReplaceMaterials(material, regionMaterials, apertureMaterials);
        }
    }

    public class SaveMaterialAction : ChangeSelectionActionItemData
    {
        public SaveMaterialAction() : base(FrameworkStrings.EXCHANGE_MATERIAL) { }
    }

    public class CopyMaterialAction : CopyActionItemData
    {
        public CopyMaterialAction() : base(CommandsStrings.COPY) { }
    }

    public class PasteMaterialAction : PasteActionItemData
    {
        public PasteMaterialAction() : base(CommandsStrings.PASTE) { }
    }

    /// <summary>
    /// Exchanges every row sharing the selected material; offered enabled only while a material
    /// is copied (SetCallback).
    /// </summary>
    public class ReloadMaterialsAction : ChangeAllActionItemData
    {
        private bool m_enabled = true;

        public ReloadMaterialsAction() : base(FrameworkStrings.EXCHANGE_ALL_SAME_MATERIALS) { }

        public override bool Enabled => m_enabled;

        public void SetCallback(bool enabled)
        {
            m_enabled = enabled;
        }
    }
}
