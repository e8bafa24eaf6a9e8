/*
 * Supplies the materials explorer's action items in this order: save, copy, paste, then reload.
 */
using System.Windows;
using WPFControls.Actions;
using WPFControls.Utils;

namespace WPFControls.Explorers.MaterialsExplorer
{
  class MaterialsActionsWrapper : ActionsWrapper
  {
    bool _enabledPasteItem =false;
    public bool EnabledPasteItem {
      get => _enabledPasteItem;
      set => _enabledPasteItem = value;
    }
    public override void CreateItems()
    {
      AddItem(CreateItem(new SaveMaterialAction()));
      AddItem(CreateItem(new CopyMaterialAction()));
      AddItem(CreateItem(new PasteMaterialAction()));

      ReloadMaterialsAction reloadAction = new ReloadMaterialsAction();
      // The bool is passed by value when the items are built, so later changes to EnabledPasteItem
      // do not reach this action until CreateItems runs again.
      reloadAction.SetCallback(EnabledPasteItem);
      AddItem(CreateItem(reloadAction));
    }
  }
}
