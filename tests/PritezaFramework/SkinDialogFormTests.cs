using System;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Priteza.Framework;
using Priteza.Framework.Forms;
using Priteza.Framework.Skin.Controls;
using Priteza.Framework.Skin.Controls.AdvancedMenu;
using Xunit;

namespace Program.Tests.PritezaFramework
{
	/// <summary>
	/// The drawing scale dialog, a skinned StandardDialog (AdvancedButton OK/Cancel, AdvancedComboBox,
	/// NumericUpDownEx), opened modeless under xvfb and driven as a user does.
	/// </summary>
	[Collection(FrameworkCollection.Name)]
	public class SkinDialogFormTests
	{
		private static T Field<T>(object form, string name) =>
			(T)form.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);

		/// <summary>As at the program's start: the settings are read before any skinned control is made (the skin is set by the fixture).</summary>
		public SkinDialogFormTests()
		{
			if (Get.PritezaSettings.CurrentUserSettings.CurrentSkin == null)
			{
				string folder = Path.Combine(Path.GetTempPath(), "SkinDialogFormTests-" + Guid.NewGuid().ToString("N"));
				Directory.CreateDirectory(folder);
				Get.PritezaSettings.Initialize(Path.Combine(folder, "ViewerSettings.xml"), folder);
			}
		}

		[Fact]
		public void ScaleDialogPicksAPresetOrTheCustomSpinnerAndClosesWithOk()
		{
			using (SetScaleForm form = new SetScaleForm())
			{
				form.SetScale(0.04);
				bool accepted = false;
				form.ShowDialog(null, (s, e) => accepted = true);
				Application.DoEvents();
				NumericUpDownEx spinner = Field<NumericUpDownEx>(form, "m_numericUpDownCustomScale");
				AdvancedComboBox presets = Field<AdvancedComboBox>(form, "m_comboBoxScale");
				Assert.Equal("1/25", presets.Text);
				Assert.False(spinner.Enabled);
				Assert.Equal(0.04, form.GetScale(), 6);

				form.SetScale(0.03);
				Assert.True(spinner.Enabled);
				Assert.False(presets.Enabled);
				Assert.Equal(0.03, form.GetScale(), 6);

				Field<CheckBox>(form, "m_checkBoxCustomScale").Checked = false;
				Assert.True(presets.Enabled);
				presets.SelectedIndex = presets.Items.IndexOf("1 in = 1 ft");
				Assert.Equal(1.0 / 12, form.GetScale(), 6);

				AdvancedButton ok = (AdvancedButton)form.AcceptButton;
				ok.PerformClick();
				Application.DoEvents();
				Assert.True(accepted);
				Assert.Equal(DialogResult.OK, form.DialogResult);
				Assert.False(form.Visible);
			}
		}

		/// <summary>A spinner in metres, shown in centimetres, keeps its value when the box is left unedited.</summary>
		[Fact]
		public void MetreSpinnerKeepsItsValueWhenLeftUnedited()
		{
			using (NumericUpDownEx spinner = new NumericUpDownEx { UseUnitsFromSettings = false, UnitID = Unit.UnitID.m, MeasurementSystem = Unit.MeasurementSystem.Metric, Maximum = 100000 })
			{
				spinner.Value = 1500;
				typeof(NumericUpDownEx).GetMethod("textBox_Numeric_Validated", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(spinner, new object[] { null, null });

				Assert.Equal(1500m, spinner.Value);
			}
		}

		/// <summary>The picture viewer opened on a picture its list does not hold shows a blank picture instead of failing.</summary>
		[Fact]
		public void SlideShowOpenedOnAPictureMissingFromItsListShowsABlank()
		{
			using (PictureSlideShowForm form = new PictureSlideShowForm())
			{
				form.Init(new System.Collections.ArrayList { "/nowhere/a.jpg" }, "/nowhere/b.jpg");
				form.Show();
				Application.DoEvents();
				Assert.Equal("", Field<Control>(form, "m_labelPictureName").Text);
			}
		}

		/// <summary>The main menu bar emptied after a paint takes the pointer over its old items without failing.</summary>
		[Fact]
		public void MainMenuEmptiedAfterAPaintTakesThePointerOverItsOldItems()
		{
			using (AdvancedMainMenu menu = new AdvancedMainMenu())
			using (Bitmap picture = new Bitmap(200, 24))
			using (Graphics g = Graphics.FromImage(picture))
			{
				menu.AddMenuItem("File", new ContextMenu());
				menu.AddMenuItem("Edit", new ContextMenu());
				Invoke(menu, "OnPaint", new PaintEventArgs(g, new Rectangle(0, 0, 200, 24)));
				Rectangle edit = (Rectangle)menu.BoundsItems[1];

				menu.RemoveMenuItem("Edit");
				Invoke(menu, "OnMouseMove", new MouseEventArgs(MouseButtons.None, 0, edit.X + 2, 5, 0));
				menu.RemoveAllItems();
				Invoke(menu, "OnMouseMove", new MouseEventArgs(MouseButtons.None, 0, 2, 5, 0));

				Assert.Equal(-1, menu.IndexItem);
			}
		}

		/// <summary>Moving the pointer over the skinned tab control raises MouseMove, not MouseEnter.</summary>
		[Fact]
		public void TabControlReportsAPointerMoveAsAMove()
		{
			using (AdvancedTabControl tabs = new AdvancedTabControl())
			{
				int moves = 0, enters = 0;
				tabs.MouseMove += (s, e) => moves++;
				tabs.MouseEnter += (s, e) => enters++;
				Invoke(tabs, "OnMouseMove", new MouseEventArgs(MouseButtons.None, 0, 5, 5, 0));

				Assert.Equal(1, moves);
				Assert.Equal(0, enters);
			}
		}

		private static void Invoke(Control control, string method, EventArgs e) =>
			typeof(Control).GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(control, new object[] { e });
	}
}
