/*
 * A plane surface fixed to the land-area surface type. It adds no state of its own, so its
 * serialization and deep-clone constructors only forward to the PlaneSurface base.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Priteza.Datamodel.Details.Common;

namespace Priteza.Datamodel.Architect
{
    [Serializable]
    public class LandAreaSurface : PlaneSurface
    {
        public LandAreaSurface()
            : base(SurfaceType.LandArea)
        {
        }

        #region Serialization

        //Контик сериализации
        protected LandAreaSurface(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        #endregion

        #region Deep clone

        /// <summary>
        /// Overridden so that a deep clone of this surface stays a LandAreaSurface rather than a
        /// plain PlaneSurface; this keeps the type of the surface copied by LandArea.
        /// </summary>
        protected override DeepCloneable DeepCloneHelper(IDictionary<DeepCloneable, DeepCloneable> mapDict)
        {
            return new LandAreaSurface(this, mapDict);
        }

        /// <summary>
        /// Создаёт глубокую копию объекта
        /// </summary>
        /// <param name="srcObj">Оригинальный объект</param>
        /// <param name="mapDict">Список узлов по которым будут установлены ссылки</param>
        protected LandAreaSurface(LandAreaSurface srcObj, IDictionary<DeepCloneable, DeepCloneable> mapDict)
            : base(srcObj, mapDict)
        {
        }

        #endregion
    }
}
