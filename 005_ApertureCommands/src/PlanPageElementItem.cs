using Priteza.Datamodel.DraftElements;
using Priteza.Framework;

namespace ApertureCommands
{

    public class PlanPageElementItem : PageCommandBase2
    {
        private readonly AssociatedMode mode;

        /// <summary>
        /// The menu item that adds a plan view of the mode to the page, titled with the caption.
        /// </summary>
        public PlanPageElementItem(AssociatedMode mode, string caption)
        {
            this.mode = mode;
            Title = caption;
        }

        protected override void OnInitialize()
        {
            // Adds a plan view for the stored mode.
            Priteza.Framework.Get.OperationManager.Execute("void Output::AddPlanPageElementToPage(AssociatedMode)", mode);
        }
        
    }
    
}
