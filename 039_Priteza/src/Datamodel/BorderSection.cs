/*
 * Builds a border tiling section that keeps a corner schema, a board orientation and an optional
 * outline path alongside the base section's joint settings and border schema. CreateRegion turns
 * these into a FreeBorderRegion. Clone copies each part into a new border section. The
 * serialization constructor reads the path and orientation under the same keys that GetObjectData
 * writes after the base data.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Priteza.Datamodel.Regions;
using Priteza.Datamodel.Tiles.Tiling;
using Priteza.Datamodel.Tiling;
using Priteza.Datamodel.Tiling.Boards;
using Priteza.Geom2D.Shapes;
using BorderTools = Priteza.Geom2D.Shapes.BorderTools;

namespace Priteza.Datamodel
{
    namespace Priteza.Datamodel.Tiles.Tiling.ConceptBoards
    {
        [Serializable]
        public sealed class BorderSection : TilingSection
        {
            /// <summary>
            /// shape may be null; Clone and serialization pass a null path through as null.
            /// </summary>
            public BorderSection(JointSettings jointSettings, TilingSchema borderSchema,
                TilingSchema cornerSchema, WBSectionType type, WallBoardOrientation orientation,
                GeneralPath shape = null)
                : base(jointSettings, borderSchema, type)
            {
                CornerSchema = cornerSchema;
                Orientation = orientation;
                Shape = shape;
            }

            /// <summary>
            /// Read only by CreateRegion, where SymmetricEdges turns on symmetric border creation;
            /// the orientation argument given to CreateRegion is not consulted.
            /// </summary>
            private WallBoardOrientation Orientation { get; set; }

            private GeneralPath Shape { get; set; }

            public override bool EqualsTo(WallTileBoardSection section)
            {
                if (!base.EqualsTo(section))
                    return false;

                // After the base check passes, a section of another type counts as equal. Two
                // border sections are equal only when they hold the very same Shape instance, so
                // geometrically identical but separate paths compare unequal.
                var borderSection = section as BorderSection;

                if (borderSection == null)
                    return true;

                if (!ReferenceEquals(Shape, borderSection.Shape))
                    return false;

                return true;
            }

            public override Region CreateRegion(WallBoardOrientation orientation, bool reversedSurface)
            {
                var curve = Shape;
                bool symmetric = Orientation == WallBoardOrientation.SymmetricEdges;
                BorderTools.CreatingTypes type = BorderTools.CreatingTypes.Right;
                // The border follows the stored path with orthogonal corners and right-side
                // creation, using this section's joint settings, border schema and corner schema;
                // reversedSurface has no effect here.
                return new FreeBorderRegion(
                    new BorderCreationParams(curve, BorderTools.CornerTypes.Ort,
                        type, symmetric, false, true, JointSettings,
                        TilingSchema,
                        CornerSchema), true);
            }

            public override void PerformFixup(WallBoardOrientation orientation)
            {
            }

            public override WallTileBoardSection Clone()
            {
                // The copy always gets WBSectionType.Border and a fresh TileIndices list, so edits
                // to one section's indices do not reach the other; a null TileIndices stays null.
                return new BorderSection(JointSettings.Clone(), TilingSchema.Clone(), CornerSchema?.Clone(),
                        WBSectionType.Border, Orientation, Shape?.Clone())
                {
                    CornerSchema = CornerSchema?.Clone(),
                    CornerType = CornerType,
                    IsUnavailable = IsUnavailable,
                    AbsoluteHeight = AbsoluteHeight,
                    HeightType = HeightType,
                    HorizStartingPoint = HorizStartingPoint,
                    TileIndices = TileIndices != null ? new List<int>(TileIndices) : null,
                    VertStartingPoint = VertStartingPoint,
                    TilingAlign = TilingAlign
                };
            }

            /// <summary>
            /// The keys must match the names GetObjectData writes, or stored sections stop loading.
            /// </summary>
            private BorderSection(SerializationInfo info, StreamingContext context)
                : base(info, context)
            {
                Shape = (GeneralPath)info.GetValue("Shape", typeof(GeneralPath));
                Orientation = (WallBoardOrientation) info.GetValue("Orientation", typeof (WallBoardOrientation));
            }

            public override void GetObjectData(SerializationInfo info, StreamingContext context)
            {
                base.GetObjectData(info, context);

                info.AddValue("Shape", Shape);
                info.AddValue("Orientation", Orientation);
            }
        }
    }
}
