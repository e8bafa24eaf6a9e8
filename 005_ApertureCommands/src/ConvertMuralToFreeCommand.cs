/*
 * Replaces an eligible wall of the current room with a FreeMural whose shapes come from the old
 * wall's shape, split into separate shapes with cubic curves approximated by arcs. On the first
 * run it builds the free wall, gives it a connector derived from the old one, copies the global
 * connector parameters and dimensions, and keeps both objects. A repeated run reuses them. Each
 * run moves the faces, reattaches connected elements, swaps the two walls at the same list
 * position with the same ID, and returns a MuralConnectorSwapCommand holding the detached old
 * connector.
 */
using System.Collections.Generic;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Connectors;
using Priteza.Datamodel.Architect.Murals;
using Priteza.Framework;
using Priteza.Framework.Command;
using Priteza.Framework.ModuleCommunications;
using Priteza.Geom2D.Shapes;
using Priteza.Geom2D.Shapes.Tools;

namespace ApertureCommands
{
    /// <summary>
    /// replaces a wall of the current room by a free-form wall with the same faces
    /// </summary>
    public sealed class ConvertMuralToFreeCommand : MuralCommandBase2
    {
        /// <summary>
        /// Null only before the first DoCommand. A non-null value marks a repeated run, which
        /// reuses the wall built earlier.
        /// </summary>
        private FreeMural _freeMural;
        private Mural _mural;
        /// <summary>
        /// The connector given to the free wall, kept so that a repeated run reattaches the same
        /// instance.
        /// </summary>
        private AbstractConnector _connector;

        /// <summary>
        /// create new command
        /// </summary>
        /// <param name="name"> command name </param>
        /// <param name="mural"> wall to convert, the current wall if null </param>
        public ConvertMuralToFreeCommand(string name, Mural mural = null) : base(name)
        {
            _mural = mural;
        }

        /// <summary>
        /// true, if the current wall of the current room can be converted
        /// </summary>
        public static bool IsEligible()
        {
            // Eligibility always looks at the current wall of the current room, not at the wall
            // passed to the constructor.
            Room room = Get.CurRoom;
            if (room == null)
                return false;
            Mural mural = room.CurrentMural;
            if (mural == null)
                return false;
            // Columns, roof corners, free, vertical and geometry walls are never converted, and
            // neither are walls that belong to a group or have apertures.
            if (mural is ColumnMural || mural is RoofCornerMural || mural is FreeMural
                || mural is VerticalMural || mural is GeometryMural)
                return false;
            if (mural.Group != null)
                return false;
            return mural.Apertures.Count == 0;
        }

        protected override Command DoCommand()
        {
            if (!IsEligible())
                return DoNothing;
            if (_mural == null)
                _mural = EffectiveRoom.CurrentMural;

            if (_freeMural == null)
            {
                List<Shape> shapes = SeparateShapes(_mural.Shape);
                _freeMural = new FreeMural(shapes, false);
                // The connector of a corner wall is a CornerConnector. It is replaced by a
                // SideFaceConnector on the same face, and the old connector's parameters are
                // copied onto it. Any other connector is copied.
                if (_mural is CornerMural)
                {
                    if (_mural.Connector is CornerConnector cornerConnector)
                    {
                        _connector = new SideFaceConnector(cornerConnector.Face);
                        _mural.Connector.SetParametersTo(_connector);
                    }
                    else
                    {
                        _connector = _mural.Connector.Copy();
                    }
                    _mural.GlobalConnector.SetParametersTo(_freeMural.GlobalConnector);
                    _freeMural.Connector = _connector;
                }
                else
                {
                    _connector = _mural.Connector.Copy();
                    _mural.GlobalConnector.SetParametersTo(_freeMural.GlobalConnector);
                    _freeMural.Connector = _connector;
                }
                // Dimensions are copied only when the free wall is first built.
                CopyDimensions();
            }
            else
            {
                _freeMural.Connector = _connector;
            }

            TransferFaces(_mural, _freeMural);
            RepointConnectedElements(_mural, _freeMural);

            // The index is taken before removal so that the free wall takes the old wall's place
            // in the list.
            int index = EffectiveRoom.Murals.IndexOf(_mural);
            AbstractConnector oldConnector = _mural.Connector;
            // The old wall is detached from its connector. The connector is kept in oldConnector
            // and handed to the returned command.
            _mural.Connector = null;
            EffectiveRoom.Murals.Remove(_mural);
            ChangeManager.Invalidate(_mural, ChangeAspect.Structure | ChangeAspect.Select);
            EffectiveRoom.Murals.Insert(index, _freeMural);
            _freeMural.SetID_(_mural.ID);
            EffectiveRoom.CurrentMural = _freeMural;
            ChangeManager.Invalidate(_freeMural, ChangeAspect.Structure);
            return new MuralConnectorSwapCommand(this, _freeMural, _mural, oldConnector);
        }

        private static List<Shape> SeparateShapes(Shape shape)
        {
            return ShapeTools.ApproximateCubicCurvesWithArcs(ShapeTools.GetSeparatedShapes(shape));
        }

        private void CopyDimensions()
        {
            _freeMural.MountingHeight = _mural.MountingHeight;
            _freeMural.Height = _mural.Height;
            _freeMural.BottomBevelAngle = _mural.BottomBevelAngle;
            _freeMural.TopBevelAngle = _mural.TopBevelAngle;
        }

        /// <summary>
        /// moves all faces of the source wall to the target wall
        /// </summary>
        internal static void TransferFaces(Mural source, Mural target)
        {
            // The faces are snapshotted because source.Faces is cleared next. They are moved
            // rather than duplicated: any faces already on the target are dropped, and the top and
            // bottom faces move too, leaving null on the source.
            List<ConstructionFace> faces = new List<ConstructionFace>(source.Faces);
            source.Faces.Clear();
            if (target.Faces.Count > 0)
                target.Faces.Clear();
            foreach (ConstructionFace face in faces)
                target.Faces.Add(face);

            ConstructionFace topFace = source.TopFace;
            source.TopFace = null;
            target.TopFace = topFace;

            ConstructionFace bottomFace = source.BottomFace;
            source.BottomFace = null;
            target.BottomFace = bottomFace;
        }

        /// <summary>
        /// attaches the elements connected to the source wall to the target wall
        /// </summary>
        internal static void RepointConnectedElements(Mural source, Mural target)
        {
            // Each element connected to the source gets the target as its connector's parent.
            foreach (RoomElement element in ConnectorUtil.GetConnectedElements(source))
                element.Connector.Parent = target;
        }
    }
}
