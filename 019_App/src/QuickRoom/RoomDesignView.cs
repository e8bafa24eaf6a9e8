/*
 * Builds a fresh level holding one room or wall layout picked by name, and lets the user edit wall
 * lengths through numeric boxes laid over each straight wall. CreateRoom fills the level and then
 * calls RebuildDimensionBoxes. That method creates one box per wall, tagged with the wall, and
 * PositionWallHelpers centers each box on its wall in screen space. Editing a box runs ExtendWall
 * through ExecuteCommand without rebuilding the boxes, then re-fits the arcs of curved walls. The
 * public ExecuteCommand clears and rebuilds all boxes around the command it runs.
 */
using System;
using ApertureCommands;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Connectors;
using Priteza.Framework;
using static Priteza.Framework.Get;
using Priteza.Framework.ModuleCommunications;
using Priteza.Framework.Skin.Controls;
using Priteza.Framework.UI;
using Priteza.Framework.UI.Graphics;
using Priteza.Framework.UI.Tools;
using static Priteza.Framework.Unit;
using Priteza.Framework.Util;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;

namespace QuickRoom
{
    public class RoomDesignView : BaseLevelView
    {
        private Level _level;

        public RoomDesignView()
        {
            // The list must exist before any rebuild or clear runs, because both iterate it.
            _wallsNumericUpDowns = new ArrayList();
            AutoScale = true;

            LevelGraphic.HighlightMode = false;
            LevelGraphic.NavigationMode = true;

            // Selection in this view goes through RoomSelectTool. It is created without a manager
            // and handed to the DefaultToolManager.
            ToolManager = new DefaultToolManager(this, new RoomSelectTool(null), null);
        }
        private ArrayList _wallsNumericUpDowns;

        /// <summary>
        /// The grid is never drawn here. The setter still forwards the value to the base class, but
        /// this getter always reports false.
        /// </summary>
        public override bool EnableDrawGrid
        {
            get
            {
                return false;
            }
            set
            {
                base.EnableDrawGrid = value;
            }
        }

        protected override bool EnableDrawSelection
        {
            get { return false; }
        }

        public override double MaxViewSize { get { return 1000000; } }

        #region Dispose

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);

            ClearDimensionBoxes();
        }
        #endregion

        #region Level creation

        public override Level Level
        {
            get { return _level; }
        }

        internal void CreateRoom(string levelType)
        {
            // Each call replaces the whole level, so any earlier room and its walls are dropped.
            _level = new Level(0, PritezaSettings.CurrentUserSettings.WallHeight)
            {
                Connector = new DefaultConnector(),
            };

            var IsImperial = Get.CurrentMeasurementSystem == MeasurementSystem.ImperialFeet;
            // The imperial defaults are whole feet at 304.8 per foot. 14 * 304.8 = 4267.2 and 10 *
            // 304.8 = 3048 stand in for the metric 4000 and 3000. Likewise 1524.0, 1219.2 and
            // 1828.8 are 5, 4 and 6 feet.
            var defaultRoomWidth = IsImperial ? 14 * 3.048 * 100 : 4000;
            var defualtRoomDepth = IsImperial ? 10 * 3.048 * 100 : 3000;
            var defaultRoomHeight = IsImperial ? 1524.0 : 1500.0;
            var defaultRoomDepth2 = IsImperial ? 1524.0 : 1500.0;
            var defaultRoomHeight2 = IsImperial ? 1219.2 : 1500.0;
            var defaultRoomHeight3 = IsImperial ? 1524.0 : 1400.0;
            var defaultRoomHeight4 = IsImperial ? 1828.8 : 1500.0;
            var defaultRoomHeight5 = IsImperial ? 1219.2 : 1000.0;
            var defualtRoomDepth3 = IsImperial ? 1219.2 : 1000.0;
            var defaultHeight = IsImperial ? 1219.2 : 1000.0;

            // A levelType that matches no branch leaves the level empty. The update, fit and box
            // rebuild still run.
            if (levelType == FrameworkStrings.RECTANGULAR_ROOM)
            {
                RoomBuilder.PlaceRectangularRoomOnLevel(defaultRoomWidth, defualtRoomDepth, Level);
            }
            else if (levelType == FrameworkStrings.LSHAPE_ROOM)
            {
                RoomBuilder.PlaceLShapeRoomOnLevel(defaultRoomWidth, defualtRoomDepth, defaultRoomHeight,
                    defaultRoomDepth2, Level);
            }
            else if (levelType == FrameworkStrings.TSHAPE_ROOM)
            {
                RoomBuilder.PlaceTShapeRoomOnLevel(defaultRoomWidth, defaultRoomHeight3, defaultRoomHeight2,
                    defaultRoomHeight5, defaultRoomHeight4, Level);
            }
            else if (levelType == FrameworkStrings.SSHAPE_ROOM)
            {
                RoomBuilder.PlaceSShapeRoomOnLevel(defualtRoomDepth, defualtRoomDepth3, defaultHeight,
                    defaultRoomHeight, defualtRoomDepth, defaultHeight, Level);
            }
            else if (levelType == FrameworkStrings.PENTAGON_ROOM)
            {
                RoomBuilder.PlacePentagonalRoomOnLevel(defaultRoomWidth, defualtRoomDepth,
                                    defaultRoomHeight, defaultRoomDepth2, Level);
            }
            else if (levelType == FrameworkStrings.SINGLE_WALL)
            {
                RoomBuilder.PlaceSingleWallOnLevel(defaultRoomWidth, Level);
            }
            else if (levelType == FrameworkStrings.WITH_ROUND_WALL_ROOM)
            {
                RoomBuilder.PlaceRoundWallRoomOnLevel(defaultRoomWidth, defualtRoomDepth, defaultRoomHeight, Level);
            }
            else if (levelType == FrameworkStrings.RECTANGULAR_ROOM_WITH_ROOF)
            {
                RoomFactory.CreateRectangleRoomWithRoof(defaultRoomWidth, defualtRoomDepth, Level);
            }
            else if (levelType == FrameworkStrings.RECTANGULAR_ROOM_WITH_OPPOSITE_ROOFS)
            {
                RoomFactory.CreateRectRoomWithTwoOppRoofs(defaultRoomWidth, defualtRoomDepth, Level);
            }
            else if (levelType == FrameworkStrings.RECTANGULAR_ROOM_WITH_ADJACENT_ROOFS)
            {
                RoomFactory.CreateRectRoomWithTwoAdjRoofs(defaultRoomWidth, defualtRoomDepth, Level);
            }
            else if (levelType == FrameworkStrings.LSHAPE_ROOM_WITH_ROOF)
            {
                RoomFactory.CreateLShapedRoomWithRoof(defaultRoomWidth, defualtRoomDepth, defaultRoomHeight,
                    defaultRoomDepth2, Level);
            }
            else if (levelType == FrameworkStrings.LSHAPE_ROOM_WITH_TWO_ROOFS)
            {
                RoomFactory.CreateLShapedRoomWithTwoRoofs(defaultRoomWidth, defualtRoomDepth, defaultRoomHeight,
                    defaultRoomDepth2, Level);
            }
            else if (levelType == FrameworkStrings.RECTANGULAR_ROOM_WITH_ROOF_CORNER)
            {
                RoomFactory.CreateRectangleRoomWithRoofCorner(defaultRoomWidth, defualtRoomDepth, Level);
            }

            // The level is updated and fitted before the boxes are rebuilt, because box positions
            // are derived from the wall shapes through LevelGraphic.Transform.
            ChangeManager.PerformUpdate();
            FitToAll();
            RebuildDimensionBoxes();
            HardInvalidate();
            ToolManager.BackObjects.Clear();
        }

        internal ArrayList DimensionBoxes
        {
            get { return _wallsNumericUpDowns; }
        }

        internal void RebuildDimensionBoxes()
        {
            ClearDimensionBoxes();
            // Every wall gets a box in DimensionBoxes. Only straight walls, whose Radius is NaN,
            // have their box added to the view's controls, so arc walls get no editable box on
            // screen.
            foreach (Wall wall in Level.Walls)
            {
                var numericUpDown = CreateEditElement();
                numericUpDown.Tag = wall;
                DimensionBoxes.Add(numericUpDown);
                // The box stays hidden until PositionWallHelpers has placed it and loaded the
                // wall's length.
                numericUpDown.Visible = false;
                if (double.IsNaN(wall.Radius)) Controls.Add(numericUpDown);
                
            }
            PositionWallHelpers();
        }

        private Wall GetWall(NumericUpDownEx updown)
        {
            return updown.Tag as Wall;
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            FitToAll();
            PositionWallHelpers();
        }

        private NumericUpDownEx CreateEditElement()
        {
            var updown =
                new NumericUpDownEx
                {
                    Maximum = 100000,
                    Minimum = 100,
                    Size = DpiCompensateHelper.CompensateDpi(new Size(50, 20)),
                    VisibleButtons = false,
                    VisibleIncrementButton = true,
                    UseUnitsFromSettings = true,
                };
            updown.ValueChanged += updown_ValueChanged;
            updown.Enter += updown_Enter;
            updown.BorderStyle = BorderStyle.FixedSingle;
            return updown;
        }

        private void PositionWallHelpers()
        {
            foreach (NumericUpDownEx updown in _wallsNumericUpDowns)
            {
                var wall = GetWall(updown);
                // The box is centered on the screen point of the wall's bounding-box center. For
                // example, a point (200,150) and a 50x20 box give a location of (175,140).
                var point = LevelGraphic.Transform(((RectangularShape)wall.Shape.GetBounds()).Center);
                ((Control)updown).Location = new Point((int)point.X - updown.Width / 2, (int)point.Y - updown.Height / 2);
                updown.SetValue(wall.Length);
                updown.Visible = true; 
            }
        }

        internal void ClearDimensionBoxes()
        {
            // Each box is removed from the view, unhooked from both handlers and disposed, so a
            // cleared box raises no further edits.
            foreach (NumericUpDownEx updown in _wallsNumericUpDowns)
            {
                Controls.Remove(updown);
                updown.ValueChanged -= updown_ValueChanged;
                updown.Enter -= updown_Enter;
                updown.Dispose();
            }
            _wallsNumericUpDowns.Clear();
        }

        private void updown_ValueChanged(object sender, EventArgs e)
        {
            var numUpDown = sender as NumericUpDownEx;
            var wall = GetWall(numUpDown);
            // Passing false runs the command without rebuilding the boxes; they are only
            // repositioned.
            ExecuteCommand(new ExtendWall("!", wall, numUpDown.GetValue(), true), false);
            // The commands here keep the boxes and only move them, so this handler's own box is not
            // disposed while its event runs.
            if (Level == null) return;

            foreach (Wall current in Level.Walls)
            {
                // Only arc walls whose two ends each join exactly two walls are re-fitted. At each
                // end, the neighbour is the entry in the knot's Walls that is not this wall. A
                // line through the end point along that neighbour's Normal is intersected with the
                // line from the other end. When the cross point is defined and lies more than 1
                // away from the current arc center, it is applied as the new arc point.
                if(!double.IsNaN(current.Radius))
                {
                    if (current.StartKnot.Walls.Count == 2 && current.EndKnot.Walls.Count == 2)
                    {
                        int index = current.StartKnot.Walls[0] == current ? 1 : 0;
                        var line1 = new Line2D(current.StartPoint, current.StartKnot.Walls[index].Normal);
                        index = current.EndKnot.Walls[0] == current ? 1 : 0;
                        var line2 = new Line2D(current.EndPoint, current.EndKnot.Walls[index].Normal);

                        var p = line1.CalculateCrossPoint(line2);
                        if (!p.IsNaN() && p.Distance(current.GetArcCenterPoint()) > 1)
                            ExecuteCommand(new SetWallArcCommand("!", current, p, 1, false), false);
                    }
                }
               
            }
        }

        private void updown_Enter(object sender, EventArgs e)
        {
            NumericUpDownEx numUpDown = sender as NumericUpDownEx;
            var wall = GetWall(numUpDown);
            OnSelectedWallController(wall);
        }

        private void OnSelectedWallController(Wall wall)
        {
            // The deselect is built straight on the level without an update or refit. The
            // following selection command then performs the update and repositions the boxes.
            new DeselectCommand("!").BuildCommand(Level);
            ExecuteCommand(new SelectionCommand("!", (object)wall), false);
        }

        /// <summary>
        /// This is the entry point for external commands. The boxes are cleared first and rebuilt
        /// afterwards, so commands that add or remove walls end up with one box per current wall.
        /// </summary>
        public void ExecuteCommand(LevelEditCommand operation)
        {
            ExecuteCommand(operation, true);
        }

        private void ExecuteCommand(LevelEditCommand operation, bool clearUpDowns)
        {
            if (clearUpDowns)
            {
                ClearDimensionBoxes();
            }
            // The steps run in a fixed order: build the command, update the level, fit the view,
            // then rebuild the boxes if requested, and finally reposition them. Positioning
            // depends on the fitted view.
            operation.BuildCommand(Level);
            ChangeManager.PerformUpdate();
            FitToAll();
            if (clearUpDowns)
            {
                RebuildDimensionBoxes();
            }
            PositionWallHelpers();
        }
      
        #endregion Level creation

        public override bool IsActive
        {
            get { return this.Visible; }
        }
    }
}
