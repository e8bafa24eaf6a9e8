/*
 * Base for controls that hold child controls; drawing a container draws each child in turn.
 */
using System.Collections.Generic;
using SharpDX;
using Priteza.JALRILIO.Core;
using static Priteza.JALRILIO.Profiling.FrameProfiler;
using Priteza.JALRILIO.Views;

namespace Priteza.JALRILIO.Graphics.Direct3D11.FrameStages.GUI.Controls
{
    public abstract class ContainerControl : Control
    {
        #region FIELDS

        public List<Control> Controls { get; } = new List<Control>();

        #endregion  // FIELDS


        #region CONSTRUCTORS
        protected ContainerControl(GuiFrameStageResources stageResources, Direct3D11FrameStagesCommonData commonData, FrameProfilingSession profilingSession, FrameCancellationToken cancellationToken, int viewportIndex, float zOrder) : base(stageResources, commonData, profilingSession, cancellationToken, viewportIndex, zOrder)
        {
        }
        #endregion // CONSTRUCTORS


        #region PROTECTED METHODS

        /// <summary>
        /// Draws the children in list order with no offset or clipping applied here, so a child
        /// added later is drawn after earlier ones and can cover them. Child coordinates are used
        /// unchanged.
        /// </summary>
        protected internal override void OnDraw()
        {
            foreach (var control in Controls)
            {
                control.OnDraw();
            }
        }

        #endregion  // PROTECTED METHODS
    }
}
