/*
 * Replaces a mural with an AdvancedCounterTopMural built from the same face outlines. DoCommand
 * first cuts out the fillings of marked room objects on the original's top face and detaches its
 * room-object holes. It then builds the new block, adds it to the room as the current mural,
 * copies its top apertures and group membership, redoes the cut-outs, reattaches the holes and
 * removes the original. The returned ReplaceCurrentMuralCommand holds both murals as the undo
 * record.
 */
using System.Collections.Generic;
using DralaVan;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Apertures;
using Priteza.Datamodel.Architect.Murals;
using Priteza.Datamodel.Priteza.Datamodel.Architect.Murals.OutlinedConstruction;
using static Priteza.Datamodel.ExternalManagment.ExternalManagers;
using Priteza.Datamodel.Materials;
using Priteza.Datamodel.Regions;
using Priteza.Framework.Command;
using Priteza.Framework.ModuleCommunications;
using Priteza.Framework.UI.Auxiliary;
using Priteza.Framework.UI.Tools.Transform;
using Priteza.Framework.UI.Tools.Util;
using Priteza.Geom2D;

namespace ApertureCommands
{
    public class ReplaceMuralCommand : MuralCommandBase2
    {
        private readonly Mural originalMural;

        public ReplaceMuralCommand(string description, Mural mural)
            : base(description)
        {
            originalMural = mural;
        }

        /// <summary>
        /// Drops faces whose squared length is below 1E-05. After each RemoveAt the index steps
        /// back so the item that shifted into that slot is also checked; two adjacent zero-length
        /// faces are therefore both removed.
        /// </summary>
        public static void RemoveDegenerateFaces(LightFaceCollection faces)
        {
            for (int i = 0; i < faces.Count; i++)
            {
                if (faces[i].LengthSqr < 1E-05)
                {
                    faces.RemoveAt(i);
                    i--;
                }
            }
        }

        protected override Command DoCommand()
        {
            // Fillings are cut out and holes detached before the faces are read and before the
            // original is removed, and both are restored on the new block further down.
            List<RoomObject> cutOutObjects = CutOutRoomObjectFillings(originalMural);
            List<RoomObjectHole> detachedHoles = DetachRoomObjectHoles(originalMural);
            LightFaceCollection lightFaceCollection = new LightFaceCollection();
            foreach (ConstructionFace face in originalMural.Faces)
            {
                lightFaceCollection.Add(new LightFace(face.Shape));
            }
            RemoveDegenerateFaces(lightFaceCollection);
            // The new free-outline block is built from the outline of the original's faces, with
            // the outline not inverted.
            AdvancedCounterTopMural advancedCounterTopMural = new AdvancedCounterTopMural(FacesHelper.PrepareFacesShapes(lightFaceCollection), false, originalMural);
            advancedCounterTopMural.DisabledAutohide = true;
            // The block is added, made current and registered before its material, apertures and
            // group are set.
            EffectiveRoom.Murals.Add(advancedCounterTopMural);
            EffectiveRoom.Murals.Current = advancedCounterTopMural;
            Enumerator.RegisterNewInstance(advancedCounterTopMural);
            EffectiveRoom.SetParentFaceAsCurrent(advancedCounterTopMural);
            advancedCounterTopMural.Material = MaterialManager.GetAssociativeMaterial(MaterialAssociation.StandardMural);
            CopyTopApertures(originalMural, advancedCounterTopMural);
            if (originalMural.Group != null)
            {
                originalMural.Group.Add(advancedCounterTopMural);
            }
            foreach (RoomObject roomObject in cutOutObjects)
            {
                // Each object whose filling was cut out of the original is cut out again, now with
                // the flag set to true, after the new block is in place.
                new CutOutFillingCommand("!", roomObject, true).Invoke(withUndo: true);
            }
            AttachRoomObjectHoles(advancedCounterTopMural, detachedHoles);
            ChangeManager.Invalidate(advancedCounterTopMural, ChangeAspect.Graphic);
            // The original is removed only after the new block has taken over its holes, its group
            // and its top apertures.
            new RemoveMuralCommand(originalMural).BlankInvoke();
            return new ReplaceCurrentMuralCommand("Replace current mural command", advancedCounterTopMural, originalMural);
        }

        private List<RoomObjectHole> DetachRoomObjectHoles(Mural mural)
        {
            // Holes are gathered in the first loop and removed in a second one, so the apertures
            // collection is not changed while the foreach walks it.
            List<RoomObjectHole> holesToRemove = new List<RoomObjectHole>();
            List<RoomObjectHole> detachedHoles = new List<RoomObjectHole>();
            foreach (Aperture aperture in mural.Apertures)
            {
                if (!(aperture is RoomObjectHole hole))
                {
                    continue;
                }
                holesToRemove.Add(hole);
                detachedHoles.Add(hole);
            }
            foreach (RoomObjectHole hole in holesToRemove)
            {
                originalMural.Apertures.Remove(hole);
            }
            return detachedHoles;
        }

        private void AttachRoomObjectHoles(AdvancedCounterTopMural target, List<RoomObjectHole> holes)
        {
            foreach (RoomObjectHole hole in holes)
            {
                // Owner is pointed at the new block before the hole joins its apertures.
                hole.Owner = target;
                target.Apertures.Add(hole);
            }
        }

        private List<RoomObject> CutOutRoomObjectFillings(Mural mural)
        {
            List<RoomObject> cutOutObjects = new List<RoomObject>();
            // Only connections of type RoomObjectConnectionRegion whose room object has
            // CutOutFillingInMurals set are cut out, and these are returned so the cut-out can be
            // redone on the new block.
            for (int i = 0; i < mural.TopFace.Surface.MainRegion.Connections.Count; i++)
            {
                if (!(mural.TopFace.Surface.MainRegion.Connections[i] is RoomObjectConnectionRegion roomObjectConnectionRegion))
                {
                    continue;
                }
                RoomObject roomObject = roomObjectConnectionRegion.RoomObject;
                if (roomObject.CutOutFillingInMurals)
                {
                    new CutOutFillingCommand("!", roomObject, false).Invoke(withUndo: true);
                    cutOutObjects.Add(roomObject);
                }
            }
            return cutOutObjects;
        }

        private void CopyTopApertures(Mural source, AdvancedCounterTopMural target)
        {
            foreach (Aperture aperture in source.Apertures)
            {
                // Only top-face apertures are copied; room-object holes are left out because they
                // are moved across rather than copied.
                if (aperture.GetBasePlaneOrientationType() == SurfaceOrientationType.Top && !(aperture is RoomObjectHole))
                {
                    Aperture copy = Copier.Copy(aperture);
                    // The copy is created at the source aperture's centre, (Distance + Width/2,
                    // MountingHeight + Height/2), and its MountingHeight and Distance are then set
                    // back to the source's values.
                    new CreateApertureCommand(copy, target.TopFace, new Point2D(aperture.Distance + aperture.Width / 2.0, aperture.MountingHeight + aperture.Height / 2.0)).BlankInvoke();
                    copy.MountingHeight = aperture.MountingHeight;
                    copy.Distance = aperture.Distance;
                }
            }
        }
    }
}
