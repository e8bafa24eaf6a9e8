/*
 * Lets several lights be edited as one object through the size and connection interfaces. The
 * constructor requires a non-empty list and calls Update. Update derives the group's mounting
 * height and X and Y distances as minimums over the lights, and it clears the edit flags when a
 * profile container is among them. Each setter of a shared value builds one cumulative command
 * with a per-light command and hands it to the command processor, so the whole change is a single
 * step. The position and height setters then store the new value.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using DralaVan;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Connectors;
using Priteza.Datamodel.Architect.Lights;
using Priteza.Framework.Command;
using Priteza.Geom2D;
using Priteza.Geom3D;
using Priteza.Framework;
using Priteza.Framework.ModuleCommunications;
using Priteza.Framework.UI;

namespace ApertureCommands
{
	/// <summary>
	/// Класс для упрощения управления светильником без контера
	/// </summary>
	public sealed class LightGroup : IConnectable, ISizeModifyable
	{
		#region Constructors
		public LightGroup(List<Light> lights)
		{
			if (lights == null)
			{
				throw new ArgumentNullException("lights");
			}

			if (!lights.Any())
			{
				throw new ArgumentException("no elements specified");
			}

			Lights = lights;

			Update();
		}
		#endregion Constructors

		#region Properties

		private List<Light> Lights { get; set; }

		/// <summary>
		/// Shared values are the smallest over all lights: lights with connector X of 100 and 250
		/// and mounting heights 2.4 and 2.7 give a DistanceX of 100 and a MountingHeight of 2.4.
		/// </summary>
		private void Update()
		{
			double minMountingHeight = double.MaxValue;
			double minDistX = double.MaxValue;
			double minDistY = double.MaxValue;
			double maxHeight = double.MinValue;

			foreach (Light light in Lights)
			{
				double curDistX = light.GlobalConnector.Location.X;
				double curDistY = light.GlobalConnector.Location.Y;


				if (curDistX < minDistX)
					minDistX = curDistX;

				if (curDistY < minDistY)
					minDistY = curDistY;

				double curMountingHeight = light.MountingHeight;
				double curHeight = light.Height;
				if (curMountingHeight < minMountingHeight)
				{
					minMountingHeight = curMountingHeight;
				}

				if (curMountingHeight + curHeight > maxHeight)
				{
					maxHeight = curMountingHeight + curHeight;
				}

				// Нельзя при изменении точи крепления переносить или поворачивать
				// элементы профиля, т.к. их позиции определяются по позиции точки, которая изменяется.
				if (light is EdgeProfileLightContainer)
				{
					canModifyMountingHeight = false;
					canModifyDistanceX = false;
					canModifyDistanceY = false;
				}
			}

			mountingHeight = minMountingHeight;
			distX = minDistX;
			distY = minDistY;
		}
		public AbstractConnector Connector { get; set; }

		public AbstractConnector GlobalConnector { get; private set; }

		public Matrix4D GlobalMatrix { get; private set; }

		/// <summary>
		/// Width, Height and Thickness are not tracked for a group: the getters return
		/// double.MinValue and the setters ignore the value, matching the false CanModify flags
		/// below.
		/// </summary>
		public double Width
		{ 
			get
			{
				return double.MinValue;
			}
			set
			{ 
			}
		}

		public double Height
		{
			get
			{
				return double.MinValue;
			}
			set
			{
			}
		}

		public double Thickness
		{
			get
			{
				return double.MinValue;
			}
			set
			{
			}
		}

		double mountingHeight;
		public double MountingHeight
		{
			get
			{
				return mountingHeight;
			}
			// SetMountingHeight must run before the field is updated, because it measures the
			// shift against the old value returned by MountingHeight.
			set
			{
				SetMountingHeight(value);
				mountingHeight = value;
			}
		}

		double distX;
		public double DistanceX
		{
			get
			{
				return distX;
			}
			// The change is the difference from the stored minimum, applied to every light:
			// raising DistanceX from 100 to 150 moves lights at 100 and 250 to 150 and 300.
			set
			{
				Vector2D change = new Vector2D(value - distX, 0);
				ChangeDistance(change, CommandsStrings.SET_LIGTHS_XDISTANCE);
				distX = value;
			}
		}

		double distY;
		public double DistanceY
		{
			get
			{
				return distY;
			}
			set
			{
				Vector2D change = new Vector2D(0, value - distY);
				ChangeDistance(change, CommandsStrings.SET_LIGTHS_YDISTANCE);
				distY = value;
			}
		}

		public bool CanModifyAngle
		{
			get { return false; }
		}

		public bool CanModifyWidth
		{
			get { return false; }
		}

		public bool CanModifyThickness
		{ 
			get { return false; }
		}

		public bool CanModifyHeight
		{
			get { return false; }
		}

		/// <summary>
		/// The edit flags start as true, and only Update can clear them; nothing in this class sets
		/// them back.
		/// </summary>
		bool canModifyDistanceX = true;
		public bool CanModifyDistanceX
		{
			get
			{
				return canModifyDistanceX;
			}
		}

		bool canModifyDistanceY = true;
		public bool CanModifyDistanceY
		{
			get
			{
				return canModifyDistanceY;
			}
		}

		bool canModifyMountingHeight = true;
		public bool CanModifyMountingHeight
		{
			get
			{
				return canModifyMountingHeight;
			}
		}

		bool IsRoomObjectInLights()
		{
			if (Lights == null)
			{
				return false;
			}

			return Lights.Any(x => x is RoomObjectLight);
		}

		bool visible;
		/// <summary>
		/// Setting the flag applies it to every light at once; the stored flag is only the value
		/// last set, not one read back from the lights.
		/// </summary>
		public bool LightsVisible
		{
			get
			{
				return visible;
			}
			set
			{
				visible = value;
				SetVisibleByFlag();
			}
		}

		bool dropShadow;
		public bool DropShadow
		{
			get
			{
				return dropShadow;
			}
			set
			{
				dropShadow = value;
				SetDropShadowByFlag();
			}
		}

		private void SetDropShadowByFlag()
		{
			CumulativeCommand comm = new CumulativeCommand(CommandsStrings.DROP_SHADOW);
			foreach (Light l in Lights)
			{
				comm.Insert(new LightShadowCommand(dropShadow, l, false));
			}

			Command.Processor.Do(comm, true);
		}
		#endregion Properties

		#region Implementation

		/// <summary>
		/// Изменить радиус всех освещений на заданный.
		/// </summary>
		/// <param name="radius">Новый радиус освещений.</param>
		public void SetRadius(double radius)
		{
			// NaN means no value and leaves the lights unchanged; lights that don't allow radius
			// editing are skipped, so the command may be empty.
			if (double.IsNaN(radius))
				return;

			CumulativeCommand comm = new CumulativeCommand(CommandsStrings.SET_LIGTH_RADIUS);
			foreach (Light l in Lights)
			{
				if (l.EnabledEditRadius)
					comm.Insert(new LightRadiusCommand(l, radius, false));
			}

			comm.Invoke(true);
		}

		/// <summary>
		/// Изменить цвет всех освещений на заданный.
		/// </summary>
		/// <param name="color">Новый цвет освещений.</param>
		public void SetColor(Color color)
		{
			// An empty Color, such as default(Color), means no value and changes nothing.
			if (color.IsEmpty)
				return;

			CumulativeCommand comm = new CumulativeCommand(CommandsStrings.SET_LIGTH_COLOR);
			foreach (Light l in Lights)
			{
				comm.Insert(new LightColorCommand(l, color, false));
			}

			comm.Invoke(true);
		}

		/// <summary>
		/// Установить видимость выбранных освещений.
		/// </summary>
		private void SetVisibleByFlag()
		{
			CumulativeCommand comm = new CumulativeCommand(CommandsStrings.SET_LIGHTS_VISIBLE);
			foreach (Light l in Lights)
			{
				comm.Insert(new LightVisibilityCommand(l, visible, false));
			}

			Command.Processor.Do(comm, true);
		}

		/// <summary>
		/// The name both labels the command and picks the axis: the X name gives an X command and
		/// the Y name a Y command.
		/// </summary>
		private void ChangeDistance(Vector2D change, string name)
		{
			CumulativeCommand comm = new CumulativeCommand(name);

			foreach (Light l in Lights)
			{
				Point2D coordinated = l.Location2D;
				coordinated = coordinated + change;

				// Room-object lights are moved through their room element by the full vector
				// instead of by a light command; one whose room object is null gets no command.
				if (l is RoomObjectLight)
				{
					List<RoomElement> listRe = new List<RoomElement>() { (RoomElement)((RoomObjectLight)l).RoomObject };
					if (listRe[0] != null)
						comm.Insert(new TranslateElementsCommand(CommandsStrings.MOVE_ROOM_ELEMENTS, listRe,
							new Vector3D(change, 0), WorkModes.Addition, false));
				}
				else if (name == CommandsStrings.SET_LIGTHS_XDISTANCE)
				{
					comm.Insert(new LightXDistanceCommand(l, coordinated.X, false));
				}
				else if (name == CommandsStrings.SET_LIGTHS_YDISTANCE)
				{
					comm.Insert(new LightYDistanceCommand(l, coordinated.Y, false));
				}
			}

			Command.Processor.Do(comm, true);
		}

		private void SetMountingHeight(double newValue)
		{
			CumulativeCommand comm = new CumulativeCommand(CommandsStrings.SET_LIGTH_MOUNTINGHEIGHT);
			// Every light moves by the same delta, so their relative heights stay the same: going
			// from 2.4 to 3.0 gives a delta of 0.6, so a light at 2.7 goes to 3.3.
			double delta = newValue - MountingHeight;

			foreach (Light l in Lights)
			{
				if (l is RoomObjectLight)
				{
					// Room-object lights are raised by translating their room element along Z
					// instead.
					List<RoomElement> listRe = new List<RoomElement>() { (RoomElement)((RoomObjectLight)l).RoomObject };
					if (listRe[0] != null)
						comm.Insert(new TranslateElementsCommand(CommandsStrings.SET_LIGTH_MOUNTINGHEIGHT, listRe, new Vector3D(0, 0, delta), WorkModes.Addition, false));
				}
				else
				{
					// The command itself changes the light's height, so it can record the old one.
					double height = l.MountingHeight + delta;
					comm.Insert(new LightMountingHeightCommand(l, height, false));
				}
			}

			Command.Processor.Do(comm, true);
		}
		#endregion Implementation
	}
}
