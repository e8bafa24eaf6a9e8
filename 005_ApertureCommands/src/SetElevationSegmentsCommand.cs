/*
 * Replaces an elevation's segments and its modified flag, rebuilds the elevation page when the
 * view is the output plan, and then invalidates the data. The inverse carries the previous segment
 * list and flag. The two-argument constructor marks the data as modified, while the three-argument
 * one restores a given flag, as the inverse does.
 */
using System.Collections.Generic;
using DralaVan;
using Priteza.Datamodel.Output;
using Priteza.Framework;
using Priteza.Framework.Command;
using Priteza.Framework.ModuleCommunications;
using Priteza.Framework.UI;
using Priteza.Geom2D;

namespace ApertureCommands
{
	class SetElevationSegmentsCommand : PageCommandBase
	{
		private readonly OutputElevationData elevationData;
		private readonly List<Segment2D> segments;
		private readonly bool setModified;

		public SetElevationSegmentsCommand(OutputElevationData elevationData, List<Segment2D> segments)
		{
			Description = CommandsStrings.CREATE_CUSTOM_OUTPUT_PAGE;
			this.elevationData = elevationData;
			this.segments = segments;
			this.setModified = true;
		}

		public SetElevationSegmentsCommand(OutputElevationData elevationData, List<Segment2D> segments, bool setModified)
			: this(elevationData, segments)
		{
			this.setModified = setModified;
		}

		protected override Command DoCommand()
		{
			// Both values are read before SetSegments and the flag change, so the inverse can put
			// them back.
			var oldList = elevationData.Segments;
			var oldModified = elevationData.Modified;
			elevationData.SetSegments(segments);
			elevationData.Modified = setModified;

			if(Get.UIManager.ViewMode == ViewModes.OutputPlan)
				Get.OperationManager.Execute("void Output::RecreateElevationPage()", null);

			ChangeManager.Invalidate(elevationData, ChangeAspect.All);
			return new SetElevationSegmentsCommand(elevationData, oldList, oldModified);
		}
	}
}
