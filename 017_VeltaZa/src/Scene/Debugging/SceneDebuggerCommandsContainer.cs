/*
 * Holds a console-style set of named debug commands that change scene rendering settings, mostly
 * the screen-space soft shadow parameters of an AdvancedGeneration. InitializeCommands registers
 * each command by name, then binds single-character shortcuts by running SHORTCUT commands through
 * the same Execute path. Execute uses the first space-separated token to find the command and
 * passes the whole string to it; the command splits the string again to read its arguments. Each
 * numeric command reads the current value, changes it through TryGetFloatValue with its own step,
 * and writes it back only on success.
 */
using System;
using System.Collections.Generic;
using VeltaZa.Mediate;
using VeltaZa.Rendering;

namespace VeltaZa.Scene.Debugging
{
	public class SceneDebuggerCommandsContainer
	{
		/// <summary>
		/// Source of the scene settings and the current generation object that the commands read
		/// and write.
		/// </summary>
		private readonly ControlAdapter m_controlAdapter;
		/// <summary>
		/// Keyed by exact, case-sensitive name; AddCommand rejects a second command with the same
		/// name.
		/// </summary>
		public Dictionary<string, SceneDebuggerCommand> Commands { get; private set; }
		/// <summary>
		/// Maps a single letter or digit to a registered command; several keys may point to one
		/// command, and rebinding a key replaces its old target.
		/// </summary>
		public Dictionary<char, SceneDebuggerCommand> Shortcuts { get; private set; }

		public SceneDebuggerCommandsContainer(ControlAdapter controlAdapter)
		{
			m_controlAdapter = controlAdapter;
			Commands = new Dictionary<string, SceneDebuggerCommand>();
			Shortcuts = new Dictionary<char,SceneDebuggerCommand>();
		}

		/// <summary>
		/// Meant to run once: a second call throws from AddCommand because the names are already
		/// taken. SHORTCUT is registered first because the bindings at the end are run as commands.
		/// </summary>
		public void InitializeCommands()
		{
			AddCommand(new SceneDebuggerCommand("SHORTCUT",
				() => "Set command execution shortcut.",
				ExecuteShortcut));

			#region Screen Space Shadows

			AddCommand(new SceneDebuggerCommand("SHADOWS",
				() => "Enables/Disables shadows in scene. Args: ON;Off",
				ExecuteShadows));

			AddCommand(new SceneDebuggerCommand("AO_SR",
				DescriptionAoSR,
				ExecuteAoSR));
			AddCommand(new SceneDebuggerCommand("AO_I",
				DescriptionAoI,
				ExecuteAoI));
			AddCommand(new SceneDebuggerCommand("AO_SD",
				DescriptionSsSD,
				ExecuteAoSD));
			AddCommand(new SceneDebuggerCommand("AO_B",
				DescriptionAoB,
				ExecuteAoB));
			AddCommand(new SceneDebuggerCommand("SS_SB",
				DescriptionSsSB,
				ExecuteSsSB));
			AddCommand(new SceneDebuggerCommand("SS_FS",
				DescriptionSsFS,
				ExecuteSsFS));
			AddCommand(new SceneDebuggerCommand("SS_SS",
				DescriptionSsSS,
				ExecuteSsSS));
			AddCommand(new SceneDebuggerCommand("SS_S",
				DescriptionSsS,
				ExecuteSsS));

			#endregion

			// These run only after all commands are added, because ExecuteShortcut returns false
			// for an unknown name; the Boolean results are not checked. Example: "SHORTCUT AO_SR
			// 1" binds '1' to AO_SR.
			Execute("SHORTCUT AO_SR 1");
			Execute("SHORTCUT AO_I 2");
			Execute("SHORTCUT AO_SD 3");
			Execute("SHORTCUT AO_B 4");
			Execute("SHORTCUT SS_SB 5");
			Execute("SHORTCUT SS_FS 6");
			Execute("SHORTCUT SS_SS 7");
			Execute("SHORTCUT SS_S 8");
		}

		/// <summary>
		/// A duplicate name throws instead of overwriting, so an earlier registration is never
		/// replaced.
		/// </summary>
		private void AddCommand(SceneDebuggerCommand command)
		{
			if (Commands.ContainsKey(command.Name))
				throw new ArgumentException("Command with the same name already exists", "command");
			
			Commands.Add(command.Name,command);
		}

		/// <summary>
		/// Returns false for null, empty or whitespace-only input and for unknown names. Only the
		/// first token is used for the lookup, so "SHADOWS ON" finds SHADOWS, and the command
		/// receives the whole string, including its own name, and checks its arguments itself.
		/// </summary>
		public bool Execute(string commandString)
		{
			if (commandString == null || string.IsNullOrWhiteSpace(commandString)) return false;
			var commandPath = commandString.Split(' ');
			SceneDebuggerCommand command;
			if (Commands.TryGetValue(commandPath[0], out command))
			{
				return command.Execute(commandString);
			}

			return false;
		}

		/// <summary>
		/// Either steps the value or replaces it with a parsed number. With step 0.5 and value 2.0,
		/// "+" gives 2.5, "-" gives 1.5, "*" gives 52.0, "/" gives -48.0 and "3" gives 3.0. When
		/// parsing fails, TryParse overwrites value and returns false; callers store value only on
		/// true, so the setting stays unchanged.
		/// </summary>
		private static bool TryGetFloatValue(string str, float incrementStep, ref float value)
		{
			switch (str)
			{
				case "+":
					value += incrementStep;
					return true;
				case "-":
					value -= incrementStep;
					return true;
				case "*":
					value += incrementStep * 100;
					return true;
				case "/":
					value -= incrementStep * 100;
					return true;
				default:
					return Single.TryParse(str, out value);
			}
		}

		/// <summary>
		/// Expects exactly three tokens, "SHORTCUT &lt;name&gt; &lt;key&gt;"; extra or doubled
		/// spaces change the token count and the call fails. The name must already be registered
		/// and the key must be one letter or digit.
		/// </summary>
		private bool ExecuteShortcut(string commandStr)
		{
			if (commandStr == null) throw new ArgumentNullException("commandStr");

			string[] args = commandStr.Split(' ');

			if (args.Length != 3)
				return false;

			if (!Commands.ContainsKey(args[1]))
				return false;

			if (args[2].Length != 1 || !char.IsLetterOrDigit(args[2][0]))
				return false;

			// Removing first lets Add succeed when the key is already bound, which turns the call
			// into a rebind; for an unbound key the Remove does nothing.
			Shortcuts.Remove(args[2][0]);
			Shortcuts.Add(args[2][0], Commands[args[1]]);
			return true;
		}

		/// <summary>
		/// Accepts "SHADOWS ON" or "SHADOWS OFF" in any letter case; any other argument or token
		/// count returns false and leaves the setting as it was.
		/// </summary>
		private bool ExecuteShadows(string commandStr)
		{
			if (commandStr == null) throw new ArgumentNullException("commandStr");

			string[] args = commandStr.Split(' ');

			if (args.Length != 2)
				return false;

			if (String.Compare(args[1], "ON", StringComparison.InvariantCultureIgnoreCase) == 0)
			{
				m_controlAdapter.SceneGraph.Settings.Shadows = true;
				return true;
			}

			if (String.Compare(args[1], "OFF", StringComparison.InvariantCultureIgnoreCase) == 0)
			{
				m_controlAdapter.SceneGraph.Settings.Shadows = false;
				return true;
			}
			return false;
		}

		/// <summary>
		/// Gives the live sampling radius only when shadows are on and the generation is an
		/// AdvancedGeneration; with shadows on and any other generation it returns an empty string.
		/// The other Description methods follow the same three cases.
		/// </summary>
		private string DescriptionAoSR()
		{
			if (m_controlAdapter.SceneGraph.Settings.Shadows)
			{
				var generation = m_controlAdapter.Generation as AdvancedGeneration;
				if (generation != null)
					return string.Format("AO: Sampling Radius: {0}", generation.m_screenSpaceSoftShadows.SamplingRadius);
				return String.Empty;
			}
			return "AO: Sampling Radius: [Shortcut is unavailable while shadows are disabled]";
		}

		/// <summary>
		/// While shadows are off this returns false without reading the input, so the null check
		/// applies only when they are on. It needs exactly "AO_SR &lt;arg&gt;" and steps by 0.5, so
		/// "*" adds 50.
		/// </summary>
		private bool ExecuteAoSR(string commandStr)
		{
			if (m_controlAdapter.SceneGraph.Settings.Shadows)
			{
				if (commandStr == null) throw new ArgumentNullException("commandStr");

				string[] args = commandStr.Split(' ');

				if (args.Length != 2)
					return false;

				var generation = m_controlAdapter.Generation as AdvancedGeneration;
				if (generation != null)
				{
					float value = generation.m_screenSpaceSoftShadows.SamplingRadius;
					if (TryGetFloatValue(args[1], 0.5f, ref value))
					{
						generation.m_screenSpaceSoftShadows.SamplingRadius = value;
						return true;
					}
				}
			}
			return false;
		}

		private string DescriptionAoI()
		{
			if (m_controlAdapter.SceneGraph.Settings.Shadows)
			{
				var generation = m_controlAdapter.Generation as AdvancedGeneration;
				if (generation != null)
					return string.Format("AO: Intensity: {0}", generation.m_screenSpaceSoftShadows.Intensity);
				return String.Empty;
			}
			return "AO: Intensity: [Shortcut is unavailable while shadows are disabled]";
		}

		/// <summary>
		/// Same flow as ExecuteAoSR, with a step of 1.0 on Intensity, so "*" changes it by 100.
		/// </summary>
		private bool ExecuteAoI(string commandString)
		{
			if(m_controlAdapter.SceneGraph.Settings.Shadows)
			{
				if (commandString == null) throw new ArgumentNullException("commandString");

				var args = commandString.Split(' ');

				if (args.Length != 2)
					return false;

				var generation = m_controlAdapter.Generation as AdvancedGeneration;
				if (generation != null)
				{
					var value = generation.m_screenSpaceSoftShadows.Intensity;
					if (TryGetFloatValue(args[1], 1.0f, ref value))
					{
						generation.m_screenSpaceSoftShadows.Intensity = value;
						return true;
					}
				}
			}
			return false;
		}

		/// <summary>
		/// Serves the AO_SD command and reports ScaleDistance.
		/// </summary>
		private string DescriptionSsSD()
		{
			if (m_controlAdapter.SceneGraph.Settings.Shadows)
			{
				var generation = m_controlAdapter.Generation as AdvancedGeneration;
				if (generation != null)
					return string.Format("AO: Scale Distance: {0}", generation.m_screenSpaceSoftShadows.ScaleDistance);
				return String.Empty;
			}
			return "AO: Scale Distance: [Shortcut is unavailable while shadows are disabled]";
		}

		/// <summary>
		/// Step 1.0 on ScaleDistance; no range check is applied to the stored result.
		/// </summary>
		private bool ExecuteAoSD(string commandString)
		{
			if(m_controlAdapter.SceneGraph.Settings.Shadows)
			{
				if (commandString == null) throw new ArgumentNullException("commandString");

				string[] args = commandString.Split(' ');

				if (args.Length != 2)
					return false;

				var generation = m_controlAdapter.Generation as AdvancedGeneration;
				if (generation != null)
				{
					float value = generation.m_screenSpaceSoftShadows.ScaleDistance;
					if (TryGetFloatValue(args[1], 1.0f, ref value))
					{
						generation.m_screenSpaceSoftShadows.ScaleDistance = value;
						return true;
					}
				}
			}
			return false;
		}

		private string DescriptionAoB()
		{
			if (m_controlAdapter.SceneGraph.Settings.Shadows)
			{
				var generation = m_controlAdapter.Generation as AdvancedGeneration;
				if (generation != null)
					return string.Format("AO: Bias: {0}", generation.m_screenSpaceSoftShadows.Bias);
				return String.Empty;
			}
			return "AO: Bias: [Shortcut is unavailable while shadows are disabled]";
		}

		/// <summary>
		/// Step 0.05 on Bias: starting from 0.2, "+" gives 0.25 and "*" gives 5.2.
		/// </summary>
		private bool ExecuteAoB(string commandString)
		{
			if(m_controlAdapter.SceneGraph.Settings.Shadows)
			{
				if (commandString == null) throw new ArgumentNullException("commandString");

				string[] args = commandString.Split(' ');

				if (args.Length != 2)
					return false;

				var generation = m_controlAdapter.Generation as AdvancedGeneration;
				if (generation != null)
				{
					var value = generation.m_screenSpaceSoftShadows.Bias;
					if (TryGetFloatValue(args[1], 0.05f, ref value))
					{
						generation.m_screenSpaceSoftShadows.Bias = value;
						return true;
					}
				}
			}
			return false;
		}

		private string DescriptionSsSB()
		{
			if (m_controlAdapter.SceneGraph.Settings.Shadows)
			{
				var generation = m_controlAdapter.Generation as AdvancedGeneration;
				if (generation != null)
					return string.Format("SS: Shadow Bias: {0}", generation.m_screenSpaceSoftShadows.ShadowBias);
				return String.Empty;
			}
			return "SS: Shadow Bias: [Shortcut is unavailable while shadows are disabled]";
		}

		private bool ExecuteSsSB(string commandString)
		{
			if(m_controlAdapter.SceneGraph.Settings.Shadows)
			{
				if (commandString == null) throw new ArgumentNullException("commandString");

				string[] args = commandString.Split(' ');

				if (args.Length != 2)
					return false;

				var generation = m_controlAdapter.Generation as AdvancedGeneration;
				if (generation != null)
				{
					var value = generation.m_screenSpaceSoftShadows.ShadowBias;
					if (TryGetFloatValue(args[1], 1.0f, ref value))
					{
						generation.m_screenSpaceSoftShadows.ShadowBias = value;
						return true;
					}
				}
			}
			return false;
		}

		private string DescriptionSsFS()
		{
			if (m_controlAdapter.SceneGraph.Settings.Shadows)
			{
				var generation = m_controlAdapter.Generation as AdvancedGeneration;
				if (generation != null)
					return string.Format("SS: Filter Size: {0}", generation.m_screenSpaceSoftShadows.FilterSize);
				return String.Empty;
			}
			return "SS: Filter Size: [Shortcut is unavailable while shadows are disabled]";
		}

		/// <summary>
		/// Step 0.1 on FilterSize, so "*" changes it by 10.
		/// </summary>
		private bool ExecuteSsFS(string commandString)
		{
			if(m_controlAdapter.SceneGraph.Settings.Shadows)
			{
				if (commandString == null) throw new ArgumentNullException("commandString");

				string[] args = commandString.Split(' ');

				if (args.Length != 2)
					return false;

				var generation = m_controlAdapter.Generation as AdvancedGeneration;
				if (generation != null)
				{
					var value = generation.m_screenSpaceSoftShadows.FilterSize;
					if (TryGetFloatValue(args[1], 0.1f, ref value))
					{
						generation.m_screenSpaceSoftShadows.FilterSize = value;
						return true;
					}
				}
			}
			return false;
		}

		private string DescriptionSsSS()
		{
			if (m_controlAdapter.SceneGraph.Settings.Shadows)
			{
				var generation = m_controlAdapter.Generation as AdvancedGeneration;
				if (generation != null)
					return string.Format("SS: Scene Scale: {0}", generation.m_screenSpaceSoftShadows.SceneScale);
				return String.Empty;
			}
			return "SS: Scene Scale: [Shortcut is unavailable while shadows are disabled]";
		}

		/// <summary>
		/// Uses the smallest step, 0.00001, so "*" moves SceneScale by only 0.001; large changes
		/// need a typed number.
		/// </summary>
		private bool ExecuteSsSS(string commandString)
		{
			if(m_controlAdapter.SceneGraph.Settings.Shadows)
			{
				if (commandString == null) throw new ArgumentNullException("commandString");

				string[] args = commandString.Split(' ');

				if (args.Length != 2)
					return false;

				var generation = m_controlAdapter.Generation as AdvancedGeneration;
				if (generation != null)
				{
					var value = generation.m_screenSpaceSoftShadows.SceneScale;
					if (TryGetFloatValue(args[1], 0.00001f, ref value))
					{
						generation.m_screenSpaceSoftShadows.SceneScale = value;
						return true;
					}
				}
			}
			return false;
		}

		private string DescriptionSsS()
		{
			if (m_controlAdapter.SceneGraph.Settings.Shadows)
			{
				var generation = m_controlAdapter.Generation as AdvancedGeneration;
				if (generation != null)
					return string.Format("Bilateral Blur: Sharpness: {0}", generation.m_screenSpaceSoftShadows.Sharpness);
				return String.Empty;
			}
			return "Bilateral Blur: Sharpness: [Shortcut is unavailable while shadows are disabled]";
		}

		/// <summary>
		/// Step 0.0001 on Sharpness, so "*" moves it by 0.01.
		/// </summary>
		private bool ExecuteSsS(string commandString)
		{
			if(m_controlAdapter.SceneGraph.Settings.Shadows)
			{
				if (commandString == null) throw new ArgumentNullException("commandString");

				string[] args = commandString.Split(' ');

				if (args.Length != 2)
					return false;

				var generation = m_controlAdapter.Generation as AdvancedGeneration;
				if (generation != null)
				{
					var value = generation.m_screenSpaceSoftShadows.Sharpness;
					if (TryGetFloatValue(args[1], 0.0001f, ref value))
					{
						generation.m_screenSpaceSoftShadows.Sharpness = value;
						return true;
					}
				}
			}
			return false;
		}
	}
}
