namespace ApertureCommands
{
    using System;

    using Priteza.Datamodel.Regions;
    using Priteza.Framework.Command;
    using Priteza.Geom2D;

    /// <summary>
    /// Команда змінює початкову точку для плитки.
    /// </summary>
    internal sealed class SetTilingOriginCommand : RegionCommandBase3
    {
        /// <summary>
        /// Конструктор.
        /// </summary>
        /// <param name="tRegion">
        /// Тайли регіона.
        /// </param>
        /// <param name="sPoint">
        /// Початкова точка для запначення.
        /// </param>
        public SetTilingOriginCommand(TiledRegion tRegion, Point2D sPoint)
            : base(string.Empty)
        {
            if (tRegion == null)
            {
                throw new ArgumentNullException("tRegion");
            }

            // A NaN origin is rejected, which also guards the undo command made from the old
            // point.
            if (sPoint.IsNaN())
            {
                throw new ArgumentException("wrong starting point specified");
            }

            this.TiledRegion = tRegion;
            this.StartingPoint = sPoint;
        }

        /// <summary>
        /// Покриті тайловим шаблоном регіони.
        /// </summary>
        private TiledRegion TiledRegion
        {
            get;
            set;
        }

        /// <summary>
        /// Стартова координата.
        /// </summary>
        private Point2D StartingPoint
        {
            get;
            set;
        }

        /// <summary>
        /// Основна логіка команди.
        /// </summary>
        /// <returns>
        /// Команда, що виконується перед цією, при анулюванні дій користувача.
        /// </returns>
        protected override Command DoCommand()
        {
            Point2D oldPoint = this.TiledRegion.StartingPoint;
            this.TiledRegion.StartingPoint = this.StartingPoint;
            // The undo is a new command that carries the previous origin.
            return new SetTilingOriginCommand(this.TiledRegion, oldPoint);
        }

        /// <summary>
        /// Виконує команду.
        /// </summary>
        /// <returns>
        /// Команда для відміни дій користувача.
        /// </returns>
        internal Command Execute()
        {
            return this.DoCommand();
        }
    }
}
