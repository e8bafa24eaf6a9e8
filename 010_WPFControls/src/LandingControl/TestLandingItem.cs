/*
 * Supplies list item images. When Tag holds a System.Drawing.Color, LoadImage returns a new 100 by
 * 100 bitmap filled with that colour. Any other Tag falls back to the base loader, and
 * GenerateImage only forwards to the base.
 */
using System.Drawing;

namespace WPFControls.LandingControl {
	public class TestLandingItem : SeriesLandingListItem
	{
		public override System.Drawing.Image GenerateImage(int width, int height, bool smallStyle) {
			return base.GenerateImage(width, height, smallStyle);
		}

		public override Image LoadImage() {
			if (this.Tag is System.Drawing.Color) {
				System.Drawing.Color redColor = (System.Drawing.Color)this.Tag;
				System.Drawing.Bitmap redImage = new System.Drawing.Bitmap(100, 100);
				using (System.Drawing.Graphics gr = Graphics.FromImage(redImage)) {
					using (System.Drawing.SolidBrush redBrush = new System.Drawing.SolidBrush(redColor)) {
						gr.FillRectangle(redBrush, 0, 0, 100, 100);
					}
				}
				return redImage;
			}
			return base.LoadImage();
		}
	}
}
