/*
 * Rearranges the lights of a container to a given list of positions. New light objects become deep
 * clones of the first current light's room object, existing lights are moved, and any current
 * light not in the list is removed. Every sub-step is executed with undo and gathered into one
 * cumulative command, and the container's light list is replaced with the new selection.
 */
using System;
using System.Collections.Generic;
using DralaVan;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Lights;
using Priteza.Datamodel.Architect.Lights.LightContainers;
using Priteza.Framework.Command;
using Priteza.Framework.UI;
using Priteza.Geom2D;
using Priteza.Geom3D;

namespace ApertureCommands
{
	internal class PlaceLightsCommand : RoomCommandBase3
	{
		private LightContainer lightContainer;
		private List<Tuple<Light, Point2D>> lightData;

		public PlaceLightsCommand(string mode, LightContainer lightContainer, List<Tuple<Light, Point2D>> lightData, double mountingHeight = double.NaN)
			: base(mode)
		{
			this.lightContainer = lightContainer ?? throw new ArgumentNullException(nameof(lightContainer));
			this.lightData = lightData ?? throw new ArgumentNullException(nameof(lightData));
			MountingHeight = mountingHeight;
		}

		private double MountingHeight { get; set; }

		protected override Command DoCommand()
		{
			List<Light> currentLights = this.lightContainer.GetLights();
			// An empty container gives no template object, so nothing is done.
			if (currentLights.Count == 0) return DoNothing;

			// The first current light's room object serves as the clone template and as the
			// reference for the current mounting height.
			RoomObject targetRoomObject = ((RoomObjectLight)currentLights[0]).RoomObject;

			var currentMountingHeight = targetRoomObject.GlobalMountingHeight;
			// NaN means "keep the current height"; the resolved value is stored, so a repeated run
			// uses the same height.
			if (double.IsNaN(MountingHeight))
			{
				MountingHeight = targetRoomObject.GlobalMountingHeight;
			}

			var command = new UndoCumulativeCommand(this);

			var selectedLights = new List<Light>();
			for (int i = 0; i < lightData.Count; i++)
			{
				var light = lightData[i].Item1;
				var pt = lightData[i].Item2;
				if (light.Document == null) //Если добавляется light - объект
				{
					// Shifts the point by half the width along X and half the thickness along Y;
					// for example, width 0.4 and thickness 0.2 move (2, 3) to (1.8, 2.9).
					var pt3d = pt - targetRoomObject.Width / 2 * Vector2D.OrtX - targetRoomObject.Thickness / 2 * Vector2D.OrtY;
					var pt3dN = new Point3D(pt3d, MountingHeight);

					var connCopy = targetRoomObject.Connector.Copy();

					// The clone gets its own connector copy, so it does not share the template's
					// connector.
					var roObj = (RoomObject)targetRoomObject.DeepClone();
					roObj.Connector = connCopy;
					roObj.GlobalConnector.Location = pt3dN;
					// Once the global connector has been moved, the connector copy takes the
					// clone's resulting location.
					connCopy.Location = roObj.Location;

					command.Insert(new AddRoomObjectCommand(roObj, connCopy).InvokeWithUndo(true));

					selectedLights.Add(roObj.GetRoomObjectLight());
				}
				else //Если добавленый light - обычный (distance device,...)
				{
					var roObj = ((RoomObjectLight)light).RoomObject;
					// The move is the difference between target and current 2D position, and its Z
					// is the height change; for example, going from 2.5 to 2.7 gives Z 0.2.
					var vecNew = pt - light.Location2D;

					command.Insert(new TranslateElementsCommand(CommandsStrings.TRANSFORM_LIGTH, new List<RoomElement> { roObj }, new Vector3D(vecNew, MountingHeight - currentMountingHeight), WorkModes.TransformLights, false).InvokeWithUndo(true));

					selectedLights.Add(light);
				}
			}

			//Удаление оставшихся светильников
			foreach (var light in currentLights)
			{
				// Any current light not placed or moved above is removed.
				if (!selectedLights.Contains(light))
				{
					var roomObjectLight = light as RoomObjectLight;
					command.Insert(new RemoveRoomObjectCommand(roomObjectLight.RoomObject).InvokeWithUndo(true));
				}
			}

			//Обновление контейнера
			this.lightContainer.SetLights(selectedLights);
			// Selects the resulting lights; the selection of the original lights, added below, is
			// what undo restores.
			command.Insert(new SelectLightsCommand(selectedLights).InvokeWithUndo(true));

			//Срабатывание undo
			command.Add(new SelectLightsCommand(currentLights));
			return command;
		}
	}
}
