using Priteza.Datamodel.DraftElements;
using Priteza.Framework;

namespace ApertureCommands
{

    public class PlanPageElementItem : PageCommandBase2
    {
        private readonly AssociatedMode mode;

        protected override void OnInitialize()
        {
            // Adds a plan view for the stored mode.
            Priteza.Framework.Get.OperationManager.Execute("void Output::AddPlanPageElementToPage(AssociatedMode)", mode);
        }
        
    }
    
}
