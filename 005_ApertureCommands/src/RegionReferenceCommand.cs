using Priteza.Framework.Command;
using Priteza.Datamodel.Regions;

namespace ApertureCommands
{
  /// <summary>
  /// Отменяемая команда, хранящая регион и заполняемую область
  /// </summary>
  internal class RegionReferenceCommand : UndoCommand
  {
    protected Region region;
    protected FilledRegion filledRegion;
    private bool _isInBeginning;
    private int _insertionIndex;

    protected Region TargetRegion
    {
      get { return region; }
      set { region = value; }
    }

    protected FilledRegion TargetFilledRegion
    {
      get { return filledRegion; }
      set { filledRegion = value; }
    }
  }
}
