/*
 * Sorts palette colors into seventeen families by PaletteColorID, ten ids per family from 10-19
 * through 170-179, and returns the families as a list of groups in a fixed order. The groups and
 * the result list are readonly fields that GetColors fills, so every call appends to the same
 * objects.
 */
using System.Collections.Generic;
using Priteza.Framework.Skin.Controls.AdvancedPicker;

namespace Priteza.Framework.Skin.Controls
{
  /// <summary>
  /// Maps Priteza tile palette to selected palette.
  /// </summary>
  public class PritezaPaletteMapper : IMapper
  {
    /// <summary>
    /// Result list shared by all calls; GetColors returns this same instance each time.
    /// </summary>
    readonly List<PaletteXaml> m_colorPalette = new List<PaletteXaml>();

    /// <summary>
    /// One group per family; the field names label the groups, but only the id ranges in GetColors
    /// decide which colors go where.
    /// </summary>
    readonly PaletteXaml m_whiteGray = new PaletteXaml();
    readonly PaletteXaml m_black = new PaletteXaml();
    readonly PaletteXaml m_gray = new PaletteXaml();
    readonly PaletteXaml m_egyptianBlue = new PaletteXaml();
    readonly PaletteXaml m_purple = new PaletteXaml();
    readonly PaletteXaml m_red = new PaletteXaml();
    readonly PaletteXaml m_shinyViolet = new PaletteXaml();
    readonly PaletteXaml m_oldGloryBlue = new PaletteXaml();
    readonly PaletteXaml m_klenYellow = new PaletteXaml();
    readonly PaletteXaml m_golden = new PaletteXaml();
    readonly PaletteXaml m_pink = new PaletteXaml();
    readonly PaletteXaml m_sunShineYellow = new PaletteXaml();
    readonly PaletteXaml m_forestGreen = new PaletteXaml();
    readonly PaletteXaml m_teaGreen = new PaletteXaml();
    readonly PaletteXaml m_lightOrange = new PaletteXaml();
    readonly PaletteXaml m_oldMarigol = new PaletteXaml();
    readonly PaletteXaml m_orange = new PaletteXaml();

    /// <summary>
    /// Groups colors into color families by palette color id.
    /// </summary>
    public List<PaletteXaml> GetColors(PaletteXaml colors)
    {
      foreach (PaletteColorXaml color in colors)
      {
        uint id = color.PaletteColorID;
        // Ranges are tested in ascending tens, so id 63 lands in 60-69 and goes to m_red. Ids
        // below 10 or above 179 match no branch and are dropped.
        if (id >= 10 && id <= 19)
          m_whiteGray.Add(color);
        else if (id >= 20 && id <= 29)
          m_black.Add(color);
        else if (id >= 30 && id <= 39)
          m_gray.Add(color);
        else if (id >= 40 && id <= 49)
          m_egyptianBlue.Add(color);
        else if (id >= 50 && id <= 59)
          m_purple.Add(color);
        else if (id >= 60 && id <= 69)
          m_red.Add(color);
        else if (id >= 70 && id <= 79)
          m_shinyViolet.Add(color);
        else if (id >= 80 && id <= 89)
          m_oldGloryBlue.Add(color);
        else if (id >= 90 && id <= 99)
          m_klenYellow.Add(color);
        else if (id >= 100 && id <= 109)
          m_golden.Add(color);
        else if (id >= 110 && id <= 119)
          m_pink.Add(color);
        else if (id >= 120 && id <= 129)
          m_sunShineYellow.Add(color);
        else if (id >= 130 && id <= 139)
          m_forestGreen.Add(color);
        else if (id >= 140 && id <= 149)
          m_teaGreen.Add(color);
        else if (id >= 150 && id <= 159)
          m_lightOrange.Add(color);
        else if (id >= 160 && id <= 169)
          m_oldMarigol.Add(color);
        else if (id >= 170 && id <= 179)
          m_orange.Add(color);
      }

      // The order of these calls fixes the order of groups in the result, from the 10-19 group to
      // the 170-179 group. Empty groups are still added.
      AddColorToCollection(m_whiteGray);
      AddColorToCollection(m_black);
      AddColorToCollection(m_gray);
      AddColorToCollection(m_egyptianBlue);
      AddColorToCollection(m_purple);
      AddColorToCollection(m_red);
      AddColorToCollection(m_shinyViolet);
      AddColorToCollection(m_oldGloryBlue);
      AddColorToCollection(m_klenYellow);
      AddColorToCollection(m_golden);
      AddColorToCollection(m_pink);
      AddColorToCollection(m_sunShineYellow);
      AddColorToCollection(m_forestGreen);
      AddColorToCollection(m_teaGreen);
      AddColorToCollection(m_lightOrange);
      AddColorToCollection(m_oldMarigol);
      AddColorToCollection(m_orange);
      
      // Calling this again on the same instance adds the colors to the groups a second time and
      // appends the seventeen groups again. The color picker creates one mapper per control and
      // calls this only on the first palette open.
      return m_colorPalette;
    }

    /// <summary>
    /// Adds color to collection.
    /// </summary>
    private void AddColorToCollection(PaletteXaml collection)
    {
      m_colorPalette.Add(collection);
    }
  }
}
