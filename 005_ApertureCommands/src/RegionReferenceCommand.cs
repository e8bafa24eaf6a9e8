using Priteza.Framework.Command;
using Priteza.Datamodel.Regions;
using Priteza.Framework.ModuleCommunications;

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

    /// <summary>
    /// Undo of taking the region out of the filled region: as its fill
    /// (<paramref name="isFill"/>), or from the list of cosmetic (technical) regions at the
    /// index.
    /// </summary>
    public RegionReferenceCommand(Command parent, Region region, FilledRegion filledRegion, bool isFill, int insertionIndex)
      : base(parent)
    {
      this.region = region;
      this.filledRegion = filledRegion;
      _isInBeginning = isFill;
      _insertionIndex = insertionIndex;
    }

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

    /// <summary>
    /// Puts the region back where it was taken from; redo removes it again.
    /// </summary>
    protected override Command DoCommand()
    {
      if (region != null && filledRegion != null)
      {
        if (_isInBeginning)
        {
          filledRegion.FillRegion = region;
        }
        else
        {
          RegionCollection regions = region is TechnicalRegion
            ? filledRegion.GetMainRegion().TechnicalRegions
            : filledRegion.CosmeticRegions;
          regions.Insert(System.Math.Min(System.Math.Max(_insertionIndex, 0), regions.Count), region);
        }
        ChangeManager.Invalidate(filledRegion.Surface, ChangeAspect.Regions);
      }
      return base.DoCommand();
    }
  }
}
