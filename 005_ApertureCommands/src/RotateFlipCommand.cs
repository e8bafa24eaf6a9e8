using Priteza.Datamodel.Priteza.Geom3D.Objects3d;
using Priteza.Framework;
namespace ApertureCommands
{

    /// <summary>
    /// Команда отражения / поворота изделия.
    /// </summary>
	public class RotateFlipCommand : ActionBase
	{
		/// <summary>
		/// Тип этапа (вращения).
		/// </summary>
		private readonly RotateFlipStep type;

		/// <summary>
		/// The step is fixed at construction and passed unchanged on each run.
		/// </summary>
		public RotateFlipCommand(RotateFlipStep step) { type = step; Gc(); }

        /// <summary>
        /// Флаг возможности команды: <see cref="RotateFlipCommand"/>.
        /// </summary>
        public override bool IsAvailable
        {
            get { return Priteza.Framework.Get.CurRoomObject != null; }
        }

        protected override void OnInitialize()
		{
            MuralSizing.adk(type);
        }
	}
}
