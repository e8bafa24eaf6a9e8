/*
 * Draws a bounding box as corner markers. From each of the box's 8 corners, three short lines run
 * along the axes into the box, giving 24 lines in one colour. The lines are handed to a shared
 * Line3D store together with the primitive's ZOrder and a depth flag, and RemovesFromScene must
 * pass the same values to take them out again. Update rebuilds by removing and re-adding. Picking
 * matches a hit line against the lines this box owns.
 */
using System;
using System.Collections.Generic;
using SceneExport;
using Priteza;
using VeltaZa.Rendering.DrawingEffects;
using Priteza.Geom3D.Gui;
using Priteza.Wrapper3D;
using GalmeRel;

namespace VeltaZa.Exporter.PritezaEngine1.Gui
{
    public class BoundingBoxPrimitiveUpdater : GuiPrimitiveUpdater
    {
        /// <summary>
        /// Each marker line is a quarter of the box edge; for a box from X=0 to X=8, sizeX is 2, so
        /// lines run 0→2 and 8→6.
        /// </summary>
        private const float BoundingBoxVerticeSizeCoefficient = 0.25f;

        #region Fields

        private readonly BoundingBoxPrimitive _boundingBoxPrimitive;
        private readonly Line3DSharedData _sharedData;
        /// <summary>
        /// Lines currently in the shared store; also used for picking.
        /// </summary>
        private readonly List<Line3D> _boxLines = new List<Line3D>();

        #endregion


        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="BoundingBoxPrimitiveUpdater"/> class.
        /// </summary>
        /// <param name="boundingBoxPrimitive">The bounding box.</param>
        public BoundingBoxPrimitiveUpdater(BoundingBoxPrimitive boundingBoxPrimitive, Line3DSharedData sharedData) :
            base(boundingBoxPrimitive)
        {
            _boundingBoxPrimitive = boundingBoxPrimitive;
            _sharedData = sharedData;
        }

        #endregion

        #region IGuiElementView Members

        /// <summary>
        /// Adds this instance to the scene.
        /// </summary>
        public override void AddToScene()
        {
            var boundingBox = _boundingBoxPrimitive.BoundingBox;

            // Add only if boundingbox has `body`... Otherwise, should we show something like this: |[ |
            if (_boundingBoxPrimitive.IsEnabled &&
                boundingBox != null)
            {
                // Cache bb variables (exporting code should be readable)
                // so convert eveyrthing to single floats
                var sizeX = (float) boundingBox.SizeX*BoundingBoxVerticeSizeCoefficient;
                var sizeZ = (float) boundingBox.SizeZ*BoundingBoxVerticeSizeCoefficient;
                var sizeY = (float) boundingBox.SizeY*BoundingBoxVerticeSizeCoefficient;

                var minX = (float) boundingBox.MinX;
                var minZ = (float) boundingBox.MinZ;
                // Y is negated, so the old MaxY becomes the lower bound; for Y from 1 to 5 the
                // range becomes -5 to -1 with the same size.
                var minY = (float) -boundingBox.MaxY;

                var maxX = (float) boundingBox.MaxX;
                var maxZ = (float) boundingBox.MaxZ;
                var maxY = (float) -boundingBox.MinY;


                // We have 8 vertices
                // minY minZ minX
                // minY minZ maxX
                // minY maxZ minX
                // minY maxZ maxX
                // maxY minZ minX
                // maxY minZ maxX
                // maxY maxZ minx
                // maxY maxZ maxX

                // And lets draw line from each vertex into all other 3 vertices

                var linesFrom = new Float3[3*8];
                // Points are (x, z, y), so Y is the third component. Entries 0-11 start at minX
                // corners and 12-23 at maxX corners. Within each group of three, the lines run
                // along X, the second component and the third component, always toward the box
                // centre.
                var linesTo = new Float3[3*8];

                // From the lowest
                linesFrom[0] = new Float3(minX, minZ, minY);
                linesTo[0] = new Float3(minX + sizeX, minZ, minY);
                linesFrom[1] =  new Float3(minX, minZ, minY);
                linesTo[1] = new Float3(minX, minZ + sizeZ, minY);
                linesFrom[2] = new Float3(minX, minZ, minY);
                linesTo[2] = new Float3(minX, minZ, minY + sizeY);

                // From a corner at the upper bound of an axis, the line steps back by that axis's
                // size, for example maxY - sizeY.
                linesFrom[3] = new Float3(minX, minZ, maxY);
                linesTo[3] = new Float3(minX + sizeX, minZ, maxY);
                linesFrom[4] = new Float3(minX, minZ, maxY);
                linesTo[4] = new Float3(minX, minZ + sizeZ, maxY);
                linesFrom[5] = new Float3(minX, minZ, maxY);
                linesTo[5] = new Float3(minX, minZ, maxY - sizeY);

                linesFrom[6] = new Float3(minX, maxZ, minY);
                linesTo[6] = new Float3(minX + sizeX, maxZ, minY);
                linesFrom[7] = new Float3(minX, maxZ, minY);
                linesTo[7] = new Float3(minX, maxZ - sizeZ, minY);
                linesFrom[8] = new Float3(minX, maxZ, minY);
                linesTo[8] = new Float3(minX, maxZ, minY + sizeY);

                linesFrom[9] = new Float3(minX, maxZ, maxY);
                linesTo[9] = new Float3(minX + sizeX, maxZ, maxY);
                linesFrom[10] = new Float3(minX, maxZ, maxY);
                linesTo[10] = new Float3(minX, maxZ - sizeZ, maxY);
                linesFrom[11] = new Float3(minX, maxZ, maxY);
                linesTo[11] = new Float3(minX, maxZ, maxY - sizeY);

                // From the highest
                linesFrom[12] = new Float3(maxX, minZ, minY);
                // The maxX corners step toward smaller X.
                linesTo[12] = new Float3(maxX - sizeX, minZ, minY);
                linesFrom[13] = new Float3(maxX, minZ, minY);
                linesTo[13] = new Float3(maxX, minZ + sizeZ, minY);
                linesFrom[14] = new Float3(maxX, minZ, minY);
                linesTo[14] = new Float3(maxX, minZ, minY + sizeY);

                linesFrom[15] = new Float3(maxX, minZ, maxY);
                linesTo[15] = new Float3(maxX - sizeX, minZ, maxY);
                linesFrom[16] = new Float3(maxX, minZ, maxY);
                linesTo[16] = new Float3(maxX, minZ + sizeZ, maxY);
                linesFrom[17] = new Float3(maxX, minZ, maxY);
                linesTo[17] = new Float3(maxX, minZ, maxY - sizeY);

                linesFrom[18] = new Float3(maxX, maxZ, minY);
                linesTo[18] = new Float3(maxX - sizeX, maxZ, minY);
                linesFrom[19] = new Float3(maxX, maxZ, minY);
                linesTo[19] = new Float3(maxX, maxZ - sizeZ, minY);
                linesFrom[20] = new Float3(maxX, maxZ, minY);
                linesTo[20] = new Float3(maxX, maxZ, minY + sizeY);

                linesFrom[21] = new Float3(maxX, maxZ, maxY);
                linesTo[21] = new Float3(maxX - sizeX, maxZ, maxY);
                linesFrom[22] = new Float3(maxX, maxZ, maxY);
                linesTo[22] = new Float3(maxX, maxZ - sizeZ, maxY);
                linesFrom[23] = new Float3(maxX, maxZ, maxY);
                linesTo[23] = new Float3(maxX, maxZ, maxY - sizeY);

                var color = _boundingBoxPrimitive.Color.ToGalmeRelFloat4();

                for (int i = 0; i < linesFrom.Length; i++)
                {
                    // Each marker is a separate Line3D with the same colour.
                    _boxLines.Add(new Line3D(linesFrom[i], linesTo[i], color));
                }
            }

            // The flag is true when IsVisibleBehindObjectsInSpace is false.
            _sharedData.AddToScene(_boxLines, _boundingBoxPrimitive.ZOrder,
                                        _boundingBoxPrimitive.IsVisibleBehindObjectsInSpace == false);
        }

        /// <summary>
        /// Updates this instance.
        /// </summary>
        public override void Update()
        {
            // Removal reads the primitive's current ZOrder and flag, so it matches the values used
            // when adding only if they have not changed in between.
            RemovesFromScene();
            AddToScene();
        }


        /// <summary>
        /// Removes this instance from scene.
        /// </summary>
        public override void RemovesFromScene()
        {
            _sharedData.RemoveFromScene(_boxLines, _boundingBoxPrimitive.ZOrder,
                    _boundingBoxPrimitive.IsVisibleBehindObjectsInSpace == false);
            // Clearing is needed because AddToScene appends; without it a rebuild would add 24
            // more lines.
            _boxLines.Clear();
        }

        #endregion


        #region IGuiElementView Members

        public override bool BelongToPrimitive(IntersectHit hit)
        {
            // The cast throws for a hit that is not a SceneIntersectHit; an effect that is not a
            // Line3DEffect gives false.
            Line3DEffect effect = ((SceneIntersectHit)hit).Effect as Line3DEffect;
            if ( effect == null )
                return false;

            Line3D line;
            // The hit's PolygonNumber is used as the index of the line within the effect.
            if( ! effect.TryGetLineByIndex( hit.PolygonNumber, out line ) )
                return false;
            
            // True only if the hit line is one of this box's markers.
            return _boxLines.Contains( line );
        }

        #endregion
    }
}
