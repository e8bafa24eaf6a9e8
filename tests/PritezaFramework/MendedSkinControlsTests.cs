using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using Priteza.Framework;
using Priteza.Framework.Forms;
using Priteza.Framework.Skin.Controls;
using Xunit;

namespace Program.Tests.PritezaFramework
{
	/// <summary>
	/// Skinned controls as a user meets them: the gradient button's paint, the colour panel's pick marker and the
	/// custom mural dialog's context menu.
	/// </summary>
	[Collection(FrameworkCollection.Name)]
	public class MendedSkinControlsTests
	{
		private static object Field(object control, string name) =>
			control.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(control);

		private static void Call(object control, string name, params object[] args) =>
			control.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(control, args);

		/// <summary>An unchecked button of the default Gradient style shows its back colour under the content.</summary>
		[Fact]
		public void GradientButtonKeepsItsBackgroundWhenPainted()
		{
			using (AdvancedButton button = new AdvancedButton { Size = new Size(80, 24), Text = "", BackColor = Color.Magenta })
			using (Bitmap bitmap = new Bitmap(80, 24))
			{
				button.DrawToBitmap(bitmap, new Rectangle(0, 0, 80, 24));

				Assert.Equal(Color.Magenta.ToArgb(), bitmap.GetPixel(40, 12).ToArgb());
			}
		}

		/// <summary>A click on the colour panel puts the marker on the clicked pixel and picks its colour.</summary>
		[Fact]
		public void ColourPanelClickKeepsTheMarkerOnTheClickedPixel()
		{
			using (GradientPanel panel = new GradientPanel { Size = new Size(100, 100) })
			{
				Call(panel, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 40, 1, 0));

				Assert.Equal(new Point(40, 1), (Point)Field(panel, "point"));
				Assert.Equal(((Bitmap)Field(panel, "bitmap")).GetPixel(40, 1), panel.SelectedColor);
			}
		}

		/// <summary>The context menu opens on a selected mural while no folder is selected, export disabled.</summary>
		[Fact]
		public void MuralMenuOpensWithAnItemButNoFolderSelected()
		{
			Get.DocumentManager.NewMainDocument();
			using (SelectCustomMuralDialog dialog = new SelectCustomMuralDialog())
			{
				ImageListView list = (ImageListView)Field(dialog, "m_listView");
				// The list view keeps a selection once its window is made, as on screen.
				Assert.NotEqual(IntPtr.Zero, ((Control)typeof(ImageListView).GetProperty("InnerListView", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(list)).Handle);
				list.AddSingleItem(new ImageListViewItem("mural", new Bitmap(8, 8), "mural.vcm"));
				list.SetSelectedIndex(0);
				Assert.NotNull(list.SelectedItem);

				Call(dialog, "OnContextMenuOpening", dialog, EventArgs.Empty);

				Assert.False(((ToolStripMenuItem)Field(dialog, "m_menuItemExportToPritezaFiles")).Enabled);
			}
		}
	}
}
