using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Reflection;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.DraftElements;
using Priteza.Framework;
using Priteza.Framework.UI;
using Program.Tests.PritezaWrapper3D;
using Xunit;

namespace Program.Tests.MiroTo
{
    /// <summary>
    /// The designer's view switch ("void ChangeViewMode(ViewMode)": the View menu, the view-mode buttons) as its main form
    /// runs it, with the modules loaded as the program loads them and the form's work area registered as the form
    /// registers it (the form itself holds WPF).
    /// </summary>
    [Collection(FrameworkCollection.Name)]
    public class DesignerViewSwitchTests : IDisposable
    {
        private static readonly Type Operations = typeof(global::Priteza.MiroTo.ModuleImpl).Assembly.GetType("Priteza.MiroTo.MainPritezaOperations");

        private readonly string m_folder = Path.Combine(Path.GetTempPath(), "view-switch-" + Guid.NewGuid().ToString("N"));
        private readonly WorkModes m_workMode = Get.UIManager.WorkMode;
        private readonly ViewModes m_viewMode = Get.UIManager.ViewMode;
        private readonly ViewPanelContainer m_workArea = new ViewPanelContainer();
        private readonly Level m_level;

        public DesignerViewSwitchTests()
        {
            Directory.CreateDirectory(m_folder);
            SmallLevel.Start(m_folder);
            Get.ModuleManager.GetModule("[" + typeof(global::Priteza.MiroTo.ModuleImpl).Assembly.Location + "][1.0][{C7ACBFC0-A40A-4528-8439-B1C698FCD3EC}]", false);
            MelneNix.View3DTests.LoadModule();
            // As the designer's form registers its work area (MainPritezaForm.InitializeFunctionPanels); then the edition is
            // loaded.
            Get.ViewPanelManager.RegisterViewPanelContainer("MAINVIEW", m_workArea);
            ThumbnailMakerTests.EditionLoaded();
            m_level = SmallLevel.Build(out _, out _);
            Get.UIManager.WorkMode = WorkModes.Walls;
        }

        public void Dispose()
        {
            // The work area leaves no view current behind (a current view sets back the tools it has not).
            Get.ViewPanelManager.DeactivateRoot("MAINVIEW");
            ((IDictionary)Get.ViewPanelManager.Containers).Remove("MAINVIEW");
            ((IDictionary)Get.ViewPanelManager.Containers).Remove("FUNCPANEL");
            View3DCore.View3DManager.GetMainView().Parent = null;
            global::Priteza.Framework.DraftElements.DraftElementManager.SetCurrentAssociatedMode(null);
            Get.UIManager.WorkMode = m_workMode;
            Get.UIManager.ViewMode = m_viewMode;
            SmallLevel.Stop();
            try { Directory.Delete(m_folder, true); } catch (IOException) { }
        }

        /// <summary>The switch's steps, as MainPritezaForm.SwitchViewMode runs them before it sets its tool bar.</summary>
        internal static void Switch(ViewModes viewMode)
        {
            Operations.GetMethod("SwitchViewMode", BindingFlags.NonPublic | BindingFlags.Static, null, new[] { typeof(ViewModes) }, null).Invoke(null, new object[] { viewMode });
        }

        private void AssertShown(string viewPanel)
        {
            Assert.Equal(viewPanel, Get.ViewPanelManager.GetCurViewPanelName("MAINVIEW"));
            Assert.True(m_workArea.IsCurrent);
        }

        /// <summary>In the level's work mode the floor, wall and 3D views show their panels, 3D the main 3D view.</summary>
        [Fact]
        public void LevelViews_ShowTheirPanels_TheWorkAreaActiveAfterEach()
        {
            Switch(ViewModes.Floor);
            AssertShown("MAINVIEW/LEVEL_FLOOR");
            Switch(ViewModes.Wall);
            AssertShown("MAINVIEW/LEVEL_WALL");
            Switch(ViewModes.View3D);
            AssertShown("MAINVIEW/3DVIEW");
            Assert.Same(View3DCore.View3DManager.GetMainView(), Get.ViewPanelManager.GetViewPanel("MAINVIEW/3DVIEW").GetInnerView());
        }

        /// <summary>
        /// The configurator's "go to 3D" (its message as the form handles it) makes its own mode current; the wall view
        /// asked afterwards is the level's wall view.
        /// </summary>
        [Fact]
        public void AfterTheConfiguratorsGoTo3D_TheWallViewShowsTheLevelsWalls()
        {
            // The form registers its function panels' root beside the work area.
            Get.ViewPanelManager.RegisterViewPanelContainer("FUNCPANEL", new ViewPanelContainer());
            Operations.GetMethod("SwitchViewMode", new[] { typeof(string), typeof(AssociatedMode) }).Invoke(null, new object[]
                { "FUNCPANEL/VIEW/ADVANCED", new AssociatedMode(Get.CurLevel, WorkModeCategories.World, (int)ViewModes.View3D) });

            Switch(ViewModes.Wall);
            AssertShown("MAINVIEW/LEVEL_WALL");
        }

        /// <summary>
        /// In the room's and the tile work modes (the room and region editors' views registered as they register them) the
        /// floor and wall views show the current room and its current wall.
        /// </summary>
        [Fact]
        public void RoomAndTileFloorAndWallViews_ShowTheCurrentRoom()
        {
            Get.ModuleManager.GetModule("[" + typeof(global::RoomEditor.ModuleImpl).Assembly.Location + "][1.0][{0cf80484-866d-4104-89d3-963fbb05dac3}]").ResourceInitCompleted();
            Get.ModuleManager.GetModule("[" + typeof(global::RegionEditor.ModuleImpl).Assembly.Location + "][1.0][{a8d2e4f1-7b3c-4c61-9e0d-5f2b6a1c8e37}]").ResourceInitCompleted();
            Room room = m_level.Rooms[0];
            m_level.Rooms.Current = room;
            room.CurrentFace = room.WallFaces[1];

            foreach (var (workMode, floor, wall) in new[] { (WorkModes.RoomObject, "ROOM_FLOOR", "ROOM_WALL"), (WorkModes.Regions, "REGION_FLOOR", "REGION_WALL") })
            {
                Get.UIManager.WorkMode = workMode;
                Switch(ViewModes.Floor);
                AssertShown("MAINVIEW/" + floor);
                Assert.Same(room, Assert.IsType<BaseRoomView>(Get.ViewPanelManager.GetMainPritezaView(floor)).Room);
                Switch(ViewModes.Wall);
                AssertShown("MAINVIEW/" + wall);
                Assert.Same(room.WallFaces[1], Assert.IsType<BaseFaceView>(Get.ViewPanelManager.GetMainPritezaView(wall)).Face);
            }
        }
    }
}
