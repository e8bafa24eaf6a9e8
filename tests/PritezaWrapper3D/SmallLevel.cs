using System.Collections.Generic;
using System.Linq;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Apertures;
using Priteza.Datamodel.Architect.Apertures.Util;
using Priteza.Datamodel.Common;
using Priteza.Datamodel.ExternalManagment;
using Priteza.Framework;
using Priteza.Framework.ModuleCommunications;
using Priteza.Geom2D;
using Priteza.Geom3D;
using Priteza.Geom3D.Objects3d;
using Priteza.Wrapper3D;

namespace Program.Tests.PritezaWrapper3D
{
    /// <summary>
    /// A level of two 3000 x 3000 rooms side by side (walls 150 thick, 2500 high) whose middle wall
    /// holds a 900 x 2000 door, drawn as the wall tool draws: one wall at a time, each followed by the
    /// ChangeManager's update, whose shells make the faces, rooms and surfaces.
    /// </summary>
    internal static class SmallLevel
    {
        /// <summary>As at the program's start: the user's settings and the skin are read and the framework hands the data model its material managers and texture loader.</summary>
        public static void Start(string folder)
        {
            saved = new object[] { ExternalManagers.MaterialManager, ExternalManagers.TextureImageLoader, ExternalManagers.ConstructionMaterialManager, Framework.Instance.MaterialsManager.TextureImageLoader };
            savedSettingsFile = SettingsArchive.FilePath;
            // The level is drawn on a quiet ChangeManager, as at the program's start: no change queued, no full update pending.
            ClearChanges();
            // The program folder is the tests' own, as the framework fixture sets it: the skin's files are read from it.
            Get.PritezaSettings.Initialize(System.IO.Path.Combine(folder, "ViewerSettings.xml"), System.IO.Path.GetDirectoryName(typeof(SmallLevel).Assembly.Location));
            Get.SkinManager.InitSkin(null, null);
            var textureImageLoader = new global::Priteza.Framework.Materials.TextureImageLoader();
            Framework.Instance.MaterialsManager.TextureImageLoader = textureImageLoader;
            ExternalManagers.Initialize(Framework.Instance.MaterialsManager, textureImageLoader, Framework.Instance.ConstructionMaterialManager);
            // The viewer's main form hands the apertures its 3D loader (ObjectsLoader3D, missing from the
            // tree, as are the .wrl handle files): a one-triangle handle stands in for it.
            GeometryUtils.SetLoader3DInstance(new HandleLoader());
        }

        private static object[] saved;

        private static string savedSettingsFile;

        private static global::Priteza.Framework.Archive.XMLArchive SettingsArchive => (global::Priteza.Framework.Archive.XMLArchive)typeof(global::Priteza.Framework.Settings.SettingsManager)
            .GetProperty("Archive", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(Get.PritezaSettings);

        /// <summary>Puts back the settings file and the data model's managers as Start found them and takes the handle loader away.</summary>
        public static void Stop()
        {
            ClearChanges();
            GeometryUtils.SetLoader3DInstance(null);
            string[] names = { nameof(ExternalManagers.MaterialManager), nameof(ExternalManagers.TextureImageLoader), nameof(ExternalManagers.ConstructionMaterialManager) };
            for (int i = 0; i < names.Length; i++)
                typeof(ExternalManagers).GetProperty(names[i]).SetValue(null, saved[i]);
            Framework.Instance.MaterialsManager.TextureImageLoader = (global::Priteza.Framework.Materials.TextureImageLoader)saved[3];
            if (savedSettingsFile != null)
                Get.PritezaSettings.Initialize(savedSettingsFile, null);
        }

        private class HandleLoader : I3DObjectsLoader
        {
            public Object3D LoadDoorHandle(string relativePath) => Triangle();
            public Object3D LoadWindowHandle(string relativePath) => Triangle();

            private static Object3D Triangle()
            {
                var faceSet = new IndexedFaceSet();
                faceSet.Coords.Add(new Point3DF(0, 0, 0)); faceSet.Coords.Add(new Point3DF(100, 0, 0)); faceSet.Coords.Add(new Point3DF(0, 0, 30));
                faceSet.TexCoords.Add(new Point2DF(0, 0)); faceSet.TexCoords.Add(new Point2DF(1, 0)); faceSet.TexCoords.Add(new Point2DF(0, 1));
                faceSet.Indexes.AddRange(new[] { 0, 1, 2 });
                var handle = new Object3DGroup();
                handle.Children.Add(new MaterialObejct3D(new global::Priteza.Datamodel.Materials.Material(System.Drawing.Color.Silver), faceSet));
                return handle;
            }
        }

        public static Level Build(out Wall middleWall, out DoorAperture door)
        {
            Get.DocumentManager.NewMainDocument();                  // land area, building, one level
            Level level = Get.CurLevel;
            // The automatic lights look for a "secondary ambient" lighting mode that a new document
            // lacks (LightCalculator.CalculateLights); the default light is taken as placed by the user.
            foreach (var light in Get.Document.Lights) light.AutoSettings = false;
            var p = new[] { new Point2D(0, 0), new Point2D(3000, 0), new Point2D(6000, 0), new Point2D(6000, 3000), new Point2D(3000, 3000), new Point2D(0, 3000) };
            // The left room is drawn (its first wall's update makes the level's current room), then
            // a new room is made current (as WallShell.CreateCurrentRoomToLevel makes one) and the right room's three walls drawn.
            DrawWalls(level, p, (0, 1), (1, 4), (4, 5), (5, 0));
            var room = new Room();
            level.Rooms.Add(room);
            Enumerator.RegisterNewInstance(room);
            Enumerator.RegisterNewInstance(room.Floor);
            Enumerator.RegisterNewInstance(room.Ceil);
            level.Rooms.Current = room;
            ChangeManager.Invalidate(room.Floor, ChangeAspect.Create);
            ChangeManager.Invalidate(room.Ceil, ChangeAspect.Create);
            DrawWalls(level, p, (2, 3), (3, 4), (1, 2));
            // Floors and ceilings take their rooms' closed outlines.
            foreach (Room r in level.Rooms)
            {
                ChangeManager.Invalidate(r.Floor, ChangeAspect.Resize);
                ChangeManager.Invalidate(r.Ceil, ChangeAspect.Resize);
            }
            Update();
            middleWall = level.Walls[1];
            // As the create-aperture command: owned by the wall, placed, updated.
            door = new StandardDoor(900, 2000, OpeningDirections.Inside);
            door.SetOwner(middleWall);
            door.Distance = 1050;                                   // door centred in the 3000 wall
            door.MountingHeight = 0;                                // standing on the floor
            door.Update();
            return level;
        }

        /// <summary>Walls meeting at a point share its knot, as the wall tool joins them; each wall is updated as it is drawn.</summary>
        private static void DrawWalls(Level level, Point2D[] p, params (int, int)[] axes)
        {
            foreach (var (a, b) in axes)
            {
                var wall = new Wall();
                wall.StartKnot = level.Walls.Select(w => w.StartPoint == p[a] ? w.StartKnot : w.EndPoint == p[a] ? w.EndKnot : null).FirstOrDefault(k => k != null) ?? wall.StartKnot;
                wall.EndKnot = level.Walls.Select(w => w.StartPoint == p[b] ? w.StartKnot : w.EndPoint == p[b] ? w.EndKnot : null).FirstOrDefault(k => k != null) ?? wall.EndKnot;
                level.AddWall(wall);
                wall.StartPoint = p[a];
                wall.EndPoint = p[b];
                wall.Thickness = 150;
                ChangeManager.Invalidate(wall, ChangeAspect.Create);
                Update();
            }
        }

        internal static void Update()
        {
            // ChangeManager.PerformUpdate waits for an activation code; its update step runs here as it would with one,
            // ending as PerformUpdate ends: a full update that a change of the document asked for is done.
            try
            {
                typeof(ChangeManager).GetMethod("PerformInternalUpdate", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).Invoke(null, null);
            }
            finally
            {
                NeedUpdateAll.SetValue(null, false);
            }
        }

        /// <summary>
        /// While a change of the document waits for its full update, ChangeManager.Invalidate drops every other change (the
        /// walls of the next level would get no rooms): a test leaves neither queued changes nor that wait behind.
        /// </summary>
        private static void ClearChanges()
        {
            ChangeManager.ClearChanges();
            NeedUpdateAll.SetValue(null, false);
        }

        private static System.Reflection.PropertyInfo NeedUpdateAll => typeof(ChangeManager).GetProperty("NeedUpdateAll", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static);
    }

    /// <summary>Keeps every geometry group the wrapper hands over, keyed by its data-model element.</summary>
    internal class CollectingAccepter : AbstractWrapperObjectAccepter
    {
        public readonly Dictionary<AbstractChild, WrapperObjectCollection> Groups = new Dictionary<AbstractChild, WrapperObjectCollection>();
        public override bool Contains(AbstractChild key) => Groups.ContainsKey(key);
        public override bool ContainsLight(global::Priteza.Datamodel.Architect.Lights.ICommonLightPropertiesProvider light) => false;
        public override void AddObjectGroup(WrapperObjectCollection geometry, AbstractChild association) => Groups[association] = geometry;
        public override void AddObjectGroup(WrapperObjectCollection geometry, AbstractChild association, ITransform3D initialTransform) => Groups[association] = geometry;
        public override void RemoveObjectGroupByKey(AbstractChild key) => Groups.Remove(key);
        public override bool UpdateObjectGroupVisibilityByKey(AbstractChild key, bool visibile) => Groups.ContainsKey(key);
        public override void AddLight(global::Priteza.Datamodel.Architect.Lights.ICommonLightPropertiesProvider light) { }
        public override bool RemoveLight(global::Priteza.Datamodel.Architect.Lights.ICommonLightPropertiesProvider light) => false;
        public override void RemoveAll() => Groups.Clear();
        public override void RemoveAllLights() { }
        public override bool CheckVisibility(AbstractChild key) => true;
        public override void SetCamera(Camera camera) { }
        public override void SetSun(global::Priteza.Datamodel.Architect.Lights.Sun sun) { }
        public override void SetSky(global::Priteza.Datamodel.Architect.Lights.Sky sky) { }
        public override void TransformObjectGroupByKey(AbstractChild key, ITransform3D initialTransform) { }
    }
}
