/*
 * Sets the document's ceiling projection height and returns an instance carrying the previous
 * height as its inverse. In output mode the elevation page is rebuilt through the operation
 * manager and the ceiling elevation data is invalidated. Otherwise only the current wall's visual
 * data is invalidated.
 */
using DralaVan;
using Priteza.Framework;
using Priteza.Framework.Command;
using Priteza.Framework.DraftElements;
using Priteza.Framework.ModuleCommunications;
using Priteza.Framework.UI;

namespace ApertureCommands
{
	internal class SetCeilingElevationHeightCommand : PageCommandBase
	{
		public SetCeilingElevationHeightCommand(double ceilingHeight)
		{
			Description = CommandsStrings.SET_CEILING_ELEVATION_HEIGHT;
			CeilingProjectionHeight = ceilingHeight;
		}

		public double CeilingProjectionHeight { get; private set; }

		protected override Command DoCommand()
		{
			var prevCeilingProjectionHeight = Get.Document.CeilingProjectionHeight;
			Get.Document.CeilingProjectionHeight = CeilingProjectionHeight;

			if(PritezaView.OutputMode)
			{
				Get.OperationManager.Execute("void Output::RecreateElevationPage()", null);
				ChangeManager.Invalidate(DraftElementManager.GetCeilingElevationData(), ChangeAspect.All);
			}
			else
				ChangeManager.Invalidate(Get.CurWall, ChangeAspect.VisualData);

			return new SetCeilingElevationHeightCommand(prevCeilingProjectionHeight);
		}
	}
}
