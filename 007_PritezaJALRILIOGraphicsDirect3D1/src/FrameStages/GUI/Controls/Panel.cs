/*
 * Panel is a ContainerControl that passes every constructor argument through unchanged and only
 * supplies its own profiler text, so its drawing is whatever ContainerControl and Control define.
 */
using static Priteza.JALRILIO.Profiling.FrameProfiler;
using Priteza.JALRILIO.Views;

namespace Priteza.JALRILIO.Graphics.Direct3D11.FrameStages.GUI.Controls {
	public class Panel : ContainerControl {
		public Panel(GuiFrameStageResources stageResources, Direct3D11FrameStagesCommonData commonData, FrameProfilingSession profilingSession, FrameCancellationToken cancellationToken, int viewportIndex, float zOrder) : base(stageResources, commonData, profilingSession, cancellationToken, viewportIndex, zOrder) {
		}

		protected override string ProfileText => "GUI:Panel";
	}
}
