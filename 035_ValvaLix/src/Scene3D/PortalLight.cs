/*
 * Planar light with a shadow ray extension and a Float4 transparency color, streamed after all
 * PlanarLight and Light fields.
 */
using GalmeRel;
using Priteza.Utils;

namespace ValvaLix.Scene3D
{
    public class PortalLight : PlanarLight
    {
        public override SceneItemType SceneItemType
        {
            get { return SceneItemType.PortalLight; }
        }

        public float ShadowRayExtension { get; set; }
        public Float4 TransparencyColor { get; set; }

        /// <summary>
        /// Reads the full PlanarLight chain first, then the float and the Float4, in the order
        /// WriteImpl wrote them.
        /// </summary>
        protected override void ReadImpl(SceneItemReader reader)
        {
            base.ReadImpl(reader);
            ShadowRayExtension = reader.ReadSingle();
            TransparencyColor = Utils.ReadFloat4(reader);
        }

        protected override void WriteImpl(SceneItemWriter writer)
        {
            base.WriteImpl(writer);
            writer.Write(ShadowRayExtension);
            Utils.Write(TransparencyColor, writer);
        }
    }
}
