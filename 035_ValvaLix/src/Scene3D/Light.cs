/*
 * Base light scene item holding a shadow flag, Float4 color, intensity, visibility and sample
 * count; subclasses call these ReadImpl and WriteImpl first and then append their own fields.
 */
using GalmeRel;

namespace ValvaLix.Scene3D
{
    public class Light : SceneItem
    {
        /// <summary>
        /// Order is bool, Float4, float, bool, int, matching WriteImpl; every subclass's data
        /// follows directly after.
        /// </summary>
        protected override void ReadImpl(SceneItemReader reader)
        {
            Shadow = reader.ReadBoolean();
            Color = Priteza.Utils.Utils.ReadFloat4(reader);
            Intensity = reader.ReadSingle();
            Visible = reader.ReadBoolean();
            Samples = reader.ReadInt32();
        }

        protected override void WriteImpl(SceneItemWriter writer)
        {
            writer.Write(Shadow);
            Priteza.Utils.Utils.Write(Color, writer);
            writer.Write(Intensity);
            writer.Write(Visible);
            writer.Write(Samples);
        }

        public override SceneItemType SceneItemType
        {
            get { return SceneItemType.Light; }
        }

        public bool Shadow { get; set; }
        public Float4 Color { get; set; }
        public float Intensity { get; set; }
        public bool Visible { get; set; }
        public int Samples { get; set; }
    }
}
