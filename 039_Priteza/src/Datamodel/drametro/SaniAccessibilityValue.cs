/*
 * An immutable pair of clearance values, front first and flank second, that DrametroManager uses
 * to size the area kept free around a sanitary object.
 */
namespace Priteza.Datamodel.drametro
{
  public struct SaniAccessibilityValue
  {
    private readonly double m_frontAccessibility;
    private readonly double m_flankAccessibility;

    public SaniAccessibilityValue(double front, double flank)
    {
      m_frontAccessibility = front;
      m_flankAccessibility = flank;
    }
    public double FrontAccessibility
    {
      get
      {
        return m_frontAccessibility;
      }
    }
    public double FlankAccessibility
    {
      get
      {
        return m_flankAccessibility;
      }
    }
  }
}
