using System;

using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Edges;
using Priteza.Framework.Command;
using Priteza.Framework.ModuleCommunications;
using DralaVan;

namespace ApertureCommands
{
    /// <summary>
    /// Команда задания либы для грани.
    /// </summary>
    internal class SetEdgeObjectCommand : RoomCommand
    {
        private readonly EdgeObject edgeObject;

        /// <summary>
        /// Создает новый экземпляр класса, используя заданный объект описывающий грань.
        /// </summary>
        /// <param name="edgeObject">Сбственно, объект описывающий грань.</param>
        public SetEdgeObjectCommand(Priteza.Datamodel.Architect.Edges.EdgeObject edgeObject)
        {
            // A null profile object is rejected when the command is built, not when it runs.
            if (edgeObject == null)
            {
                throw new ArgumentNullException("edgeObject");
            }

            Description = CommandsStrings.SET_EDGE_EDGEOBJECT;
            this.edgeObject = edgeObject;
        }

        /// <summary>
        /// The undo: gives the edge back the object it had.
        /// </summary>
        private SetEdgeObjectCommand(Edge edge, EdgeObject edgeObject)
        {
            Description = CommandsStrings.SET_EDGE_EDGEOBJECT;
            this.edge = edge;
            this.edgeObject = edgeObject;
        }

        private readonly Edge edge;

        #region Основная функциональность

        /// <summary>
        /// Получает объект описывающий грань.
        /// </summary>
        private EdgeObject EdgeObject
        {
            get { return edgeObject; }
        }

        /// <summary>
        /// Gives the profile of the selected edge (of the edge the undo was made for) the edge
        /// object; the undo gives it back the one it had.
        /// </summary>
        public override Command BuildCommand(Room room)
        {
            Edge target = edge ?? EdgeCommander2.SelectedEdge;
            if (target?.Profile == null)
            {
                return DoNothing;
            }
            EdgeObject old = target.Profile.EdgeObject;
            target.Profile.EdgeObject = EdgeObject;
            InvalidateEdge(target, ChangeAspect.Geometry);
            // A profile takes no empty object, so a profile that had none keeps the new one.
            return old == null ? DoNothing : new SetEdgeObjectCommand(target, old);
        }

        #endregion
    }

    /// <summary>
    /// Base for commands that set one numeric value on an edge; subclasses read it through Amount
    /// and return the inverse command from BuildCommand.
    /// </summary>
    internal abstract class EdgeDistanceCommand : RoomCommand
    {
        private readonly double newValue;
        /// <summary>
        /// May stay null when the constructor without an edge is used.
        /// </summary>
        private Edge edge;

        /// <summary>
        /// Создает новый экземпляр класса, используя заданное новое значение длины грани.
        /// </summary>
        /// <param name="newValue">Новое значение длины грани.</param>
        protected EdgeDistanceCommand(double newValue)
            : this(null, newValue)
        {
        }

        /// <summary>
        /// Создает новый экземпляр класса, используя заданную грань и новое значение длины грани.
        /// </summary>
        /// <param name="edge">Грань, длину которой надо задать.</param>
        /// <param name="newValue">Новое значение длины грани.</param>
        protected EdgeDistanceCommand(Edge edge, double newValue)
        {
            this.newValue = newValue;
            this.edge = edge;
        }

        /// <summary>
        /// Must apply Amount to the edge and return a command that restores the previous value.
        /// </summary>
        protected abstract Command BuildCommand(Edge edge);

        /// <summary>
        /// Applies the value to the given edge, or else to the room's current edge, which is then
        /// kept so a redo acts on the same edge; the edge is refreshed afterwards.
        /// </summary>
        public override Command BuildCommand(Room room)
        {
            if (edge == null)
            {
                edge = room.EdgeManager.CurrentEdge;
            }
            if (edge == null)
            {
                return DoNothing;
            }
            Command undo = BuildCommand(edge);
            InvalidateEdge(edge, ChangeAspect.Geometry);
            return undo;
        }

        protected double Amount
        {
            get { return newValue; }
        } 
    }
}
