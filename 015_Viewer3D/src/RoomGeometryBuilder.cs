/*
 * Builds a scene group for one room element by running it through a LevelWrapper whose acceptor
 * appends geometry to the static scene field. BuildRoomGroup creates a fresh group, dispatches the
 * root to the processing call matching its type, rotates the group and clears the surface cache;
 * BuildRoomModel then applies a further rotation about Z and compiles it. Wrapper and scene are
 * static, so each build replaces the group that RoomGroup exposes.
 */
using System;
using Priteza.Wrapper3D;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.GroupObjects;
using Priteza.Datamodel.Architect.Murals;
using Priteza.Geom3D.Objects3d;
using Priteza.Datamodel.Architect.Lights;

namespace Viewer3D
{
    /// <summary>
    /// Класс нужен для непосредственного обмена данными со сценой
    /// </summary>
    public static class RoomGeometryBuilder
    {
        private static LevelWrapper wrapper;

        private static Object3DGroup scene;

        private static void Init()
        {
            // The wrapper and its acceptor are created on the first build and reused by every
            // later one.
            if (wrapper == null)
            {
                wrapper = new LevelWrapper();
                wrapper.Acceptor = NullWrapperObjectAccepter.Instance;
            }
        }

        private static LevelWrapper Wrapper { get { return wrapper; } }

        static internal Object3DGroup RoomGroup { get { return scene; } }

        /// <summary>
        /// Получить всю сцену без источников света, дополнительных данных и данных сессии
        /// </summary>
        public static Object3DGroup BuildRoomGroup(RoomElement root)
        {
            Init();

            // Tile generation mode is reset to Both on every build, whatever a previous caller
            // left.
            Wrapper.SurfaceProcessor.TileGenerationMode = TileGenerationMode.Both;

            // The scene must be assigned before processing, because the acceptor appends to
            // RoomGroup during the Process calls.
            scene = new Object3DGroup();

            // The three type checks are independent, so a root matching none yields an empty group
            // that is still rotated and returned.
            GroupObject groupObject = root as GroupObject;
            if (groupObject != null)
            {
                Wrapper.ProcessGroupObject(groupObject);
            }

            Mural mural = root as Mural;
            if (mural != null)
            {
                Wrapper.ProcessMural(mural);
            }

            RoomObject roomObject = root as RoomObject;
            if (roomObject != null)
            {
                Wrapper.ProcessRoomObject(roomObject);
            }

            RotateFamily();

            // The surface cache is cleared after each build, so no cached surfaces carry over to
            // the next root.
            Wrapper.SurfaceProcessor.ClearCache();

            return RoomGroup;
        }

        public static Priteza.Geom3D.Objects3d.Object3D BuildRoomModel(RoomElement root)
        {
            Object3DGroup roomFamily = BuildRoomGroup(root);
            Priteza.Geom3D.Matrix4D matrix = new Priteza.Geom3D.Matrix4D();
            // Math.PI radians is a 180 degree turn about Z, applied after RotateFamily has already
            // compiled its own rotation.
            matrix.RotateZ(Math.PI);
            roomFamily.Transform = matrix;
            roomFamily.CompileTransform();
            return roomFamily;
        }

        /// <summary>
        /// Поворачивает всю сцену на 90 градусов вокруг оси X и на 180 градусов вокруг оси Z
        /// </summary>
        private static void RotateFamily()
        {
            Priteza.Geom3D.Matrix4D matrix = new Priteza.Geom3D.Matrix4D();
            matrix.RotateX(Math.PI / 2.0);
            matrix.RotateZ(Math.PI);
            RoomGroup.Transform = matrix;
            RoomGroup.CompileTransform();
        }
    }
}
