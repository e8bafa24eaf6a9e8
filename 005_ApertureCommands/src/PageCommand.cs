/*
 * Common abstract base for this module's page-element commands.
 */
namespace ApertureCommands
{
    internal abstract class PageCommand : PageCommandBase
    {
        protected PageCommand()
        {
        }
    }
}
