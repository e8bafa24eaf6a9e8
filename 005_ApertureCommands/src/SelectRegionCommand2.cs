using Priteza.Framework.Command;
using Priteza.Datamodel.Regions;
using Priteza.Framework.ModuleCommunications;

namespace ApertureCommands
{
  /// <summary>
  /// Отменяемая команда выбора текущего региона
  /// </summary>
  internal class SelectRegionCommand2 : UndoCommand
  {
    /// <summary>
    /// Регион, который становится текущим
    /// </summary>
    private Region _region;

    /// <summary>
    /// Конструктор
    /// </summary>
    /// <param name="parent">родительская команда</param>
    /// <param name="region">регион</param>
    public SelectRegionCommand2(Command parent, Region region) : base(parent)
    {
      _region = region;
      Considerable = false;
    }

    /// <summary>
    /// Делает регион текущим
    /// </summary>
    protected override Command DoCommand()
    {
      RegionCommands.CurrentRegion = _region;
      // Only the data aspect is invalidated, because selection does not change geometry.
      ChangeManager.Invalidate(RegionCommands.CurrentRegion.Surface, ChangeAspect.Data);
      return base.DoCommand();
    }
  }
}
