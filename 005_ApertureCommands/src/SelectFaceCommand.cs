/*
 * Chooses which face becomes the effective room's current face for a given view mode, and records
 * the change with a SetCurrentFaceCommand that holds the previous face. If the chosen face's main
 * region has a master region, the master region's face is used instead. The command returns
 * DoNothing when there is no room, when no face is found, or when the face would not change.
 */
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Apertures;
using Priteza.Datamodel.Architect.Murals;
using Priteza.Datamodel.Details.Common;
using Priteza.Framework;
using Priteza.Framework.Command;
using Priteza.Framework.UI;
using Priteza.Framework.UI.Auxiliary;

namespace ApertureCommands
{
    public class SelectFaceCommand : PlacementCommand
    {
        private readonly ViewModes viewMode;

        public SelectFaceCommand(ViewModes viewMode)
            : base(string.Empty)
        {
            // The command is created with an empty name and is marked not Considerable.
            this.viewMode = viewMode;
            base.Considerable = false;
        }
        protected override Command DoCommand()
        {
            if (EffectiveRoom == null)
                return Command.DoNothing;            

            // The previous face is captured first. It serves both for the no-change check and for
            // the returned command.
            var previousFace = EffectiveRoom.CurrentFace;
            ConstructionFace face = null;
            switch (this.viewMode)
            {
                case ViewModes.Rooms:
                    face = EffectiveRoom.CurrentWallFace;
                    break;
                case ViewModes.Floor:
                    face = EffectiveRoom.Floor.TopFace;
                    break;
                case ViewModes.Ceil:
                    face = EffectiveRoom.Ceil.BottomFace;
                    break;
                case ViewModes.Murals:
                    face = this.FindMuralFace();
                    break;
                case ViewModes.MuralCaps:
                    // A vertical mural uses its own bottom face. Any other mural uses its master
                    // mural's top face, which is discarded if that face has no room.
                    if (EffectiveRoom.CurrentMural != null)
                    {
                        if (EffectiveRoom.CurrentMural is VerticalMural)
                        {
                            face = EffectiveRoom.CurrentMural.BottomFace;
                        }
                        else
                        {
                            face = RegionInViewShell.GetMasterMuralForMuralCapsView(EffectiveRoom.CurrentMural).TopFace;
                            if (face.Room == null)
                                face = null;
                        }
                    }
                    break;
                case ViewModes.Apertures:
                    HalfAperture halfAperture = EffectiveRoom.CurrentHalfAperture;
                    if (halfAperture != null)
                    {
                        // Doors take face index 3 and other apertures index 0.
                        if (halfAperture.Aperture is IDoor)
                            face = halfAperture.Faces[3];
                        else
                            face = halfAperture.Faces[0];
                    }
                    break;
                case ViewModes.Dormer:
                    if (EffectiveRoom.Level.CurrentRoofDormer != null)
                        face = EffectiveRoom.Level.CurrentRoofDormer.Faces[0];
                    break;
                // ApertureElements, and any mode not listed, leave face null, so the command does
                // nothing.
                case ViewModes.ApertureElements:
                    break;
            }

            if (face != null)
            {
                // A face whose region is driven by a master region is swapped for the master's
                // face, so that face becomes current.
                var masterRegion = face.Surface.MainRegion.MasterRegion;
                if (masterRegion?.Surface?.Face != null)
                {
                    face = masterRegion.Surface.Face;
                }
            }
            // Returning DoNothing here means no undo is recorded when nothing changes.
            if (face == null || face == previousFace)
            {
                return Command.DoNothing;
            }

            EffectiveRoom.CurrentFace = face;
            return new SetCurrentFaceCommand(this, previousFace);
        }

        /// <summary>
        /// Tries candidates in this order: the current mural face, the other faces of the same
        /// construction, then the faces of every other mural in the room except vertical free
        /// murals. The first selectable face wins, and the method returns null if none is
        /// selectable.
        /// </summary>
        private ConstructionFace FindMuralFace()
        {
            ConstructionFace muralFace = Get.CurrentMuralFace;

            // With no current mural face, no search is made.
            if (muralFace == null) return null;

            if (this.IsSelectableFace(muralFace))
            {
                return muralFace;
            }

            var construction = muralFace.Construction;
            foreach (var face in construction.Faces)
            {
                if (face != muralFace && this.IsSelectableFace(face))
                {
                    return face;
                }
            }

            foreach (var mural in EffectiveRoom.Murals)
            {
                // Vertical free murals are never searched.
                if (mural is VerticalFreeMural) continue;

                if (mural != construction)
                {
                    foreach (var face in mural.Faces)
                    {
                        if (this.IsSelectableFace(face))
                        {
                            return face;
                        }
                    }
                }

            }

            return null;
        }

        /// <summary>
        /// A face is selectable only if it belongs to a room and its surface has a main region that
        /// is not fully connected.
        /// </summary>
        private bool IsSelectableFace(ConstructionFace face)
        {
            return face.Room != null && face.Surface.MainRegion != null && !face.Surface.MainRegion.IsFullConnected();
        }
    }
}
