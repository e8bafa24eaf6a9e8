/*
 * Rebuilds every window sill mural in the current room from one template sill and one ledge value,
 * while keeping each sill fitted to its own opening. DoCommand walks the room's sills and finds
 * the aperture each one belongs to. It builds a fresh outline with Create and passes the old and
 * new sill to EditWindowSillCommand. The undo of each edit is collected into one cumulative undo
 * command, and sills with no matching aperture are left as they are.
 */
using DralaVan;
using Priteza.Datamodel.Architect.Apertures;
using Priteza.Datamodel.Architect.Connectors;
using Priteza.Datamodel.Architect.Murals;
using Priteza.Datamodel.Priteza.Datamodel.Architect.Murals;
using Priteza.Framework;
using Priteza.Framework.Command;
using Priteza.Framework.UI.Tools.Util;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ApertureCommands
{
	public sealed class ApplyWindowSillToAllCommand : Command
	{
		public ApplyWindowSillToAllCommand(WindowSillMural windowSill, double windowSillLedgeFromWall)
			: base(CommandsStrings.APPLY_WINDOW_SILL_PROPERTIES_TO_ALL)
		{
			WindowSill = windowSill ?? throw new ArgumentNullException("windowSill");
			WindowSillLedgeFromWall = windowSillLedgeFromWall;
		}
		private WindowSillMural WindowSill { get; }
		private double WindowSillLedgeFromWall { get; }
		protected override Command DoCommand()
		{
			// Without a current level and room there are no sills to reach, so nothing is done.
			if (Get.CurLevel == null || Get.CurRoom == null)
			{
				return DoNothing;
			}
			UndoCumulativeCommand command = new UndoCumulativeCommand(this);
			// The sills are copied into a list first because the edits below remove and create
			// murals in the room.
			List<WindowSillMural> windowSills = Get.CurRoom.Murals.OfType<WindowSillMural>().ToList();
			for (int index = windowSills.Count - 1; index >= 0; index--)
			{
				WindowSillMural windowSill = windowSills[index];
				Aperture aperture = ApertureUtilities.FindAperture(windowSill);
				if (aperture != null)
				{
					// The template supplies height, cut-in width, material and bevel, while the
					// aperture supplies depth and width.
					WindowSillMural newWindowSill = Create(WindowSill, aperture.Depth, aperture.Width, WindowSillLedgeFromWall);
					command.Insert(new EditWindowSillCommand(windowSill, newWindowSill, aperture).InvokeWithUndo(true));
				}
			}
			return command;
		}
		/// <summary>
		/// Builds an outline where x runs from 0 to width plus one cut-in on each side and y from 0
		/// to depth plus ledge. The inner side is pulled back by 0.1 when depth exceeds 0.1. For
		/// example, depth 0.3, ledge 0.05, width 1 and cut-in 0.02 give corners (0,0), (0,0.2),
		/// (0,0.35), (1.04,0.35), (1.04,0.2) and (1.04,0).
		/// </summary>
		private WindowSillMural Create(WindowSillMural template, double depth, double width, double ledge)
		{
			double cutIntoWidth = template.CutIntoWidth;
			double outerDepth = depth + ledge;
			if (depth > 0.1)
			{
				depth = depth - 0.1;
			}
			List<Shape> shapes = new List<Shape>();
			// With depth at zero or below, the lower side segments are left out and the side
			// starts at (0, depth).
			if (depth > 0)
			{
				shapes.Add(new Line2D(Point2D.Zero, new Point2D(0, depth)));
			}
			shapes.Add(new Line2D(new Point2D(0, depth), new Point2D(0, outerDepth)));
			shapes.Add(new Line2D(new Point2D(0, outerDepth), new Point2D(width + 2 * cutIntoWidth, outerDepth)));
			shapes.Add(new Line2D(new Point2D(width + 2 * cutIntoWidth, outerDepth), new Point2D(width + 2 * cutIntoWidth, depth)));
			if (depth > 0)
			{
				shapes.Add(new Line2D(new Point2D(width + 2 * cutIntoWidth, depth), new Point2D(width + 2 * cutIntoWidth, 0)));
			}
			shapes.Add(new Line2D(new Point2D(width + 2 * cutIntoWidth, 0), Point2D.Zero));
			var windowSill = new WindowSillMural(shapes, ((Priteza.Datamodel.Architect.RoomElement)template).Height);
			windowSill.CutIntoWidth = cutIntoWidth;
			((Priteza.Datamodel.Priteza.Datamodel.Architect.Murals.CounterTopMural)windowSill).Material = ((Priteza.Datamodel.Priteza.Datamodel.Architect.Murals.CounterTopMural)template).Material.Copy();
			// When the template has a side top-face bevel, it and its height go to the new sill's
			// faces; otherwise only AllFacesBeveled carries over.
			var bevel = ((Priteza.Datamodel.Priteza.Datamodel.Architect.Murals.CounterTopMural)template).GetSideTopFaceBevel();
			windowSill.AllFacesBeveled = template.AllFacesBeveled;
			if (bevel != null)
			{
				windowSill.SetFacesBevel(bevel);
				windowSill.SetFacesBevelHeight(bevel.Height);
			}
			return windowSill;
		}
	}
}
