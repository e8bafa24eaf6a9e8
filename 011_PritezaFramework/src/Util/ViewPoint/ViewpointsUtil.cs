/*
 * Builds and filters viewpoint collections for the current document and room. Automatic viewpoints
 * are created in a fixed order. Custom viewpoints are those that are neither automatic nor empty.
 * Every method reads shared state through Get: the document, current room, camera or level.
 */
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Viewpoints;
using Priteza.Geom3D;

using System.Collections.Generic;
using System.Linq;

namespace Priteza.Framework.Util.ViewPoint{
	public static class ViewpointsUtil{
		public static bool IsCustomViewpoint(Viewpoint viewpoint)
		{
			// Any viewpoint that is neither an AutoViewpoint nor an EmptyViewpoint counts as
			// custom.
			return !(viewpoint is AutoViewpoint) && !(viewpoint is EmptyViewpoint);
		}

		public static ViewpointCollection GetAutoViewpoints()
		{
			// The fixed order is top, the main automatic set, center, front, back, left, right,
			// then the secondary automatic set.
			ViewpointCollection viewpoints = new ViewpointCollection();

			viewpoints.Add(new TopViewpoint());
			viewpoints.AddRange(AutoViewpointEx.GetMainViewPoints().ToArray());
			viewpoints.Add(new CenterViewpoint());
			viewpoints.Add(new FrontViewpoint());
			viewpoints.Add(new BackViewpoint());
			viewpoints.Add(new LeftViewpoint());
			viewpoints.Add(new RightViewpoint());
			viewpoints.AddRange(AutoViewpointEx.GetSecondaryViewPoints().ToArray());

			return viewpoints;
		}

		public static ViewpointCollection GetCustomViewpoints()
		{
			ViewpointCollection viewpoints = new ViewpointCollection();
			// Without an open document, an empty collection is returned.
			if (Get.Document != null)
			{
				foreach (var customViewpoint in Get.Document.Viewpoints)
				{
					if (!(customViewpoint is EmptyViewpoint) && !(customViewpoint is AutoViewpoint))
					{
						viewpoints.Add(customViewpoint);
					}
				}
			}

			return viewpoints;
		}

		public static ViewpointCollection GetAllViewpoints(Room curRoom)
		{
			ViewpointCollection viewpoints = new ViewpointCollection();
			foreach (var viewPoint in Get.Document.Viewpoints)
			{
				if (!(viewPoint is EmptyViewpoint))
				{
					(viewPoint as AutoViewpoint)?.Recreate(Get.CurRoom);
					viewpoints.Add(viewPoint);
				}
			}

			return viewpoints;
		}

		public static bool IsPresentCustomViewpoint(ViewpointCollection viewpoints)
		{
			// Scans the document's viewpoints, not the argument, using the same test as
			// IsCustomViewpoint.
			return Get.Document.Viewpoints.Cast<Viewpoint>().Any(x => IsCustomViewpoint(x));
		}

		public static bool IsViewpointEnabled(Viewpoint viewpoint)
		{
			// Viewpoints that are not AutoViewpointEx are always enabled; the others ask whether
			// they apply to the current room.
			return !(viewpoint is AutoViewpointEx) ||
				   ((AutoViewpointEx)viewpoint).IsEnabled(Get.CurRoom);
		}

		public static Viewpoint GetCurrentViewpoint()
		{
			// Captures the live camera, or a default Camera when there is none. The hidden objects
			// are recorded only when a level is current.
			Viewpoint viewpoint = new Viewpoint(FrameworkStrings.CURRENT_VIEW);
			viewpoint.Assign(Get.Camera ?? new Camera());
			if (Get.CurLevel != null)
			{
				viewpoint.SaveInvisibleObjects(Get.CurLevel);
			}
			return viewpoint;
		}
	}
}
