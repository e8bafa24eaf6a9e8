namespace ApertureCommands
{
    using System;

    using Priteza.Datamodel.Architect;
    using Priteza.Framework.Command;
    using Priteza.Framework.ModuleCommunications;

    /// <summary>
    /// Команда, що встановлює сторону поверхні.
    /// </summary>
    internal class SetSurfaceJoinCommand : RegionCommandBase3
    {
        /// <summary>
        /// Поверхня.
        /// </summary>
        private Surface surface;

        /// <summary>
        /// Конструктор.
        /// </summary>
        /// <param name="description">
        /// Опис.
        /// </param>
        /// <param name="surface">
        /// Поверхня.
        /// </param>
        /// <param name="side">
        /// Сторона.
        /// </param>
        public SetSurfaceJoinCommand(string description, Surface surface, bool side)
            : base(description)
        {
            if (surface == null)
            {
                throw new ArgumentNullException("surface");
            }

            this.surface = surface;
            this.Side = side;
        }

        /// <summary>
        /// Gets or sets CanJoin.
        /// </summary>
        private bool Side
        {
            get;
            set;
        }

        /// <summary>
        /// Головна логіка команди.
        /// </summary>
        /// <returns>
        /// Команда.
        /// </returns>
        protected override Command DoCommand()
        {
            // All connections are dropped before the join flag changes; undo only flips the flag
            // back and does not reconnect them.
            this.surface.DisconnectAll(true);
            this.surface.CanJoin = this.Side;
            ChangeManager.Invalidate(this.surface.Construction, ChangeAspect.Everything);
            // The undo sets the opposite value, which restores the old state only when Side
            // differed from the previous CanJoin.
            return new SetSurfaceJoinCommand(this.Description, this.surface, !this.Side);
        }
    }
}
