/*
 * Light with a rectangular size and a direction; its stream data is the common Light fields
 * followed by width, height and a Float3 direction.
 */
using GalmeRel;
using Priteza.Utils;
using Priteza.Datamodel.Architect.Lights;

namespace ValvaLix.Scene3D
{
    public class PlanarLight : Light
    {
        public override SceneItemType SceneItemType
        {
            get { return SceneItemType.PlanarLight; }
        }

        public float Width { get; set; }
        public float Height { get; set; }
        public Float3 Direction { get; set; }

        /// <summary>
        /// The base call comes first so the Light fields are consumed before the width, matching
        /// WriteImpl.
        /// </summary>
        protected override void ReadImpl(SceneItemReader reader)
        {
            base.ReadImpl(reader);
            this.Width = reader.ReadSingle();
            this.Height = reader.ReadSingle();
            Direction = Utils.ReadFloat3(reader);
        }

        protected override void WriteImpl(SceneItemWriter writer)
        {
            base.WriteImpl(writer);
            writer.Write(Width);
            writer.Write(Height);
            Utils.Write(Direction, writer);
        }
    }
}
