using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Priteza.Framework;
using Priteza.Framework.Forms;
using Priteza.Framework.Skin.Controls;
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
	}
}
