/*
 * A serializable sanitary effect that wraps one GeomHairEffect, reports its type as GeomHair and
 * exposes the wrapped object as its parameters. Clone copies the wrapped effect, and serialization
 * stores it under a single key on top of the base effect data.
 */
using System;
using System.Runtime.Serialization;
using Priteza.Datamodel.Sani;
using Priteza.Datamodel.Priteza.Geom3D.Objects3d.Effects;

namespace Priteza.Datamodel
{
    namespace Priteza.Datamodel.Sani
    {
        [Serializable]
        public class SaniHairEffect : SaniEffect
        {
            private GeomHairEffect m_GeomHairEffect;

            public SaniHairEffect(uint effectID, string name, GeomHairEffect geomHairEffect) : base(effectID, name)
            {

                GeomHairEffect = geomHairEffect;
            }

            public GeomHairEffect GeomHairEffect
            {
                get { return m_GeomHairEffect; }
                set { m_GeomHairEffect = value; }
            }

            public override SaniEffectTypes EffectType
            {
                get { return SaniEffectTypes.GeomHair; }
            }

            public override object Parameters
            {
                get { return m_GeomHairEffect; }
            }

            public override SaniEffect Clone()
            {
                // Clone is called on GeomHairEffect, so it must be set here. The as cast yields
                // null if that Clone returns an object of another type.
                return new SaniHairEffect(EffectID, Name, GeomHairEffect.Clone() as GeomHairEffect);
            }

            /// <summary>
            /// Reads the key GetObjectData writes, after the base data has been read.
            /// </summary>
            protected SaniHairEffect(SerializationInfo info, StreamingContext context) : base(info, context)
            {
                GeomHairEffect = (GeomHairEffect) info.GetValue("GeomHairEffect", typeof (GeomHairEffect));
            }

            public override void GetObjectData(SerializationInfo info, StreamingContext context)
            {
                base.GetObjectData(info, context);
                info.AddValue("GeomHairEffect", GeomHairEffect);
            }
        }
    }
}
