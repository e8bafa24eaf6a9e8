/*
 * A BSP tree over polygons, used for the boolean operations. Build picks a node's plane from the
 * first polygon, keeps the coplanar polygons in the node, and sends the others down the front and
 * back subtrees. ClipPolygons pushes polygons through the tree and drops pieces that reach a
 * missing back child, meaning inside the solid. ClipTo applies that to every polygon of another
 * tree. Invert flips the tree into the complement solid. Polygons come from the inherited list.
 */
using System.Collections.Generic;
using System.Linq;

namespace Priteza.Datamodel.Priteza.Geom3D.CSG
{
    public class CSGNode:CSG
    {
        public CSGNode()
        {

        }
        #region Ctor
        public CSGNode(List<CSGPolygon> polygons)
        {
            if (polygons != null)
            {
               Build(polygons);
            }

            DeepFronCount = 0;
            DeepBackCount = 0;
            DeepCount = 0;
            Count = 0;
        }
        #endregion

        #region Public Properties
        public CSGPlane Plane { get; set; }
        public CSGNode Front { get; set; }
        public CSGNode Back { get; set; }
        #endregion

        #region Public Methods
        /// <summary>
        /// Deep copy of the whole subtree: planes, children and polygons are each cloned.
        /// </summary>
        public CSGNode clone()
        {
            CSGNode csgNode = new CSGNode();
            if (Plane != null)
            {
                csgNode.Plane = Plane.clone();
            }
            if (Front != null)
            {
                csgNode.Front = Front.clone();
            }
            if (Back != null)
            {
                csgNode.Back = Back.clone();
            }
            csgNode.Polygons = Polygons.Select(polygon => polygon.clone()).ToList();
            return csgNode;
        }
        /// <summary>
        /// Flips every polygon and plane recursively, then swaps the children, since front and back
        /// exchange meaning once the planes are negated.
        /// </summary>
        public void Invert()
        {
            for (int i = 0; i < Polygons.Count; i++)
            {
                Polygons[i].flip();
            }

            if (Plane != null)
            {
                Plane.flip();
            }
            if (Front != null)
            {
                Front.Invert();
            }
            if (Back != null)
            {
                Back.Invert();
            }
            CSGNode temp = Front;
            Front = Back;
            Back = temp;
        }
        /// <summary>
        /// Coplanar polygons are passed into the same lists as front or back according to
        /// orientation. With no plane, this is a leaf and the input passes through as a copy.
        /// </summary>
        public List<CSGPolygon> ClipPolygons(List<CSGPolygon> polns_)
        {
            if (Plane == null)
            {
                return new List<CSGPolygon>(polns_);
            }
            List<CSGPolygon> front = new List<CSGPolygon>(), back = new List<CSGPolygon>();
            for (int i = 0; i < polns_.Count; i++)
            {
                Plane.SplitPolygon(polns_[i], front, back, front, back);
            }
            if (Front != null)
            {
                front = Front.ClipPolygons(front);
            }
            if (Back != null)
            {
                back = Back.ClipPolygons(back);
            }
            else
            {
                back = new List<CSGPolygon>();
            }
            front.AddRange(back);
            return front;
        }
        /// <summary>
        /// Replaces this node's polygons with what survives clipping against bsp, then does the
        /// same down every child.
        /// </summary>
        public void ClipTo(CSGNode bsp)
        {
            Polygons = bsp.ClipPolygons(Polygons);
            if (Front != null)
            {
                Front.ClipTo(bsp);
            }
            if (Back != null)
            {
                Back.ClipTo(bsp);
            }
        }
        /// <summary>
        /// With b true, collects polygons in pre-order: this node, then the front subtree, then the
        /// back subtree. With b false, only the Front subtree's polygons are returned, and both
        /// this node and Back are skipped.
        /// </summary>
        public List<CSGPolygon> AllPolygons(bool b=true)
        {
            List<CSGPolygon> _polygons = new List<CSGPolygon>(Polygons);
            if (!b)
            {
                _polygons = new List<CSGPolygon>();
            }
            
            if (Front != null)
            {
                _polygons.AddRange(Front.AllPolygons());
            }
            if (!b)
            {
              return _polygons;
            }
            if (Back != null)
            {
                _polygons.AddRange(Back.AllPolygons());
            }
            return _polygons;
        }
        public void Build(List<CSGPolygon> polygons)
        {
            // An empty input returns before a plane is chosen, so a node built from nothing stays
            // a leaf.
            if (polygons.Count == 0)
                return;

            if (Plane == null)
            {
                Plane = polygons[0].plane.clone();
            }


            List<CSGPolygon> front = new List<CSGPolygon>(), back = new List<CSGPolygon>();
            for (int i = 0; i < polygons.Count; i++)
            {
                // Coplanar polygons of either orientation stay in this node. Calling Build again
                // adds to the existing lists rather than replacing them.
                Plane.SplitPolygon(polygons[i], Polygons, Polygons, front, back);
            }
            if (front.Count != 0)
            {
                if (Front == null)
                {
                    Front = new CSGNode();
                }
                Front.Build(front);
            }
            if (back.Count != 0)
            {
                if (this.Back == null)
                {
                    Back = new CSGNode();
                }
                Back.Build(back);
            }
        }
        #endregion
        #region Public Static Properties
        public static int Count { get; set; }
        public static int DeepBackCount { get; set; }
        public static int DeepFronCount { get; set; }
        public static int DeepCount { get; set; }

        #endregion
    }
}
