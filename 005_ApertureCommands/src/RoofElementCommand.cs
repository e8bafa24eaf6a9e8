/*
 * Removes the current roof UI element. It is offered when a roof bevel is current or
 * ApertureUtilities reports a current roof element. A roof corner mural is removed through
 * MuralSizing. A dormer is deleted only when it has a RoofDelimiterConstructor and is also the
 * current dormer. Any other element leads to RemoveRoofBevel.
 */
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Murals;
using Priteza.Datamodel.Architect.RoofDormers;
using Priteza.Framework;


namespace ApertureCommands
{

    public class RoofElementCommand : RoofCommandBase
    { 
        public override bool IsAvailable
        {
            get
            {
                if (Priteza.Framework.Get.CurRoofBevel != null) return true;
                if (ApertureUtilities.GetCurrentRoofElement() != null) return true;
                return false;
            }
        }

        protected override void OnInitialize()
        {
            if (Priteza.Framework.Get.CurRoofUIElement is RoofCornerMural)
            {
                MuralSizing.RemoveRoofCornerMural((RoofCornerMural)Priteza.Framework.Get.CurRoofUIElement);
                return;
            }
            // A dormer that fails either inner test does nothing, because the else below pairs
            // with this if, not with the inner ones.
            if (Priteza.Framework.Get.CurRoofUIElement is RoofDormer)
            {
                var dormer = (RoofDormer)Priteza.Framework.Get.CurRoofUIElement;
                if (dormer.Constructor is RoofDelimiterConstructor)
                {
                    if (dormer == Priteza.Framework.Get.CurRoofDormer)
                    {
                        ApertureUtilities.DeleteCurrentRoofDormer();
                        return;
                    }
                }
            }
            else
            {
                // Also reached when CurRoofUIElement is null, since both type tests are then
                // false.
                ApertureUtilities.RemoveRoofBevel();
            }
        }
    }
}
