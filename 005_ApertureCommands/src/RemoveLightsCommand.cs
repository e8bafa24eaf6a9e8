/*
 * Deletes a set of lights as one undoable step, taking either a given collection or a snapshot of
 * the current selection. System lights are filtered out and the rest are ordered by kind. Each
 * kind is removed through its own command, whether room object, profile edge or plain light, and
 * the undo parts are collected in one cumulative command. Afterwards the lights of the current
 * light's container are selected.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DralaVan;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Lights;
using Priteza.Datamodel.Regions.Borders;
using Priteza.Datamodel.Architect.Lights.LightContainers;
using Priteza.Datamodel.Architect.Edges;
using Priteza.Framework.Command;
using Priteza.Framework;

namespace ApertureCommands
{
	/// <summary>
	///  Команда удаления освещений.
	/// </summary>
	internal class RemoveLightsCommand : LightCommandBase
	{
		private LightCollection lights;

		#region Constructors
		/// <summary>
		///  Constructor RemoveLightsCommand.
		/// </summary>
		public RemoveLightsCommand()
		{
			Description = CommandsStrings.REMOVE_SELECTED_LIGTHS;
		}

		/// <summary>
		///  Constructor RemoveLightsCommand.
		/// </summary>
		public RemoveLightsCommand(LightCollection lights) : this()
		{
			this.lights = lights;
		}
		#endregion Constructors

		#region Command methods
		protected override Command DoCommand()
		{
			CumulativeCommand cCommand = new CumulativeCommand(Description);
			List<Light> lightsToRemove;

			if (lights == null)
			{
				lightsToRemove = new List<Light>(Priteza.Framework.Get.Document.Lights.Selected);
			}
			else
			{
				lightsToRemove = lights;
			}

			RemoveSystemLights(lightsToRemove);
			// Room-object lights sort first, then lights with a container, then the rest: plain C,
			// room-object A and contained B sort to A, B, C. List.Sort is unstable, so the order
			// within a group may change.
			lightsToRemove.Sort(new LightRemovalOrderComparer());

			List<EdgeBorder> profBorders = new List<EdgeBorder>();


			foreach (Light l in lightsToRemove)
			{
				if (l is RoomObjectLight)
				{
					cCommand.Insert(new RemoveRoomObjectCommand(((RoomObjectLight)l).RoomObject).Perform());
					continue;
				}

				if (l is EdgeProfileLightContainer)
				{
					PlaneEdgeProfile edgProf = ((EdgeProfileLightContainer)l).EdgeProfile as PlaneEdgeProfile;
					if ((edgProf != null) && (edgProf.Edge != null))
					{
						// Several profiles on one border share its edge, which is removed only
						// once; later profiles of a border already seen are skipped.
						if (edgProf.EdgeBorder.ProfilesCount > 1)
						{
							if (profBorders.Contains(edgProf.EdgeBorder))
							{
								continue;
							}
							profBorders.Add(edgProf.EdgeBorder);
						}

						cCommand.Insert(new RemoveEdgeCommand(edgProf.Edge).Run());
					}
					// Profile containers with no plane profile or no edge are left alone rather
					// than removed as plain lights.
					continue;
				}
				
				cCommand.Insert(new RemoveLightCommand(l).Perform());
			}

			// This is added without being run, next to the undo parts, so that the removed lights
			// can be reselected.
			cCommand.Add(new SelectLightsCommand(lightsToRemove));
			if (Priteza.Framework.Get.CurLight?.Container != null)
			{
				cCommand.Insert(new SelectLightsCommand(Priteza.Framework.Get.CurLight.Container.GetLights()).InvokeWithUndo(true));
			}

			return cCommand;
		}

		/// <summary>
		/// Исключить системные освещения из удаляемых.
		/// </summary>
		/// <param name="lights">Удаляемые освещения.</param>
		private void RemoveSystemLights(List<Light> lights)
		{
			// Walks backward so that RemoveAt never shifts an entry not yet checked.
			for (int i = lights.Count - 1; i >= 0; i--)
			{
				if (LightCommands.IsSystemLight(lights[i]))
					lights.RemoveAt(i);
			}
		}


		private class LightRemovalOrderComparer : IComparer<Light>
		{
			public int Compare(Light x, Light y)
			{
				if (x == null || y == null)
				{
					throw new ArgumentNullException();
				}

				if (x is RoomObjectLight)
				{
					if (!(y is RoomObjectLight))
					{
						return -1;
					}
					else
					{
						return 0;
					}
				}

				if (y is RoomObjectLight)
				{
					return 1;
				}

				if (x.Container != null)
				{
					if (y.Container == null)
					{
						return -1;
					}
					else
					{
						return 0;
					}
				}

				if (y.Container != null)
				{
					return 1;
				}

				return 0;
			}
		}
		#endregion Command methods
	}
}
