/*
 * Undoable commands that edit the document's lights and sun, select lights and reset the light
 * setup. Each DoCommand changes the model and returns a command that puts back the earlier state;
 * callers collect those returns, often in an UndoCumulativeCommand. LightSettingCommand and
 * SunSettingCommand share one sequence: record the target's AutoSettings flag, apply the change
 * through an abstract hook, set the flag, then invalidate the changed objects. The reverse command
 * built by the hook gets the recorded flag, so running it restores both the value and the flag.
 * Commands created without a light act on the framework's current light when they run.
 */
using System;
using System.Collections.Generic;
using Priteza.Datamodel.Architect.Lights;
using Priteza.Datamodel.Document;
using Priteza.Datamodel.Architect;
using DralaVan;
using Priteza.Geom3D;
using Priteza.Geom2D;
using Priteza.Framework.ModuleCommunications;
using System.Drawing;
using Priteza.Framework.Command;


namespace ApertureCommands
{
    /// <summary>
    /// Rebuilds the document's lights in place, and each sub-step's reverse goes into one
    /// cumulative command. Portal lights lose every settings entry and get the default brightness,
    /// and they get a project-mode entry only when their aperture is not a door. Auto-created
    /// room-object lights are removed together with their room object, and lights of any other kind
    /// are removed. Automatic lights are then regenerated while design mode is current.
    /// </summary>
    internal class ResetLightsCommand : LightCommandBase
    {
        public ResetLightsCommand()
        {
            base.Description = CommandsStrings.RESET_LIGHTS;
        }

        protected override Command DoCommand()
        {
            // Each nested Perform() returns the reverse of what it just did, and those reverses
            // are collected here.
            UndoCumulativeCommand cummCommand = new UndoCumulativeCommand(this);
            Document document = Priteza.Framework.Get.Document;
            // Found once before the loop and reused for every portal light that gets new
            // project-mode settings.
            LightingMode lightingMode = LightingMode.GetLightMode(document, LightingModeTypes.Project);
            LightingMode currentLightingMode;
            // Walks from the end so that removing the current light does not shift the indices of
            // lights not yet visited.
            for (int i = document.Lights.Count - 1; i >= 0; i--)
            {
                Priteza.Datamodel.Architect.Lights.Light light = document.Lights[i];
                if (light is PortalLight portalLight)
                {
                    bool hasDoor = (portalLight.Aperture is Priteza.Datamodel.Architect.Apertures.IDoor);
                    // Same reverse walk for the settings list, which shrinks as each entry is
                    // removed.
                    for (int j = light.LightSettings.Count - 1; j >= 0; j--)
                    {
                        cummCommand.Insert(new RemoveLightSettingsCommand(light, light.LightSettings[j]).Perform());
                    }

                    // The default intensity goes through the incandescent-watts-to-lumen
                    // conversion before it is applied as brightness.
                    cummCommand.Insert(new BrightnessCommand(light, Priteza.Datamodel.Architect.Lights.Light.ConvertToLumenFromIncandescentLightBulbWatts(PortalLight.DefaultIntensity), true).Perform());
                    // A portal light whose aperture is a door keeps no settings at all after the
                    // reset, so it has no entry for project mode.
                    if (!hasDoor)
                    {
                        cummCommand.Insert(new CreateLightSettingsCommand(light, lightingMode).Perform());
                    }
                }
                else if (light is RoomObjectLight roLight)
                {
                    // Room-object lights that are not auto-created are left exactly as they are.
                    if (light.AutoCreated)
                    {
                        cummCommand.Insert(new RemoveRoomObjectCommand(roLight.RoomObject).Perform());
                    }
                }
                else
                {
                    // Any light that is neither a PortalLight nor a RoomObjectLight is removed.
                    cummCommand.Insert(new RemoveLightCommand(light).Perform());
                }
            }
            // Read after the loop, so the mode that was current before regeneration can be put
            // back afterwards.
            currentLightingMode = document.CurrentLightingMode;
            //switch current mode to design
            if (currentLightingMode.Type != LightingModeTypes.Design)
            {
                // This mode switch, and the restore below, write the document directly and go
                // through no command.
                LightingMode curMode = LightingMode.GetLightMode(document, LightingModeTypes.Design);
                document.CurrentLightingMode = curMode;
            }

            // Runs while design mode is current, so the regeneration applies to that mode.
            DataModelUpdator.UpdateAutomaticLights(document, true);

            // Tests the saved mode's type, so nothing is restored when design mode was already
            // current.
            if (currentLightingMode.Type != LightingModeTypes.Design)
            {
                //restore current mode
                document.CurrentLightingMode = currentLightingMode;
            }

            // Set directly on the document, not through a command inserted into cummCommand.
            document.LightingSetupVersion = 2;

            // Invalidates the whole document and then forces the pending update, so the
            // regenerated lights are processed before the command returns.
            ChangeManager.Invalidate(Priteza.Framework.Get.Document, ChangeAspect.Change);
            ChangeManager.PerformUpdate();

            // Inserted without Perform(), so it runs only when the cumulative command itself is
            // run.
            cummCommand.Insert(new RemoveAutoCreatedLightsCommand(this));
            return cummCommand;
        }

        /// <summary>
        /// Moves the lighting mode of the given type out of document.LightingModes and appends it
        /// to saveTo. If the document has no mode of that type, neither list changes.
        /// </summary>
        public static void ExtractLightingMode(Document document, LightingModeTypes type, List<LightingMode> saveTo)
        {
            LightingMode toRemove = LightingMode.GetLightMode(document, type);
            if (toRemove != null)
            {
                saveTo.Add(toRemove);
                document.LightingModes.Remove(toRemove);
            }
        }
    }
    /// <summary>
    /// Selects lights in one of three ways: by a hit test at a plan point, by a given light, or by
    /// a list. The toggle flag switches single selection into toggling the found light's selection.
    /// </summary>
    public class LightSelectCommand : LightCommandBase
    {
        private Priteza.Datamodel.Architect.Lights.Light light;
        private readonly Point2D location;
        private readonly bool toggle;
        private readonly List<Priteza.Datamodel.Architect.Lights.Light> lightsToSelect;

        public LightSelectCommand(Point2D location)
        {
            this.location = location;
            this.Considerable = false;
            this.Description = "!";
        }

        /// <summary>
        /// An action of true makes DoCommand toggle the hit light's selection instead of replacing
        /// the selection.
        /// </summary>
        public LightSelectCommand(Point2D location, bool action)
            : this(location)
        {
            this.toggle = action;
        }

        /// <summary>
        /// Leaves toggle false and sets no description, so DoCommand takes the list-expanding
        /// branch of SelectLights.
        /// </summary>
        public LightSelectCommand(List<Priteza.Datamodel.Architect.Lights.Light> lightsToSelect)
        {
            this.Considerable = false;
            this.lightsToSelect = lightsToSelect;
        }

        public LightSelectCommand(Priteza.Datamodel.Architect.Lights.Light toSelect)
        {
            this.light = toSelect;
            this.Considerable = false;
            this.Description = "!";
        }

        public LightSelectCommand(Priteza.Datamodel.Architect.Lights.Light toSelect, bool action)
            : this(toSelect)
        {
            this.toggle = action;
        }

        protected Priteza.Datamodel.Architect.Lights.Light TargetLight
        {
            get
            {
                return this.light;
            }
        }

        protected Point2D Point
        {
            get
            {
                return this.location;
            }
        }

        /// <summary>
        /// A single-light selection is made only when there is no list and no toggle; toggling and
        /// list selection both go through SelectLights.
        /// </summary>
        protected override Command DoCommand()
        {
            if (this.lightsToSelect == null && !this.toggle)
            {
                return this.SelectLight();
            }

            return this.SelectLights();
        }

        /// <summary>
        /// Resolves the target, makes it the current light and clears every selection. A light in a
        /// container selects the whole container, and the reverse comes from SelectLightsCommand.
        /// Otherwise only the current light changes, and the reverse is an unperformed
        /// LightSelectCommand for the previous current light.
        /// </summary>
        private Command SelectLight()
        {
            if (object.ReferenceEquals(this.TargetLight, null))
            {
                // Stored in the field, so running this same command again reuses the light found
                // now.
                this.light = FindLightAt(this.Point);
            }

            if (object.ReferenceEquals(this.TargetLight, null))
            {
                return Command.DoNothing;
            }

            // Kept only for the reverse command in the branch without a container.
            Priteza.Datamodel.Architect.Lights.Light currentLight = Priteza.Framework.Get.CurLight;
            Priteza.Framework.Get.CurLight = this.TargetLight;
            Priteza.Framework.Get.Document.Lights.DeselectAll();
            if (this.TargetLight.HasContainer)
            {
                List<Priteza.Datamodel.Architect.Lights.Light> containerLights = this.TargetLight.Container.GetLights();
                // Removing and re-adding moves the target to the end: container lights [A, B, C]
                // with target A become [B, C, A].
                containerLights.Remove(this.TargetLight);
                containerLights.Add(this.TargetLight);
                return new SelectLightsCommand(containerLights).Perform();
            }
            else
            {
                return new LightSelectCommand(currentLight);
            }
        }

        /// <summary>
        /// With toggle set, the light is resolved as in SelectLight and its selection is toggled.
        /// Otherwise the list grows to include every light that shares a container with a listed
        /// light, and the grown list is selected.
        /// </summary>
        private Command SelectLights()
        {
            if (this.toggle)
            {
                if (object.ReferenceEquals(this.TargetLight, null))
                {
                    this.light = FindLightAt(this.Point);
                }

                if (object.ReferenceEquals(this.TargetLight, null))
                {
                    return Command.DoNothing;
                }

                return new ToggleLightSelectionCommand(this.light).Perform();
            }
            else
            {
                // containers stops a container from being expanded twice, and the Contains check
                // skips lights already present. Input [A] with A in a container holding A and B
                // gives [A, B]. Duplicates already in the input list stay.
                List<Priteza.Datamodel.Architect.Lights.LightContainers.LightContainer> containers = new List<Priteza.Datamodel.Architect.Lights.LightContainers.LightContainer>();
                List<Priteza.Datamodel.Architect.Lights.Light> containedLights = new List<Priteza.Datamodel.Architect.Lights.Light>();
                containedLights.AddRange(this.lightsToSelect);
                foreach (Priteza.Datamodel.Architect.Lights.Light lt in this.lightsToSelect)
                {
                    if (lt.HasContainer && !containers.Contains(lt.Container))
                    {
                        containers.Add(lt.Container);
                        foreach (Priteza.Datamodel.Architect.Lights.Light light in lt.Container.GetLights())
                        {
                            if (!containedLights.Contains(light))
                            {
                                containedLights.Add(light);
                            }
                        }
                    }
                }

                return new SelectLightsCommand(containedLights).Perform();
            }
        }

        /// <summary>
        /// Hit-tests in four passes and returns the first match. The passes are each light's ground
        /// shape in reverse-sorted order, then the current light's lighting shape if it is enabled,
        /// then the current light's container shape, then every other enabled light's lighting
        /// shape. Returns null when nothing contains the point.
        /// </summary>
        public static Priteza.Datamodel.Architect.Lights.Light FindLightAt(Point2D location)
        {
            // This order decides which of several overlapping lights wins. The collection is
            // walked twice, by the first and last passes.
            System.Collections.ICollection lights = Priteza.Framework.Get.Document.Lights.GetReverseSortedLights();
            foreach (Priteza.Datamodel.Architect.Lights.Light light in lights)
            {
                // The first pass does not check IsEnabled, so a disabled light's ground shape can
                // still be hit.
                if (light.GetShapeOnGround().Contains(location))
                {
                    return light;
                }
            }

            Priteza.Datamodel.Architect.Lights.Light current = Priteza.Framework.Get.CurLight;
            if (current != null && current.IsEnabled && current.GetLightingShapeOnGround().Contains(location))
            {
                return current;
            }

            // A hit on the container's shape returns the current light itself, not one of its
            // container's lights.
            if ((current != null ? current.Container : null) != null && current.Container.GetShapeOnGround().Contains(location))
            {
                return current;
            }

            foreach (Priteza.Datamodel.Architect.Lights.Light light in lights)
            {
                // The current light is skipped because the passes above have already tested it.
                if (!object.ReferenceEquals(light, current) && light.IsEnabled && light.GetLightingShapeOnGround().Contains(location))
                {
                    return light;
                }
            }

            return null;
        }
    }

    /// <summary>
    /// Edits a spot light's cone through Cutoff, which holds half of the value shown as the radius.
    /// Lights that are not SpotLight are left unchanged.
    /// </summary>
    internal class SpotLightRadiusCommand : LightValueCommand
    {
        public SpotLightRadiusCommand(double value, bool prevAutoSettings)
            : base(value, prevAutoSettings)
        {
            base.Description = CommandsStrings.SET_LIGTH_RADIUS;
        }

        protected override Command ApplyValue(Priteza.Datamodel.Architect.Lights.Light light, double newValue)
        {
            SpotLight spot = light as SpotLight;
            if (spot == null)
            {
                return Command.DoNothing;
            }

            // The previous value is doubled back to the same scale: Cutoff 30 gives prevValue 60,
            // and a new value of 80 stores Cutoff 40.
            double prevValue = spot.Cutoff * 2.0;
            spot.Cutoff = newValue / 2.0;
            // The reverse command is pinned to the same light, so undo applies to the edited light.
            return new SpotLightRadiusCommand(prevValue, this.PreviousAutoSettings) { Light = spot };
        }
    }
    /// <summary>
    /// Keeps an optional target light, which is null when built through the second constructor, and
    /// an auto-settings flag that subclasses read through AutoSettings.
    /// </summary>
    internal abstract class LightTargetBase : LightCommandBase
    {
        private Priteza.Datamodel.Architect.Lights.Light light;
        private readonly bool autoSettings;

        public LightTargetBase(Priteza.Datamodel.Architect.Lights.Light light, bool autoSettings)
        {
            this.light = light;
            this.autoSettings = autoSettings;
        }

        public LightTargetBase(bool autoSettings)
            : this((Priteza.Datamodel.Architect.Lights.Light)null, autoSettings)
        {
        }

        private Priteza.Datamodel.Architect.Lights.Light Light
        {
            get
            {
                return this.light;
            }
        }

        protected bool AutoSettings
        {
            get
            {
                return this.autoSettings;
            }
        }
    }
    /// <summary>
    /// Sets the light's color. The reverse command carries the old color, the same light and the
    /// flag recorded before the change.
    /// </summary>
    internal class LightColorCommand : LightSettingCommand
    {
        public LightColorCommand(Priteza.Datamodel.Architect.Lights.Light light, Color value, bool prevAutoSettings)
            : base(light, prevAutoSettings)
        {
            base.Description = CommandsStrings.SET_LIGTH_COLOR;
            this.Color = value;
        }

        protected Color Color
        {
            get;
        }

        protected override Command ApplyChange(Priteza.Datamodel.Architect.Lights.Light light)
        {
            Color prevColor = light.Color;
            light.Color = this.Color;
            // PreviousAutoSettings is already filled in here, because the base DoCommand records
            // it before calling ApplyChange.
            return new LightColorCommand(light, prevColor, this.PreviousAutoSettings);
        }
    }
    internal class LightXDistanceCommand : LightValueCommand
    {
        /// <summary>
        /// Built without a light, this command acts on the framework's current light when it runs.
        /// </summary>
        public LightXDistanceCommand(double value, bool prevAutoSettings)
            : base(value, prevAutoSettings)
        {
            base.Description = CommandsStrings.SET_LIGTH_XDISTANCE;
        }

        public LightXDistanceCommand(Priteza.Datamodel.Architect.Lights.Light light, double value, bool prevAutoSettings)
            : base(light, value, prevAutoSettings)
        {
            base.Description = CommandsStrings.SET_LIGTH_XDISTANCE;
        }

        /// <summary>
        /// The reverse command is pinned to the same light, so undo applies to the edited light.
        /// </summary>
        protected override Command ApplyValue(Priteza.Datamodel.Architect.Lights.Light light, double newValue)
        {
            double prevValue = light.DistanceX;
            light.DistanceX = newValue;
            return new LightXDistanceCommand(light, prevValue, this.PreviousAutoSettings);
        }
    }
    internal class LightYDistanceCommand : LightValueCommand
    {
        /// <summary>
        /// Built without a light, this command acts on the framework's current light when it runs.
        /// </summary>
        public LightYDistanceCommand(double value, bool prevAutoSettings)
            : base(value, prevAutoSettings)
        {
            base.Description = CommandsStrings.SET_LIGTH_YDISTANCE;
        }

        public LightYDistanceCommand(Priteza.Datamodel.Architect.Lights.Light light, double value, bool prevAutoSettings)
            : base(light, value, prevAutoSettings)
        {
            base.Description = CommandsStrings.SET_LIGTH_YDISTANCE;
        }

        /// <summary>
        /// The reverse command is pinned to the edited light and carries the old DistanceY.
        /// </summary>
        protected override Command ApplyValue(Priteza.Datamodel.Architect.Lights.Light light, double newValue)
        {
            double prevValue = light.DistanceY;
            light.DistanceY = newValue;
            return new LightYDistanceCommand(light, prevValue, this.PreviousAutoSettings);
        }
    }

    /// <summary>
    /// Sets MountingHeight. The light-taking constructor chains to the value constructor, which
    /// sets the description, and then assigns Light.
    /// </summary>
    internal class LightMountingHeightCommand : LightValueCommand
    {
        public LightMountingHeightCommand(double value, bool prevAutoSettings)
            : base(value, prevAutoSettings)
        {
            base.Description = CommandsStrings.SET_LIGTH_MOUNTINGHEIGHT;
        }

        public LightMountingHeightCommand(Priteza.Datamodel.Architect.Lights.Light light, double value, bool prevAutoSettings)
            : this(value, prevAutoSettings)
        {
            this.Light = light;
        }

        protected override Command ApplyValue(Priteza.Datamodel.Architect.Lights.Light light, double newValue)
        {
            double prevValue = light.MountingHeight;
            light.MountingHeight = newValue;
            return new LightMountingHeightCommand(light, prevValue, this.PreviousAutoSettings);
        }
    }
    /// <summary>
    /// Base of the per-light setting commands. Subclasses supply ApplyChange, and DoCommand wraps
    /// it with bookkeeping for the AutoSettings flag and with invalidation.
    /// </summary>
    internal abstract class LightSettingCommand : LightCommandBase
    {
        /// <summary>
        /// The value written to the light's AutoSettings after the change. Subclass constructors
        /// call it prevAutoSettings because reverse commands pass in the flag recorded from the
        /// earlier run.
        /// </summary>
        private readonly bool autoSettings;
        /// <summary>
        /// Filled in by DoCommand from the light before the change, so a reverse command can
        /// restore it.
        /// </summary>
        private bool prevAutoSettings;

        public LightSettingCommand(Priteza.Datamodel.Architect.Lights.Light light, bool autoSettings)
        {
            this.Light = light;
            this.autoSettings = autoSettings;
        }

        public LightSettingCommand(bool autoSettings)
            : this((Priteza.Datamodel.Architect.Lights.Light)null, autoSettings)
        {
        }

        protected Priteza.Datamodel.Architect.Lights.Light Light
        {
            get;
            set;
        }

        protected abstract Command ApplyChange(Priteza.Datamodel.Architect.Lights.Light light);

        protected bool RestoreAutoSettings
        {
            get
            {
                return this.autoSettings;
            }
        }

        protected bool PreviousAutoSettings
        {
            get
            {
                return this.prevAutoSettings;
            }
        }

        protected override Command DoCommand()
        {
            // An explicitly given light wins over the current light. With neither, nothing
            // changes, including the flag.
            Priteza.Datamodel.Architect.Lights.Light light = this.Light ?? Priteza.Framework.Get.CurLight;
            if (light == null)
            {
                return Command.DoNothing;
            }

            // Must come before ApplyChange, because the reverse command built there reads
            // PreviousAutoSettings. Moved after the assignment below, the reverse would carry the
            // new flag.
            this.prevAutoSettings = light.AutoSettings;
            UndoCumulativeCommand cummCommand = new UndoCumulativeCommand(this);
            cummCommand.Insert(this.ApplyChange(light));
            // Example: a light has AutoSettings true and the command was built with false.
            // prevAutoSettings becomes true, the value changes and the flag becomes false. The
            // reverse, built with true, sets it back to true.
            light.AutoSettings = this.RestoreAutoSettings;

            // The owning room object, or for an EdgeProfileLightContainer its profile's edge, is
            // invalidated as well as the light itself.
            if (light is RoomObjectLight)
            {
                ChangeManager.Invalidate((light as RoomObjectLight).RoomObject, ChangeAspect.Change);
            }
            else if (light is EdgeProfileLightContainer)
            {
                ChangeManager.Invalidate((light as EdgeProfileLightContainer).EdgeProfile.Edge, ChangeAspect.Change);
            }

            ChangeManager.Invalidate(light, ChangeAspect.Change);
            return cummCommand;
        }

        public virtual bool KeepsAutoSettings
        {
            get
            {
                return true;
            }
        }
    }
    /// <summary>
    /// Numeric variant of LightSettingCommand. It stores the value at construction and hands it to
    /// ApplyValue, so subclasses only read, write and build the reverse.
    /// </summary>
    internal abstract class LightValueCommand : LightSettingCommand
    {
        private double value = double.NaN;

        protected abstract Command ApplyValue(Priteza.Datamodel.Architect.Lights.Light light, double newValue);

        public LightValueCommand(double value, bool prevAutoSettings)
            : this((Priteza.Datamodel.Architect.Lights.Light)null, value, prevAutoSettings)
        {
        }

        public LightValueCommand(Priteza.Datamodel.Architect.Lights.Light light, double value, bool prevAutoSettings)
            : base(light, prevAutoSettings)
        {
            // Every constructor passes through here, so the stored value is always the one given
            // by the caller.
            this.value = value;
        }

        protected double StoredValue
        {
            get
            {
                return this.value;
            }
        }

        protected override Command ApplyChange(Priteza.Datamodel.Architect.Lights.Light light)
        {
            return this.ApplyValue(light, this.StoredValue);
        }
    }
    /// <summary>
    /// Sets Radius directly, with no halving, unlike SpotLightRadiusCommand.
    /// </summary>
    internal class LightRadiusCommand : LightValueCommand
    {
        public LightRadiusCommand(Priteza.Datamodel.Architect.Lights.Light light, double value, bool prevAutoSettings)
            : base(light, value, prevAutoSettings)
        {
            base.Description = CommandsStrings.SET_LIGTH_RADIUS;
        }

        public LightRadiusCommand(double value, bool prevAutoSettings)
            : this((Priteza.Datamodel.Architect.Lights.Light)null, value, prevAutoSettings)
        {
        }

        protected override Command ApplyValue(Priteza.Datamodel.Architect.Lights.Light light, double newValue)
        {
            double prevValue = light.Radius;
            light.Radius = newValue;
            return new LightRadiusCommand(light, prevValue, this.PreviousAutoSettings);
        }
    }

    internal class LightShadowCommand : LightSettingCommand
    {
        private readonly bool shadow;
        /// <summary>
        /// The light-taking constructor takes its arguments in the order value, light, flag, which
        /// differs from the other light commands.
        /// </summary>
        public LightShadowCommand(bool value, bool prevAutoSettings)
            : base(prevAutoSettings)
        {
            base.Description = CommandsStrings.SET_LIGTH_SHADOW;
            this.shadow = value;
        }

        public LightShadowCommand(bool value, Priteza.Datamodel.Architect.Lights.Light light, bool prevAutoSettings)
            : base(light, prevAutoSettings)
        {
            base.Description = CommandsStrings.SET_LIGTH_SHADOW;
            this.shadow = value;
        }

        protected bool NewShadow
        {
            get
            {
                return this.shadow;
            }
        }

        protected override Command ApplyChange(Priteza.Datamodel.Architect.Lights.Light light)
        {
            bool prevValue = light.Shadow;
            light.Shadow = this.NewShadow;
            // Uses the value-first constructor, so the reverse is pinned to the same light.
            return new LightShadowCommand(prevValue, light, this.PreviousAutoSettings);
        }
    }
    /// <summary>
    /// Shows or hides a light in a lighting mode by creating or removing its settings entry for
    /// that mode. A light counts as visible exactly when such an entry exists.
    /// </summary>
    internal class LightVisibilityCommand : LightSettingCommand
    {
        private readonly bool visible;

        public LightVisibilityCommand(bool value, bool prevAutoSettings)
            : base(prevAutoSettings)
        {
            base.Description = CommandsStrings.SET_LIGTH_VISIBLE;
            this.visible = value;
        }

        public LightVisibilityCommand(Priteza.Datamodel.Architect.Lights.Light light, bool value, bool prevAutoSettings)
            : base(light, prevAutoSettings)
        {
            base.Description = CommandsStrings.SET_LIGTH_VISIBLE;
            this.visible = value;
        }

        /// <summary>
        /// Pins a lighting mode; without one, the document's current mode at run time is used.
        /// </summary>
        public LightVisibilityCommand(bool value, LightingMode lightingMode, bool prevAutoSettings)
            : this(value, prevAutoSettings)
        {
            this.LightingMode = lightingMode;
        }

        protected bool NewVisible
        {
            get
            {
                return this.visible;
            }
        }

        protected LightingMode LightingMode
        {
            get;
            private set;
        }

        /// <summary>
        /// If the light is already in the requested state, DoNothing is returned and the empty
        /// cumulative command is dropped. The base DoCommand still sets the AutoSettings flag and
        /// invalidates the light in that case.
        /// </summary>
        protected override Command ApplyChange(Priteza.Datamodel.Architect.Lights.Light light)
        {
            UndoCumulativeCommand cummCommand = new UndoCumulativeCommand(this);
            LightingMode lightingMode = this.LightingMode ?? light.Document.CurrentLightingMode;
            Priteza.Datamodel.Architect.Lights.LightSettings settings = light.GetSettings(lightingMode);
            if (this.NewVisible)
            {
                if (settings == null)
                {
                    cummCommand.Insert(new CreateLightSettingsCommand(light, lightingMode).Perform());
                }
                else
                {
                    return Priteza.Framework.Command.Command.DoNothing;
                }
            }
            else
            {
                if (settings != null)
                {
                    cummCommand.Insert(new RemoveLightSettingsCommand(light, light.GetSettings(lightingMode)).Perform());
                }
                else
                {
                    return Priteza.Framework.Command.Command.DoNothing;
                }
            }

            // A room-object light whose room object has an object light also gets
            // RoomObjectLightVisibilityCommand. Any other light is only invalidated.
            if (light is RoomObjectLight roLight && roLight.RoomObject.HasObjectLight())
            {
                cummCommand.Insert(new RoomObjectLightVisibilityCommand(roLight, this.NewVisible).Perform());
            }
            else
            {
                ChangeManager.Invalidate(light, ChangeAspect.Change);
            }

            return cummCommand;
        }

    }
    /// <summary>
    /// Moves a light on the plan and can also turn a spot light. The underlay angle is exposed as
    /// Distance, and keepLineIn3d is exposed as KeepAuto.
    /// </summary>
    internal class TransformLightCommand : LightCommandBase
    {
        private readonly bool keepLineIn3d;

        private readonly Priteza.Datamodel.Architect.Lights.Light light;

        private readonly Point2D newLocation;

        /// <summary>
        /// NaN means the light's angle is left alone.
        /// </summary>
        private double newUnderlayAngle = double.NaN;

        public TransformLightCommand(Priteza.Datamodel.Architect.Lights.Light light, Point2D newLocation, bool keepLineIn3d)
            : this(light, newLocation, keepLineIn3d, double.NaN)
        {
        }

        public TransformLightCommand(Priteza.Datamodel.Architect.Lights.Light light, Point2D newLocation, bool keepLineIn3d, double newUnderlayAngle)
        {
            // A null light throws at construction rather than when the command runs.
            if (light == null)
            {
                throw new ArgumentNullException("light");
            }

            this.light = light;
            base.Description = CommandsStrings.TRANSFORM_LIGTH;
            this.newLocation = newLocation;
            this.newUnderlayAngle = newUnderlayAngle;
            this.keepLineIn3d = keepLineIn3d;
        }

        protected bool KeepAuto
        {
            get
            {
                return this.keepLineIn3d;
            }
        }

        protected Priteza.Datamodel.Architect.Lights.Light TargetLight
        {
            get
            {
                return this.light;
            }
        }

        protected Point2D Location
        {
            get
            {
                return this.newLocation;
            }
        }

        protected double Distance
        {
            get
            {
                return this.newUnderlayAngle;
            }
        }

        /// <summary>
        /// Moves the light to the new plan location, keeping its height; a spot light also turns
        /// to the given angle unless it is NaN. The reverse command moves it back.
        /// </summary>
        protected override Command DoCommand()
        {
            Point2D prevLocation = this.TargetLight.Location2D;
            // Stays NaN unless an angle was applied, so the reverse command also leaves the angle
            // alone. Example: moving a point light gives a reverse of (previous location, NaN).
            double prevAngle = double.NaN;
            this.TargetLight.Location2D = this.Location;
            SpotLight spotLight = this.TargetLight as SpotLight;
            if (spotLight != null && !double.IsNaN(this.Distance))
            {
                prevAngle = spotLight.Angle;
                spotLight.Angle = this.Distance;
            }

            // Placing the light by hand switches off its automatic settings unless they are kept.
            if (!this.KeepAuto)
            {
                this.TargetLight.AutoSettings = false;
            }

            // Invalidated with ChangeAspect.Size.
            ChangeManager.Invalidate(this.TargetLight, ChangeAspect.Size);
            // The reverse command keeps the same KeepAuto value.
            return new TransformLightCommand(this.TargetLight, prevLocation, this.KeepAuto, prevAngle);
        }
    }
    /// <summary>
    /// Applies a 2D transformation to a light placed on a construction face. The change in the
    /// face-local position is turned into a 3D offset, and the light's connector is moved by that
    /// offset.
    /// </summary>
    internal class LightOnFaceTransformCommand : LightCommandBase
    {
        public LightOnFaceTransformCommand(Priteza.Framework.UI.Auxiliary.LightOnFace lightToTransform, Transformed2DObject transformation)
        {
            if (lightToTransform == null)
            {
                // The parameter name passed to the exception is "lightOnFace", not the
                // constructor's lightToTransform.
                throw new ArgumentNullException("lightOnFace");
            }

            this.LightOnFace = lightToTransform;
            base.Description = CommandsStrings.TRANSFORM_LIGTH;
            this.Transformation = transformation;
        }

        private Priteza.Framework.UI.Auxiliary.LightOnFace LightOnFace
        {
            get;
            set;
        }

        private Transformed2DObject Transformation
        {
            get;
            set;
        }

        protected override Command DoCommand()
        {
            // Captured before Transformation.SetTo runs below, so the reverse command gets the
            // state from before this command.
            Transformed2DObject prevTransform = Priteza.Framework.UI.Tools.Transform.LightConstruction.From(this.LightOnFace);

            // The current visible face must have a PlaneSurface, or the cast below throws.
            Priteza.Datamodel.Architect.ConstructionFace face = Priteza.Framework.Get.CurrentVisibleFace;

            Priteza.Datamodel.Architect.Lights.Light light = this.LightOnFace.Light;
            UndoCumulativeCommand cummCommand = new UndoCumulativeCommand(this);
            // Set directly, and the reverse command does not restore it.
            light.AutoSettings = false;

            // calculate new connector location:
            Point2D prevLocationOfTransformedLight = this.LightOnFace.Location;
            // Width and thickness are read before SetTo, so the scaling below divides by the
            // values from before the transformation.
            double faceWidth = this.LightOnFace.Width;
            double faceHeight = this.LightOnFace.Thickness;

            // Rotates about Z by the negative angle between the face direction and the X axis.
            // Combined with the inverse of the light's global matrix, this maps face-plane
            // movement into the light's local frame.
            Matrix4D angleTestMatix = new Matrix4D();
            angleTestMatix.RotateZ(-face.GlobalDirection.GetAngle(Priteza.Geom2D.Vector2D.OrtX));
            Matrix4D localCorner = light.GlobalMatrix.Clone();
            Matrix4D toLocal = localCorner.Inverse.Clone() * angleTestMatix;

            Priteza.Geom3D.Plane localPlane = ((Priteza.Datamodel.Architect.PlaneSurface)face.Surface).Plane.Clone();
            localPlane.Transform(localCorner.Inverse);
            Priteza.Geom2D.Shapes.AffineTransform toPlane = this.LightOnFace.Matrix.CreateInverse();
            // Projects the light's local origin onto the face plane and maps it into LightOnFace
            // 2D coordinates through the inverse of its matrix.
            Point2D prevLocationInPlane = toPlane.Transform(localPlane.Project(Point3D.Zero));

            this.Transformation.SetTo(this.LightOnFace);
            // Keeps the light at the same fraction of the face: X 10 on width 100 scaled to width
            // 200 gives X 20, an offset of 10.
            Point2D curLocationInPlane = new Point2D(prevLocationInPlane.X * this.Transformation.Width / faceWidth, prevLocationInPlane.Y * this.Transformation.Thickness / faceHeight);

            // The total movement is the shift of the transformed location plus the scaling offset.
            Vector2D movement = this.Transformation.Location - prevLocationOfTransformedLight;
            Vector2D offset = curLocationInPlane - prevLocationInPlane;
            movement += offset;

            // Plane Y becomes 3D Z, and 3D Y is zero, so the movement stays in the face's vertical
            // plane before it is rotated into local space.
            Vector3D movement3d = new Vector3D(movement.X, 0.0, movement.Y);
            Vector3D transformedMovement = toLocal.Transform(movement3d);

            light.Connector.Location += transformedMovement;

            ChangeManager.Invalidate(light, ChangeAspect.Size);
            cummCommand.Insert(new LightOnFaceTransformCommand(this.LightOnFace, prevTransform));
            return cummCommand;
        }
    }
    /// <summary>
    /// Swaps the document's sun for the given one and returns a command that puts the previous sun
    /// back. The constructor throws on null, so a document whose Sun is null makes building the
    /// reverse throw.
    /// </summary>
    internal sealed class ReplaceSunCommand : Command
    {
        public ReplaceSunCommand(Sun prevSun)
            : base("!")
        {
            if (prevSun == null)
            {
                throw new ArgumentNullException("sun");
            }

            this.Sun = prevSun;
        }

        private Sun Sun
        {
            get;
            set;
        }

        protected override Command DoCommand()
        {
            // With no document open, nothing changes.
            if (Priteza.Framework.Get.Document == null)
            {
                return Command.DoNothing;
            }

            Sun prevSun = Priteza.Framework.Get.Document.Sun;
            Priteza.Framework.Get.Document.Sun = this.Sun;
            ChangeManager.Invalidate(Priteza.Framework.Get.Document.Sun, ChangeAspect.Change);

            return new ReplaceSunCommand(prevSun);
        }
    }
    /// <summary>
    /// Snapshots the sun's azimuth, altitude, color, brightness multiplier and shadow into a new
    /// SunSettings for the given mode and appends it. The reverse gets this exact instance.
    /// </summary>
    internal class CreateSunSettingsCommand : SunCommandBase
    {
        public CreateSunSettingsCommand(LightingMode lightingMode)
        {
            base.Description = "Create sun settings";
            this.LightingMode = lightingMode;
        }

        private LightingMode LightingMode
        {
            get;
            set;
        }

        protected override Command ApplyChange(Sun sun)
        {
            SunSettings newSettings = new SunSettings(this.LightingMode, sun.Azimuth, sun.Altitude, sun.Color, sun.BrightnessMultiplier, sun.Shadow);
            sun.Settings.Add(newSettings);
            return new RemoveSunSettingsCommand2(this, sun, newSettings);
        }
    }

    /// <summary>
    /// Removes the given settings instance, and the reverse adds the same object back.
    /// </summary>
    internal class RemoveSunSettingsCommand : SunCommandBase
    {
        public RemoveSunSettingsCommand(SunSettings settings)
        {
            base.Description = "Remove sun settings";
            this.Settings = settings;
        }

        private SunSettings Settings
        {
            get;
            set;
        }

        protected override Command ApplyChange(Sun sun)
        {
            sun.Settings.Remove(this.Settings);
            return new AddSunSettingsCommand(this, sun, this.Settings);
        }
    }

    internal class SunAzimuthCommand : SunValueCommand
    {
        public SunAzimuthCommand(double value, bool prevAutoSettings)
            : base(value, prevAutoSettings)
        {
            base.Description = CommandsStrings.SET_SUN_AZIMUTH;
        }

        /// <summary>
        /// The reverse command carries the old azimuth and the flag recorded before the change.
        /// </summary>
        protected override Command ApplySunValue(Sun sun, double newValue)
        {
            double prevValue = sun.Azimuth;
            sun.Azimuth = newValue;
            return new SunAzimuthCommand(prevValue, this.PrevAutoSettings);
        }
    }
    /// <summary>
    /// The value is stored as double and cast back to float when applied. A float survives that
    /// round trip exactly.
    /// </summary>
    internal class SunBrightnessCommand : SunValueCommand
    {
        public SunBrightnessCommand(float value, bool prevAutoSettings)
            : base(value, prevAutoSettings)
        {
            base.Description = CommandsStrings.SET_SUN_BRIGHTNESS;
        }

        protected override Command ApplySunValue(Sun sun, double newValue)
        {
            float prevValue = sun.BrightnessMultiplier;
            sun.BrightnessMultiplier = (float)newValue;
            return new SunBrightnessCommand(prevValue, this.PrevAutoSettings);
        }
    }

    /// <summary>
    /// Sets the sun's color. The reverse command carries the old color and the recorded flag.
    /// </summary>
    internal class SunColorCommand : SunSettingCommand
    {
        public SunColorCommand(Color value, bool prevAutoSettings)
            : base(prevAutoSettings)
        {
            base.Description = CommandsStrings.SET_SUN_COLOR;
            this.Color = value;
        }

        protected Color Color
        {
            get;
            set;
        }

        protected override Command ApplySunChange(Sun sun)
        {
            Color prevColor = sun.Color;
            sun.Color = this.Color;
            return new SunColorCommand(prevColor, this.PrevAutoSettings);
        }
    }

    internal class SunAltitudeCommand : SunValueCommand
    {
        public SunAltitudeCommand(double value, bool prevAutoSettings)
            : base(value, prevAutoSettings)
        {
            base.Description = CommandsStrings.SET_SUN_ALTITUDE;
        }

        /// <summary>
        /// The reverse command carries the old altitude and the flag recorded before the change.
        /// </summary>
        protected override Command ApplySunValue(Sun sun, double newValue)
        {
            double prevAltitude = sun.Altitude;
            sun.Altitude = newValue;
            return new SunAltitudeCommand(prevAltitude, this.PrevAutoSettings);
        }
    }

    /// <summary>
    /// The sun counterpart of LightSettingCommand: ApplyChange records the sun's AutoSettings, runs
    /// ApplySunChange, sets the flag and invalidates the sun.
    /// </summary>
    internal abstract class SunSettingCommand : SunCommandBase
    {
        protected SunSettingCommand(bool autosettings)
        {
            this.AutoSettings = autosettings;
        }

        protected bool AutoSettings
        {
            get;
            private set;
        }

        protected abstract Command ApplySunChange(Sun sun);

        protected bool PrevAutoSettings
        {
            get;
            private set;
        }

        protected override Command ApplyChange(Sun sun)
        {
            // Recorded before ApplySunChange so that the reverse command built there carries the
            // earlier flag.
            this.PrevAutoSettings = sun.AutoSettings;
            UndoCumulativeCommand cummCommand = new UndoCumulativeCommand(this);
            cummCommand.Insert(this.ApplySunChange(sun));
            sun.AutoSettings = this.AutoSettings;
            ChangeManager.Invalidate(sun, ChangeAspect.Change);
            return cummCommand;
        }

        public virtual bool KeepsSunAutoSettings
        {
            get
            {
                return true;
            }
        }
    }

    /// <summary>
    /// Numeric variant that stores one double and hands it to ApplySunValue. Float and int
    /// properties are converted at the edges.
    /// </summary>
    internal abstract class SunValueCommand : SunSettingCommand
    {
        private readonly double value = double.NaN;

        protected SunValueCommand(double newValue, bool autoSettings)
            : base(autoSettings)
        {
            this.value = newValue;
        }

        protected abstract Command ApplySunValue(Sun sun, double newValue);

        protected double StoredValue
        {
            get
            {
                return this.value;
            }
        }

        protected override Command ApplySunChange(Sun sun)
        {
            return this.ApplySunValue(sun, this.StoredValue);
        }
    }

    /// <summary>
    /// Sets the sun's shadow on or off. The reverse command carries the earlier state and the
    /// recorded flag.
    /// </summary>
    internal class SunShadowCommand : SunSettingCommand
    {
        public SunShadowCommand(bool showOrHideShadow, bool autoSettings)
            : base(autoSettings)
        {
            base.Description = CommandsStrings.SET_SUN_SHADOW;
            this.Shadow = showOrHideShadow;
        }

        protected bool Shadow
        {
            get;
            private set;
        }

        protected override Command ApplySunChange(Sun sun)
        {
            bool prevShow = sun.Shadow;
            sun.Shadow = this.Shadow;
            return new SunShadowCommand(prevShow, this.PrevAutoSettings);
        }
    }

    internal class SunShadowSoftnessCommand : SunValueCommand
    {
        public SunShadowSoftnessCommand(double shadowSoftness, bool prevAutoSettings)
            : base(shadowSoftness, prevAutoSettings)
        {
            base.Description = CommandsStrings.SET_SUN_SHADOW_SOFTNESS;
        }

        /// <summary>
        /// The reverse command carries the old softness and the flag recorded before the change.
        /// </summary>
        protected override Command ApplySunValue(Sun sun, double newValue)
        {
            double prevValue = sun.ShadowSoftness;
            sun.ShadowSoftness = newValue;
            return new SunShadowSoftnessCommand(prevValue, this.PrevAutoSettings);
        }
    }

    internal class SunShadowsQualityCommand : SunValueCommand
    {
        public SunShadowsQualityCommand(int shadowsQuality, bool prevAutoSettings)
            : base(shadowsQuality, prevAutoSettings)
        {
            base.Description = CommandsStrings.SET_SUN_SHADOWS_QUALITY;
        }

        protected override Command ApplySunValue(Sun sun, double newValue)
        {
            int prevValue = sun.ShadowsQuality;
            // The int-to-double-to-int round trip is exact, for example quality 3 is stored as 3.0
            // and applied as 3. Fractional input would be truncated toward zero.
            sun.ShadowsQuality = (int)newValue;
            return new SunShadowsQualityCommand(prevValue, this.PrevAutoSettings);
        }
    }
}
