using System;
using Priteza.Datamodel.Materials;
using Priteza.Datamodel.Regions;
using Priteza.Framework;
using Priteza.Framework.Command;
using Priteza.Framework.ModuleCommunications;

namespace ApertureCommands
{
    /// <summary>
    /// Command for setting rotation on material
    /// </summary>
    internal class TextureRotationCommand : Command
    {
        /// <summary>
        /// constructor for attribute
        /// </summary>
        /// <param name="description">attribute type</param>
        /// <param name="region">region where we changing attribute</param>
        /// <param name="value">attribute value</param>
        public TextureRotationCommand(string description, Region region, double value) : base(description)
        {
            if (region == null) throw new ArgumentNullException();
            InnerRegion = region;
            Value = value;
        }

        /// <summary>
        /// Main function
        /// </summary>
        protected override Command DoCommand()
        {
            // Regions that are not textured, or that have no UV transform, are left unchanged, and
            // DoNothing is returned so no undo entry is recorded.
            var material = InnerRegion as TexturedRegion;
            if (material == null || material.UVTransform == null) return DoNothing;
            var oldValue = ApplyAngle(material, Value);
            return new UndoTextureRotationCommand(this, material, oldValue);
        }

        /// <summary>
        /// making changes on material
        /// </summary>
        public static double ApplyAngle(TexturedRegion material, double value)
        {
            var oldValue = material.UVTransform.Angle;
            material.UVTransform.Angle = value;
            ChangeManager.Invalidate(material.Surface, ChangeAspect.Redraw);
            return oldValue;
        }

        /// <summary>
        /// attribute value
        /// </summary>
        private double Value;

        /// <summary>
        /// region where we changing attribute
        /// </summary>
        private Region InnerRegion;
    }

    /// <summary>
    /// Command for Setting Height on Material
    /// </summary>
    internal class TextureHeightCommand : Command
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="description"></param>
        /// <param name="region"></param>
        /// <param name="value"></param>
        public TextureHeightCommand(string description, Region region, double value) : base(description)
        {
            if (region == null) throw new ArgumentNullException();
            InnerRegion = region;
            Value = value;
        }

        /// <summary>
        /// Main function
        /// </summary>
        protected override Command DoCommand()
        {
            var material = InnerRegion as TexturedRegion;
            if (material == null || material.UVTransform == null) return DoNothing;
            var oldValue = ApplyHeight(material, Value);
            return new UndoTextureHeightCommand(this, material, oldValue);
        }

        /// <summary>
        /// making changes on material
        /// </summary>
        public static double ApplyHeight(TexturedRegion material, double value)
        {
            var oldValue = material.UVTransform.Height;
            material.UVTransform.Height = value;
            ChangeManager.Invalidate(material.Surface, ChangeAspect.Redraw);
            return oldValue;
        }

        /// <summary>
        /// attribute value
        /// </summary>
        private double Value;

        /// <summary>
        /// region where we changing attribute
        /// </summary>
        private Region InnerRegion;
    }
    
    
    /// <summary>
    /// Command for Setting Offset on Material
    /// </summary>
    internal class TextureOffsetXCommand : Command
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="description"></param>
        /// <param name="region"></param>
        /// <param name="value"></param>
        public TextureOffsetXCommand(string description, Region region, double value) : base(description)
        {
            if (region == null) throw new ArgumentNullException();
            InnerRegion = region;
            Value = value;
        }

        /// <summary>
        /// Main function
        /// </summary>
        protected override Command DoCommand()
        {
            var material = InnerRegion as TexturedRegion;
            if (material == null || material.UVTransform == null) return DoNothing;
            var oldValue = ApplyOffsetX(material, Value);
            return new UndoTextureOffsetXCommand(this, material, oldValue);
        }

        /// <summary>
        /// making changes on material
        /// </summary>
        public static double ApplyOffsetX(TexturedRegion material, double value)
        {
            var oldValue = material.UVTransform.OffsetX;
            material.UVTransform.OffsetX = value;
            ChangeManager.Invalidate(material.Surface, ChangeAspect.Redraw);
            return oldValue;
        }

        /// <summary>
        /// attribute value
        /// </summary>
        private double Value;

        /// <summary>
        /// region where we changing attribute
        /// </summary>
        private Region InnerRegion;
    }

    /// <summary>
    /// Command for setting offset on material
    /// </summary>
    internal class TextureOffsetYCommand : Command
    {
        /// <summary>
        /// constructor for attribute
        /// </summary>
        /// <param name="description">attribute type</param>
        /// <param name="region">region where we changing attribute</param>
        /// <param name="value">attribute value</param>
        public TextureOffsetYCommand(string description, Region region, double value) : base(description)
        {
            if (region == null) throw new ArgumentNullException();
            InnerRegion = region;
            Value = value;
        }

        /// <summary>
        /// Main function
        /// </summary>
        protected override Command DoCommand()
        {
            var material = InnerRegion as TexturedRegion;
            if (material == null || material.UVTransform == null) return DoNothing;
            var oldValue = ApplyOffsetY(material, Value);
            return new UndoTextureOffsetYCommand(this, material, oldValue);
        }

        /// <summary>
        /// making changes on material
        /// </summary>
        /// <param name="material"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public static double ApplyOffsetY(TexturedRegion material, double value)
        {
            var oldValue = material.UVTransform.OffsetY;
            material.UVTransform.OffsetY = value;
            ChangeManager.Invalidate(material.Surface, ChangeAspect.Redraw);
            return oldValue;
        }

        /// <summary>
        /// attribute value
        /// </summary>
        private double Value;

        /// <summary>
        /// region where we changing attribute
        /// </summary>
        private Region InnerRegion;
    }

    /// <summary>
    /// Command for setting Reflection Intencity
    /// </summary>
    public class ReflectivityCommand : Command
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="description"></param>
        /// <param name="region"></param>
        /// <param name="value"></param>
        public ReflectivityCommand(string description, Region region, double value) : base(description)
        {
            if (region == null) throw new ArgumentNullException();
            Region = region;
            Value = value;
        }

        /// <summary>
        /// Main function
        /// </summary>
        protected override Command DoCommand()
        {
            var material = Region as TexturedRegion;

            if (material == null || material.Material == null)
                return DoNothing;

            // Both flags are captured before ApplyReflectivity, because it may overwrite them and
            // undo must restore them.
            var oldPlanarReflections = material.Material.GetParameterBoolean(@"PlanarReflection");

            var oldCubemapReflections = material.Material.GetParameterBoolean(@"CubeMapReflection");

            // Any positive intensity asks for both reflection kinds, and zero or a negative value
            // asks for neither. The flags only change when the rule in SetReflectionFlags allows
            // it.
            var enableReflections = Value > 0;


            var oldValue = ApplyReflectivity(material, Value, enableReflections, enableReflections);


            return new UndoReflectivityCommand(this, material, oldValue, oldPlanarReflections,
                oldCubemapReflections);
        }

        /// <summary>
        /// making changes on material
        /// </summary>
        public static double ApplyReflectivity(TexturedRegion region, double intencity, bool setPlanarReflections,
            bool setCubemapReflections, bool forceSet = false)
        {
            var oldValue = region.Material.Reflectivity;
            // The value is narrowed from double to float, so precision beyond float is lost, and
            // undo restores the narrowed value.
            region.Material.Reflectivity = (float) intencity;
            SetReflectionFlags(region.Material, setPlanarReflections, setCubemapReflections, forceSet);
            ChangeManager.Invalidate(region.Surface, ChangeAspect.Redraw);
            ChangeManager.Invalidate(region.Material, ChangeAspect.Redraw);

            return oldValue;
        }

        /// <summary>
        /// Unless forceSet is true, the flags are written only when both are currently off. Once
        /// either flag is on, a normal edit never changes either one. Undo passes forceSet so the
        /// old flags are always put back.
        /// </summary>
        public static void SetReflectionFlags(Material material, bool planar, bool cubemap, bool forceSet = false)
        {
            if (forceSet || !(material.GetParameterBoolean(@"PlanarReflection") ||
                              material.GetParameterBoolean(@"CubeMapReflection")))
            {
                material.Parameters[@"PlanarReflection"] = new MaterialBoolean(planar);
                material.Parameters[@"CubeMapReflection"] = new MaterialBoolean(cubemap);
            }
        }

        /// <summary>
        /// Unless forced, this writes only when the cube-map flag is currently off, so an enabled
        /// flag is kept.
        /// </summary>
        public static void SetCubeMapFlag(Material material, bool cubemap, bool forceSet = false)
        {
            if (forceSet || !material.GetParameterBoolean(@"CubeMapReflection"))
            {
                material.Parameters[@"CubeMapReflection"] = new MaterialBoolean(cubemap);
            }
        }

        /// <summary>
        /// Value
        /// </summary>
        private double Value { get; }

        /// <summary>
        /// Region
        /// </summary>
        private Region Region { get; }
    }

    /// <summary>
    /// Command for setting width on material
    /// </summary>
    internal class TextureWidthCommand : Command
    {
        /// <summary>
        /// constructor for attribute
        /// </summary>
        /// <param name="description">attribute type</param>
        /// <param name="region">region where we changing attribute</param>
        /// <param name="value">attribute value</param>
        public TextureWidthCommand(string description, Region region, double value) : base(description)
        {
            if (region == null) throw new ArgumentNullException();
            InnerRegion = region;
            Value = value;
        }

        /// <summary>
        /// Main method
        /// </summary>
        protected override Command DoCommand()
        {
            var material = InnerRegion as TexturedRegion;
            if (material == null || material.UVTransform == null) return DoNothing;
            var oldValue = ApplyWidth(material, Value);
            return new UndoTextureWidthCommand(this, material, oldValue);
        }

        /// <summary>
        /// method for setting width
        /// </summary>
        /// <param name="material"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public static double ApplyWidth(TexturedRegion material, double value)
        {
            double oldValue = material.UVTransform.Width;
            material.UVTransform.Width = value;
            // Like the other texture setters, this invalidates with Redraw.
            ChangeManager.Invalidate(material.Surface, ChangeAspect.Redraw);
            return oldValue;
        }

        /// <summary>
        /// attribute value
        /// </summary>
        private double Value;

        /// <summary>
        /// region where we changing attribute
        /// </summary>
        private Region InnerRegion;
    }

    /// <summary>
    /// some helper for undo rotational on material
    /// </summary>
    internal class UndoTextureRotationCommand : UndoCommand
    {
        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="cmd"></param>
        /// <param name="material"></param>
        /// <param name="oldValue"></param>
        public UndoTextureRotationCommand(Command cmd, TexturedRegion material, double oldValue) : base(cmd)
        {
            m_material = material;
            m_oldValue = oldValue;
        }

        /// <summary>
        /// Main function
        /// </summary>
        protected override Command DoCommand()
        {
            TextureRotationCommand.ApplyAngle(m_material, m_oldValue);
            return base.DoCommand();
        }

        /// <summary>
        /// region material
        /// </summary>
        private TexturedRegion m_material;

        /// <summary>
        /// old value of angle
        /// </summary>
        private double m_oldValue;
    }

    /// <summary>
    /// undo command for changing height on material
    /// </summary>
    internal class UndoTextureHeightCommand : UndoCommand
    {
        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="cmd"></param>
        /// <param name="material"></param>
        /// <param name="oldValue"></param>
        public UndoTextureHeightCommand(Command cmd, TexturedRegion material, double oldValue) : base(cmd)
        {
            m_material = material;
            m_oldValue = oldValue;
        }

        /// <summary>
        /// Main function
        /// </summary>
        protected override Command DoCommand()
        {
            TextureHeightCommand.ApplyHeight(m_material, m_oldValue);
            return base.DoCommand();
        }

        /// <summary>
        /// region
        /// </summary>
        private TexturedRegion m_material;

        /// <summary>
        /// old value
        /// </summary>
        private double m_oldValue;
    }

    /// <summary>
    /// undo command for changing offset on material
    /// </summary>
    internal class UndoTextureOffsetYCommand : UndoCommand
    {
        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="cmd"></param>
        /// <param name="material"></param>
        /// <param name="oldValue"></param>
        public UndoTextureOffsetYCommand(Command cmd, TexturedRegion material, double oldValue) : base(cmd)
        {
            m_material = material;
            m_oldValue = oldValue;
        }

        /// <summary>
        /// Main function
        /// </summary>
        protected override Command DoCommand()
        {
            TextureOffsetYCommand.ApplyOffsetY(m_material, m_oldValue);
            return base.DoCommand();
        }

        /// <summary>
        /// region
        /// </summary>
        private TexturedRegion m_material;

        /// <summary>
        /// old value
        /// </summary>
        private double m_oldValue;
    }

    /// <summary>
    /// undo command for changing offset on material
    /// </summary>
    internal class UndoTextureOffsetXCommand : UndoCommand
    {
        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="cmd"></param>
        /// <param name="material"></param>
        /// <param name="oldValue"></param>
        public UndoTextureOffsetXCommand(Command cmd, TexturedRegion material, double oldValue) : base(cmd)
        {
            m_material = material;
            m_oldValue = oldValue;
        }

        /// <summary>
        /// Main function
        /// </summary>
        protected override Command DoCommand()
        {
            TextureOffsetXCommand.ApplyOffsetX(m_material, m_oldValue);
            return base.DoCommand();
        }

        /// <summary>
        /// region
        /// </summary>
        private TexturedRegion m_material;

        /// <summary>
        /// old value
        /// </summary>
        private double m_oldValue;
    }

    /// <summary>
    /// undo command for Set Reflection Intencity
    /// </summary>
    internal class UndoReflectivityCommand : UndoCommand
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="cmd"></param>
        /// <param name="region"></param>
        /// <param name="oldValue"></param>
        /// <param name="oldPlanarReflections"></param>
        /// <param name="oldCubeMapReflections"></param>
        public UndoReflectivityCommand(Command cmd, TexturedRegion region, double oldValue,
            bool oldPlanarReflections, bool oldCubeMapReflections) : base(cmd)
        {
            Region = region;
            OldValue = oldValue;
            OldPlanarReflections = oldPlanarReflections;
            OldCubemapReflections = oldCubeMapReflections;
        }

        /// <summary>
        /// Main function
        /// </summary>
        protected override Command DoCommand()
        {
            // forceSet is true here, so the captured flags are restored even when the forward
            // command left them untouched.
            ReflectivityCommand.ApplyReflectivity(Region, OldValue, OldPlanarReflections,
                OldCubemapReflections, true);
            return base.DoCommand();
        }

        /// <summary>
        /// region
        /// </summary>
        private TexturedRegion Region { get; }

        /// <summary>
        /// old value
        /// </summary>
        private double OldValue { get; }

        /// <summary>
        /// oldPlanarReflections
        /// </summary>
        private bool OldPlanarReflections { get; }

        /// <summary>
        /// oldCubeMapReflections
        /// </summary>
        private bool OldCubemapReflections { get; }
    }

    /// <summary>
    /// undo command for changing width on material
    /// </summary>
    internal class UndoTextureWidthCommand : UndoCommand
    {
        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="cmd"></param>
        /// <param name="material"></param>
        /// <param name="oldValue"></param>
        public UndoTextureWidthCommand(Command cmd, TexturedRegion material, double oldValue) : base(cmd)
        {
            m_material = material;
            m_oldValue = oldValue;
        }

        /// <summary>
        /// Main function
        /// </summary>
        protected override Command DoCommand()
        {
            TextureWidthCommand.ApplyWidth(m_material, m_oldValue);
            return base.DoCommand();
        }

        /// <summary>
        /// region
        /// </summary>
        private TexturedRegion m_material;

        /// <summary>
        /// old value
        /// </summary>
        private double m_oldValue;
    }
}
