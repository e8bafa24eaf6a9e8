/*
 * Serves as the base for commands that act on one half of an aperture. Its default run invokes the
 * tile-grid fit command with false, and subclasses pass their own flag.
 */
using DralaVan;
using Priteza.Datamodel.Architect.Apertures;
using Priteza.Framework;

namespace ApertureCommands
{
  public partial class HalfApertureCommandBase : ApertureCommandBase
  {
    /// <summary>
    /// May be null; the fit command then receives null, and IsAvailable falls back to the current
    /// aperture.
    /// </summary>
    private HalfAperture halfAperture;

    protected void FitToTileGrid(bool value)
    {

      new ApertureFitCommand(CommandsStrings.FIT_TO_TILE_GRID, value, this.halfAperture).Invoke(true);
    }

    protected override void OnInitialize()
    {
      this.FitToTileGrid(false);
    }

    public HalfApertureCommandBase()
    {
    }

    public HalfApertureCommandBase(HalfAperture halfAperture)
      : this()
    {
      this.halfAperture = halfAperture;
    }

    public override bool IsAvailable
    {


      get
      {
        // Available only when the half's aperture, or failing that the current aperture, is of
        // type Opening.
        Aperture aperture = this.halfAperture == null ? (Aperture) null : this.halfAperture.Aperture;
        if (aperture == null)
        {
          aperture = Get.CurAperture;
          if (aperture == null)
            return false;
        }
        if (aperture.Type != ApertureTypes.Opening)
          return false;
        return true;
      }
    }
  }
}
