/*
 * Creates several lights of one kind, point or spot, at a list of 2D points, links them into one
 * chain container and selects them, recording each step in an undo-collecting command. The
 * constructor picks one of three sources for the lights: fresh lights at a given mounting height,
 * fresh lights plus the document's current light, or copies of a template light. DoCommand fills
 * resourceLights on its first run and reuses it and the container afterwards, so a repeated run
 * creates the same light objects again.
 */
using System;
using System.Collections.Generic;
using DralaVan;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Lights;
using Priteza.Datamodel.Architect.Lights.LightContainers;
using Priteza.Framework;
using Priteza.Framework.Command;
using Priteza.Framework.ModuleCommunications;
using Priteza.Framework.UI;
using Priteza.Geom2D;

namespace ApertureCommands
{
	class CreateLightsCommand : LightCommandBase
	{
		private List<Point2D> location;
		private LightTypes lightType;
		private List<Light> resourceLights;
		private LightContainer container;
		private double mountingHeight;
		private Light curLight;

		#region Constructors
		/// <summary>
		///  Constructor CreateLightsCommand.
		/// </summary>
		/// <param name="lightType">Type of light.</param>
		/// <param name="location">Light location.</param>
		/// <param name="mountingHeight">Mounting height.</param>
		public CreateLightsCommand(LightTypes lightType, List<Point2D> location, double mountingHeight = double.NaN)
		{
			Description = CommandsStrings.CREATE_LIGTH;
			this.location = location;
			this.lightType = lightType;
			this.mountingHeight = mountingHeight;
		}


		public CreateLightsCommand(List<Point2D> loc)
		{
			if (Priteza.Framework.Get.CurLight == null)
				throw new InvalidOperationException();

			Description = CommandsStrings.CREATE_LIGTH;
			this.location = loc;

			curLight = Priteza.Framework.Get.CurLight;
			if (curLight is SpotLight)
				lightType = LightTypes.Spot;
			else
				lightType = LightTypes.Point;
		}


		/// <summary>
		/// Each copy gets its own location, and gets the mounting height only when one was given;
		/// NaN keeps the template's height.
		/// </summary>
		public CreateLightsCommand(Light light, List<Point2D> loc, double mountingHeight = double.NaN)
		{
			Description = CommandsStrings.CREATE_LIGTH;
			if (light == null)
				throw new System.ArgumentException();

			lightType = light is SpotLight ? LightTypes.Spot : LightTypes.Point;
			resourceLights = new List<Light>();
			this.mountingHeight = mountingHeight;

			for (int i = 0; i < loc.Count; i++)
			{
				Light lt = light.Copy();
				lt.Location2D = loc[i];
				if (!double.IsNaN(mountingHeight))
					lt.MountingHeight = mountingHeight;
				resourceLights.Add(lt);
			}
		}
		#endregion Constructors

		#region Command methods
		protected override Command DoCommand()
		{
			UndoCumulativeCommand res = new UndoCumulativeCommand(this);
			List<Light> prevSelect = new List<Light>(Priteza.Framework.Get.Document.Lights.Selected);

			if (resourceLights != null)
			{
				foreach (Light l in resourceLights)
				{
					// On a repeated run, resourceLights starts with the current light, which
					// already exists in the document and must not be created twice.
					if (curLight == null || curLight != l)
					{
						if (lightType == LightTypes.Point)
						{
							res.Insert(new CreateLightCommand(l, l.Location2D, false).InvokeWithUndo(true));
						}
						else if (lightType == LightTypes.Spot)
						{
							res.Insert(new CreateSpotLightCommand((SpotLight)l, l.Location2D, false).InvokeWithUndo(true));
						}
					}
				}
			}
			else
			{
				resourceLights = new List<Light>();
				if (curLight != null)
				{
					mountingHeight = curLight.MountingHeight;
				}

				// Without a current light or an explicit height, the height is taken at the middle
				// point: with four locations, index 4 / 2 = 2.
				if (double.IsNaN(mountingHeight))
				{
					mountingHeight = CreateLightBase.GetMountingHeight(location[location.Count / 2], false);
				}

				// The new lights are read from right after the old count: with 5 existing lights
				// and 3 locations, indexes 5, 6 and 7.
				int count = Priteza.Framework.Get.Document.Lights.Count;

				switch (lightType)
				{
					case LightTypes.Point:
						foreach (Point2D curLocation in location)
						{
							res.Insert(new CreateLightCommand(curLocation, mountingHeight).InvokeWithUndo(true));
						}
						break;

					case LightTypes.Spot:
						foreach (Point2D curLocation in location)
						{
							res.Insert(new CreateSpotLightCommand(curLocation, mountingHeight).InvokeWithUndo(true));
						}
						break;
				}

				for (int i = 0; i < location.Count; i++)
				{
					resourceLights.Add(Priteza.Framework.Get.Document.Lights[count + i]);
				}

				if (curLight != null)
				{
					resourceLights.Insert(0, curLight);
				}
			}

			if (curLight != null)
			{
				// Назначим предыдущему освещению исходный источник света.
				res.Add(new AssignLightContainerCommand(curLight, null));
			}
			
			// A later run refills the container built by the first run instead of building another
			// one.
			if (container == null)
			{
				container = new SimpleChainLightContainer(resourceLights);
			}
			else
			{
				container.SetLights(resourceLights);
			}

			Priteza.Framework.Get.Document.LightContainers.Add(container);

			res.Insert(new SelectLightsCommand(resourceLights).InvokeWithUndo(true));
			// The inserted parts are results of commands already run, while the selection restore
			// is added without being run here.
			res.Add(new SelectLightsCommand(prevSelect));

			return res;
		}
		#endregion Command methods
	}
}
