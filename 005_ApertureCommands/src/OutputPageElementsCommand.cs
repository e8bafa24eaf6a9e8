/*
 * Menu command offered only while a page is attached and holds at least one element. Running it
 * passes all of that page's elements, cast to OutputablePageElement, to
 * OutputPageCommands.DeletePageModes.
 */
using System.Linq;
using Priteza.Datamodel.Output.CustomPageElements;

namespace ApertureCommands
{

    /// <summary>
    /// Команда удаления всех этапов оформления.
    /// </summary>
    public class OutputPageElementsCommand : PageCommandBase2
    {
        public override bool IsAvailable { get { return base.IsAvailable && Page.Elements.Count > 0; } }

        protected override void OnInitialize()
        {
            OutputPageCommands.DeletePageModes(Page.Elements.Cast<OutputablePageElement>().ToList());
        }
    }
}
