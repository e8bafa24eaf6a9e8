/*
 * Wraps two enum values so that their ToString gives display text. The geometry wrapper returns
 * the enum name. The assign-mode wrapper maps three modes to entries in ControlsStrings.
 */
using static Priteza.Datamodel.Priteza.Datamodel.Materials.MaterilaLibrary.MaterialObject;

namespace Priteza.MiroTo.MaterialBrowser
{
    class WrraperPreviewGeometryType
    {
        public WrraperPreviewGeometryType(PreviewGeometryTypes type)
        {
            GeometryType = type;
        }

        public PreviewGeometryTypes GeometryType { get; set; }

        public override string ToString()
        {
            return GeometryType.ToString();
        }
    }

    class WrraperAssignMode
    {
        public WrraperAssignMode(AssignModes assignMode)
        {
            AssignMode = assignMode;
        }

        public AssignModes AssignMode { get; set; }

        public override string ToString()
        {
            if (AssignMode == AssignModes.ResetAllParameters)
            {
                return ControlsStrings.RESET_ALL_PARAMETERS;
            }

            if (AssignMode == AssignModes.ResetAllExceptMaps)
            {
                return ControlsStrings.RESET_ALL_EXCEPT_MAPS;
            }

            if (AssignMode == AssignModes.NoReset)
            {
                return ControlsStrings.NO_RESET;
            }

            // Any other assign mode falls back to its enum name.
            return AssignMode.ToString();
        }
    }
}
