/*
 * Builds one undoable step that starts a new wall at a free end of the level's walls, with a
 * length and a turn angle taken from the walls already there. The start knot is picked first, then
 * the length and angle are found, and then four sub-commands are packed into one
 * UndoCumulativeCommand.
 */
using System;
using System.Linq;
using System.Windows;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Details.Common;
using Priteza.Framework.Command;
using Priteza.Geom2D;
using Priteza.Framework;

namespace ApertureCommands
{
    class AddWallDimensionsCommand: LevelEditCommand
    {
        private const double eqConst = 1e-6;

        public AddWallDimensionsCommand(string description): base(description)
        {
        }

        /// <summary>
        /// Expects the level to have at least one knot and one wall, and at least one wall on its
        /// last knot; otherwise the index reads below throw.
        /// </summary>
        public override Priteza.Framework.Command.Command BuildCommand(Level Level)
        {
            UndoCumulativeCommand command = new UndoCumulativeCommand(this);

            //Определяем точку начала
            int wallCount = Level.Knots[Level.Knots.Count - 1].Walls.Count;
            WallKnot wk = Level.Knots[Level.Knots.Count - 1];
            Wall wall = Level.Walls[Level.Walls.Count - 1];
            // The last knot is replaced when it has several walls or is the start of its wall. The
            // first knot that ends a lone wall is used instead, and if there is none, the last
            // knot and last wall stay.
            if (wallCount > 1 || wk == wk.Walls[0].StartKnot)
            {                
                //У уровня, Несколько стен с одним узлом (одиночный узел) Пересечения стен с одним узлом(Могут быть недоступны через точку пересчения)
                foreach (WallKnot knot in Level.Knots)
                {
                    // Only a knot with exactly one wall is taken, so Walls[0] is always there.
                    if (knot.Walls.Count == 1 && knot == (knot.Walls[0].EndKnot))
                    {
                        wk = knot;
                        wall = knot.Walls[0];                        
                        break;
                    }
                }
            }

            //Инициализация переменных для вычисления.
            double length = wall.Length;
            double angle = 90.0;

            //Определяем параметры стен для продолжения
            if (Level.Walls.Count > 1)
            {
                WallKnot oppositeKnot = wk == wall.EndKnot ? wall.StartKnot : wall.EndKnot;
                if (oppositeKnot.Walls.Count > 1 && Math.Abs(wall.Angle - 180.0) < eqConst)
                { 
                    wall = (oppositeKnot.Walls[0] == wall) ? oppositeKnot.Walls[1] : oppositeKnot.Walls[0]; //Выбираем стены, которые находятся в противоположной стороне от последней стены.
                    // Example: the chosen wall is 3 long with Angle 180, and the next wall is 2
                    // long and ends at a knot with one wall. Length becomes 5, and that free end
                    // sets angle to 90 and stops the loop.
                    while (wall != null)
                    {
                        length += wall.Length;
                        if (oppositeKnot.Walls.Count < 2)
                        {
                            wall = null;
                        }
                        else { 
                        oppositeKnot = (oppositeKnot == wall.EndKnot) ? wall.StartKnot : wall.EndKnot;
                        angle = (oppositeKnot.Walls.Count < 2) ? 90.0 : 180.0 - wall.Angle;
                        if (oppositeKnot.Walls.Count < 2)
                        {
                            wall = null;
                        }
                        else
                        { 
                            Wall nextWall = (oppositeKnot.Walls[0] == wall) ? oppositeKnot.Walls[1] : oppositeKnot.Walls[0];
                            // The run goes on only while the product of the two wall directions
                            // equals 1 within eqConst.
                            wall = (Math.Abs((nextWall.Direction * wall.Direction) - 1) < eqConst) ? nextWall : null; //Когда угол перестает быть 180, останавливаем процес.
                        }
                        }
                    }
                }
                else {// Не нашли цепочку длиной и угла.
                    // Fallback: use the length of the wall listed before the chosen one, wrapping
                    // to the last wall; for example, index 0 of 4 uses Walls[3]. An Angle of 60
                    // gives a turn of 120.
                    int dex = Level.Walls.IndexOf(wall);
                    length = Level.Walls[(dex == 0) ? Level.Walls.Count - 1 : dex - 1].Length;
                    angle = 180.0 - Level.Walls[dex].Angle;
                }
            }
            // Sub-commands are built against the level and inserted in order: create, then select
            // at wk.Point, then extend by length, then rotate by angle.
            command.Insert(new WallCreateCommand("", wk.Point, wk.Point + new Vector2D(2, 1))
                .BuildCommand(Level));
            command.Insert(new SelectionCommand("", wk.Point, false).BuildCommand(Level));
            command.Insert(new ExtendWall("", length, false).BuildCommand(Level));
            command.Insert(new RotateWall("", angle).BuildCommand(Level));

            return command;
        }
    }
}
