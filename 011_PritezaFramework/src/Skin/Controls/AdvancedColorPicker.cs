using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Priteza.Datamodel.Tiles;
using Priteza.Framework.Skin.Controls.AdvancedPicker;

namespace Priteza.Framework.Skin.Controls
{
  /// <summary>
  /// Advanced color picker user control.
  /// </summary>
  public partial class AdvancedColorPicker : UserControl
  {
    /// <summary>
    /// Indicates whether filtering is on.
    /// </summary>
    bool m_isFilterOn;

    /// <summary>
    /// Palette control.
    /// </summary>
    PopupControl.Popup m_popup;

    /// <summary>
    /// Color picker palette user control.
    /// </summary>
    ColorPaletteControl m_colorPalette;

    /// <summary>
    /// Groups palette colors into color families.
    /// </summary>
    private readonly PritezaPaletteMapper m_pritezaPaletteMapper;

    /// <summary>
    /// Priteza palette
    /// </summary>
    private Palette m_pritezaPalette;

    /// <summary>
    /// Colors that should be indicated on palette.
    /// </summary>
    private List<int> m_paletteColors;

    /// <summary>
    /// Caption of the button.
    /// </summary>
    public string Caption
    {
      get
      {
        return m_labelCaption.Text;
      }
      set
      {
        m_labelCaption.Text = value;
      }
    }

    /// <summary>
    /// Label back color.
    /// </summary>
    public Color LabelBackColor
    {
      set
      {
        m_colorLabel.BackColor = value;
      }
      get
      {
        return m_colorLabel.BackColor;
      }
    }

    /// <summary>
    /// Indication whether filter is on.
    /// </summary>
    public bool IsFilterOn
    {
      get
      {
        return m_isFilterOn;
      }
      set
      {
        m_isFilterOn = value;
      }
    }

    /// <summary>
    /// Gets or sets palette colors.
    /// </summary>
    public List<int> PaletteColors
    {
      get
      {
        return m_paletteColors;
      }
      set
      {
        m_paletteColors = value;
      }
    }

    /// <summary>
    /// Advanced color picker ctor.
    /// </summary>
    public AdvancedColorPicker()
    {
      InitializeComponent();
      RestyleControl();  
      m_pritezaPaletteMapper = new PritezaPaletteMapper();
      m_panelComboboxContainer.BackColor = System.Drawing.Color.Transparent;
      Get.SkinManager.SkinThemeChanged += new System.EventHandler(this.DesignChanged);
    }

    /// <summary>
    /// Handles the design skin changed event.
    /// </summary>
    private void DesignChanged(object sender, System.EventArgs e)
    {
      RestyleControl();
    }

    /// <summary>
    /// Restyles control.
    /// </summary>
    void RestyleControl()
    {
      m_buttonReset.Icon = Get.SkinManager.GetIconById("Main\\arrow_reset.ico", 16);
      m_buttonReset.DisabledIcon = Get.SkinManager.GetIconById("Main\\arrow_do_s_.ico", 16);
      m_buttonOpenPalette.Icon = Get.SkinManager.GetIconById("Main\\comboDown.ico", 16);
    }

    /// <summary>
    /// Refreshes color palette.
    /// </summary>
    public void RefreshPalette(Priteza.Datamodel.Tiles.TileCollection selTiles)
    {
      // Before the palette has been opened once, m_colorPalette is null and this call throws.
      m_colorPalette.RefreshPalette(m_paletteColors, selTiles);
    }

    public event PaletteOpened PaletteOpened;

    /// <summary>
    /// Color button Click event handler.
    /// Palette is created on first open and closed on close event.
    /// </summary>
    private void OpenPalleteHandler(object sender, System.EventArgs e)
    {
      // The palette, the popup and their handlers are built on the first open and reused after
      // that, so PaletteColors and later theme changes do not rebuild the colour families.
      if (m_palette == null)
      {
        CreatePalette();
        m_colorPalette = new ColorPaletteControl(m_palette);
        m_colorPalette.OnSelectedEvent += new SelectedColorPassDelegate(this.OnSelectedHandler);
        m_popup = new PopupControl.Popup(m_colorPalette);
        m_popup.Closing += new ToolStripDropDownClosingEventHandler(Popup_Closing);

      }

      // Subscribers run before the popup shows, so they can call RefreshPalette on the control
      // that was just created.
      if (PaletteOpened != null)    
        PaletteOpened();

      // The popup is shown anchored to the inner controls panel.
      m_popup.Show(m_advancedPanelControls);
    }

    /// <summary>
    /// Palette close event handler.
    /// </summary>
    private void Popup_Closing(object sender, ToolStripDropDownClosingEventArgs e)
    {
      // Close m_colorPalette
      if (m_colorPalette != null)
        m_colorPalette.ClosePalette();
    }

    /// <summary>
    /// Colors changed event.
    /// </summary>
    public event ColorChanged ColorsChanged;

    /// <summary>
    /// Event is trigered whenever palette is closed and user has selected some color.
    /// </summary>
    private void OnSelectedHandler(
      List<TileSelectedColor> color, 
      Color LabelColor, 
      uint pixel)
    {
      // The popup is hidden before the label and reset button are updated and before ColorsChanged
      // is raised.
      m_popup.Hide();

      m_colorLabel.BackColor = LabelColor;
      m_isFilterOn = true;
      m_buttonReset.Visible = true;
      m_panelComboboxContainer.BackColor = System.Drawing.Color.Transparent;

      if (this.ColorsChanged != null)
        this.ColorsChanged(color, pixel);
    }

    /// <summary>
    /// Event is trigered whenever user clicks on reset color button.
    /// </summary>
    void ResetColorHandler(object sender, System.EventArgs e)
    {
      m_panelComboboxContainer.BackColor = System.Drawing.Color.Transparent;
      // A null colour list with pixel 0 tells ColorsChanged subscribers that the filter was
      // cleared.
      m_colorLabel.BackColor = Color.White;
      m_isFilterOn = false;
      m_buttonReset.Visible = false;

      //reset selection
      if (this.ColorsChanged != null)
        this.ColorsChanged(null, 0);      
    }

    private List<PaletteXaml> m_palette;

    /// <summary>
    /// Creates palette.
    /// </summary>
    private void CreatePalette()
    {
      m_pritezaPalette = Get.TileDBManager.PritezaPalette;
      PaletteXaml colorCollection = new PaletteXaml();
      foreach (PaletteColor color in m_pritezaPalette)
      {
        // FromArgb(int) takes the alpha from the top byte of ColorRgb, and then only R, G and B
        // are carried into the WPF colour, so the brush is always opaque.
        System.Drawing.Color c = System.Drawing.Color.FromArgb(color.ColorRgb);
        System.Windows.Media.Color mediaColor = System.Windows.Media
          .Color
          .FromRgb(c.R, c.G, c.B);

        colorCollection.Add(new PaletteColorXaml()
        {
          ColorRgb = color.ColorRgb,
          PaletteColorID = color.PaletteColorID,
          Color = new System.Windows.Media.SolidColorBrush(mediaColor)
        });
      }

      // The mapper adds to its own lists, so calling it a second time on the same instance would
      // duplicate every colour.
      m_palette = m_pritezaPaletteMapper.GetColors(colorCollection);

    }

    /// <summary>
    /// Keeps the open palette button next to the color label.
    /// </summary>
    private void AdvancedColorPicker_SizeChanged(object sender, System.EventArgs e)
    {
      // The 1 pixel overlap makes the button's edge share the label's border line.
      int x = m_colorLabel.Location.X + m_colorLabel.Width - 1;
      int y = m_colorLabel.Location.Y;
      m_buttonOpenPalette.Location = new Point(x, y);
    }

    /// <summary>
    /// Draws border of the color label.
    /// </summary>
    private void ColorLabel_Paint(object sender, PaintEventArgs e)
    {
      // This raises the picker's own OnPaint with the label's graphics, not the label's.
      base.OnPaint(e);
      ControlPaint.DrawBorder(e.Graphics, m_colorLabel.DisplayRectangle, ColorSchema.ButtonHoverColor, ButtonBorderStyle.Solid);
    }
  }
}
