using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Common;
using Priteza.Framework;
using Priteza.Framework.Command;
using Priteza.Framework.Materials;
using Priteza.Framework.ModuleCommunications;
using Priteza.Geom2D;

namespace ApertureCommands
{
    /// <summary>
    /// Creates a new wall between two points.
    /// </summary>
    public class WallCreateCommand : LevelEditCommand
    {
        protected Point2D startPoint;
        protected Point2D endPoint;
        private WallTypes m_wallType = WallTypes.DefaultWallType;

        /// <summary>
        /// Initializes a new instance of the <see cref="ApertureCommands.WallCreateCommand"/> class.
        /// </summary>
        /// <param name="description">Description of command.</param>
        /// <param name="start">Start point of a new wall.</param>
        /// <param name="end">End point of a new wall.</param>
        /// <param name="type">Type of a new wall.</param>
        public WallCreateCommand(string description, Point2D start, Point2D end, WallTypes type) : base(description)
        {
            this.StartPoint = start;
            this.EndPoint = end;
            this.m_wallType = type;
        }


        /// <summary>
        /// Initializes a new instance of the <see cref="ApertureCommands.WallCreateCommand"/> class.
        /// </summary>
        /// <param name="description">Description of command.</param>
        /// <param name="start">Start point of a new wall.</param>
        /// <param name="end">End point of a new wall.</param>
        public WallCreateCommand(string description, Point2D start, Point2D end) : this(description, start, end, WallTypes.DefaultWallType)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ApertureCommands.WallCreateCommand"/> class.
        /// </summary>
        /// <param name="description">Description of command.</param>
        /// <param name="start">Start point of a new wall.</param>
        public WallCreateCommand(string description, Point2D start)
            : this(description, start, start, WallTypes.DefaultWallType)
        {
        }

        #region  Getters-Setters
        protected Point2D StartPoint
        {
            get { return this.startPoint; }
            set { this.startPoint = value; }
        }

        protected Point2D EndPoint
        {
            get { return this.endPoint; }
            set { this.endPoint = value; }
        }
        #endregion

        public override Command BuildCommand(Level level)
        {
            // A null level means the level was not found, so nothing is built.
            if (level == null)
            {
                // for not-current level and level is not found.
                return DoNothing;
            }

            UndoCumulativeCommand command = new UndoCumulativeCommand(this);

            DeselectCommand deselector = new DeselectCommand("Deselect All");
            command.Insert(deselector.BuildCommand(level));

            command.Insert(CreateWall(level, StartPoint, EndPoint, WallType));

            ConnectKnotsCommand connector = new ConnectKnotsCommand("Connect knot");
            command.Insert(connector.BuildCommand(level));
            DeselectCommand deselectorAgain = new DeselectCommand("Deselect All");
            command.Insert(deselectorAgain.BuildCommand(level));

            ChangeManager.PerformUpdate();

            return command;
        }

        /// <summary>
        /// Gets the type of the new wall.
        /// </summary>
        protected WallTypes WallType
        {
            get
            {
                return m_wallType;
            }
        }

        /// <summary>
        /// Copies old wall, sets start and end points, and adds it to walls
        /// </summary>
        protected Command CreateWall(Level level, Point2D start, Point2D end, WallTypes type)
        {
            if (level == null)
            {
                return DoNothing;
            }

            Wall lastWall = GetOrCreateCurrentWall(level);

            // Radius is cleared during the copy so the template copy is straight. The stored
            // radius is then put back on the source wall.
            double radius = lastWall.Radius;
            if (!double.IsNaN(radius))
            {
                lastWall.Radius = double.NaN;
            }

            Wall previous = lastWall.Copy();
            if (!double.IsNaN(radius))
            {
                lastWall.Radius = radius;
            }

            bool creatingKnot = true;

            // A zero-length start marks the start of drawing. If it lands on a free knot (one
            // wall) that is not that wall's end knot, the new wall's end knot gets selected
            // instead of its start.
            if (start == end)
            {
                for (int i = level.Knots.Count - 1; i >= 0; --i)
                {
                    var knot = level.Knots[i];
                    if (knot.Walls.Count == 1)
                    {
                        if (knot.Point.Equals(start, 1e-6))
                        {
                            creatingKnot = knot == knot.Walls[0].EndKnot;
                        }
                    }
                }
            }

            // The copy is added to the level before its type and points are set.
            level.AddWall(previous);

            previous.WallType = type;

            previous.StartPoint = start;
            previous.EndPoint = end;

            MaterialsHelper.SetWallDefaultSurfaceMaterial(previous);

            level.Knots.Select(creatingKnot ? previous.StartKnot : previous.EndKnot);
            level.CurrentWall = previous;

            (previous as AbstractChild).Update();
            if (level == Get.CurLevel)
            {
                Priteza.Datamodel.Architect.Enumerator.RegisterNewInstance(previous);
            }
            ChangeManager.Invalidate(previous.StartKnot, ChangeAspect.Selection);
            ChangeManager.Invalidate(previous.EndKnot, ChangeAspect.Selection);

            // Undo for a created wall is its removal.
            return new RemoveWallCommand(null, level, previous);
        }
    }
}
