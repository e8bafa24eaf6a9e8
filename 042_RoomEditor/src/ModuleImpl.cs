/*
 * Registers the room editor module with the framework. At initialization it publishes the module's
 * features as named operations, restores the saved layout options and prepares the variations
 * panel. After the framework reports that resources are complete, it builds one scrolling view
 * panel per main view of the current room and registers it with the view panel manager under a
 * "MAINVIEW/" name. Most operations forward to RoomEditorOperations. The inline lambdas adapt
 * calls that need typed parameters or return nothing, and return null as the result of a void
 * operation.
 */
using System;
using Priteza.Framework;
using Priteza.Framework.DraftElements.AssociatedModeShells;
using Priteza.Framework.Module;
using Priteza.Framework.Module.Operations;
using Priteza.Framework.UI;

[assembly: Priteza.Framework.Module.ModuleType(typeof(global::RoomEditor.ModuleImpl))]

namespace RoomEditor
{
    /// <summary>
    /// The room editor module: the operations that the other parts call under "RoomEditor::" (sets, layouts and
    /// templates applied to the current room, objects centred and exchanged, the 2D/3D switch, the variations panel,
    /// group properties), the few unprefixed ones of the room's editing (3D tiles, kitchen positions), and the
    /// main views of the current room.
    /// </summary>
    public class ModuleImpl : AbstractModule
    {
        /// <summary>
        /// The assembly path is lower-cased with the invariant culture, so the module's path string
        /// does not depend on the user's culture.
        /// </summary>
        public ModuleImpl()
            : base(new Guid("{0cf80484-866d-4104-89d3-963fbb05dac3}"),
                   new Version(1, 0),
                   typeof(ModuleImpl).Assembly.Location.ToLower(System.Globalization.CultureInfo.InvariantCulture))
        {
            DisplayName = "RoomEditor";
        }

        /// <summary>
        /// Load returns quietly when the file is absent or unreadable, and the layout manager then
        /// keeps its own defaults. Registration failures are reported inside
        /// RegisterAvailableOperations, so these later steps still run.
        /// </summary>
        protected override void Initialize(IFramework framework)
        {
            RegisterAvailableOperations();
            // The layout options saved by SaveLayoutSettings are the layout manager's again.
            LayoutSettings.Load();
            VariationsPanel.Initialize();
        }

        /// <summary>
        /// The room's main views are registered as the level editor registers its own, once the resources are in
        /// place: a view panel holding the view of the current room under the name its shell gives (the floor
        /// plan, the current wall and mural face, the ceiling).
        /// </summary>
        public override void ResourceInitCompleted()
        {
            // The base behaviour runs before any view is created or registered.
            base.ResourceInitCompleted();
            RegisterMainView("MAINVIEW/" + RoomFloorShell.ViewName, new BaseRoomView());
            // Each registration builds a new view, so the face view and the mural view below get
            // separate BaseFaceView objects, each in its own panel.
            RegisterMainView("MAINVIEW/" + RoomFaceShell.ViewName, new BaseFaceView());
            RegisterMainView("MAINVIEW/" + RoomFaceShell.MuralViewName, new BaseFaceView());
            // RoomCeilingShell's name (it gives it per instance only).
            RegisterMainView("MAINVIEW/ROOM_CEIL", new BaseCeilView());
        }

        /// <summary>
        /// Wraps the view in a new scrolling panel. The manager stores the panel, not the view,
        /// under the given name.
        /// </summary>
        private static void RegisterMainView(string name, PritezaView view)
        {
            var panel = new AdvancedScrollViewPanel();
            // Fill makes the view take the panel's whole client area and follow it when the panel
            // is resized.
            view.Dock = System.Windows.Forms.DockStyle.Fill;
            panel.Controls.Add(view);
            Get.ViewPanelManager.RegisterViewPanel(name, panel);
        }

        private void RegisterAvailableOperations()
        {
            // One try block holds every registration. A registration that throws skips all later
            // ones, and the failure is reported rather than stopping the module's start.
            try
            {
                // Sets, layouts and templates applied to the current room.
                Get.OperationManager.Register(new Operation("void RoomEditor::ApplySanitarySet(SanitarySet)", RoomEditorOperations.ApplySanitarySet, "applies a sanitary set to the current room"));
                Get.OperationManager.Register(new Operation("void RoomEditor::ApplySaniFastLayout()", RoomEditorOperations.ApplySaniFastLayout, "places the current layout's sanitary ware"));
                Get.OperationManager.Register(new Operation("void RoomEditor::ApplyArmatureSet(ArmatureSet)", RoomEditorOperations.ApplyArmatureSet, "applies an armature set to the current room"));
                Get.OperationManager.Register(new Operation("void RoomEditor::ApplyKitchenTemplate(string)", RoomEditorOperations.ApplyKitchenTemplate, "applies a kitchen template file"));
                Get.OperationManager.Register(new Operation("void RoomEditor::ApplySanitaryLayoutTemplate(string)", RoomEditorOperations.ApplySanitaryLayoutTemplate, "applies a sanitary layout template file"));
                Get.OperationManager.Register(new Operation("void RoomEditor::SetCurrentSanitaryLayout(LayoutParameters)", RoomEditorOperations.SetCurrentSanitaryLayout, "places the sanitary ware of a layout"));
                Get.OperationManager.Register(new Operation("void RoomEditor::SetCurrentSanitarySet()", RoomEditorOperations.SetCurrentSanitarySet, "gives the layouts a current sanitary set"));
                Get.OperationManager.Register(new Operation("ObjectSet RoomEditor::GetCurrentSet()", RoomEditorOperations.GetCurrentSet, "the current set of a category"));
                // Save writes the layout manager's current options. Nothing is written when no
                // user data folder is set, and the operation's result is null in every case.
                Get.OperationManager.Register(new Operation("void RoomEditor::SaveLayoutSettings()", p => { LayoutSettings.Save(); return null; }, "saves the layout options"));
                // Objects centred, exchanged, corrected and textured.
                Get.OperationManager.Register(new Operation("void RoomEditor::CenterRoomObject(void)", RoomEditorOperations.CenterRoomObject, "centres the current object on its wall"));
                Get.OperationManager.Register(new Operation("void RoomEditor::CenterAperture(void)", RoomEditorOperations.CenterAperture, "centres the current aperture on its wall"));
                Get.OperationManager.Register(new Operation("void RoomEditor::ChangeRoomObject(RoomObject, RoomObject)", RoomEditorOperations.ChangeRoomObject, "exchanges a room object for another"));
                Get.OperationManager.Register(new Operation("void RoomEditor::CorrectOldGroupObject(GroupObject)", RoomEditorOperations.CorrectOldGroupObject, "gives an old group's elements connectors"));
                Get.OperationManager.Register(new Operation("void RoomEditor::PlaceTileToCountertop(AdvancedCounterTopMural, Tile)", RoomEditorOperations.PlaceTileToCountertop, "textures a countertop with a tile"));
                // Calls the wall visibility step of the aperture commands directly and returns
                // null as the void result.
                Get.OperationManager.Register(new Operation("void RoomEditor::UpdateCurLevelWallsVisibility()", p => { global::ApertureCommands.HideShowWallCommand.ApplyCurrentLevelWalls(); return null; }, "reapplies the walls' visibility rules"));
                // Views.
                Get.OperationManager.Register(new Operation("void RoomEditor::ShowIn3D()", RoomEditorOperations.ShowIn3D, "shows the current element in the 3D view"));
                Get.OperationManager.Register(new Operation("void RoomEditor::ShowIn2D()", RoomEditorOperations.ShowIn2D, "shows the current element in the 2D view"));
                // Dialogs and the variations panel.
                Get.OperationManager.Register(new Operation("void RoomEditor::ShowGroupObjectProperties(GroupObject)", p => GroupPropertiesDialog.ShowGroupProperties(p[0] as Priteza.Datamodel.Architect.GroupObjects.GroupObject), "the properties of a group"));
                // Both parameters are optional. A null or short array passes null for the missing
                // ones, and a value of the wrong type also becomes null through "as".
                Get.OperationManager.Register(new Operation("ShowerDrainGroup RoomEditor::ShowShowerDrainSystemPropertiesDialog(ShowerDrainGroupProperties, string)",
                    p => GroupPropertiesDialog.ShowShowerDrainProperties(p != null && p.Length > 0 ? p[0] as Priteza.Datamodel.Architect.GroupObjects.ShowerDrainGroupProperties : null,
                        p != null && p.Length > 1 ? p[1] as string : null), "a new shower drain group from its properties"));
                Get.OperationManager.Register(new Operation("void RoomEditor::ShowObjectVariations(RoomObject)", RoomEditorOperations.ShowObjectVariations, "shows the variations of an object"));
                Get.OperationManager.Register(new Operation("void RoomEditor::HideVariationsPanel()", p => { VariationsPanel.Hide(); return null; }, "hides the variations panel"));
                // (bool)p[0] needs a boxed bool as the first parameter. Anything else, or an empty
                // array, throws. The set variations button below has the same rule.
                Get.OperationManager.Register(new Operation("void RoomEditor::SetItemVariationsButtonChecked()", p => { VariationsPanel.ItemVariationsChecked = (bool)p[0]; return null; }, "the item variations button"));
                Get.OperationManager.Register(new Operation("void RoomEditor::SetSanisetVariationsButtonChecked()", p => { VariationsPanel.SetVariationsChecked = (bool)p[0]; return null; }, "the set variations button"));
                // The room's unprefixed operations.
                Get.OperationManager.Register(new Operation("void Set3DTiles(bool use3DTiles)", p => { Get.PritezaSettings.Use3DTiles = (bool)p[0]; return null; }, "switches 3D tiles on or off"));
                Get.OperationManager.Register(new Operation("List<string, RoomObjectCollection>::GetKitchenPositions(void)", RoomEditorOperations.GetKitchenPositions, "the kitchen positions of the current room"));
            }
            catch (Exception e)
            {
                // The exception is reported under the method's name and not rethrown, so
                // initialization continues with the operations registered so far.
                Priteza.Framework.Diagnostics.ErrorManager.Report("RoomEditor::RegisterAvailableOperations", e);
            }
        }
    }
}
