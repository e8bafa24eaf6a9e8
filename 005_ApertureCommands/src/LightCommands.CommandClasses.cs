/*
 * Commands that add, remove, select, move and reconfigure lights in the current document, reading
 * and changing shared state through the static Get accessor and reporting each change through
 * ChangeManager.Invalidate. Each DoCommand applies its change and returns a command that puts the
 * earlier state back, often the same command class built with the old value. Compound operations
 * run nested commands with Perform or InvokeWithUndo and collect the commands those return in an
 * UndoCumulativeCommand, so one undo reverts the whole group. Creation commands build the light in
 * their constructor, and the mounting height comes from a mural near the ceiling or from a default
 * offset below the level height.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Drawing;
using DralaVan;
using Priteza.Datamodel.Architect.Connectors;
using Priteza.Datamodel.Architect.Lights;
using Priteza.Datamodel.Architect.Lights.LightContainers;
using Priteza.Datamodel.Architect.Murals;
using Priteza.Framework;
using Priteza.Framework.Command;
using Priteza.Framework.ModuleCommunications;
using Priteza.Framework.UI.Auxiliary;
using Priteza.Geom2D;
using Priteza.Geom3D;
using Priteza.Geom3D.Objects3d;

namespace ApertureCommands
{
	#region LightCommandBase

	/// <summary>
	/// Common base for the light commands; it hands the Command base an empty string and lets other
	/// commands in this assembly run one as a nested step.
	/// </summary>
	public abstract class LightCommandBase : Command
	{
		protected LightCommandBase ()
			: base (string.Empty)
		{

		}

		/// <summary>
		/// Calls the protected DoCommand directly and returns its result, so a calling command can
		/// keep that result in its own cumulative command, as CreateLightBase does with
		/// LightVisibilityCommand.
		/// </summary>
		internal Command Perform()
		{
			return DoCommand();
		}
	}
	#endregion

	#region RemoveLightCommand
	/// <summary>
	/// Takes a light out of the document list and out of its container, repairs the current light
	/// and selection, and returns a LightPlacementCommand that can put it back.
	/// </summary>
	class RemoveLightCommand : LightCommandBase
	{
	    /// <summary>
	    /// Null when the parameterless constructor is used; DoCommand then removes whatever light
	    /// is current at the moment it runs.
	    /// </summary>
	    readonly Light _light;

        /// <summary>
        /// Captured during DoCommand rather than in the constructor, so the undo command gets the
        /// container the light had when it was actually removed.
        /// </summary>
        private LightContainer _container;

		public RemoveLightCommand ()
		{
			Description = CommandsStrings.REMOVE_LIGTH;
		}

		public RemoveLightCommand (Light light)
			:this()
		{
		    _light = light;
		}

		protected override Command DoCommand ()
		{
		    var light = _light ?? Get.CurLight;
			bool IsCurLight = (light == Get.CurLight);			
			// The sun light is never removed, and with no light to act on the command does
			// nothing.
			if (light == null || light is SunLight)
			{
				return Command.DoNothing;
			}

		    _container = light.Container;

			// The index is kept so the undo command can reinsert the light at the same place in
			// the list.
			int index = Get.Document.Lights.IndexOf (light);

			if (index < 0)
			{
				// While ChangeManager is blocked, a light missing from the list is skipped instead
				// of raising the exception.
				if (ChangeManager.Blocked)
				{
					return Command.DoNothing;
				}

				throw new InvalidOperationException("index < 0");
			}

		    Get.Document.Lights.RemoveAt (index);

			if (_container != null)
			{
				_container.RemoveLight (light);

				//try remove container
                if (_container.LightsCount == 0)
                {
                    // The test runs after RemoveLight, so a container whose last light was just
                    // taken out is also dropped from the document's container list.
                    Get.Document.LightContainers.Remove(_container);
                }
			}

			// Only when the removed light was current: if some lights are still selected and the
			// current light is not among them, the first selected one becomes current; with
			// nothing selected, every light in the current light's container gets selected.
			if (IsCurLight)
			{
 				if (Get.Document.Lights.Selected.Count > 0)
                {
                    if (!Get.Document.Lights.Selected.Contains(Get.CurLight))
                    {
                        Get.CurLight = Get.Document.Lights.Selected.First();
                    }
                }
                else if (Get.CurLight?.Container != null)
                {
                    foreach (Light item in Get.CurLight.Container.GetLights())
                    {
                        Get.Document.Lights.Selected.Add(item);
                    }
                }
            }
			ChangeManager.Invalidate (light, ChangeAspect.Delete);

            // When exactly one light is left in the container, that light is detached from it too,
            // and its undo is bundled with the placement command. Undoing the removal then
            // restores both the container link and the removed light.
            if(_container != null && _container.LightsCount == 1)
            {
                var ucc = new UndoCumulativeCommand(this);
                //remove connection
                ucc.Add(new AssignLightContainerCommand(_container.GetLights()[0], null).InvokeWithUndo());

                ucc.Add(new LightPlacementCommand(this, light, index, IsCurLight, _container));
                return ucc;
            }
            return new LightPlacementCommand(this, light, index, IsCurLight, _container);
		}
	}
	#endregion

	#region CreateLightBase

	/// <summary>
	/// Base for commands that add a light. Subclass constructors must set CreatedLight, because
	/// DoCommand throws if it is still null when the command runs.
	/// </summary>
	abstract class CreateLightBase : LightCommandBase
	{
		readonly Point2D _location;

		/// <summary>
		/// Set only through the two-argument constructor; when true, DoCommand skips the
		/// LightVisibilityCommand step.
		/// </summary>
		readonly bool _isNav;

		Light _light;

		protected Light CreatedLight
		{
			get
			{
				return _light;
			}
			set
			{
				_light = value;
			}
		}

		protected Point2D Position
		{
			get
			{
				return _location;
			}
		}

		public CreateLightBase(Point2D location)
		{
			_location = location;
			Description = CommandsStrings.CREATE_LIGTH;
		}

		public CreateLightBase (Point2D location, bool isAutoCreated)
			:this(location)
		{
             _isNav = isAutoCreated;
		}

		/// <summary>
		/// Takes a ready-made light, so Position keeps its default value.
		/// </summary>
		protected CreateLightBase(Light light)
		{
            CreatedLight = light;
			Description = CommandsStrings.CREATE_LIGTH;
		}

		protected override Command DoCommand()
		{
		    if (CreatedLight == null)
		    {
		        throw new InvalidOperationException("Light == null");
		    }
			
            UndoCumulativeCommand cumulativeCommand = new UndoCumulativeCommand(this);

			// The current light before creation is kept so RemoveLightCommand2 can restore it on
			// undo.
			Light oldLight = Get.CurLight;
			Get.Document.Lights.Add (CreatedLight);
			// A PortalLight is added to the document but does not become current and leaves the
			// selection alone.
			if(!(CreatedLight is PortalLight))
			{
				Get.CurLight = CreatedLight;

				//update selection
				Get.Document.Lights.DeselectAll ();

				if (!_isNav)
				{
					// The visibility command runs now, and the command it returns goes into the
					// same cumulative undo.
					cumulativeCommand.Insert(new LightVisibilityCommand (true, CreatedLight.AutoSettings).Perform ());
				}
			}

            ChangeManager.Invalidate(CreatedLight, ChangeAspect.Insert);

            // The cumulative command returned here is the undo: it removes the new light and gets
            // the old current light back.
            cumulativeCommand.Insert(new RemoveLightCommand2(this, oldLight, CreatedLight));
            return cumulativeCommand;
		}

        /// <summary>
        /// Returns the height of the first mural in the current room that is mounted in the upper
        /// half of the wall, lies closer to the top than LightCommands.CeilingHidingDistance, and
        /// whose ground shape contains the location. Otherwise it returns the default height. For
        /// example, with a wall of 2700 and a mural at 2600, the mural passes because 2600 ≥ 1350,
        /// and it is used only if the gap of 100 is less than CeilingHidingDistance.
        /// </summary>
        internal static double GetMountingHeight(Point2D location, bool forceSeilingMount = false)
        {
            MuralCollection murals = Get.CurRoom?.Murals;
            if (murals == null || murals.Count == 0)
            {
                return GetDefaultMountingHeight(forceSeilingMount);
            }
            else
            {
                double defaultMountingHeigth = GetDefaultMountingHeight(forceSeilingMount);

                // Without a current level, the wall height comes from the user settings.
                double wallHeight = Get.CurLevel == null ? Get.PritezaSettings.CurrentUserSettings.WallHeight : Get.CurLevel.Height;

                foreach (Mural mural in murals)
                {
                    var muralHeight = mural.GlobalMountingHeight;
                    if (muralHeight < wallHeight / 2) continue;
                    if (wallHeight - muralHeight >= LightCommands.CeilingHidingDistance) continue;

                    if (mural.GetShapeOnGround().Contains(location))
                    {
                        return muralHeight;
                    }
                }
                return defaultMountingHeigth;
            }
        }

        /// <summary>
        /// Units are millimetres, as the inch conversion shows. Forcing a ceiling mount returns the
        /// level height itself, read from Get.CurLevel. Otherwise, with a 2700 level, the result is
        /// 2500 metric or 2700 − 203.2 = 2496.8 imperial; with no level it is 2300, or 90 inches
        /// (2286).
        /// </summary>
        internal static double GetDefaultMountingHeight(bool forceSeilingMount = false)
        {
            if (forceSeilingMount) return Get.CurLevel.Height;
            if (Get.CurrentMeasurementSystem == Unit.MeasurementSystem.Imperial)
            {
                if (Get.CurLevel != null)
                {
                    return Get.CurLevel.Height - Unit.ConvertInchToMilimetre(8);
                }
                return Unit.ConvertInchToMilimetre(90);
            }
            else
            {
                if (Get.CurLevel != null)
                {
                    return Get.CurLevel.Height - 200;
                }
                return 2300;
            }
        }
	}
	#endregion

	#region CreateLightCommand

	class CreateLightCommand : CreateLightBase
	{
		/// <summary>
		/// NaN marks an argument that was not given. Intensity defaults to 1600 lumen. With no
		/// height given, the radius is the argument or 240 inches (6096) imperial or 6000 metric,
		/// and the height comes from GetMountingHeight. With a height given, the radius is set only
		/// if one was passed. Automatically created lights get shadows turned off.
		/// </summary>
		public CreateLightCommand(Point2D location, double mountingHeight, double radius, double intensity, bool isAutoCreated)
			: base(location)
		{
			Light navLight = new Light();

			navLight.IntensityLumen = double.IsNaN(intensity) ? 1600.0 : intensity;

			double height = mountingHeight;

			if (double.IsNaN(height))
			{
				if(!double.IsNaN(radius))
				{
					navLight.Radius = radius;
				}
				else
				{
				    navLight.Radius = Get.CurrentMeasurementSystem == Unit.MeasurementSystem.Imperial
				        ? Unit.ConvertInchToMilimetre(240)
				        : 6000;
				}
                height = GetMountingHeight(location);
			}
			else
			{
				if(!double.IsNaN(radius)) navLight.Radius = radius;
			}
			navLight.Connector.Location = new Point3D(location.X, location.Y, height);
			navLight.AutoCreated = isAutoCreated;
			if (isAutoCreated) navLight.Shadow = false;

			CreatedLight = navLight;
		}

		/// <summary>
		/// Every optional value is NaN and isAutoCreated is false, so the defaults above apply.
		/// </summary>
		public CreateLightCommand(Point2D location, double mountingHeight = double.NaN)
			: this(location, mountingHeight, double.NaN, double.NaN, false)
		{

		}

		/// <summary>
		/// Moves an existing light to the position but keeps its current Z. isAutoCreated goes to
		/// the base flag that controls the visibility step, not to the light's AutoCreated
		/// property.
		/// </summary>
		public CreateLightCommand(Light light, Point2D position, bool isAutoCreated)
			: base(position, isAutoCreated)
		{
			light.Connector.Location = new Point3D(position.X, position.Y, light.Connector.Location.Z);
            CreatedLight = light;
		}
	}
	#endregion

	#region CreateSpotLightCommand

	class CreateSpotLightCommand : CreateLightBase
	{
		/// <summary>
		/// Uses the metric defaults, 2300 or level height minus 200, whatever the measurement
		/// system, and does not look at murals.
		/// </summary>
		public CreateSpotLightCommand(Point2D location, double mountingHeight = double.NaN)
			: base(location)
		{
			SpotLight spotLight = new SpotLight();
			spotLight.IntensityLumen = 1600.0;

            var height = mountingHeight;

		    if (double.IsNaN(height))
		    {
		        height = Get.CurLevel == null ? 2300 : Get.CurLevel.Height - 200;
		    }

		    spotLight.Connector.Location = new Point3D(location.X, location.Y, height);

			CreatedLight = spotLight;
		}

		/// <summary>
		/// Same as the Light overload: the position changes, the existing Z stays and isAutoCreated
		/// becomes the base flag.
		/// </summary>
		public CreateSpotLightCommand(SpotLight light, Point2D location, bool isAutoCreated)
			: base(location, isAutoCreated)
		{
			light.Connector.Location = new Point3D(location.X, location.Y, light.Connector.Location.Z);
			CreatedLight = light;
		}
	}
	#endregion

	#region NextLightCommand

	class NextLightCommand : LightCommandBase
	{
		public NextLightCommand()
		{
			Description = "!";
			// Considerable is false here and in PreviousLightCommand.
			Considerable = false;
		}

		protected override Command DoCommand()
		{
			// Selects the light after the current one in the document list; the as cast gives null
			// when that element is not a Light. The undo is whatever the select command returns.
			return new LightSelectCommand(Get.Document.Lights.Next(Get.CurLight) as Light).Perform();
		}
	}
	#endregion

	#region PreviousLightCommand

	class PreviousLightCommand : LightCommandBase
	{
		public PreviousLightCommand()
		{
			Description = "!";
			Considerable = false;
		}

		protected override Command DoCommand()
		{
			return new LightSelectCommand(Get.Document.Lights.Prev(Get.CurLight) as Light).Perform();
		}
	}
	#endregion
	
	#region BatchBrightnessCommand
	/// <summary>
	/// Applies a list of (light, intensity) pairs through BrightnessCommand with one updatePatches
	/// flag for all of them, and gathers every returned undo into one cumulative command. An empty
	/// list produces an empty cumulative command.
	/// </summary>
	public class BatchBrightnessCommand : LightCommandBase
	{
		readonly List<Tuple<Light, double>> _initialIntensity;

		readonly bool _updatePatches;

		public BatchBrightnessCommand(List<Tuple<Light, double>> list, bool updatePatches)
		{
			Description = CommandsStrings.SET_LIGTH_BRIGHTNESS;
			_initialIntensity = list;
			_updatePatches = updatePatches;
		}	

		protected override Command DoCommand()
		{
            var res = new UndoCumulativeCommand(this);
			foreach (var pair in _initialIntensity)
			{
                res.Add(new BrightnessCommand(pair.Item1, pair.Item2, _updatePatches).InvokeWithUndo());
			}
			return res;
		}

	}

	#endregion

	#region BrightnessCommand

	class BrightnessCommand : LightValueCommand
	{
	    public BrightnessCommand(Light light, double v, bool updatePatches)
			: base(light, v, updatePatches)
		{
			Description = CommandsStrings.SET_LIGTH_BRIGHTNESS;
		}

		/// <summary>
		/// Passes a null light, so the base LightValueCommand decides which light the value applies
		/// to.
		/// </summary>
		public BrightnessCommand(double v, bool updatePatches)
            : this(null, v, updatePatches)
        { }

		/// <summary>
		/// The undo command carries the old intensity and passes PreviousAutoSettings as its
		/// updatePatches argument.
		/// </summary>
		protected override Command ApplyValue(Light light, double v)
		{
			var oldV = light.IntensityLumen;
			light.IntensityLumen = v;
			// The undo command carries the changed light, so it restores that same light.
			return new BrightnessCommand(light, oldV, PreviousAutoSettings);
		}
	}
	#endregion

	#region LightingModeCommand
	class LightingModeCommand : LightCommandBase
	{
        #region Properties

        LightingMode LightingMode { get; set; }

        #endregion

		public LightingModeCommand(LightingMode newCurrentLightingMode)
		{
			Description = CommandsStrings.SET_LIGHTING_MODE;
			LightingMode = newCurrentLightingMode;
		}

		#region Overriden methods

		/// <summary>
		/// Switching to the sun-light mode while the sun has AutoSettings on computes the azimuth
		/// once and turns AutoSettings off. Every light is then invalidated, because the mode
		/// affects all of them. The returned command carries only the previous mode.
		/// </summary>
		protected override Command DoCommand ()
		{
			LightingMode oldLightMode = Get.Document.CurrentLightingMode;
			Get.Document.CurrentLightingMode = LightingMode;

			ChangeManager.Invalidate (Get.Document.Sky, ChangeAspect.Material);

			if (LightingMode.Type == LightingModeTypes.SunLight && Get.Document.Sun.AutoSettings)
			{
				Sun sun = Get.Document.Sun;
				sun.Azimuth = SunUtils.CalculateSunAzimuth (sun);
				sun.AutoSettings = false;
			}

            foreach (Light light in Get.Document.Lights)
			{
			    light.Invalidate();
			}

			ChangeManager.Invalidate (Get.CurLight, ChangeAspect.Material);
			ChangeManager.Invalidate (Get.Document.Sun, ChangeAspect.Material);

			return new LightingModeCommand (oldLightMode);
		}

		#endregion
	}
	#endregion

	#region RecessedSourceCommand
	/// <summary>
	/// _isNav holds the IsRecessedSource value to set; the returned command sets its negation on
	/// the same light.
	/// </summary>
	class RecessedSourceCommand : LightSettingCommand
	{
		private readonly bool _isNav;

		public RecessedSourceCommand(bool isStraightlSource, Light light, bool updatePatches)
			: base(light, updatePatches)
		{
			Description = CommandsStrings.SET_LIGTH_IS_RECESSED_SOURCE;
			_isNav = isStraightlSource;
		}

		public RecessedSourceCommand(bool isStraightlSource, bool updatePatches)
			: base(updatePatches)
		{
			Description = CommandsStrings.SET_LIGTH_IS_RECESSED_SOURCE;
			_isNav = isStraightlSource;
		}

		protected override Command ApplyChange(Light light)
		{
            light.IsRecessedSource = _isNav;
			return new RecessedSourceCommand(!_isNav, light, PreviousAutoSettings);
		}

	}
	#endregion
	
	#region ShadowsQualityCommand
	class ShadowsQualityCommand : LightValueCommand
	{
		public ShadowsQualityCommand(int quality, bool updatePatches)
			: base(quality, updatePatches)
		{
			Description = CommandsStrings.SET_LIGHT_SHADOWS_QUALITY;
		}
		public ShadowsQualityCommand(Light light, int quality, bool updatePatches)
			: base(light, quality, updatePatches)
		{

		}

		/// <summary>
		/// The quality travels through the double-based LightValueCommand and is cast back to int,
		/// which truncates: 2.9 becomes 2.
		/// </summary>
		protected override Command ApplyValue(Light light, double v)
		{
		    int oldQuality = light.ShadowsQuality;
		    light.ShadowsQuality = (int)v;
			return new ShadowsQualityCommand(light, oldQuality, PreviousAutoSettings);
		}
	}
	#endregion

    #region SourceLengthCommand

    class SourceLengthCommand : LightSettingCommand
    {
        readonly double _v;

        public SourceLengthCommand(double v, Light light, bool updatePatches)
            : base(light, updatePatches)
        {
            Description = CommandsStrings.SET_LIGTH_SOURCE_LENGTH;
            _v = v;
        }

        public SourceLengthCommand(double v, bool updatePatches)
            : base(updatePatches)
        {
            Description = CommandsStrings.SET_LIGTH_SOURCE_LENGTH;
            _v = v;
        }

        /// <summary>
        /// Swaps in the new length and returns a command holding the old length for the same light.
        /// </summary>
        protected override Command ApplyChange(Light light)
        {
            var oldV = light.SourceLength;
            light.SourceLength = _v;
            return new SourceLengthCommand(oldV, light, PreviousAutoSettings);
        }
    }
    #endregion

    #region SourceRadiusCommand
    class SourceRadiusCommand : LightSettingCommand
    {
        readonly double _v;

        public SourceRadiusCommand(double v, Light light, bool updatePatches)
            : base(light, updatePatches)
        {
            Description = CommandsStrings.SET_LIGTH_SOURCE_RADIUS;
            _v = v;
        }

        public SourceRadiusCommand(double v, bool updatePatches)
            : base(updatePatches)
        {
            Description = CommandsStrings.SET_LIGTH_SOURCE_RADIUS;
            _v = v;
        }

        /// <summary>
        /// Same swap pattern as SourceLengthCommand, applied to SourceRadius.
        /// </summary>
        protected override Command ApplyChange(Light light)
        {
            var oldV = light.SourceRadius;
            light.SourceRadius = _v;
            return new SourceRadiusCommand(oldV, light, PreviousAutoSettings);
        }
    }
    #endregion

	#region TemperatureCommand

	class TemperatureCommand : LightSettingCommand
	{
		readonly double _temperature;

		public TemperatureCommand(double v, Light light, bool updatePatches)
			: base(light, updatePatches)
		{
			_temperature = v;
			Description = CommandsStrings.SET_LIGTH_TEMPERATURE;
		}

		public TemperatureCommand(double v, bool updatePatches)
			: base(updatePatches)
		{
			_temperature = v;
			Description = CommandsStrings.SET_LIGTH_TEMPERATURE;
		}

		/// <summary>
		/// Keeps the previous temperature so the returned command can set it back on the same
		/// light.
		/// </summary>
		protected override Command ApplyChange(Light light)
		{
			var temp = light.Temperature;
			light.Temperature = _temperature;
			return new TemperatureCommand(temp, light, PreviousAutoSettings);
		}
	}
	#endregion

	#region UseTemperatureCommand
	class UseTemperatureCommand : LightSettingCommand
	{
		readonly bool _use;

		public UseTemperatureCommand(bool use, Light light, bool updatePatches)
			: base(light, updatePatches)
		{
			_use = use;
			Description = CommandsStrings.SET_LIGTH_USE_TEMPERATURE;
		}

		public UseTemperatureCommand(bool use, bool updatePatches)
			: base(updatePatches)
		{
			_use = use;
			Description = CommandsStrings.SET_LIGTH_USE_TEMPERATURE;
		}

		/// <summary>
		/// The returned command sets the negation of _use on the same light.
		/// </summary>
		protected override Command ApplyChange(Light light)
		{
			light.UseTemperature = _use;
			return new UseTemperatureCommand(!_use, light, PreviousAutoSettings);
		}
	}
	#endregion

	#region RoomObjectLightVisibilityCommand
	/// <summary>
	/// Shows or hides a room object's light by restoring or removing the emissive material on every
	/// light material object in its static geometry. It is its own inverse, with IsVisible flipped.
	/// </summary>
	sealed class RoomObjectLightVisibilityCommand : LightCommandBase
	{
		#region Properties

		bool IsVisible { get; }
		RoomObjectLight RoomObjectLight { get; }

		#endregion

		public RoomObjectLightVisibilityCommand(RoomObjectLight roomObjectLight, bool isVisible)
		{
            RoomObjectLight = roomObjectLight;
			IsVisible = isVisible;
		}

		#region Overriden Methods

		protected override Command DoCommand()
		{
			foreach (LightMaterialObject3D obj in RoomObjectLight.RoomObject.StaticGeometry.GetLightMaterialObject3Ds())
			{
				if (IsVisible)
				{
					obj.RestoreEmissive();
				}
				else
				{
					obj.RemoveEmissive();
				}
			}
			ChangeManager.Invalidate (RoomObjectLight.RoomObject, ChangeAspect.Material);
			return new RoomObjectLightVisibilityCommand(RoomObjectLight, !IsVisible);
		}

		#endregion
	}
	#endregion

	#region SpotLightAngleCommand
	class SpotLightAngleCommand : LightValueCommand
	{
		/// <summary>
		/// The angle belongs to the LightOnFace, not to the light, so ApplyValue ignores its light
		/// argument and works on this object.
		/// </summary>
		private LightOnFace _lightOnFace;

		public SpotLightAngleCommand(LightOnFace lightOnFace, double v, bool updatePatches)
			: base(lightOnFace.Light, v, updatePatches)
		{
			if (lightOnFace == null)
			{
				throw new ArgumentNullException("lightOnFace");
			}
			// Only spot lights are accepted; anything else throws ArgumentException.
			if (!(lightOnFace.Light is SpotLight))
			{
				throw new ArgumentException("lightOnFace.Light");
			}
			_lightOnFace = lightOnFace;
		}

		protected override Command ApplyValue(Light light, double v)
		{
			var alpha = _lightOnFace.Angle;
			_lightOnFace.Angle = v;
			return new SpotLightAngleCommand(_lightOnFace, alpha, PreviousAutoSettings);
		}
	}
	#endregion

	#region LightTransformCommand

	/// <summary>
	/// Replaces a container's lights with the lights in LightData. New lights, those with no
	/// document, are positioned and added. Lights already in the document are transformed. Old
	/// lights missing from the list are removed. The container and the selection are then updated,
	/// and all undos are gathered in one cumulative command.
	/// </summary>
	class LightTransformCommand : LightCommandBase
	{
		#region Properties

		/// <summary>
		/// Gets LightContainer value.
		/// </summary>
		protected LightContainer LightContainer
		{
			get;
			private set;
		}

		protected List<Tuple<Light, Point2D, double>> LightData
		{
			get;
			set;
		}

		protected double MountingHeight
		{
			get;
			set;
		}

		#endregion


		#region Constructor

		/// <summary>
		/// 
		/// </summary>
		/// <param name="lightContainer">light container</param>
		/// <param name="lightData">light data in local container coordinate system</param>
		public LightTransformCommand(LightContainer lightContainer, List<Tuple<Light , Point2D, double>> lightData)
		{
			Description = CommandsStrings.TRANSFORM_LIGTH;
            // The container is checked here, but lightData only in DoCommand, because
            // FaceLightTransformCommand passes null and fills LightData afterwards.
            LightContainer = lightContainer ?? throw new ArgumentNullException("lightContainer");
            LightData = lightData;
            MountingHeight = double.NaN;
		}
		#endregion

		#region Overriden Methods

		protected override Command DoCommand()
		{
		    if (LightData == null)
		    {
		        throw new ArgumentNullException("lightData");
		    }

            var oldLights = LightContainer.GetLights();

			// An empty container leaves the command doing nothing, and no new lights are added.
			if(oldLights.Count == 0)
			{
				return Command.DoNothing;
			}

            // MountingHeight is NaN unless a subclass sets it, so this fallback uses the height of
            // the first old light.
            if(double.IsNaN(MountingHeight))
            {
                MountingHeight = oldLights[0].MountingHeight;
            }
			var res = new UndoCumulativeCommand(this);
			var lights = new List<Light>();

			for (int i = 0; i < LightData.Count; i++)
			{
				Light light = LightData[i].Item1;

				// A light without a document is new: it gets its position and mounting height
				// directly, then is added through AddLight.
				if (light.Document == null)
				{
					light.Location2D = LightData[i].Item2;
					light.MountingHeight = MountingHeight;

					//need add light to doc and insert to CMD
					res.Insert(AddLight(light));
				}
				else
				{
					AddLightOperations(res, i);
				}
				lights.Add(light);
			}

			foreach (Light light in oldLights)
			{
				// Old lights that are also in the new list stay in the document.
				if (lights.Contains(light)) continue;
				res.Insert(new RemoveLightCommand(light).InvokeWithUndo());
			}

			// The container is given the new list only after each light has been handled; the new
			// lights are then selected, and the plain SelectLightsCommand for the old lights is
			// kept so undo reselects them.
			LightContainer.SetLights(lights);
            res.Insert(new SelectLightsCommand(lights).InvokeWithUndo());
			res.Add(new SelectLightsCommand(oldLights));
			return res;
		}

		protected virtual void AddLightOperations(UndoCumulativeCommand cum, int number)
		{
			// Item2 is the position and Item3 goes through as the last argument of
			// TransformLightCommand; the false argument is passed unchanged.
			cum.Insert(new TransformLightCommand(LightData[number].Item1, LightData[number].Item2, false, LightData[number].Item3).InvokeWithUndo());
		}

		/// <summary>
		/// The RemoveLightCommand returned here is the undo for adding the light.
		/// </summary>
		private Command AddLight(Light light)
		{
            Get.Document.Lights.Add(light);
			ChangeManager.Invalidate(light, ChangeAspect.Insert);
			return new RemoveLightCommand(light);
		}

        #endregion
	}
	#endregion

	#region FaceLightTransformCommand

	class FaceLightTransformCommand : LightTransformCommand
	{
		/// <summary>
		/// Parallel to LightData by index, so entry i of both lists belongs to the same input
		/// tuple.
		/// </summary>
		List<LightOnFace> _lightOnFaces;

        public FaceLightTransformCommand(LightContainer lightContainer, List<Tuple<LightOnFace, Point2D, double>> lightData, double mountingHeight)
            :base(lightContainer, null)
        {
            Description = CommandsStrings.TRANSFORM_LIGTH;
            LightData = new List<Tuple<Light, Point2D, double>>();
            _lightOnFaces = new List<LightOnFace>();
            foreach (var tuple in lightData)
            {
                _lightOnFaces.Add(tuple.Item1);
                LightData.Add(new Tuple<Light, Point2D, double>(tuple.Item1.Light, tuple.Item2, tuple.Item3));
            }
            MountingHeight = mountingHeight;
        }

        /// <summary>
        /// For lights already in the document, the mounting height is set first. A spot light is
        /// then moved while keeping its current angle, and Item3 is applied through the
        /// LightOnFace; other lights use the base transform with Item3.
        /// </summary>
        protected override void AddLightOperations(UndoCumulativeCommand cum, int number)
        {
            Light light = LightData[number].Item1;
            cum.Insert(new LightMountingHeightCommand(light, MountingHeight, false).InvokeWithUndo());

            var spotLight = light as SpotLight;

            if (spotLight == null)
            {
                base.AddLightOperations(cum, number);
            }
            else
            {
                cum.Insert(new TransformLightCommand(light, LightData[number].Item2, false, spotLight.Angle).InvokeWithUndo());
                cum.Insert(new SpotLightAngleCommand(_lightOnFaces[number], LightData[number].Item3, false).InvokeWithUndo());
            }
        }
    }

    #endregion

	#region ConnectLightCommand

    /// <summary>
    /// Restores a light's connector position, intensity, radius, colour and container membership
    /// from the given values. It captures the current values and returns a new instance holding
    /// them, so it serves as its own undo.
    /// </summary>
    class ConnectLightCommand : LightCommandBase
	{
		readonly LightContainer _container;
		readonly Light _light;
		readonly AbstractConnector _oldConnector;
		readonly double _oldintensity;
		readonly Color _oldColor;
		readonly double _oldrad;
		
		public ConnectLightCommand(Light light, AbstractConnector connector, double intensity, Color c, double rad)
		{
			Description = CommandsStrings.TRANSFORM_LIGTH;
			_light = light;
			_oldConnector = connector;
			_oldintensity = intensity;
			_oldColor = c;
			_oldrad = rad;
		}

		/// <summary>
		/// Used only for the returned undo: it carries the container the light was taken out of, so
		/// undoing puts it back in.
		/// </summary>
		ConnectLightCommand(Light light, AbstractConnector connector, double intensity, Color c, double rad, LightContainer container)
			:this(light, connector, intensity, c, rad)
		{
			_container = container;
		}

		protected override Command DoCommand()
		{
			var oldconnector = _light.Connector.Copy();
			var olctintensity = _light.IntensityLumen;
			var oldColor = _light.Color;
		    var oldRadius = _light.Radius;

			Segment2D line = null;
		    
		    bool needUpdate = false;

		    // With no stored container and more than two lights in the light's container, a line
		    // through the first and last lights is built, and needUpdate is set if any light's
		    // height differs from the target Z by 0.001 or more.
		    if (_container == null)
		    {
		        if (_light?.Container != null && _light.Container.LightsCount > 2)
		        {
		            List<Light> initialLightList = _light.Container.GetLights();
		            line = new Segment2D(initialLightList[0].Location2D, initialLightList[initialLightList.Count - 1].Location2D);
		            foreach (Light l in initialLightList)
		            {
		                if (!(Math.Abs(l.MountingHeight - _oldConnector.Location.Z) < 0.001))
		                {
		                    needUpdate = true;
		                    break;
		                }
		            }
		        }
		    }

		    // The new position is the origin transformed by the stored connector's matrix.
		    _light.GlobalConnector.Location = _oldConnector.Matrix.Transform (Point3D.Zero);
			_light.IntensityLumen = _oldintensity;
            _light.Radius = _oldrad;
			_light.Color = _oldColor;
            
			LightContainer newContainer = null;

            // A stored container takes the light back only if the light has no container now.
            // needUpdate always removes it. Otherwise the light is removed and put back when it
            // lies within 0.1 of the line. For example, at a distance of 0.05 it stays and
            // newContainer is null; at 0.5 it leaves and its container is recorded for undo.
            if (_container != null && _light.Container == null)
			{
				//add light to container
				_container.AddLight (_light);
			}
            else if (needUpdate)
			{
		        newContainer = _light.Container;
				//remove light from container
				newContainer.RemoveLight (_light);
			}
			else if (line != null)
			{
                var newDistance = line.Distance(_light.Location2D);
                newContainer = _light.Container;
                newContainer.RemoveLight(_light);
                if (newDistance < 0.1)
                {
                    newContainer.AddLight(_light);
                    newContainer = null;
                }
            }
			ChangeManager.Invalidate (_light, ChangeAspect.Position);
			return new ConnectLightCommand(_light, oldconnector, olctintensity, oldColor, oldRadius, newContainer);
		}
	}
	#endregion
    
	#region RestoreBrightnessCommand

	/// <summary>
	/// Sets each listed light back to its stored intensity and invalidates its material, then runs
	/// the wrapped UndoCommand's own DoCommand and returns its result.
	/// </summary>
	class RestoreBrightnessCommand : UndoCommand
	{
		private readonly List<Tuple<Light, double>> _intensity;

		public RestoreBrightnessCommand(Command commdCommand, List<Tuple<Light, double>> intensity):
			base(commdCommand)
		{
			_intensity = intensity;
		}

		protected override Command DoCommand()
		{
            foreach (var v in _intensity)
			{
				v.Item1.IntensityLumen = v.Item2 ;
				ChangeManager.Invalidate(v.Item1, ChangeAspect.Material);
			}
			return base.DoCommand();
		}
	}
	#endregion

}
