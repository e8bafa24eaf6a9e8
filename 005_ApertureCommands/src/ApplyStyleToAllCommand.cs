/*
 * Copies a source aperture's style onto matching apertures of the current level and bundles every
 * copy's undo command into one CumulativeCommand. Doors are copied through DoorApertureCopyCommand
 * only when the DIN status of both doors matches. Windows go to every window through
 * WindowApertureCopyCommand. Constructive apertures go through ConstructiveReplaceSwapCommand only
 * when the opening types match. With SkipCurrent set, the level's current aperture is left
 * untouched.
 */
namespace ApertureCommands
{
	using System;

	using DralaVan;
	using Priteza.Datamodel.Architect;
	using Priteza.Datamodel.Architect.Apertures;
	using Priteza.Datamodel.Architect.Apertures.Constructive;
	using Priteza.Framework;
	using Priteza.Framework.Command;
    using Priteza.Framework.ModuleCommunications;
    using Priteza.Datamodel.Details;
    using Priteza.Datamodel.Details.Common;
    using Priteza.Datamodel.Architect.Apertures.Elements;
    using Priteza.Framework.Util;
    using System.Linq;

    public sealed class ApplyStyleToAllCommand : Command {
        public ApplyStyleToAllCommand(Aperture aperture, bool skipCurrent) : base(getDescription(aperture)) {
            if(aperture == null) {
                throw new ArgumentNullException("aperture");
            }

            Aperture = aperture;
            SkipCurrent = skipCurrent;
        }

        private Aperture Aperture { get; set; }
        private bool SkipCurrent { get; set; }

        /// <summary>
        /// Only door and window opening types have a description. Any other opening type makes the
        /// constructor throw NotSupportedException.
        /// </summary>
        private static string getDescription(Aperture aperture) {
            if(aperture.OpeningType == OpeningType.Door) {
                return CommandsStrings.APPLY_DOOR_STYLE_TO_ALL;
            } else if(aperture.OpeningType == OpeningType.Window) {
                return CommandsStrings.APPLY_WINDOW_STYLE_TO_ALL;
            } else {
                throw new NotSupportedException();
            }
        }

        protected override Command DoCommand() {
            // Without a current level there is nothing to change.
            if(Get.CurLevel == null) {
                return Command.DoNothing;
            }

            // Each sub-command's Run returns its undo command, which is gathered here.
            CumulativeCommand result = new CumulativeCommand(this.Description);

            // The three type checks are separate ifs, so an aperture matching more than one type
            // is processed by each matching block.
            if(this.Aperture is DoorAperture) {
                DoorAperture sourceDoor = (DoorAperture)this.Aperture;
                foreach(DoorAperture destinationDoor in Get.CurLevel.Apertures.OfType<DoorAperture>()) {
                    if(SkipCurrent && (destinationDoor == Get.CurAperture)) {
                        continue;
                    }
                    if (isFileEquals(sourceDoor, destinationDoor)) {
                        result.Insert(new DoorApertureCopyCommand(sourceDoor, destinationDoor).Run());
                    }
                }
            }

            if(this.Aperture is WindowAperture) {
                WindowAperture sourceWindow = (WindowAperture)this.Aperture;
                foreach(WindowAperture destinationWindow in Get.CurLevel.Apertures.OfType<WindowAperture>()) {
                    if(SkipCurrent && (destinationWindow == Get.CurAperture)) {
                        continue;
                    }
                    // This constructor takes the destination first and the source second.
                    result.Insert(new WindowApertureCopyCommand(destinationWindow, sourceWindow).Run());
                }
            }

            if(this.Aperture is ConstructiveAperture) {
                ConstructiveAperture constructive = (ConstructiveAperture)this.Aperture;
                foreach(ConstructiveAperture destinationWindow in Get.CurLevel.Apertures.OfType<ConstructiveAperture>()) {
                    if(SkipCurrent && (destinationWindow == Get.CurAperture)) {
                        continue;
                    }

                    // Only constructive apertures with the same opening type receive the
                    // parameters.
                    if(constructive.OpeningType == destinationWindow.OpeningType) {
                        result.Insert(new ConstructiveReplaceSwapCommand(constructive, destinationWindow).Run());
                    }
                }
            }

			return result;
        }

        /// <summary>
        /// Returns true when both doors are DIN doors or neither is. For example, a DIN source and
        /// a non-DIN destination give false, so that door is skipped.
        /// </summary>
        private bool isFileEquals(DoorAperture source, DoorAperture destination) {
            if(ApertureTypeHelper.IsDinDoor(source.Type) && ApertureTypeHelper.IsDinDoor(destination.Type)) {
                return true;
            }
            if (!ApertureTypeHelper.IsDinDoor(source.Type) && !ApertureTypeHelper.IsDinDoor(destination.Type)) {
                return true;
            }
            return false;
        }
    }
}
