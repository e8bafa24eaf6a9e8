using System.Windows.Forms;
using Priteza.Framework;
using Priteza.Framework.UI.Tools;

namespace ApertureTools {
  /// <summary>
  /// This class implements the tool of Edit Sun on a face
  /// </summary>
  internal class EditSunOnFaceTool : PritezaTool {
    #region Constructors

    /// <summary>
    /// Constructor of the class
    /// </summary>
    /// <param name="manager">The tool manager</param>
    public EditSunOnFaceTool(PritezaToolManager manager): base(manager) {
      // The default cursor is set here instead of a skin cursor.
      Cursor = Cursors.Default;
    }
    #endregion

    /// <summary>
    /// Gets the internal description of the tool. The description can be used to tracing the internal events.
    /// </summary>
    public override string InternalDescription {
      get {
        return "EditSunOnFaceTool";
      }
    }


  }
}
