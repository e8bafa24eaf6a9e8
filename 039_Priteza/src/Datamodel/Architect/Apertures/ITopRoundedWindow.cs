/*
 * Exposes the adjustable height of a window's rounded top part.
 */
namespace Priteza.Datamodel.Architect.Apertures
{
  public interface ITopRoundedWindow
  {
    double RoundedPartHeight { get; set; }
  }
}
