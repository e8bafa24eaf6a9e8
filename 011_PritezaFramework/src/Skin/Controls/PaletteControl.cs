/*
 * Lays out the lines of a material palette in columns of rows and draws each row as a text caption
 * followed by colored swatches. Users pick a swatch with the mouse or through SelectMaterial,
 * which raises MaterialSelected. Assigning Palette (directly or through LoadPalette) or resizing
 * the control first recomputes the row height and then calls InvalidateControl. InvalidateControl
 * rebuilds the cached MaterialLines layout through ResolveMaterialLines. OnPaint, the mouse hit
 * tests and SelectMaterial all read that one cache, so anything that changes geometry must be
 * followed by InvalidateControl.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using Priteza.Datamodel.Materials;
using Priteza.Framework.Diagnostics;
using Priteza.Framework.Skin;
using Priteza.Framework.Skin.Controls;
using Priteza.Framework.XmlSerializers;

namespace Priteza.Framework.Skin.Controls
{
	public class PaletteControl : System.Windows.Forms.UserControl
	{
		#region MaterialSelectedDelegate

		public delegate void MaterialSelectedDelegate(RegionMaterial material);

		#endregion

		#region MaterialRectangle

		/// <summary>
		/// Pairs one material with the screen rectangle of its swatch and a flag telling the
		/// painter to draw the selection frame around it. The material may be null for a line that
		/// has no materials.
		/// </summary>
		private class MaterialRectangle
		{
			private readonly System.Drawing.Rectangle _rectangle;
			private readonly RegionMaterial _material;
			private bool _selected = false;

			public MaterialRectangle(RegionMaterial material, System.Drawing.Rectangle rectangle)
			{
				this._material  = material;
				this._rectangle = rectangle;
			}
			public System.Drawing.Rectangle Rectangle
			{
				get
				{
					return this._rectangle;
				}
			}

			public RegionMaterial Material
			{
				get
				{
					return this._material;
				}
			}

			public bool Selected
			{
				get
				{
					return _selected;
				}
				set
				{
					_selected = value;
				}
			}

			public bool Contains(System.Drawing.Point point)
			{
				return this.Rectangle.Contains(point);
			}
		}

		#endregion

		#region MaterialRectangleCollection

		/// <summary>
		/// Typed wrapper over CollectionBase holding the swatches of one row, with the main swatch
		/// at index 0 when the row is built by AddMaterialRectangle.
		/// </summary>
		private class MaterialRectangleCollection : CollectionBase
		{
			public int Add(MaterialRectangle region)
			{
				return this.InnerList.Add(region);
			}

			public MaterialRectangle this[int index]
			{
				get
				{
					return (MaterialRectangle)this.InnerList[index];
				}
			}
		}

		#endregion

		#region MateriaLineRectangle

		/// <summary>
		/// One laid-out palette row: the source MaterialLine, the row's full rectangle (caption
		/// plus swatches), and the swatch rectangles inside it.
		/// </summary>
		private class MateriaLineRectangle
		{
			private readonly MaterialLine _materialLine;
			private readonly System.Drawing.Rectangle _rectangle;
			private readonly MaterialRectangleCollection _materialRectangles = new MaterialRectangleCollection();

			public MateriaLineRectangle(MaterialLine line, System.Drawing.Rectangle rectangle)
			{
				this._materialLine = line;
				this._rectangle = rectangle;
			}

			public MaterialLine MaterialLine
			{
				get
				{
					return this._materialLine;
				}
			}

			public System.Drawing.Rectangle Rectangle
			{
				get
				{
					return this._rectangle;
				}
			}

			public MaterialRectangleCollection MaterialRectangles
			{
				get
				{
					return this._materialRectangles;
				}
			}
		}

		#endregion

		#region MateriaLineRectangleCollection

		/// <summary>
		/// Typed wrapper over CollectionBase holding every laid-out row in the order
		/// ResolveMaterialLines adds them.
		/// </summary>
		private class MateriaLineRectangleCollection : CollectionBase
		{
			public int Add(MateriaLineRectangle materialLineRectangle)
			{
				return this.InnerList.Add(materialLineRectangle);
			}

			public MateriaLineRectangle this[int index]
			{
				get
				{
					return (MateriaLineRectangle)this.InnerList[index];
				}
			}

			/// <summary>
			/// Hides CollectionBase.Clear and empties InnerList directly, so the OnClear and
			/// OnClearComplete hooks are not invoked.
			/// </summary>
			public new void Clear()
			{
				this.InnerList.Clear();
			}
		}

		#endregion

		private System.ComponentModel.IContainer components = null;
		/// <summary>
		/// Pixel inset kept on every side of a swatch inside its row slot.
		/// </summary>
		private readonly int _SelectionSize = 1;
		private MaterialPalette _palette = null;
		private int _verticalSpacing = 10;
		private int _horizontalSpacing = 4;
		private int _lineHeight = 40;
		/// <summary>
		/// Fallback row height used by UpdateLineHeight when the computed height is zero or
		/// negative.
		/// </summary>
		private readonly int _minimumLineHeight = 10;
		private Pen _linePen = new Pen(Color.Blue, 1);
		/// <summary>
		/// Fraction of a row's width that holds the caption; swatches fill the rest.
		/// </summary>
		private float _lineCaptionPartWidth = 0.4f;
		private StringFormat _stringFormat = null;
		private MaterialRectangle _selectedRegion;
		private Font _lineCaptionFont = Get.SkinManager.DefaultFont;
		private int _columnCount = 3;
		private readonly Cursor _materialCursor = Cursors.Hand;
		/// <summary>
		/// Layout cache that painting and hit testing read; ResolveMaterialLines rebuilds it.
		/// </summary>
		private readonly MateriaLineRectangleCollection _materialLines = new MateriaLineRectangleCollection();
		private readonly Pen _selectionFrame = new Pen(ColorSchema.FontColor, 2);

		public PaletteControl()
		{
			InitializeComponent();

			// Double buffering, user painting and painting only in WM_PAINT together let OnPaint
			// draw the whole control without a separate background erase.
			this.SetStyle(ControlStyles.DoubleBuffer, true);
			this.SetStyle(ControlStyles.UserPaint, true);
			this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
		}

		private int SelectionSize
		{
			get
			{
				return this._SelectionSize;
			}
		}

		private Cursor MaterialCursor
		{
			get
			{
				return this._materialCursor;
			}
		}

		private MateriaLineRectangleCollection MaterialLines
		{
			get
			{
				return this._materialLines;
			}
		}

		public MaterialPalette Palette
		{
			get
			{
				return this._palette;
			}
			// Assigning the same reference does nothing. ColumnCount is set before
			// UpdateLineHeight because the row height depends on lines per column. For example, 41
			// lines gives 6 columns and 40 gives 3. A null palette keeps the current column count,
			// and InvalidateControl then empties the layout.
			set
			{
				if (!ReferenceEquals(this._palette, value))
				{
					this._palette = value;
					if (value != null)
						this.ColumnCount = (value.MaterialLines.Count > 40) ? 6 : 3;
					this.UpdateLineHeight();
					this.InvalidateControl();
				}
			}
		}

		public int ColumnCount
		{
			get
			{
				return this._columnCount;
			}
			// Changing this, or the spacing, height, pen or font properties below, does not
			// relayout or repaint by itself; call InvalidateControl afterwards.
			set
			{
				if (value <= 0)
				{
					throw new ArgumentOutOfRangeException("value", @"Count should be greater than 0");
				}
				if (this._columnCount != value)
				{
					this._columnCount = value;
				}
			}
		}

		public int VerticalSpacing
		{
			get
			{
				return this._verticalSpacing;
			}
			set
			{
				if (value < 0)
				{
					throw new ArgumentOutOfRangeException("value", @"Spacing should be greater or equal than 0");
				}
				if (this._verticalSpacing != value)
				{
					this._verticalSpacing = value;
				}
			}
		}

		public int HorizonalSpacing
		{
			get
			{
				return this._horizontalSpacing;
			}
			set
			{
				if (value < 0)
				{
					throw new ArgumentOutOfRangeException("value", @"Spacing should be greater or equal than 0");
				}
				if (this._horizontalSpacing != value)
				{
					this._horizontalSpacing = value;
				}
			}
		}

		public int LineHeight
		{
			get
			{
				return this._lineHeight;
			}
			// Only zero and negative values are rejected, although the message mentions 3 pixels.
			set
			{
				if (value <= 0)
				{
					throw new ArgumentOutOfRangeException("value", @"Height should be greater than 3 pixels");
				}
				if (this._lineHeight != value)
				{
					this._lineHeight = value;
				}
			}
		}

		private int MinimumLineHeight
		{
			get
			{
				return this._minimumLineHeight;
			}
		}

		public Pen LinePen
		{
			get
			{
				return this._linePen;
			}
			set
			{
				if (!ReferenceEquals(this._linePen, value))
				{
					this._linePen = value;
				}
			}
		}

		public float LineCaptionPartWidth
		{
			get
			{
				return this._lineCaptionPartWidth;
			}
			set
			{
				if ((value <= 0) || (value >= 1))
				{
					throw new ArgumentOutOfRangeException("value", @"Value should be greater than 0 and less than 1");
				}
				if (this._lineCaptionPartWidth != value)
				{
					this._lineCaptionPartWidth = value;
				}
			}
		}

		public StringFormat LineCaptionStringFormat
		{
			// Created lazily on first read and then cached for every caption drawn.
			get
			{
				return this._stringFormat ?? (this._stringFormat = GetLineCaptionStringFormat());
			}
			set
			{
				if (!ReferenceEquals(this._stringFormat, value))
				{
					this._stringFormat = value;
				}
			}
		}

		public Font LineCaptionFont
		{
			get
			{
				return this._lineCaptionFont;
			}
			set
			{
				if (value == null)
				{
					throw new ArgumentNullException("value");
				}
				if (!ReferenceEquals(this._lineCaptionFont, value))
				{
					this._lineCaptionFont = value;
				}
			}
		}

		private Pen SelectionFrameRectanglePen
		{
			get
			{
				return this._selectionFrame;
			}
		}

		private MaterialRectangle SelectedRegion
		{
			get
			{
				return this._selectedRegion;
			}
			// Clears the flag on the previous swatch before flagging the new one, so at most one
			// swatch tracked here is marked selected.
			set
			{
				if (this._selectedRegion != null)
					this._selectedRegion.Selected = false;

				this._selectedRegion = value;
				this._selectedRegion.Selected = true;
			}
		}

		public event MaterialSelectedDelegate MaterialSelected;

		protected override void OnPaint(System.Windows.Forms.PaintEventArgs pe)
		{
			base.OnPaint(pe);
			this.DrawControlBackground(pe.Graphics);
		}

		/// <summary>
		/// Switches to the hand cursor while the pointer is over any laid-out swatch rectangle.
		/// </summary>
		protected override void OnMouseMove(System.Windows.Forms.MouseEventArgs e)
		{
			base.OnMouseMove(e);
			bool isMaterialFound = FindMaterialRegion(e.Location) != null;
			this.SetMouseCursor(isMaterialFound);
		}

		protected override void OnMouseClick(System.Windows.Forms.MouseEventArgs e)
		{
			base.OnMouseClick(e);
			MaterialRectangle region = FindMaterialRegion(e.Location);
			// Swatches with a null material are not selectable by clicking.
			if ((region != null) && (region.Material != null))
			{
				this.SelectMaterialRegion(region);
			}
		}

		private void DrawControlBackground(System.Drawing.Graphics graphics)
		{
			foreach (MateriaLineRectangle materialLine in MaterialLines)
			{
				DrawMaterialLineRectangle(materialLine, graphics);
			}
		}

		/// <summary>
		/// Paints the row background first, then the caption, then the swatches, so swatches and
		/// selection frames end up on top.
		/// </summary>
		private void DrawMaterialLineRectangle(MateriaLineRectangle lineRectangle, Graphics graphics)
		{
			DrawMaterialLineRectangleBackgrond(graphics, lineRectangle.Rectangle);
			DrawMaterialLine(lineRectangle.MaterialLine, graphics, lineRectangle.Rectangle);
			foreach (MaterialRectangle materialRectangle in lineRectangle.MaterialRectangles)
			{
				DrawMaterialRectangle(materialRectangle, graphics);
			}
		}

		private void DrawMaterialRectangle(MaterialRectangle materialRectangle, Graphics graphics)
		{
			if (materialRectangle.Material != null)
			{
				// The swatch is filled with the material's Diffuse color. The 2-pixel frame is
				// drawn on the swatch's edges, and the 1-pixel inset keeps part of it inside the
				// row slot.
				using (Brush brush = new SolidBrush(materialRectangle.Material.Diffuse))
				{
					graphics.FillRectangle(brush, materialRectangle.Rectangle);
					if (materialRectangle.Selected)
					{
						graphics.DrawRectangle(this.SelectionFrameRectanglePen, materialRectangle.Rectangle);
					}
				}
			}
		}

		private void DrawMaterialLineRectangleBackgrond(Graphics graphics, System.Drawing.Rectangle rectangle)
		{
			using (Brush brush = new SolidBrush(ColorSchema.PanelBackgroundColor))
			{
				graphics.FillRectangle(brush, rectangle);
			}
		}

		private void DrawMaterialLine(MaterialLine materialLine, Graphics graphics, System.Drawing.Rectangle rectangle)
		{
			// The caption box uses the same truncated width that GetMainLineRectangle uses, so the
			// text ends where the first swatch begins. The text is centered and trimmed with an
			// ellipsis.
			int captionWidth = (int)(rectangle.Width * this.LineCaptionPartWidth);
			System.Drawing.Rectangle captionRectangle = new System.Drawing.Rectangle(rectangle.X, rectangle.Y, captionWidth, LineHeight);
			string caption = GetLineCaption(materialLine);
			using (SolidBrush brush = new SolidBrush(ColorSchema.FontColor))
				graphics.DrawString(caption, this.LineCaptionFont, brush, captionRectangle, this.LineCaptionStringFormat);
		}

		/// <summary>
		/// Splits lines column by column. Each column gets GetLinesPerColumn lines, and the last
		/// column takes whatever remains. For example, 10 lines in 3 columns gives 4 per column:
		/// indices 0-3, 4-7 and 8-9. Every pass creates new MaterialRectangle objects, each with
		/// Selected false.
		/// </summary>
		private void ResolveMaterialLines()
		{
			this.MaterialLines.Clear();
			if (Palette != null && Palette.MaterialLines.Count > 0)
			{
				int linesPerColumn = this.GetLinesPerColumn();
				for (int i = 0; i < this.ColumnCount; i++)
				{
					int end = (i + 1) * linesPerColumn;
					if (i == this.ColumnCount - 1)
					{
						end = Palette.MaterialLines.Count;
					}
					for (int j = i * linesPerColumn; j < end; j++)
					{
						System.Drawing.Rectangle rectangle = GetMaterialLineRectangle(Palette.MaterialLines[j]);
						this.AddMaterialRectangle(Palette.MaterialLines[j], rectangle);
					}
				}
			}
		}

		private void AddMaterialRectangle(MaterialLine line, System.Drawing.Rectangle rectangle)
		{
			// A line whose Materials is null gets no row at all. The position of every other line
			// is computed from its palette index, so it keeps its slot.
			if (line.Materials != null)
			{
				MateriaLineRectangle lineRectangle = new MateriaLineRectangle(line, rectangle);
				MaterialRectangle mainRectangle  = GetMainLineRectangle(line, rectangle);
				lineRectangle.MaterialRectangles.Add(mainRectangle);
				AddAdditionalMaterialNameRectangles(lineRectangle, rectangle);
				this.MaterialLines.Add(lineRectangle);
			}
		}

		private MaterialRectangle GetMainLineRectangle(MaterialLine line, System.Drawing.Rectangle rectangle)
		{
			// With no materials, the placeholder gets Rectangle.Empty, which Contains never
			// matches, and DrawMaterialRectangle skips it because its material is null.
			if (line.Materials.Count == 0)
			{
				return new MaterialRectangle(null, System.Drawing.Rectangle.Empty);
			}
			int captionWidth = (int)(rectangle.Width * this.LineCaptionPartWidth);

			RegionMaterial material = line.Materials[0];

			// The main swatch is a square the height of the row, minus the inset on both sides. If
			// it is the only material, it stretches across the whole non-caption width. For
			// example, a 264-pixel row with 32-pixel lines gives a caption width of 105 and a
			// 30x30 swatch at x+106. As the only material, the swatch is 157 wide.
			int width = LineHeight - 2 * _SelectionSize;
			int height = LineHeight - 2 * _SelectionSize;
			if (line.Materials.Count == 1)
			{
				width = rectangle.Width - captionWidth - 2 * _SelectionSize;
			}
			System.Drawing.Rectangle materialRectangle = new System.Drawing.Rectangle(rectangle.X + captionWidth + _SelectionSize, rectangle.Y + _SelectionSize, width, height);
			return new MaterialRectangle(material, materialRectangle);
		}

		private void AddAdditionalMaterialNameRectangles(MateriaLineRectangle lineRectangle, System.Drawing.Rectangle areaRectangle)
		{
			if (lineRectangle.MaterialLine.Materials.Count > 1)
			{
				// The extra swatches start after the caption and one row-height square, and they
				// share the remaining width equally. For example, a row at x=0 that is 264 wide,
				// with LineHeight 32 and 3 materials, starts at 137. Each swatch slot is then
				// (264-137)/2=63 wide, and the swatches sit at 138 and 201, each 61 wide.
				int start = (int)(areaRectangle.X + LineCaptionPartWidth * areaRectangle.Width + LineHeight);
				int y = areaRectangle.Y;
				int width = (areaRectangle.Right - start) / (lineRectangle.MaterialLine.Materials.Count - 1);

				for (int i = 1; i < lineRectangle.MaterialLine.Materials.Count; i++)
				{
					RegionMaterial material = lineRectangle.MaterialLine.Materials[i];
					var rectangle = new System.Drawing.Rectangle(start + (i - 1) * width + _SelectionSize, y + _SelectionSize, width - 2 * _SelectionSize, LineHeight - 2 * _SelectionSize);
					var materialRectangle = new MaterialRectangle(material, rectangle);
					lineRectangle.MaterialRectangles.Add(materialRectangle);
				}
			}
		}

		/// <summary>
		/// A missing file is ignored silently. Read or rename failures go to ErrorManager instead
		/// of propagating. Assigning Palette performs the layout before the names are localized,
		/// but captions read the names at paint time.
		/// </summary>
		public void LoadPalette(string fileName)
		{
			if (File.Exists(fileName))
			{
				try
				{
					Palette = MaterialPaletteXmlSerializer.ReadMaterialPalette(fileName);
					RenameMaterialsAccordingToLocalization(Palette);
				}
				catch (System.Exception err)
				{
					ErrorManager.Report("PaletteControl::LoadPalette", "", err, "", true);
				}
			}
		}

		/// <summary>
		/// Rebuilds the layout cache and then schedules a repaint; rebuilding must come first
		/// because OnPaint draws only from the cache.
		/// </summary>
		public void InvalidateControl()
		{
			ResolveMaterialLines();
			Invalidate();
		}

		private void SetMouseCursor(bool materialRegionFound)
		{
			if (materialRegionFound)
			{
				// Assigns the cursor only when it differs, so moving the mouse over the same kind
				// of area does not reassign the cursor.
				if (Cursor != MaterialCursor)
					Cursor = MaterialCursor;
			}
			else
				if (Cursor != Cursors.Arrow)
					Cursor = Cursors.Arrow;
		}

		/// <summary>
		/// Returns the first match in row order and then swatch order, or null when the point is
		/// over a caption, a gap or empty space.
		/// </summary>
		private MaterialRectangle FindMaterialRegion(System.Drawing.Point point)
		{
			foreach (MateriaLineRectangle line in MaterialLines)
				foreach (MaterialRectangle region in line.MaterialRectangles)
					if (region.Contains(point))
						return region;

			return null;
		}

		private static RegionMaterial GetMainMaterial(MaterialLine materialLine)
		{
			if (materialLine != null && materialLine.Materials != null && materialLine.Materials.Count > 0)
			{
				return materialLine.Materials[0];
			}
			return null;
		}

		private static string GetLineCaption(MaterialLine materialLine)
		{
			RegionMaterial mainMaterial = GetMainMaterial(materialLine);
			if ((mainMaterial != null) && (mainMaterial.Name != null))
			{
				string orderNumber = string.Empty;
				// Appends the order number only when it is non-empty; for example, Name "Ruby"
				// with OrderNumber "12" gives "Ruby #12". A line with no usable main material gets
				// an empty caption.
				if (mainMaterial.Details.OrderNumber != string.Empty)
				{
					orderNumber = " #" + mainMaterial.Details.OrderNumber;
				}
				return mainMaterial.Name + orderNumber;
			}
			return string.Empty;
		}

		private static StringFormat GetLineCaptionStringFormat()
		{
			var format = new System.Drawing.StringFormat
			             	{
			             		Alignment = StringAlignment.Center,
			             		LineAlignment = StringAlignment.Center,
			             		Trimming = StringTrimming.EllipsisCharacter
			             	};
			return format;
		}

		private int GetLinesPerColumn()
		{
			if (Palette != null && Palette.MaterialLines != null)
			{
				// Ceiling division, never below 1. For example, 10 lines in 3 columns gives
				// (10+2)/3=4, and 2 lines in 3 columns gives 1.
				return Math.Max((Palette.MaterialLines.Count + ColumnCount - 1)/ColumnCount, 1);
			}
			return 1;
		}

		private System.Drawing.Rectangle GetMaterialLineRectangle(MaterialLine materialLine)
		{
			int lineIndex = Palette.MaterialLines.IndexOf(materialLine);
			int linesPerColumn = GetLinesPerColumn();
			int column = lineIndex / linesPerColumn;
			int columnWidth = GetColumnWidth();

			int x = column * (columnWidth + VerticalSpacing);
			int y = (lineIndex - column * linesPerColumn) * (LineHeight + HorizonalSpacing);

			return new System.Drawing.Rectangle(x, y, columnWidth, LineHeight);
		}

		private int GetColumnWidth()
		{
			// The control width minus the gaps between columns, split evenly. For example,
			// (813-2*10)/3=264, with integer division dropping the remainder.
			return (Width - (ColumnCount - 1) * VerticalSpacing) / ColumnCount;
		}

		private int GetLineHeight()
		{
			int linesPerColumn = GetLinesPerColumn();
			// Reserves a row gap above, between and below the rows. For example, a height of 150
			// with 4 lines per column and a gap of 4 gives (150-20)/4=32.
			return (Height - HorizonalSpacing * (linesPerColumn + 1)) / linesPerColumn;
		}

		private void UpdateLineHeight()
		{
			int height = GetLineHeight();
			if (height <= 0)
			{
				LineHeight = MinimumLineHeight;
			}
			else
			{
				LineHeight = height;
			}
		}

		public void SelectMaterial(int lineIndex, int materialIndex)
		{
			// Indexes refer to the laid-out rows in MaterialLines, not to Palette.MaterialLines. A
			// line skipped for having null Materials shifts the later indexes.
			if (lineIndex < 0 || lineIndex >= this.MaterialLines.Count)
			{
				throw new ArgumentOutOfRangeException(@"lineIndex");
			}
			if (materialIndex < 0 || materialIndex >= MaterialLines[lineIndex].MaterialRectangles.Count)
			{
				throw new ArgumentOutOfRangeException(@"materialIndex");
			}

			SelectMaterialRegion(this.MaterialLines[lineIndex].MaterialRectangles[materialIndex]);
		}

		/// <summary>
		/// Marks the new swatch as selected and calls Update to repaint right away, before raising
		/// MaterialSelected. Unlike a mouse click, this path also accepts a swatch whose material
		/// is null.
		/// </summary>
		private void SelectMaterialRegion(MaterialRectangle region)
		{
			var r = new System.Drawing.Region();

			if (this.SelectedRegion!=null)
			{
				r.Union(this.SelectedRegion.Rectangle);
			}

			this.SelectedRegion = region;
			r.Union(this.SelectedRegion.Rectangle);
			this.Invalidate(r);
			this.Update();

			if (MaterialSelected != null)
			{
				MaterialSelected(region.Material);
			}
		}

		private static void RenameMaterialsAccordingToLocalization(MaterialPalette palette)
		{
			// Replaces each material's name in place inside the loaded palette, so the localized
			// names persist in the palette objects.
			foreach (MaterialLine line in palette.MaterialLines)
				foreach (Material material in line.Materials)
				{
					material.Name = RenameMaterialAccordingToLocalization(material.Name);
				}
		}

		private static string RenameMaterialAccordingToLocalization(string oldName)
		{
			// The match ignores case through the invariant upper-case form of the name; any name
			// not listed is returned unchanged.
			switch (oldName.ToUpper(CultureInfo.InvariantCulture))
			{
				case "TERRACOTTA": return ExtractActualName(FrameworkStrings.VALVAREL_TERRACOTTA);
				case "RUBY": return ExtractActualName(FrameworkStrings.VALVAREL_RUBY);
				case "GOLDEN YELLOW": return ExtractActualName(FrameworkStrings.VALVAREL_GOLDEN_YELLOW);
				case "OCHRE": return ExtractActualName(FrameworkStrings.VALVAREL_OCHRE);
				case "TANGERINE": return ExtractActualName(FrameworkStrings.VALVAREL_TANGERINE);
				case "CORAL": return ExtractActualName(FrameworkStrings.VALVAREL_CORAL);
				case "AQUAMARINE": return ExtractActualName(FrameworkStrings.VALVAREL_AQUAMARINE);
				case "PIGEON-BLUE": return ExtractActualName(FrameworkStrings.VALVAREL_PIGEON_BLUE);
				case "TOBACCO": return ExtractActualName(FrameworkStrings.VALVAREL_TOBACCO);
				case "NUTMEG": return ExtractActualName(FrameworkStrings.VALVAREL_NUTMEG);
				case "ANTHRACITE": return ExtractActualName(FrameworkStrings.VALVAREL_ANTHRACITE);
				case "TERRA": return ExtractActualName(FrameworkStrings.VALVAREL_TERRA);
				case "APRICOT": return ExtractActualName(FrameworkStrings.VALVAREL_APRICOT);
				case "BORDEAUX": return ExtractActualName(FrameworkStrings.VALVAREL_BORDEAUX);
				case "MINT": return ExtractActualName(FrameworkStrings.VALVAREL_MINT);
				case "UMBRA": return ExtractActualName(FrameworkStrings.VALVAREL_UMBRA);
				case "WHITE": return ExtractActualName(FrameworkStrings.VALVAREL_WHITE);
				case "SIENA": return ExtractActualName(FrameworkStrings.VALVAREL_SIENA);
				case "AZURO": return ExtractActualName(FrameworkStrings.VALVAREL_AZURO);
				case "MELBA": return ExtractActualName(FrameworkStrings.VALVAREL_MELBA);
				case "CAPRI": return ExtractActualName(FrameworkStrings.VALVAREL_CAPRI);
				case "ROSSO": return ExtractActualName(FrameworkStrings.VALVAREL_ROSSO);
				case "BAHAMA": return ExtractActualName(FrameworkStrings.VALVAREL_BAHAMA);
				case "RESEDA": return ExtractActualName(FrameworkStrings.VALVAREL_RESEDA);
				case "SAHARA": return ExtractActualName(FrameworkStrings.VALVAREL_SAHARA);
				case "MALAGA": return ExtractActualName(FrameworkStrings.VALVAREL_MALAGA);
				default: return oldName;
			}
		}

		private static string ExtractActualName(string localizedName)
		{
			// Keeps the text after the first colon, trimmed; for example, "Key: Value" gives
			// "Value". Text without a colon is returned as is.
			int index = localizedName.IndexOf(":");
			if (index == -1)
			{
				return localizedName;
			}
			return localizedName.Substring(index + 1).Trim();
		}

		/// <summary>
		/// Resizing changes both the column width and the row height, so the row height is
		/// recomputed before the layout is rebuilt.
		/// </summary>
		protected override void OnResize(System.EventArgs e)
		{
			base.OnResize(e);
			UpdateLineHeight();
			InvalidateControl();
		}

		#region Dispose

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Only the designer container is disposed here.
			if( disposing )
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#endregion

		#region Component Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.SuspendLayout();

			this.Name = "PaletteControl";
			this.Size = new System.Drawing.Size(813, 150);
			this.ResumeLayout(false);
		}
		#endregion
	}
}
