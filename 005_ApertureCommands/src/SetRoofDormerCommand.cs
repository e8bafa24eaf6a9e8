/*
 * Makes the roof dormer found at a point on the visible wall face's roof bevel the level's current
 * dormer. Nothing happens when the visible face is not a wall face, its roof bevel is unavailable,
 * or no dormer lies at the point; otherwise the returned command holds the previous dormer for
 * restoring.
 */
using System.Runtime.CompilerServices;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.RoofDormers;
using Priteza.Framework;
using Priteza.Framework.Command;
using Priteza.Framework.UI.Tools.Util;
using Priteza.Geom2D;

namespace ApertureCommands
{
	/// <summary>
	/// Установка выбора операционного проема
	/// </summary>
	public class SetRoofDormerCommand : PlacementCommand
	{
		private Point2D point;

		/// <summary>
		/// Установка выбора операционного проема
		/// </summary>
		public SetRoofDormerCommand(string strTargetName, Point2D pt) : base(strTargetName)
		{
			this.point = pt;
			base.Considerable = false;
		}

		protected Point2D DormerPoint
		{
			get
			{
				return this.point;
			}
		}

		protected override Command DoCommand()
		{
			WallFace CurrentFace = Get.CurrentVisibleFace as WallFace;
			if (CurrentFace == null)
			{
				return Command.DoNothing;
			}
			if (!CurrentFace.Wall.RoofBevel.IsAvailable)
			{
				return Command.DoNothing;
			}
			RoofDormer RoofDormer = FacesHelper.GetRoofDormerOnRoofBevel(CurrentFace.Wall.RoofBevel, this.DormerPoint);
			if (RoofDormer == null)
			{
				return Command.DoNothing;
			}
			// Read before the assignment so the returned command can put it back.
			RoofDormer previousDormer = this.EffectiveRoom.Level.CurrentRoofDormer;
			this.EffectiveRoom.Level.CurrentRoofDormer = RoofDormer;
			return new SetCurrentRoofDormerCommand(this, this.EffectiveRoom.Level, previousDormer);
		}
	}
}
