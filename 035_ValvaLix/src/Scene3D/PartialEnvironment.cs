/*
 * Environment backed by a texture map, with horizon height, color shift, saturation, scale, size,
 * a transparent-sky flag and a yaw angle. WriteImpl appends these after the base Environment data,
 * which is empty, and ends with a reference to the map; ReadImpl reads them back in the same
 * order, and GetDependencies returns the map so it is streamed with this item.
 */
using System;
using System.Collections.Generic;
using GalmeRel;
using Priteza.Datamodel.Architect.Lights;

namespace ValvaLix.Scene3D
{
    public class PartialEnvironment : Environment
    {
        /// <summary>
        /// Leaves EnvironmentMap null until ReadImpl assigns it.
        /// </summary>
        internal PartialEnvironment() { }

        public PartialEnvironment(Texture environmentMap)
        {
            EnvironmentMap = environmentMap;
        }

        /// <summary>
        /// Neither written nor read by the stream methods, so it does not survive a Write and Read.
        /// </summary>
        public PartialEnvironmentProperties CurrentProperties { get; set; }
        public Texture EnvironmentMap { get; private set; }
        public float HorizonHeight { get; set; }
        public float RedBlueShift { get; set; }
        public float Saturation { get; set; }
        public float Scale { get; set; }
        public int Width { get; set; }
        public int Height { get; set; }
        public bool UseTransparentSky { get; set; }
        public float YawAngle { get; set; }

        public override SceneItemType SceneItemType
        {
            get { return SceneItemType.PartialEnvironment; }
        }

        /// <summary>
        /// Fixed constants, one float and one double, shared by all instances and never serialized.
        /// </summary>
        public static float DistanceToCenterPoint
        {
            get { return 300000.0f; }
        }
        public static double DefaultWidth
        {
            get { return 300000.0; }
        }

        public override List<SceneItem> GetDependencies()
        {
            List<SceneItem> dependencies = base.GetDependencies();
            dependencies.Add(EnvironmentMap);
            return dependencies;
        }

        protected override void ReadImpl(SceneItemReader reader)
        {
            base.ReadImpl(reader);
            // Height comes before Width here, unlike the property order; WriteImpl uses the same
            // order, so keep both in step.
            Height = reader.ReadInt32();
            HorizonHeight = reader.ReadSingle();
            RedBlueShift = reader.ReadSingle();
            Saturation = reader.ReadSingle();
            Scale = reader.ReadSingle();
            UseTransparentSky = reader.ReadBoolean();
            Width = reader.ReadInt32();
            YawAngle = reader.ReadSingle();
            EnvironmentMap = (Texture)reader.GetReadSceneItem();
        }

        protected override void WriteImpl(SceneItemWriter writer)
        {
            base.WriteImpl(writer);
            writer.Write(Height);
            writer.Write(HorizonHeight);
            writer.Write(RedBlueShift);
            writer.Write(Saturation);
            writer.Write(Scale);
            writer.Write(UseTransparentSky);
            writer.Write(Width);
            writer.Write(YawAngle);
            writer.WriteSceneItemId(EnvironmentMap);
        }
    }
}
