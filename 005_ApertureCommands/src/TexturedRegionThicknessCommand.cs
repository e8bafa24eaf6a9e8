using System;
using Priteza.Framework.Command;
using Priteza.Datamodel.Regions;
using Priteza.Framework.ModuleCommunications;
using Priteza.Framework.UI.Tools.Util;

namespace ApertureCommands
{
  /// <summary>
  /// Команда изменения ширины рисунка - <see cref="TexturedRegion"/>
  /// </summary>
  public class TexturedRegionThicknessCommand : RegionCommandBase3
  {
    private readonly TexturedRegion _texturedRegion;
    private readonly double _patternWidth;

    /// <summary>
    /// Конструктор команды изменения ширины рисунка - <see cref="TexturedRegion"/>
    /// </summary>
    /// <param name="description">Описание</param>
    /// <param name="texturedRegion">Текстурированная область</param>
    /// <param name="patternWidth">Ширина рисунка</param>
    public TexturedRegionThicknessCommand(string description, TexturedRegion texturedRegion, double patternWidth) : base(description)
    {
      _texturedRegion = texturedRegion;
      _patternWidth = patternWidth;
    }

    /// <summary>
    /// Метод, выполняющийся при вызове команды
    /// </summary>
    protected override Command DoCommand()
    {
      if (_texturedRegion == null) return DoNothing;
      // Differences under 0.1 count as no change, which avoids invalidating the surface for
      // rounding noise.
      if (Math.Abs(_texturedRegion.Thickness - _patternWidth) < 0.1) return DoNothing;
      var oldWidth = _texturedRegion.Thickness;
      _texturedRegion.Thickness = _patternWidth;      
      // The surface construction is invalidated so that the static view is rebuilt with the new
      // thickness.
      ChangeManager.Invalidate(_texturedRegion.Surface.Construction, ChangeAspect.Static);
      return new TexturedRegionThicknessCommand(Description, _texturedRegion, oldWidth);
    }
  }
}
