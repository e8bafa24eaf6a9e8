// Public entry to the commands that step the selection in a face view: through the doors and
// windows, the murals, the faces of the current mural and the room's objects, for MiroTo's
// navigation panel (ObjectsNavigationPanel). The first commit lacks it.
using System.Collections.Generic;
using Priteza.Datamodel.Architect;
using Priteza.Framework;

namespace ApertureCommands
{
    public static class ViewNavigation
    {
        public static void NextDoorWinObject()
        {
            new SelectNextApertureCommand(string.Empty).Invoke(true);
        }

        public static void PreviousDoorWinObject()
        {
            new SelectPreviousApertureCommand(string.Empty).Invoke(true);
        }

        public static void NextMurals()
        {
            new NextMuralCommand(string.Empty).Invoke(true);
        }

        public static void PreviousMurals()
        {
            new PreviousMuralCommand(string.Empty).Invoke(true);
        }

        public static void NextMuralFaces()
        {
            StepMuralFace(1);
        }

        public static void PreviousMuralFaces()
        {
            StepMuralFace(-1);
        }

        public static void NextOwnObject()
        {
            new SelectNextObjectCommand(string.Empty).Invoke(true);
        }

        public static void PreviousOwnObject()
        {
            new SelectPreviousObjectCommand(string.Empty).Invoke(true);
        }

        // Makes the face after (+1) or before (-1) the current one of the current mural current,
        // wrapping around.
        private static void StepMuralFace(int step)
        {
            if (Get.CurMural == null || Get.CurrentMuralFace == null)
            {
                return;
            }
            List<ConstructionFace> faces = Get.CurMural.Faces.GetAsCollection();
            int index = faces.IndexOf(Get.CurrentMuralFace);
            if (faces.Count == 0 || index < 0)
            {
                return;
            }
            Get.CurrentMuralFace = faces[(index + step + faces.Count) % faces.Count];
        }
    }
}
