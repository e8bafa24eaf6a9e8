using Priteza.Framework;
using Priteza.Datamodel.Priteza.Geom3D.Objects3d;
using Priteza.Geom2D;
using Priteza.Framework.Forms;
using Priteza.Datamodel.Common;
using Priteza.Framework.UI;

namespace ApertureCommands
{
    /// <summary>
    /// Команда отображения окна подсказок по текущему действию.
    /// </summary>
    public class SwitchToolCommand : ActionBase
    {
        /// <summary>
        /// Флаг возможности команды: <see cref="SwitchToolCommand"/>.
        /// </summary>
        public override bool IsEnabled
        {
            // Enabled only when there is a view to show the tooltip in.
            get { return (View != null); }
        }

        /// <summary>
        /// Флаг возможности команды: <see cref="SwitchToolCommand"/>.
        /// </summary>
        public override bool IsAvailable
        {
            get 
            {
                // Hidden in the OpenGL view mode.
                return (Priteza.Framework.Get.CurRoomObject != null) && (Priteza.Framework.Get.UIManager.ViewMode != Priteza.Framework.UI.ViewModes.opengl);
            }
        }

        protected override void OnInitialize()
        {
            Priteza.Framework.Get.UIManager.SetCurrentToolType(Priteza.Framework.UI.Tools.ToolTypes.tooltip);
        }

    }
}
