/*
 * Sky environment described by a multiplier, a Float4 unit conversion, haze, color shift,
 * saturation, horizon height and blur, ground and night colors, and sun disk intensity and scale.
 * Its stream data follows the base Environment data, which is empty, and ReadImpl takes the fields
 * in exactly the order WriteImpl puts them.
 */
using System;
using Priteza.Utils;
using GalmeRel;

namespace ValvaLix.Scene3D
{
    public class PhysicalSky : Environment
    {
        public float Multiplier { get; set; }
        public Float4 RgbUnitConversion { get; set; }
        public float Haze { get; set; }
        public float RedBlueShift { get; set; }
        public float Saturation { get; set; }
        public float HorizonHeight { get; set; }
        public float HorizonBlur { get; set; }
        public Float4 GroundColor { get; set; }
        public Float4 NightColor { get; set; }
        public float SunDiskIntensity { get; set; }
        public float SunDiskScale { get; set; }

        public override SceneItemType SceneItemType
        {
            get { return SceneItemType.PhysicalSky; }
        }

        /// <summary>
        /// Float4 values go through the shared Utils readers and writers, so their byte layout is
        /// defined there; the rest are single-precision floats.
        /// </summary>
        protected override void ReadImpl(SceneItemReader reader)
        {
            base.ReadImpl(reader);
            Multiplier = reader.ReadSingle();
            RgbUnitConversion = Utils.ReadFloat4(reader);
            Haze = reader.ReadSingle();
            RedBlueShift = reader.ReadSingle();
            Saturation = reader.ReadSingle();
            HorizonHeight = reader.ReadSingle();
            HorizonBlur = reader.ReadSingle();
            GroundColor = Utils.ReadFloat4(reader);
            NightColor = Utils.ReadFloat4(reader);
            SunDiskIntensity = reader.ReadSingle();
            SunDiskScale = reader.ReadSingle();
        }

        /// <summary>
        /// Any new field must be appended here and in ReadImpl at the same position.
        /// </summary>
        protected override void WriteImpl(SceneItemWriter writer)
        {
            base.WriteImpl(writer);
            writer.Write(Multiplier);
            Utils.Write(RgbUnitConversion, writer);
            writer.Write(Haze);
            writer.Write(RedBlueShift);
            writer.Write(Saturation);
            writer.Write(HorizonHeight);
            writer.Write(HorizonBlur);
            Utils.Write(GroundColor, writer);
            Utils.Write(NightColor, writer);
            writer.Write(SunDiskIntensity);
            writer.Write(SunDiskScale);
        }
    }
}
