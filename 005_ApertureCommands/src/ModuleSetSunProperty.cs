/*
 * Defines undoable commands that change the document's sun or sky. Abstract bases read the current
 * document and its Sun or Sky, return DoNothing when either is missing, pass the object to an
 * abstract ApplyChange, and then mark it for a graphics refresh. Each concrete command holds one
 * value or properties object, writes it in, and returns a new command of its own type built from
 * the old value. Running that returned command restores the old value and in turn yields a command
 * that reapplies the new one. SetSkyCommand and ShowSkyCommand replace the whole sky object
 * instead of editing it.
 */
namespace ApertureCommands
{
    using System.Drawing;
    using DralaVan;
    using Priteza.Datamodel.Architect.Lights;
    using Priteza.Framework.Command;
    using Priteza.Framework.ModuleCommunications;
    
    /// <summary>
    /// DoCommand is sealed here, so every subclass gets the same null checks and refresh and only
    /// supplies ApplyChange.
    /// </summary>
    abstract class SunCommandBase: LightCommandBase
    {
        /// <summary>
        /// Must change the given sun and return the command that reverses the change; DoCommand
        /// returns that command unchanged.
        /// </summary>
        protected abstract Priteza.Framework.Command.Command ApplyChange(Sun sun);

        protected sealed override Priteza.Framework.Command.Command DoCommand()
        {
            // With no document, or no sun below, nothing changes and ApplyChange is never called
            // with null.
            if (Priteza.Framework.Get.Document == null)
                return Priteza.Framework.Command.Command.DoNothing;

            Sun sun = Priteza.Framework.Get.Document.Sun;
            if (sun == null)
                return Priteza.Framework.Command.Command.DoNothing;

            Priteza.Framework.Command.Command cmd = ApplyChange(sun);

            // The refresh is requested after ApplyChange, so it sees the new value.
            ChangeManager.Invalidate(sun, ChangeAspect.Graphics);

            // The as cast gives null for a sky of any other type or for no sky, and then only the
            // sun is refreshed.
            PhysicalSky physSky = Priteza.Framework.Get.Document.Sky as PhysicalSky;
            if (physSky != null)
                ChangeManager.Invalidate(physSky, ChangeAspect.Graphics);

            return cmd;
        }
    }

    /// <summary>
    /// Replaces the document's whole Sky object. The inverse is another SetSkyCommand holding the
    /// sky that was replaced.
    /// </summary>
    sealed class SetSkyCommand: Command
    {
        public SetSkyCommand(Priteza.Datamodel.Architect.Lights.Sky sky): base("!")
        {
            if (sky == null)
            {
                throw new System.ArgumentNullException("sky");
            }
            
            Sky = sky;
        }

        private Priteza.Datamodel.Architect.Lights.Sky Sky {get;set;}

        protected override Command DoCommand()
        {
            if (Priteza.Framework.Get.Document == null)
                return Command.DoNothing;

            // The old sky is read before the assignment so the returned command can put it back.
            Priteza.Datamodel.Architect.Lights.Sky prevSky = Priteza.Framework.Get.Document.Sky;
            Priteza.Framework.Get.Document.Sky = this.Sky;

            // The newly set sky is refreshed, not the one it replaced.
            ChangeManager.Invalidate(Priteza.Framework.Get.Document.Sky, ChangeAspect.Graphics);

            return new SetSkyCommand(prevSky);
        }
    }

    /// <summary>
    /// Same template as SunCommandBase, for a sky that is a PartialEnvironment.
    /// </summary>
    abstract class EnvironmentCommandBase: LightCommandBase
    {
        protected abstract Priteza.Framework.Command.Command ApplyChange(PartialEnvironment partialEnv);

        protected sealed override Priteza.Framework.Command.Command DoCommand()
        {
            if (Priteza.Framework.Get.Document == null)
                return Priteza.Framework.Command.Command.DoNothing;

            // The explicit cast lets a null Sky reach the null check below, but a Sky of another
            // type throws InvalidCastException instead of returning DoNothing.
            PartialEnvironment partialEnv = (PartialEnvironment)Priteza.Framework.Get.Document.Sky;
            if (partialEnv == null)
                return Priteza.Framework.Command.Command.DoNothing;

            Priteza.Framework.Command.Command cmd = ApplyChange(partialEnv);

            ChangeManager.Invalidate(partialEnv, ChangeAspect.Graphics);

            return cmd;
        }
    }

    /// <summary>
    /// Sets PartialEnvironment.Brightness. For example, running it with 0.8 on a brightness of 0.5
    /// stores 0.8 and returns SkyBrightnessCommand(0.5), which stores 0.5 again when run.
    /// </summary>
    class SkyBrightnessCommand: EnvironmentCommandBase
    {        
        protected float Brightness { get; set; }

        public SkyBrightnessCommand(float brightness)
        {
            Description = DralaVan.CommandsStrings.SET_SKY_BRIGHTNESS;
            Brightness = brightness;
        }

        protected override Priteza.Framework.Command.Command ApplyChange(PartialEnvironment partialEnv)
        {
            float prevBrightness = partialEnv.Brightness;
            partialEnv.Brightness = Brightness;

            return new SkyBrightnessCommand(prevBrightness);
        }
    }

    class SkyRedBlueShiftCommand: WorldSphereCommandBase
    {        
        protected float Brightness { get; set; }

        public SkyRedBlueShiftCommand(float brightness)
        {
            Description = DralaVan.CommandsStrings.SET_SKY_RED_BLUE_SHIFT;
            Brightness = brightness;
        }

        protected override Priteza.Framework.Command.Command ApplyChange(WorldSphere worldSphere)
        {
            float prevBrightness = worldSphere.Brightness;
            worldSphere.Brightness = Brightness;
            
            return new SkyRedBlueShiftCommand(prevBrightness);
        }
    }
    
    /// <summary>
    /// Same set-and-return-old pattern, applied to PartialEnvironment.HorizonHeight.
    /// </summary>
    class EnvironmentHorizonHeightCommand: EnvironmentCommandBase
    {
        protected float HorizonHeight { get; set; }

        public EnvironmentHorizonHeightCommand(float horizonHeight)
        {
            Description = DralaVan.CommandsStrings.SET_SKY_HORIZON_HEIGHT;
            HorizonHeight = horizonHeight;
        }

        protected override Priteza.Framework.Command.Command ApplyChange(PartialEnvironment partialEnv)
        {

            float prevHorizonHeight = partialEnv.HorizonHeight;
            partialEnv.HorizonHeight = HorizonHeight;

            return new EnvironmentHorizonHeightCommand(prevHorizonHeight);
        }
    }

    /// <summary>
    /// The angle is stored in YawAngle exactly as given, with no wrapping or range check.
    /// </summary>
    class EnvironmentRotationAngleCommand: EnvironmentCommandBase
    {
        protected float RotationAngle { get; set; }

        public EnvironmentRotationAngleCommand(float rotAngle)
        {
            Description = DralaVan.CommandsStrings.SET_SKY_ROTATION_ANGLE;
            RotationAngle = rotAngle;
        }

        protected override Priteza.Framework.Command.Command ApplyChange(PartialEnvironment partialEnv)
        {

            float prevRotationAngle = partialEnv.YawAngle;
            partialEnv.YawAngle = RotationAngle;

            return new EnvironmentRotationAngleCommand(prevRotationAngle);
        }
    }
    
    /// <summary>
    /// Scale is written as given; no range is checked here.
    /// </summary>
    class EnvironmentScaleCommand: EnvironmentCommandBase
    {
        protected float Scale { get; set; }

        public EnvironmentScaleCommand(float scale)
        {
            Description = DralaVan.CommandsStrings.SET_ENVIRONMENT_SCALE;
            Scale = scale;
        }

        protected override Priteza.Framework.Command.Command ApplyChange(PartialEnvironment partialEnv)
        {

            float prevScale = partialEnv.Scale;
            partialEnv.Scale = Scale;

            return new EnvironmentScaleCommand(prevScale);
        }
    }
    
    /// <summary>
    /// Sets WorldSphere.UseTransparentSky. The inverse carries the previous flag, so setting true
    /// on a sky that was already true returns a command that sets true again.
    /// </summary>
    class SkyTransparencyCommand: WorldSphereCommandBase
    {        
        protected bool UseTransparentSky { get; set; }

        public SkyTransparencyCommand(bool useTransparentSky)
        {

            Description = DralaVan.CommandsStrings.SET_SKY_TRANSPARECY_USING;
            UseTransparentSky = useTransparentSky;
        }

        protected override Priteza.Framework.Command.Command ApplyChange(WorldSphere worldSphere)
        {
            bool prevUseTransparentSky = worldSphere.UseTransparentSky;
            worldSphere.UseTransparentSky = UseTransparentSky;

            return new SkyTransparencyCommand(prevUseTransparentSky);
        }
    }
    
    /// <summary>
    /// Color is a value type, so prevGroundColor keeps the old color after the new one is written.
    /// </summary>
    class GroundColorCommand: WorldSphereCommandBase
    {
        protected Color GroundColor { get; set;}
        
        public GroundColorCommand(Color color)
        {
            Description = DralaVan.CommandsStrings.SET_GROUND_COLOR;
            GroundColor = color;
        }
        
        protected override Priteza.Framework.Command.Command ApplyChange(WorldSphere worldSphere)
        {
            Color prevGroundColor = worldSphere.GroundColor;
            worldSphere.GroundColor = GroundColor;
            return new GroundColorCommand(prevGroundColor);
        }
    }
    
    /// <summary>
    /// Sets WorldSphere.HorizonBlur and returns a command holding the old blur.
    /// </summary>
    class SkyHorizonBlurCommand: WorldSphereCommandBase
    {
        protected float HorizonBlur { get; set; }

        public SkyHorizonBlurCommand(float horizonBlur)
        {
            Description = DralaVan.CommandsStrings.SET_SKY_HORIZON_BLUR;
            HorizonBlur = horizonBlur;
        }

        protected override Priteza.Framework.Command.Command ApplyChange(WorldSphere worldSphere)
        {
            float prevHorizonBlur = worldSphere.HorizonBlur;
            worldSphere.HorizonBlur = HorizonBlur;

            return new SkyHorizonBlurCommand(prevHorizonBlur);
        }
    }
    
    /// <summary>
    /// Shares its description string with EnvironmentHorizonHeightCommand but acts on a
    /// WorldSphere, chosen by its base class.
    /// </summary>
    class SkyHorizonHeightCommand: WorldSphereCommandBase
    {
        protected float HorizonHeight { get; set; }

        public SkyHorizonHeightCommand(float horizonHeight)
        {
            Description = DralaVan.CommandsStrings.SET_SKY_HORIZON_HEIGHT;
            HorizonHeight = horizonHeight;
        }

        protected override Priteza.Framework.Command.Command ApplyChange(WorldSphere worldSphere)
        {

            float prevHorizonHeight = worldSphere.HorizonHeight;
            worldSphere.HorizonHeight = HorizonHeight;

            return new SkyHorizonHeightCommand(prevHorizonHeight);
        }
    }
    
    /// <summary>
    /// Sets WorldSphere.RedBlueShift and returns a command holding the old shift.
    /// </summary>
    class WorldSphereRedBlueShiftCommand: WorldSphereCommandBase
    {
        protected float RedBlueShift { get; set; }

        public WorldSphereRedBlueShiftCommand(float redBlueShift)
        {
            Description = DralaVan.CommandsStrings.SET_SKY_RED_BLUE_SHIFT;
            RedBlueShift = redBlueShift;
        }

        protected override Priteza.Framework.Command.Command ApplyChange(WorldSphere worldSphere)
        {
            float prevRedBlueShift = worldSphere.RedBlueShift;
            worldSphere.RedBlueShift = RedBlueShift;
            
            return new WorldSphereRedBlueShiftCommand(prevRedBlueShift);
        }
    }

    /// <summary>
    /// The rotation for a WorldSphere is stored in YawAngle.
    /// </summary>
    class SkyRotationAngleCommand: WorldSphereCommandBase
    {
        protected float RotationAngle { get; set; }

        public SkyRotationAngleCommand(float rotAngle)
        {
            Description = DralaVan.CommandsStrings.SET_SKY_ROTATION_ANGLE;
            RotationAngle = rotAngle;
        }

        protected override Priteza.Framework.Command.Command ApplyChange(WorldSphere worldSphere)
        {

            float prevRotationAngle = worldSphere.YawAngle;
            worldSphere.YawAngle = RotationAngle;

            return new SkyRotationAngleCommand(prevRotationAngle);
        }
    }

    /// <summary>
    /// Sets WorldSphere.Saturation and returns a command holding the old saturation.
    /// </summary>
    class SkySaturationCommand: WorldSphereCommandBase
    {
        protected float Saturation { get; set; }

        public SkySaturationCommand(float saturation)
        {
            Description = DralaVan.CommandsStrings.SET_SKY_SATURATION;
            Saturation = saturation;
        }

        protected override Priteza.Framework.Command.Command ApplyChange(WorldSphere worldSphere)
        {
            float prevSaturation = worldSphere.Saturation;
            worldSphere.Saturation = Saturation;

            return new SkySaturationCommand(prevSaturation);
        }
    }

    /// <summary>
    /// For a PhysicalSky the brightness value is stored in Multiplier. The inverse carries the old
    /// Multiplier, and ApplyChange in the insert base wraps it.
    /// </summary>
    class PhysicalSkyBrightnessCommand: PhysicalSkyInsertCommandBase
    {
        public PhysicalSkyBrightnessCommand(float brightness)
        {
            Description = DralaVan.CommandsStrings.SET_SKY_BRIGHTNESS;
            Brightness = brightness;
        }

        protected float Brightness { get; set; }

        protected override Priteza.Framework.Command.Command ApplyToPhysicalSky(Priteza.Datamodel.Architect.Lights.PhysicalSky physSky)
        {

            float prevBrightness = physSky.Multiplier;
            physSky.Multiplier = Brightness;

            return new PhysicalSkyBrightnessCommand(prevBrightness);
        }
    }

    /// <summary>
    /// Swaps the whole CurrentProperties object of a WorldSphere at once. The reference passed in
    /// is stored as given.
    /// </summary>
    class WorldSpherePropertiesCommand: WorldSphereCommandBase
    {
        public WorldSpherePropertiesCommand(WorldSphereProperties skyProperties)
        {
            Description = "Set preperties of the sky";

            if (skyProperties == null)
            {
                throw new System.ArgumentNullException("skyProperties");
            }

            SkyProperties = skyProperties;
        }

        protected WorldSphereProperties SkyProperties { get; private set; }

        protected override Priteza.Framework.Command.Command ApplyChange(WorldSphere worldSphere)
        {
            WorldSphereProperties prevProps = worldSphere.CurrentProperties;

            worldSphere.CurrentProperties = SkyProperties;
            // The sphere is refreshed here and again by WorldSphereCommandBase.DoCommand after
            // this returns.
            ChangeManager.Invalidate(worldSphere, ChangeAspect.Graphics);

            // The inverse holds the previous properties object itself.
            return new WorldSpherePropertiesCommand(prevProps);
        }
    }

    /// <summary>
    /// Template for commands on a WorldSphere sky. The explicit cast passes a null Sky on to the
    /// null check, but a Sky of another type throws.
    /// </summary>
    abstract class WorldSphereCommandBase: LightCommandBase
    {
        protected abstract Priteza.Framework.Command.Command ApplyChange(WorldSphere worldSphere);

        protected sealed override Priteza.Framework.Command.Command DoCommand()
        {
            if (Priteza.Framework.Get.Document == null)
                return Priteza.Framework.Command.Command.DoNothing;

            WorldSphere worldSphere = (WorldSphere)Priteza.Framework.Get.Document.Sky;
            if (worldSphere == null)
                return Priteza.Framework.Command.Command.DoNothing;

            Priteza.Framework.Command.Command cmd = ApplyChange(worldSphere);

            ChangeManager.Invalidate(worldSphere, ChangeAspect.Graphics);

            return cmd;
        }
    }

    /// <summary>
    /// Sits between PhysicalSkyCommandBase and the single-value setters. Control runs from
    /// PhysicalSkyCommandBase.DoCommand to ApplyChange here and then to the subclass's
    /// ApplyToPhysicalSky.
    /// </summary>
    abstract class PhysicalSkyInsertCommandBase: PhysicalSkyCommandBase
    {
        protected abstract Priteza.Framework.Command.Command ApplyToPhysicalSky(Priteza.Datamodel.Architect.Lights.PhysicalSky physSky);

        protected override Priteza.Framework.Command.Command ApplyChange(Priteza.Datamodel.Architect.Lights.PhysicalSky physSky)
        {
            // The subclass's inverse command is inserted into an UndoCumulativeCommand owned by
            // this command, and that wrapper is what gets returned.
            Priteza.Framework.Command.UndoCumulativeCommand cmd = new Priteza.Framework.Command.UndoCumulativeCommand(this);

            cmd.Insert(ApplyToPhysicalSky(physSky));

            // physSky is refreshed here and once more by PhysicalSkyCommandBase.DoCommand.
            ChangeManager.Invalidate(physSky, ChangeAspect.Graphics);

            return cmd;
        }
    }

    /// <summary>
    /// Sets PhysicalSky.GroundColor; the old color is a value copy, as in GroundColorCommand.
    /// </summary>
    class PhysicalSkyGroundColorCommand : PhysicalSkyInsertCommandBase
    {
        public PhysicalSkyGroundColorCommand(System.Drawing.Color color)
        {
            Description = CommandsStrings.SET_GROUND_COLOR;

            GroundColor = color;
        }

        protected System.Drawing.Color GroundColor { get; set; }

        protected override Priteza.Framework.Command.Command ApplyToPhysicalSky(Priteza.Datamodel.Architect.Lights.PhysicalSky physSky)
        {

            System.Drawing.Color prevGroundColor = physSky.GroundColor;
            physSky.GroundColor = GroundColor;
            return new PhysicalSkyGroundColorCommand(prevGroundColor);
        }
    }

    /// <summary>
    /// Sets PhysicalSky.HorizonBlur; the inverse carries the old blur.
    /// </summary>
    class PhysicalSkyHorizonBlurCommand : PhysicalSkyInsertCommandBase
    {
        public PhysicalSkyHorizonBlurCommand(float horizonBlur)
        {
            Description = DralaVan.CommandsStrings.SET_SKY_HORIZON_BLUR;

            HorizonBlur = horizonBlur;
        }

        protected float HorizonBlur { get; set; }

        protected override Priteza.Framework.Command.Command ApplyToPhysicalSky(Priteza.Datamodel.Architect.Lights.PhysicalSky physSky)
        {

            float prevHorizonBlur = physSky.HorizonBlur;
            physSky.HorizonBlur = HorizonBlur;

            return new PhysicalSkyHorizonBlurCommand(prevHorizonBlur);
        }
    }

    /// <summary>
    /// Sets PhysicalSky.HorizonHeight; the inverse carries the old height.
    /// </summary>
    class PhysicalSkyHorizonHeightCommand : PhysicalSkyInsertCommandBase
    {
        public PhysicalSkyHorizonHeightCommand(float horizonHeight)
        {
            Description = DralaVan.CommandsStrings.SET_SKY_HORIZON_HEIGHT;
            HorizonHeight = horizonHeight;
        }

        protected float HorizonHeight { get; set; }

        protected override Priteza.Framework.Command.Command ApplyToPhysicalSky(Priteza.Datamodel.Architect.Lights.PhysicalSky physSky)
        {

            float prevHorizonHeight = physSky.HorizonHeight;
            physSky.HorizonHeight = HorizonHeight;

            return new PhysicalSkyHorizonHeightCommand(prevHorizonHeight);
        }
    }

    /// <summary>
    /// Sets HorizonHeight on a WorldBox sky through WorldBoxCommandBase.
    /// </summary>
    class WorldBoxHorizonHeightCommand: WorldBoxCommandBase
    {
        protected float HorizonHeight { get; set; }

        public WorldBoxHorizonHeightCommand(float horizonHeight)
        {
            Description = DralaVan.CommandsStrings.SET_SKY_HORIZON_HEIGHT;
            HorizonHeight = horizonHeight;
        }

        protected override Priteza.Framework.Command.Command ApplyChange(Priteza.Datamodel.Architect.Lights.WorldBox worldSphere)
        {

            float prevHorizonHeight = worldSphere.HorizonHeight;
            worldSphere.HorizonHeight = HorizonHeight;

            return new WorldBoxHorizonHeightCommand(prevHorizonHeight);
        }
    }

    /// <summary>
    /// Sets PhysicalSky.RedBlueShift; the inverse carries the old shift.
    /// </summary>
    class PhysicalSkyRedBlueShiftCommand : PhysicalSkyInsertCommandBase
    {
        public PhysicalSkyRedBlueShiftCommand(float redBlueShift)
        {
            Description = CommandsStrings.SET_SKY_RED_BLUE_SHIFT;

            RedBlueShift = redBlueShift;
        }

        protected float RedBlueShift { get; set; }

        protected override Priteza.Framework.Command.Command ApplyToPhysicalSky(Priteza.Datamodel.Architect.Lights.PhysicalSky physSky)
        {

            float prevRedBlueShift = physSky.RedBlueShift;
            physSky.RedBlueShift = RedBlueShift;

            return new PhysicalSkyRedBlueShiftCommand(prevRedBlueShift);
        }
    }

    /// <summary>
    /// Sets PhysicalSky.Saturation; the inverse carries the old saturation.
    /// </summary>
    class PhysicalSkySaturationCommand : PhysicalSkyInsertCommandBase
    {
        public PhysicalSkySaturationCommand(float saturation)
        {
            Description = DralaVan.CommandsStrings.SET_SKY_SATURATION;

            Saturation = saturation;
        }

        protected float Saturation { get; set; }

        protected override Priteza.Framework.Command.Command ApplyToPhysicalSky(Priteza.Datamodel.Architect.Lights.PhysicalSky physSky)
        {

            float prevSaturation = physSky.Saturation;
            physSky.Saturation = Saturation;

            return new PhysicalSkySaturationCommand(prevSaturation);
        }
    }

    /// <summary>
    /// Installs a given sky as the document sky, depending on the current lighting mode. It always
    /// returns a ShowSkyCommand built with the sky that was current before.
    /// </summary>
    public class ShowSkyCommand : LightCommandBase
    {
        private Priteza.Datamodel.Architect.Lights.Sky CurrentSky = null;

        public ShowSkyCommand(Priteza.Datamodel.Architect.Lights.Sky currentSky)
        {
            CurrentSky = currentSky;
            Description = CommandsStrings.SET_SKY_VISIBLE;
        }

        protected override Command DoCommand()
        {
            Priteza.Datamodel.Document.Document doc = Priteza.Framework.Get.Document;
            if (doc == null)
                return Command.DoNothing;

            // prevSky is read before either branch, so the returned command holds the sky from
            // before this command.
            Priteza.Datamodel.Architect.Lights.Sky prevSky = Priteza.Framework.Get.Document.Sky;

            // In DayNight mode the given object itself becomes the document sky. With a
            // synchronized environment the same object is also assigned to the Exterior mode, so
            // both modes then share one instance.
            if (doc.CurrentLightingMode.Type == LightingModeTypes.DayNight)
            {
                Priteza.Framework.Get.Document.Sky = CurrentSky;
                ChangeManager.Invalidate(CurrentSky, ChangeAspect.Graphics);

                if (doc.IsEnvironmentSynchronized)
                {
                    // Find returns the first Exterior mode in the list.
                    var lmExterior = doc.LightingModes.Find((lm) => lm.Type == LightingModeTypes.Exterior);
                    lmExterior.Sky = CurrentSky;
                }
            }

            // In Exterior mode, a synchronized environment gets CurrentSky itself, while an
            // unsynchronized one gets the result of CurrentSky.DeepClone() instead.
            if (doc.CurrentLightingMode.Type == LightingModeTypes.Exterior)
            {
                if (doc.IsEnvironmentSynchronized)
                {
                    Priteza.Framework.Get.Document.Sky = CurrentSky;
                    ChangeManager.Invalidate(CurrentSky, ChangeAspect.Graphics);
                }
                else
                {
                    Priteza.Framework.Get.Document.Sky = (Priteza.Datamodel.Architect.Lights.Sky)CurrentSky.DeepClone();
                    ChangeManager.Invalidate(Priteza.Framework.Get.Document.Sky, ChangeAspect.Graphics);
                }
            }

            // In any other lighting mode the sky is not changed, but a ShowSkyCommand for prevSky
            // is still returned.
            return new ShowSkyCommand(prevSky);
        }
    }

    /// <summary>
    /// Template for commands on a WorldBox sky, with the same null check and explicit-cast
    /// behaviour as the other sky bases.
    /// </summary>
    abstract class WorldBoxCommandBase: LightCommandBase
    {        
        protected abstract Priteza.Framework.Command.Command ApplyChange(Priteza.Datamodel.Architect.Lights.WorldBox worldSphere);

        protected sealed override Priteza.Framework.Command.Command DoCommand()
        {
            if (Priteza.Framework.Get.Document == null)
                return Priteza.Framework.Command.Command.DoNothing;

            Priteza.Datamodel.Architect.Lights.WorldBox worldSphere = 
                (Priteza.Datamodel.Architect.Lights.WorldBox)Priteza.Framework.Get.Document.Sky;
            if (worldSphere == null)
                return Priteza.Framework.Command.Command.DoNothing;

            Priteza.Framework.Command.Command cmd = ApplyChange(worldSphere);

            ChangeManager.Invalidate(worldSphere, ChangeAspect.Graphics);

            return cmd;
        }
    }

    /// <summary>
    /// Template for commands on a PhysicalSky. It is used directly by PhysicalSkyPropertiesCommand
    /// and through PhysicalSkyInsertCommandBase by the single-value setters.
    /// </summary>
    abstract class PhysicalSkyCommandBase : LightCommandBase
    {
        protected abstract Priteza.Framework.Command.Command ApplyChange(Priteza.Datamodel.Architect.Lights.PhysicalSky physSky);

        protected sealed override Priteza.Framework.Command.Command DoCommand()
        {
            if (Priteza.Framework.Get.Document == null)
                return Priteza.Framework.Command.Command.DoNothing;

            Priteza.Datamodel.Architect.Lights.PhysicalSky physSky =
                (Priteza.Datamodel.Architect.Lights.PhysicalSky)Priteza.Framework.Get.Document.Sky;
            if (physSky == null)
                return Priteza.Framework.Command.Command.DoNothing;

            Priteza.Framework.Command.Command cmd = ApplyChange(physSky);

            ChangeManager.Invalidate(physSky, ChangeAspect.Graphics);

            return cmd;
        }
    }

    /// <summary>
    /// Swaps the whole Properties object of a PhysicalSky and returns a command holding the
    /// previous object.
    /// </summary>
    class PhysicalSkyPropertiesCommand : PhysicalSkyCommandBase
    {
        public PhysicalSkyPropertiesCommand(Priteza.Datamodel.Architect.Lights.PhysicalSkyProperties skyProperties)
        {
            Description = "Set preperties of the sky";

            if (skyProperties == null)
            {
                throw new System.ArgumentNullException("skyProperties");
            }

            SkyProperties = skyProperties;
        }

        protected Priteza.Datamodel.Architect.Lights.PhysicalSkyProperties SkyProperties {get;set;}

        protected override Priteza.Framework.Command.Command ApplyChange(Priteza.Datamodel.Architect.Lights.PhysicalSky physSky)
        {
            Priteza.Datamodel.Architect.Lights.PhysicalSkyProperties prevProps = physSky.Properties;

            physSky.Properties = SkyProperties;
            // physSky is refreshed here and again by PhysicalSkyCommandBase.DoCommand.
            ChangeManager.Invalidate(physSky, ChangeAspect.Graphics);

            return new PhysicalSkyPropertiesCommand(prevProps);
        }
    }
}
