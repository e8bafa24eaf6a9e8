/*
 * Builds the drawable content of a side elevation from the OutputElevationData attached to the
 * current associated draft mode. UpdateAll computes floor data from the view segments, then wall
 * shapes, mural projections, room objects and a drawing order, and last the apertures and wall
 * contours. The later steps read projectionFloorData and muralProjectionsOnFace filled by the
 * earlier ones, so their order matters. Several internal properties expose the same lists under
 * two names, and Update does nothing, so content changes only through UpdateAll, SetViewLine or
 * ClearData.
 */
using System;
using System.Collections.Generic;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.DraftElements;
using Priteza.Datamodel.Output;
using Priteza.Framework.DraftElements;
using Priteza.Framework.Module.Operations;
using Priteza.Framework.UI.Auxiliary;
using Priteza.Geom2D;

namespace Priteza.Framework.ModuleCommunications
{
    public class SideElevationViewData : DataRepresentation
    {
        #region Fields
        /// <summary>
        /// Set by SetViewLine, overwritten from the output data in UpdateAll, and null after
        /// ClearData.
        /// </summary>
        private List<Segment2D> viewSegments;

        private readonly List<RoomObjectOnFace> roomObjectsOnFace = new List<RoomObjectOnFace>();
        /// <summary>
        /// Mural projections and room objects in drawing order, rebuilt on each UpdateAll. Exposed
        /// both as Items and as MuralProjectionElements.
        /// </summary>
        private readonly List<Object> items = new List<object>();
        private readonly List<MuralProjectionOnFace> muralProjectionsOnFace = new List<MuralProjectionOnFace>();
        private readonly List<ApertureOnFace> aperturesOnFace = new List<ApertureOnFace>();
        private readonly List<Transformed2DObject> items3D = new List<Transformed2DObject>();
        /// <summary>
        /// Not readonly because UpdateAll replaces it with the list returned by
        /// CalculateElevationViewFloorData.
        /// </summary>
        private List<ElevationViewFloorDataItem> projectionFloorData = new List<ElevationViewFloorDataItem>();
        #endregion

        #region Properties

        public void SetViewLine(List<Segment2D> segments) {
            viewSegments = segments;
        }
        public List<Segment2D> Segments => viewSegments;

        #endregion
 
        #region Data Representation Members

        public override void Update(object sender, object obj, ChangeAspect aspect)
        {
        }

        internal List<RoomObjectOnFace> RoomObjectsOnFace
        {
            get { return roomObjectsOnFace; }
        }

        internal List<object> Items
        {
            get { return items; }
        }

        internal List<MuralProjectionOnFace> MuralProjectionsOnFace
        {
            get { return muralProjectionsOnFace; }
        }

        internal List<ApertureOnFace> AperturesOnFace
        {
            get { return aperturesOnFace; }
        }

        internal List<Transformed2DObject> Items3D
        {
            get { return items3D; }
        }

        // The names the side elevation view reads: the drawing order of murals and room objects,
        // the apertures, and the wall contours around them.
        internal List<object> MuralProjectionElements
        {
            get { return items; }
        }

        internal List<ApertureOnFace> ApertureOnFaceList
        {
            get { return aperturesOnFace; }
        }

        internal List<Transformed2DObject> WallSegmentContours
        {
            get { return items3D; }
        }

        public override void UpdateAll()
        {
            // The wait cursor is disposed on every exit from the block, the early returns
            // included.
            using (new Util.WaitCursor())
            {
                // Cleared first, so an early return below leaves items and floor data empty while
                // the other lists keep their previous contents.
                projectionFloorData.Clear();
                items.Clear();

                AssociatedMode am = DraftElementManager.GetAssociatedMode();   
                if(am == null || am.Object == null) return;
                
                var outputData = am.Object as OutputElevationData;
                if (outputData == null) return;
                
                viewSegments = outputData.Segments;

                projectionFloorData = SideElevationShell.CalculateElevationViewFloorData(Segments);
                SideElevationShell.CalculateWallShapes(projectionFloorData);
                
                CalculateMuralProjectionsOnFace();
                CalculateRoomObjectsOnFace();
                // With floor data, the objects are ordered by SortObjectsByDistance against the
                // line through the first item's view segment. Without it, murals come first and
                // then room objects, unsorted.
                if (projectionFloorData.Count > 0)
                {
                    items.AddRange(SideElevationShell.SortObjectsByDistance(
                        new StreightLine2D(projectionFloorData[0].ViewSegment), muralProjectionsOnFace, roomObjectsOnFace));
                }
                else
                {
                    items.AddRange(muralProjectionsOnFace);
                    items.AddRange(roomObjectsOnFace);
                }
                // Apertures and wall contours are recalculated last from the same floor data.
                CalculateAperturesOnFace();
            }
        }

        public List<ElevationViewFloorDataItem> ProjectionFloorData
        {
            get { return projectionFloorData; }
        }

        /// <summary>
        /// Reads the mural projections, so it must run after CalculateMuralProjectionsOnFace.
        /// </summary>
        private void CalculateRoomObjectsOnFace()
        {
            foreach (var item in roomObjectsOnFace) {
                item.Dispose();
            }
            roomObjectsOnFace.Clear();
            var objects = SideElevationShell.GetRoomObjectsOnFace(projectionFloorData, muralProjectionsOnFace); 

            roomObjectsOnFace.AddRange(objects);
        }

        private void CalculateMuralProjectionsOnFace()
        {
            foreach (var item in muralProjectionsOnFace) {
                item.Dispose();
            }
            muralProjectionsOnFace.Clear();
            var projs = SideElevationShell.CalculateMuralProjectionsOnFace(projectionFloorData);
            muralProjectionsOnFace.AddRange(projs);
            // Apertures are also applied against the fresh mural projections here, before room
            // objects are computed.
            SideElevationShell.CalculateAperturesOnFace(projectionFloorData, muralProjectionsOnFace);
        }

        private void CalculateAperturesOnFace()
        {
            foreach (var item in aperturesOnFace) {
                item.Dispose();
            }
            aperturesOnFace.Clear();
            foreach (var item in items3D) {
                item.Dispose();
            }
            items3D.Clear();
            SideElevationShell.CalculateAperturesOnFace(projectionFloorData, aperturesOnFace, items3D);
        }

        #endregion

        /// <summary>
        /// Empties every list and drops the view line. Unlike the Calculate methods, it removes
        /// entries without calling Dispose on them.
        /// </summary>
        public void ClearData()
        {
            roomObjectsOnFace.Clear();
            muralProjectionsOnFace.Clear();
            aperturesOnFace.Clear();
            items3D.Clear();
            projectionFloorData.Clear();
            items.Clear();
            viewSegments = null;
        }
    }
}
