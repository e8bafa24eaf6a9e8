/*
 * Restores a surface's cosmetic regions and fill region to the state ChangeSurfaceRegionsCommand
 * saved before it changed them. DoUndo clears the live cosmetic list, adds the saved regions back
 * in their original order, puts back the saved fill region and invalidates the surface's regions.
 */
using System;
using System.Collections.Generic;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Regions;
using Priteza.Framework.Command;
using Priteza.Framework.ModuleCommunications;

namespace ApertureCommands
{
	internal sealed class ChangeSurfaceRegionsUndo : UndoCommand
	{
		/// <summary>
		/// The surface and the region list are required. The fill region may be null, and the
		/// surface is then restored with no fill region.
		/// </summary>
		public ChangeSurfaceRegionsUndo(Command command, Surface surface, List<Priteza.Datamodel.Regions.Region> cosmeticRegions, Priteza.Datamodel.Regions.Region fillRegion)
			: base(command)
		{
			if (surface == null)
			{
				throw new ArgumentNullException("surface");
			}
			if (cosmeticRegions == null)
			{
				throw new ArgumentNullException("cosmeticRegions");
			}
			Surface = surface;
			CosmeticRegions = cosmeticRegions;
			FillRegion = fillRegion;
		}

		private Surface Surface { get; set; }

		private List<Priteza.Datamodel.Regions.Region> CosmeticRegions { get; set; }

		private Priteza.Datamodel.Regions.Region FillRegion { get; set; }

		protected override void DoUndo()
		{
			((Priteza.Datamodel.Details.Common.EventedList<Priteza.Datamodel.Regions.Region>)((ContainerRegion)Surface.MainRegion).CosmeticRegions).Clear();
			((Priteza.Datamodel.Details.Common.EventedList<Priteza.Datamodel.Regions.Region>)((ContainerRegion)Surface.MainRegion).CosmeticRegions).AddRange((System.Collections.Generic.IEnumerable<Priteza.Datamodel.Regions.Region>)CosmeticRegions);
			((FilledRegion)Surface.MainRegion).FillRegion = FillRegion;
			// Invalidation comes after both the list and the fill region are reset, so dependants
			// see the fully restored state.
			ChangeManager.Invalidate(Surface, ChangeAspect.Regions);
		}
	}
}
