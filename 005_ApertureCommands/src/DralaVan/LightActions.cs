using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using ApertureCommands;
using Priteza.Datamodel.Architect.Lights;
using Priteza.Framework;
using Priteza.Framework.Forms;

namespace DralaVan
{
	/// <summary>
	/// The lights explorer's edits, each running the program's light command of the same job.
	/// </summary>
	public static class ActionManager
	{
		public static ActionsLink CurrentActionsLink { get; } = new ActionsLink();
	}

	public class ActionsLink
	{
		public void EL_DeleteSelected_ExecutedHandler()
		{
			LightCommands.RemoveSelectedLights();
		}

		public void EL_UpdateSunIntensity(float intensity)
		{
			LightCommands.SetSkyBrightness(intensity);
		}

		public void EL_SunIsEnabled_CheckChangedHandler(bool enabled)
		{
			LightCommands.SetSkyEnabled(enabled);
		}
	}

	/// <summary>
	/// Switches one light on or off.
	/// </summary>
	public static class SinglLightEnableChanger
	{
		public static void ProceedWithLightBrightnessChanging(Light light, bool enabled)
		{
			LightCommands.SetLightVisible(light, enabled);
		}
	}

	/// <summary>
	/// Switches several lights on or off as one undo step.
	/// </summary>
	public static class MultiLightEnableChanger
	{
		public static void ControlLightsEnabling(List<Light> lights, bool enabled)
		{
			LightCommands.SetLightsFromTuples(lights, enabled);
		}
	}

	/// <summary>
	/// An entry of the lights explorer's menu, running one of the program's menu commands; with
	/// no command it is shown disabled.
	/// </summary>
	public abstract class CommandMenuFunction : ActionItem
	{
		protected CommandMenuFunction(string text, MenuCommand command) : base(text, command) { }

		public Keys InputChord => m_command?.ShortcutKeys ?? Keys.None;

		public string ItemText() { return Description; }

		public bool IsEnabled() { return Enabled; }

		public bool ItemIsChecked() { return m_command != null && m_command.IsChecked; }

		public Image ItemImage() { return Image; }

		public void RunScript() { Execute(); }
	}

	public class ResetSun : CommandMenuFunction
	{
		public ResetSun() : base("Reset sun", null) { }

		public override bool Enabled => true;

		public override void Execute()
		{
			new ResetSunAndSkyCommand().Invoke(true);
		}
	}

	public class EditLightPosition : CommandMenuFunction
	{
		public EditLightPosition(LightCollection lights) : base("Edit position", new EditLightInViewCommand()) { }
	}

	public class EditLightRGBCMF : CommandMenuFunction
	{
		public EditLightRGBCMF() : base(CommandsStrings.ADVANCED_PROPERTIES, new AdvancedLightPropertiesCommand()) { }
	}

	/// <summary>
	/// Turns the sun about the vertical by the angle given in the program's angle dialog.
	/// </summary>
	public class EditOffsetSunYawCMF : CommandMenuFunction
	{
		public EditOffsetSunYawCMF() : base("Edit sun offset", null) { }

		public override bool Enabled => Get.Document?.Sun != null;

		public override void Execute()
		{
			if (CommonForms.SetAngleForm.ShowDialog() == DialogResult.OK)
				new SunAzimuthCommand(Get.Document.Sun.Azimuth + (double)CommonForms.SetAngleForm.Angle, false).Invoke(true);
		}
	}

	// The sun's day time (its caller shows it disabled), the lighting of a light, a light's
	// direction and rotation and the light array are handed no value by their callers and have
	// no command that asks for one: these entries are shown disabled.

	public class EditSunDayTimeCMF : CommandMenuFunction
	{
		public EditSunDayTimeCMF(bool enabled) : base("Edit day time", null) { }
	}

	public class DisplayLightitingCMF : CommandMenuFunction
	{
		public DisplayLightitingCMF(bool enabled) : base("Display lighting", null) { }

		public DisplayLightitingCMF(Light light, bool enabled) : this(enabled) { }
	}

	public class EditLightDirection : CommandMenuFunction
	{
		public EditLightDirection(LightCollection lights) : base("Edit direction", null) { }
	}

	public class EditLightRotation : CommandMenuFunction
	{
		public EditLightRotation(LightCollection lights) : base("Edit rotation", null) { }
	}

	public class EditPasteArrayCMF : CommandMenuFunction
	{
		public EditPasteArrayCMF(LightCollection lights) : base("Paste array", null) { }
	}
}
