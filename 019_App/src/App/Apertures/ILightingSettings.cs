namespace App.Apertures
{
  using System.Collections.Generic;
  using System.Drawing;

  using Priteza.Datamodel.Architect.Lights;
  using Priteza.Framework.Rendering;

  /// <summary>
  /// Interface defining photo lights rendering library interface
  /// </summary>
  public interface ILightingSettings
  {
    /// <summary>
    /// Specifies the renderer type to the rendering module
    /// </summary>
    PhotoTuningRendererTypes RendererType
    { get; set; }

    /// <summary>
    /// Fires whenever control light is changed
    /// </summary>
    event System.EventHandler EditedLightChanged;

    /// <summary>
    /// Gives access to the aggregated list of light properties
    /// </summary>
    List<ICommonLightPropertiesProvider> CommonLightProperties
    { get; set; }

    /// <summary>
    /// Takes an index, so callers pass a position rather than a raw sample count.
    /// </summary>
    void SetSampleCount(int index);

    /// <summary>
    /// Sets or reads whether the light is enabled or disabled
    /// </summary>
    void SetEnabledLight(bool enabled);

    /// <summary>
    /// Sets whether the light is visible in the scene.
    /// </summary>
    void SetVisible(bool visible);

    /// <summary>
    /// Sets light color
    /// </summary>
    void SetLightColor(Color color);

    void SetIntensity(double radius);

    /// <summary>
    /// Sets a collection of intensities to define IES shapes 
    /// seen  at different angles with 1 degree intervals
    /// </summary>
    void SetIesProfile(IesLightMap map);

    /// <summary>
    /// Puts the edited light back to its reset state.
    /// </summary>
    void ResetLight();

    /// <summary>
    /// Setters for the boolean flags on the edited light.
    /// </summary>
    void SetEnabled(bool v);
    void SetRecessed(bool v);
    void SetDimmable(bool v);

    /// <summary>
    /// Colour values are passed as System.Drawing.Color.
    /// </summary>
    void SetTint(Color color);

    void SetColorTemperature(double color);

    void SetPower(double innerRadius);

    void SetOuterRadius(double outerRadius);

    void SetFixed(bool v);
  }
}
