using System;

namespace ApertureEditor
{
  using ApertureDialogs;

  /// <summary>
  /// Interface common to controls which may obtain values from
  /// a single level table
  /// </summary>
  internal interface IPropertiesSource
  {
    /// <summary>
    /// Nullable, so callers can tell when no alignment is selected.
    /// </summary>
    Alignment? GetSelectedUnit();
    void Refresh();
    void Reset();
    event EventHandler PropertiesChanged;
    void Apply();
  }
}
