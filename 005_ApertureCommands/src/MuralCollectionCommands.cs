using System;
using System.Collections.Generic;
using DralaVan;
using Priteza.Datamodel.Architect.Murals;
using Priteza.Framework.Command;

namespace ApertureCommands
{
	/// <summary>
	/// The mural properties of several murals at once, each change one undo step for all of them.
	/// </summary>
	public static class MuralCollectionCommands
	{
		/// <summary>
		/// Whether the mural's height follows the tile joints, and whether it can: the height optimizer
		/// leaves bevelled murals alone.
		/// </summary>
		public static void CanOptimizeHeight(this Mural mural, out bool optimizeHeight, out bool canOptimize)
		{
			optimizeHeight = mural.OptimizeHeight;
			canOptimize = mural.TopBevelAngle == 0 && mural.BottomBevelAngle == 0;
		}

		public static void SetTopBevelAngle(this MuralCollection murals, double angle)
		{
			InvokeOnAll(murals, CommandsStrings.SET_MURAL_TOP_BEVEL_ANGLE, mural => new TopBevelAngleCommand(CommandsStrings.SET_MURAL_TOP_BEVEL_ANGLE, mural, angle));
		}

		public static void SetBottomBevelAngle(this MuralCollection murals, double angle)
		{
			InvokeOnAll(murals, CommandsStrings.SET_MURAL_BOTTOM_BEVEL_ANGLE, mural => new BottomBevelAngleCommand(CommandsStrings.SET_MURAL_BOTTOM_BEVEL_ANGLE, mural, angle));
		}

		public static void SetOptimizeHeightToTilesGrid(this MuralCollection murals, bool optimizeHeight)
		{
			InvokeOnAll(murals, CommandsStrings.SET_MURAL_OPTIMIZE_HEIGHT_PROPERTY, mural => new ToggleOptimizeHeightCommand(CommandsStrings.SET_MURAL_OPTIMIZE_HEIGHT_PROPERTY, mural, optimizeHeight));
		}

		public static void SetDisable3DTilesForMurals(this MuralCollection murals, bool disable)
		{
			InvokeOnAll(murals, CommandsStrings.SET_MURAL_DISABLE_3D_TILE, mural => new SetDisable3DTilesCommand(CommandsStrings.SET_MURAL_DISABLE_3D_TILE, mural, disable));
		}

		public static void SetCanConnect(this MuralCollection murals, bool canConnect)
		{
			InvokeOnAll(murals, CommandsStrings.SET_MURAL_CAN_CONNECT_PROPERTY, mural => new ToggleConnectibleSurfacesCommand(CommandsStrings.SET_MURAL_CAN_CONNECT_PROPERTY, mural, canConnect));
		}

		/// <summary>
		/// Fits each mural that stands in a room to the tiling on its left, top and right.
		/// </summary>
		public static void OptimizeMuralToTiling(this MuralCollection murals)
		{
			InvokeOnAll(murals, CommandsStrings.OPTIMIZE_MURAL_TO_TILING, mural => mural.Room == null ? null : new OptimizeMuralToTilingCommand(mural, true, true, true));
		}

		internal static void InvokeOnAll<T>(IEnumerable<T> elements, string description, Func<T, Command> create)
		{
			CumulativeCommand all = new CumulativeCommand(description);
			foreach (T element in elements)
			{
				all.Add(create(element));
			}
			all.Invoke();
		}
	}
}
