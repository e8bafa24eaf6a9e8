using Priteza.Datamodel.Priteza.Datamodel.Materials.MaterilaLibrary.MaterialObject;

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
            if (AssignMode == AssignModes.Reset_All_Parameters)
            {
                return Framework.Localization.Strings.RESET_ALL_PARAMETERS;
            }

            if (AssignMode == AssignModes.Reset_All_Except_Maps)
            {
                return Framework.Localization.Strings.RESET_ALL_EXCEPT_MAPS;
            }

            if (AssignMode == AssignModes.No_Reset)
            {
                return Framework.Localization.Strings.NO_RESET;
            }

            return AssignMode.ToString();
        }
    }
}
