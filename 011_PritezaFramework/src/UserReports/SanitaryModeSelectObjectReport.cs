using Priteza.Framework.Command;

namespace Priteza.PritezaUtils.UserReports
{
    /// <summary>
    /// Report that the user selected an object while the sanitary variations panel is shown, run by the panel
    /// with BlankInvoke (no undo step). The receivers of these reports are not part of this tree, so it changes
    /// nothing and has no undo.
    /// </summary>
    public class SanitaryModeSelectObjectReport : Command
    {
        protected override Command DoCommand()
        {
            return DoNothing;
        }
    }
}
