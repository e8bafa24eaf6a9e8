using System;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Regions;
using Priteza.Datamodel.Regions.Borders;
using Priteza.Framework.Command;

namespace ApertureCommands
{
    /// <summary>
    /// Команда для операції над поверхнею.
    /// </summary>
    internal class SurfaceOperationCommand : RegionCommandBase3
    {
        /// <summary>
        ///     Конструктор.
        /// </summary>
        /// <param name="description">
        ///     Опис команди.
        /// </param>
        /// <param name="surface">
        ///     Поверхня.
        /// </param>
        public SurfaceOperationCommand(string description, Surface surface)
            : base(description)
        {
            // A missing surface is rejected here, so DoCommand can rely on Surface being set.
            if (surface == null)
            {
                throw new ArgumentNullException();
            }

            this.Surface = surface;
        }

        /// <summary>
        ///     Поверхня.
        /// </summary>
        private Surface Surface
        {
            get;
            set;
        }

        /// <summary>
        /// Основна логіка команди.
        /// </summary>
        /// <returns>
        ///     Команда.
        /// </returns>
        protected override Command DoCommand()
        {
            // All of the work is delegated to the room-surface builder, and the command it returns
            // serves as the undo for this one.
            return RoomSurfaceCommand.BuildSurfaceCommand(this.Surface, false);
        }
    }
}
