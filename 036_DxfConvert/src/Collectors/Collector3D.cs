/*
 * Collects triangle geometry while a CAD model is drawn through it. Each path the drawing reports
 * arrives as polylines; their points are appended with Y negated to one shared point list, and
 * each polyline becomes a fan of index triples into that list. Both public collections grow across
 * all calls and nothing here clears them. The caller reads them afterwards to build a single mesh.
 */
using System;
using System.Collections.Generic;

using WW.Cad.Drawing;
using WW.Cad.Model.Entities;
using WW.Drawing;
using WW.Math.Geometry;

using Priteza.Geom2D;
using Priteza.Geom3D;
using Vector4D = WW.Math.Vector4D;

namespace DxfConvert.Collectors
{
    
    public class Collector3D:BaseWireframeGraphicsFactory
    {
        public Point3DFCollection m_points = new Point3DFCollection();
        public Int32Collection m_indexes = new Int32Collection();

        public override void CreatePath(DxfEntity entity, WW.Cad.Drawing.DrawContext.Wireframe drawContext, ArgbColor color, bool forText, IList<Polyline4D> polylines, bool fill, bool correctForBackgroundColor)
        {
            CollectPoints(polylines);
        }
        /// <summary>
        /// Lines are handed to the base factory; this override adds nothing to m_points or
        /// m_indexes itself.
        /// </summary>
        public override void CreateLine(DxfEntity entity, WW.Cad.Drawing.DrawContext.Wireframe drawContext, ArgbColor color, bool forText, Vector4D start, Vector4D end)
        {
            base.CreateLine(entity, drawContext, color, forText, start, end);
        }
        

        public override void BeginEntity(DxfEntity entity, WW.Cad.Drawing.DrawContext.Wireframe drawContext)
        {
            base.BeginEntity(entity, drawContext);
        }
        public override void BeginInsert(DxfInsert insert)
        {
            base.BeginInsert(insert);
        }

        public void CollectPoints(IList<Polyline4D> polylines)
        {
            foreach (Polyline4D polyline in polylines)
            {
                // start is the index of this polyline's first point in the shared list, so index
                // triples written for earlier polylines stay valid as the list grows.
                int start = m_points.Count;
                foreach (Vector4D point in polyline)
                {
                    m_points.Add(new Point3DF((float)point.X, (float)-point.Y, (float)point.Z));
                }

                // Fans start from the first point of each polyline and cover only its points.
                // Example: for a first polyline of 6 points, i runs from 1 to 4,
                // giving triangles (0,1,2), (0,2,3), (0,3,4) and (0,4,5).
                for (int i = start + 1; i < m_points.Count - 1; i++)
                {
                    m_indexes.Add(start);
                    m_indexes.Add(i);
                    m_indexes.Add(i + 1);
                }
            }
        }
    }
}
