/*
 * Wraps a wall tile board as a free-standing mural whose footprint is the board's visible width by
 * a fixed thickness of m_defaultThickness, with its height taken from the board's visible bounds.
 * When the mural is added, OnAdd places a WallTileBoardRegion as a cosmetic region on side index 1
 * and gives that side a textured fill. The region carries the board and its joint settings. Both
 * are kept through deep cloning, where the clone gets its own copies. They are also kept through
 * binary serialization, under the keys "JointSettings" and "Wallboard".
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Apertures;
using Priteza.Datamodel.Architect.Murals;
using Priteza.Datamodel.Details.Common;
using static Priteza.Datamodel.ExternalManagment.ExternalManagers;
using Priteza.Datamodel.Regions;
using Priteza.Datamodel.Tiling;
using Priteza.Datamodel.Tiling.Boards;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;

namespace Priteza.Datamodel.Priteza.Datamodel.Architect.Murals
{
    [Serializable]
    public sealed class ConceptBoardMural : FreeMural
    {
        const double m_defaultThickness = 50;

        /// <summary>
        /// GetShape runs inside the base-constructor call, before Wallboard is assigned, so it has
        /// to read the board from the parameter and be static.
        /// </summary>
        public ConceptBoardMural(WallTileBoard wallboard, JointSettings js) : base(GetShape(wallboard))
        {
            this.Wallboard = wallboard;
            JointSettings = js;


            // The board's full Width by Height rectangle is reduced to its visible part, and the
            // mural's height is that part's height.
            Rectangle2D boundriesX = wallboard.GetViewPartBounds(new Rectangle2D(wallboard.Width, wallboard.Height));
            Height = boundriesX.Height;
        }

        private static Area GetShape(WallTileBoard board)
        {
            Rectangle2D boundriesX = board.GetViewPartBounds(new Rectangle2D(board.Width, board.Height));
            // The plan footprint is a rectangle at the origin spanning the visible width and the
            // fixed thickness, e.g. a visible width of 1200 gives 1200 by 50.
            return new Area(0, 0, boundriesX.Width, m_defaultThickness);
        }

        protected override void OnAdd()
        {
            base.OnAdd();
            // An empty bounds rectangle falls back to the whole board, so the region below always
            // has a real size.
            Rectangle2D area = Wallboard.GetBounds();
            if (area.IsEmpty())
            {
                area = new Rectangle2D(Wallboard.Width, Wallboard.Height);
            }

            Rectangle2D boundriesX =  Wallboard.GetViewPartBounds(area);

            WallTileBoardRegion region = new WallTileBoardRegion(JointSettings) { WallTileBoard = Wallboard };
            
            // diff is the offset of the visible part's lower corner from the origin. The region is
            // shifted back by it so the visible part lands at the side's origin. For example, a
            // visible part starting at (100, 200) gives a FullArea starting at (-100, -200).
            Vector2D diff = new Vector2D(boundriesX.Min - Point2D.Zero);
            region.FullArea = new Area(-diff.X, -diff.Y, area.Width, area.Height);
            
            // The board region is only cosmetic, and the side's fill is replaced by a plain
            // textured region.
            Sides[1].Surface.MainRegion.CosmeticRegions.Add(region);
            Sides[1].Surface.MainRegion.FillRegion = new TexturedRegion();
        }

        public WallTileBoard Wallboard { get; private set; }

        private JointSettings JointSettings { get; set; }

        /// <summary>
        /// Always true, so automatic tiling is never applied to this mural.
        /// </summary>
        public override bool ForbidAutoTiling
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Always false for this mural.
        /// </summary>
        public override bool EnabledCoveringlayer
        {
            get
            {
                return false;
            }
        }


        public override void SetDefaultMaterial()
        {
            base.SetDefaultMaterial();
        }

        private void InitConnectionFace(ConstructionFace face, bool setAsFill)
        {
            Area faceArea = face.CalculateFaceArea(true);
            ConnectionRegion connectionRegion = new ConnectionRegion(faceArea);
            ConnectionRegion connectionRegionCos = new ConnectionRegion(faceArea);
            face.Surface.MainRegion.FillRegion = connectionRegion;
            face.Surface.MainRegion.Connections.Add(connectionRegionCos);
            connectionRegion.OwnerSurface = face.Surface;
            connectionRegionCos.OwnerSurface = face.Surface;
            connectionRegion.SetOpposite(connectionRegionCos);
            connectionRegionCos.SetOpposite(connectionRegion);
            if (setAsFill)
            {
                connectionRegion.FullArea = faceArea.Clone();
                connectionRegionCos.FullArea = faceArea.Clone();
            }
            connectionRegion.SetParentRegion(face.Surface.MainRegion);
            connectionRegionCos.SetParentRegion(face.Surface.MainRegion);
        }


        protected override DeepCloneable DeepCloneHelper(IDictionary<DeepCloneable, DeepCloneable> mapDict)
        {
            return new ConceptBoardMural(this, mapDict);
        }

        /// <summary>
        /// The board and joint settings are cloned, so editing the clone does not change the source
        /// mural.
        /// </summary>
        private ConceptBoardMural(ConceptBoardMural srcObj, IDictionary<DeepCloneable, DeepCloneable> mapDict)
            : base(srcObj, mapDict)
        {
            Wallboard = srcObj.Wallboard.Clone();
            JointSettings = srcObj.JointSettings.Clone();
        }

        public override DeepCloneable DeepClone()
        {
            // Both flags are switched only for the duration of the base clone. The finally block
            // restores them even if cloning throws.
            m_cloneConnetor = false;
            RoomElement.DisconnectObjectsBeforeCloning = true;
            try
            {
                var rez = (ConceptBoardMural)base.DeepClone();
                // The apertures of the new copy are updated after cloning.
                foreach (var item in rez.Apertures)
                {
                    item.Update();
                }
                SerializingManager.UpdateRoomConnections(this);
                return rez;
            }
            finally
            {
                m_cloneConnetor = true;
                RoomElement.DisconnectObjectsBeforeCloning = false;
            }
        }

        /// <summary>
        /// The keys read here must match those written by GetObjectData.
        /// </summary>
        private ConceptBoardMural(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            JointSettings = (JointSettings)info.GetValue("JointSettings", typeof(JointSettings));
            Wallboard = (WallTileBoard)info.GetValue("Wallboard", typeof(WallTileBoard));
        }

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue("JointSettings", JointSettings);
            info.AddValue("Wallboard", Wallboard);
        }
    }
}
