/*
 * Button bound to one tool type of the shared UIManager. Clicking it makes that tool current, and
 * its Checked state follows the current tool through CurrentToolChangedEvent, so a button appears
 * pressed when its ToolType equals the current tool.
 */
using System;
using Priteza.Framework.UI;
using Priteza.Framework.UI.Tools;
using Priteza.Framework.Diagnostics.Analyser;

namespace Priteza.Framework.Skin.Controls
{
	/// <summary>
	/// Summary description for ToolButton.
	/// </summary>
	public class ToolButton : AdvancedButton
	{
		private bool m_threeLineMode = false;
		private ToolTypes m_toolType;

		public ToolButton() : base()
		{
			//Hook to UI Events
			Get.UIManager.CurrentToolChangedEvent += new CurrentToolChangedHandler(OnCurrentToolChanged);
		}

		public bool ThreeLineTextMode
		{
			get { return m_threeLineMode; }
			set { m_threeLineMode = value; }
		}

		public ToolTypes ToolType
		{
			get { return m_toolType; }
			set { m_toolType = value; }
		}

		public ToolTypes CurrentToolType
		{
			get { return Get.UIManager.CurrentToolType; }
		}

		#region Event Handling Methods
		
		private void OnCurrentToolChanged()
		{
			UpdateCheckState();
		}

		private void UpdateCheckState()
		{
			// Recomputed only on the tool-changed event, not when ToolType is assigned.
			Checked = (ToolType == CurrentToolType);
		}

		protected override void OnClick(EventArgs e)
		{
			base.OnClick(e);
			// set tool
			SetUpTool(ToolType);
		}

		private void SetUpTool(ToolTypes toolType)
		{
			// A button with ToolType none runs only the base click handling.
			if(toolType == ToolTypes.none)	return;
			// Switching to none first makes the manager go through a change even when this tool is
			// already current.
			Get.UIManager.SetCurrentToolType(ToolTypes.none);
			Get.UIManager.SetCurrentToolType(toolType);
			UserInteractionAnalyzer.Instance.RecordButtonPress(this);
		}

		protected override void OnRightClick(EventArgs e)
		{
			base.OnRightClick (e);
		}


		#endregion
		
		#region Implementation

		private void InitCustomProperties()
		{
			SuspendLayout();
			BackColor = System.Drawing.Color.Transparent;
			Style = ButtonStyles.Standard;
			ResumeLayout(false);
		}

		#endregion
	}
}
