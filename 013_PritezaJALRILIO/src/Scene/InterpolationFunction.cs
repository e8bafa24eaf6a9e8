namespace Priteza.JALRILIO.Scene
{
    /// <summary>Interpolation function class.</summary>
    /// <param name="currentValue">Current value of interpolation parameter.</param>
    /// <returns>New value of interpolation parameter. Should be in [0, 1].</returns>
    public delegate float InterpolationFunction(float currentValue);
}
