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
		public RotateFlipCommand(RotateFlipStep step) { type = step; SetTitle(); }

        /// <summary>
        /// Флаг возможности команды: <see cref="RotateFlipCommand"/>.
        /// </summary>
        public override bool IsAvailable
        {
            get { return Priteza.Framework.Get.CurRoomObject != null; }
        }

        protected override void OnInitialize()
		{
            MuralSizing.RotateFlipCurrentRoomObject(type);
        }

		/// <summary>
		/// Titles the command after its step: a flip by its axis, a rotation by its angle in degrees.
		/// </summary>
		private void SetTitle()
		{
			if (type.StepType == RotateFlipStepType.Flip)
			{
				Title = type.Vector == Priteza.Geom3D.Vector3D.OrtX ? DralaVan.CommandsStrings.FLIP_HORIZONTAL : DralaVan.CommandsStrings.FLIP_VERTICAL;
			}
			else if (type.Angle == 90.0)
			{
				Title = DralaVan.CommandsStrings.ROTATE_90_CW;
			}
			else if (type.Angle == -90.0)
			{
				Title = DralaVan.CommandsStrings.ROTATE_90_CCW;
			}
			else if (System.Math.Abs(type.Angle) == 180.0)
			{
				Title = DralaVan.CommandsStrings.ROTATE_180;
			}
			else
			{
				Title = DralaVan.CommandsStrings.ROTATE_ARBITRARY;
			}
		}
	}
}
