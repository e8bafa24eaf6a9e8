/*
 * List view that draws every item itself as a square icon followed by its text. It follows the
 * skin's panel background when the theme changes and marks selected items by recoloring all items
 * whenever the selection changes.
 */
using System.Drawing.Drawing2D;
using System.Drawing;
using System.Windows.Forms;
using System.Linq;

namespace Priteza.Framework.Skin.Controls
{
  /// <summary>
  /// List view with advanced look.
  /// </summary>
  public class AdvancedListView : ListView
  {
    /// <summary>
    /// List view with advanced look ctor.
    /// </summary>
    public AdvancedListView()
    {
  
      Font = Get.SkinManager.GetDefaultFont(11f, FontStyle.Regular);
      DoubleBuffered = true;
      HideSelection = true;
      OwnerDraw = true;
      this.DrawItem += new DrawListViewItemEventHandler(ItemDrawHandler);
      BackColor = ColorSchema.PanelBackgroundColor;
      SelectedIndexChanged += new System.EventHandler(AdvancedListView_SelectedIndexChanged);
      Get.SkinManager.SkinThemeChanged += new System.EventHandler(Design_Changed);
    }

    /// <summary>
    /// Draws icon and caption of list view.
    /// </summary>
    private void ItemDrawHandler(object sender, DrawListViewItemEventArgs e)
    {
      // Each item needs an ImageList and a valid ImageIndex here, because the image is read by
      // index with no check.
      Image image = e.Item.ImageList.Images[e.Item.ImageIndex];
      using (var brush = new SolidBrush(e.Item.BackColor))
      {
        e.Graphics.FillRectangle(brush, e.Bounds);
      }

      // The icon is a square of side Height - 2, one pixel below the top, so an 18 px row gets a
      // 16 px icon; the text on the next line starts Height pixels from the left, just past the
      // icon.
      e.Graphics.DrawImage(image, new Rectangle(e.Bounds.Left, e.Bounds.Top + 1, e.Bounds.Height - 2, e.Bounds.Height - 2));
      e.Graphics.DrawString(e.Item.Text, e.Item.Font, new SolidBrush(ColorSchema.FontColor), new Point(e.Bounds.Left + e.Bounds.Height, e.Bounds.Top));
    }

    private void AdvancedListView_SelectedIndexChanged(object sender, System.EventArgs e)
    {
      // All items are reset to the control colors first, and then only the selected ones get the
      // half-opacity active tint, so items that were deselected lose their highlight.
      Items.Cast<ListViewItem>().ToList().ForEach(item =>
      {
        item.BackColor = BackColor;
        item.ForeColor = ColorSchema.FontColor;
      });
      SelectedItems.Cast<ListViewItem>().ToList().ForEach(item =>
      {
        item.BackColor = ColorSchema.GetActiveControlColorWithOpacity(this.BackColor, 0.5f);
        item.ForeColor = ColorSchema.FontColor; ;
      });
    }

    private void Design_Changed(object sender, System.EventArgs e)
    {
      BackColor = ColorSchema.PanelBackgroundColor;
    }
  }
}
