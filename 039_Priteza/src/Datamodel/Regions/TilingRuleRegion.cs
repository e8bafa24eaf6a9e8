/*
 * Wall tile board region driven by a tiling rule. The constructor requires a rule whose
 * TilingBoard is a WallTileBoard and uses fresh default JointSettings, while region building is
 * left to WallTileBoardRegion.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using static Priteza.Datamodel.Architect.LandArea;
using Priteza.Datamodel.Details.Common;
using Priteza.Datamodel.Tiles;
using Priteza.Datamodel.Tiles.Tiling;
using Priteza.Datamodel.Tiles.Tiling.Rules;
using Priteza.Datamodel.Tiling;
using Priteza.Datamodel.Tiling.Boards;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;

namespace Priteza.Datamodel.Regions
{
    [Serializable]
    public sealed class TilingRuleRegion: WallTileBoardRegion
    {
        public TilingRuleRegion(TilingRule rule)
            :base(new JointSettings())
        {
            // A null rule fails before any property is set. A rule with no board, or with a board
            // of another type, fails after Rule is assigned, because the as-cast yields null.
            if (rule == null)
                throw new ArgumentNullException("rule");
            Rule = rule;
            WallTileBoard = rule.TilingBoard as WallTileBoard;
            if (WallTileBoard == null)
                throw new ArgumentException(@"no wall board assigned for the tiling rule");
        }

        public TilingRule Rule { get; private set; }

        protected override void CreateRegions()
        {
            base.CreateRegions();
        }

        #region Serialization/deserialization

        /// <summary>
        /// Private because the class is sealed; the serializer reaches it by reflection.
        /// </summary>
        private TilingRuleRegion(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // The "Rule" key must match the one written in GetObjectData.
            Rule = (TilingRule)info.GetValue("Rule", typeof(TilingRule));
        }

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue("Rule", Rule);
        }

        protected override DeepCloneable DeepCloneHelper(IDictionary<DeepCloneable, DeepCloneable> mapDict)
        {
            throw new NotImplementedException();
        }

        #endregion
    }
}
