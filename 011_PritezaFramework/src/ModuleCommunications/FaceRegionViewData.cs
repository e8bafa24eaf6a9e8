/*
 * Holds the room objects and murals drawn on construction faces in a view, rebuilt from a list of
 * RegionInView entries whose matrices move face-local shapes into view coordinates. Each Recreate
 * method disposes and clears its own list before refilling it, and ClearData disposes both lists.
 * Update and UpdateAll do nothing, so the lists change only when a caller asks. Face reports the
 * current visible face only when it is a side face that is not an aperture side.
 */
using System.Collections.Generic;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Murals;
using Priteza.Framework.Module.Operations;
using Priteza.Framework.UI.Auxiliary;
using Priteza.Geom2D;

namespace Priteza.Framework.ModuleCommunications
{
    public class FaceRegionViewData : DataRepresentation
    {
        public List<RoomObjectOnFace> RoomObjectsOnFace => objectsOnFace;

        public List<MuralOnFaceEx> MuralsOnFace => muralsOnFace;

        #region Data Representation Members
        public override void Update(object sender, object obj, ChangeAspect aspect)
        {
        }
        public override void UpdateAll()
        {
        }

        public void ClearData()
        {
            foreach (var item in objectsOnFace) {
                item.Dispose();
            }
            objectsOnFace.Clear();
            foreach (var mural in muralsOnFace) {
                mural.Dispose();
            }
            muralsOnFace.Clear();
        }

        #endregion

        private readonly List<RoomObjectOnFace> objectsOnFace = new List<RoomObjectOnFace>();
        private readonly List<MuralOnFaceEx> muralsOnFace = new List<MuralOnFaceEx>();

        public void RecreateRoomObjectsOnFace(List<RegionInView> regionsInView, bool outputMode, bool enabledTexture)
        {
            foreach (var item in objectsOnFace) {
                item.Dispose();
            }
            objectsOnFace.Clear();

            // Bitmap mode needs both flags. For example, output mode with textures off still gives
            // Segments.
            RoomObject.ViewModes viewMode = outputMode && enabledTexture ? RoomObject.ViewModes.Bitmap : RoomObject.ViewModes.Segments;
            foreach (RegionInView item in regionsInView) {
            	ConstructionFace face = item.Region.Surface.Face;
                // Faces not attached to a room contribute no room objects.
                if(face.Room == null) continue;
                var listObjectsOnFace = FaceShell.GetRoomObjectsOnFace(face, viewMode);
                foreach (RoomObjectOnFace objofFace in listObjectsOnFace) {
                    // Both the segment outline and the filled shape are moved by the same matrix,
                    // so the two stay aligned in the view.
                    objofFace.SegmentsOnFace.Transform(item.Matrix);
                    objofFace.ShapeOnFace.Transform(item.Matrix);
                }
            	objectsOnFace.AddRange(listObjectsOnFace);

            }
        }

        /// <summary>
        /// Only vertical faces on a PlaneSurface get murals. A mural is taken from the face's room
        /// when it is not the construction owning the face, is not connectable, and lies no farther
        /// than 1 from the face by RoomShell.CalculateDistanceToFace. Curved vertical faces add
        /// nothing.
        /// </summary>
        public void RecreateMuralsOnFace(List<RegionInView> regionsInView, bool outputMode)
        {
            foreach (var item in muralsOnFace) {
                item.Dispose();
            }
            muralsOnFace.Clear();

            foreach (RegionInView item in regionsInView) {
            	ConstructionFace face = item.Region.Surface.Face;
                if(face.Room == null) continue;
                
                if (face.Surface.GetOrientationType() == SurfaceOrientationType.Vertical)
                {
                    var muralsOnFaceList = new List<MuralOnFaceEx>();
                    if (face.Surface is PlaneSurface)
                    {
                        foreach (Mural mural in face.Room.Murals)
                        {
                            if (mural != face.Construction && !mural.IsConnectable())
                            {
                                if (RoomShell.CalculateDistanceToFace(mural, face, true) <= 1d)
                                {
                                    muralsOnFaceList.Add(new MuralOnFaceEx(mural, face));
                                }
                            }
                        }
                    }
                    
                    foreach (var muralOnFace in muralsOnFaceList)
                    {
                        muralOnFace.ShapeOnFace.Transform(item.Matrix);
                    }  

                    muralsOnFace.AddRange(muralsOnFaceList);
                }
            }
        }    

        /// <summary>
        /// Null when there is no visible face, when the Side flag is missing, or when the
        /// ApertureSide flag is set. All three are tested as bit flags on face.Type.
        /// </summary>
        public ConstructionFace Face
        {
            get
            {
            	ConstructionFace face = Get.CurrentVisibleFace;
            	if (face == null || (face.Type & ConstructionFaceType.Side) != ConstructionFaceType.Side)	return null;
                if ((face.Type & ConstructionFaceType.ApertureSide) == ConstructionFaceType.ApertureSide) return null;
            	return face;
            }
        }
    }
}
