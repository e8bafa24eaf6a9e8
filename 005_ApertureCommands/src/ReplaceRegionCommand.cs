/*
 * Swaps one region for another inside its parent and returns the reverse swap as its undo. If the
 * region is among the parent's cosmetic regions, it is replaced at its index. Otherwise a filled
 * parent takes the new region as its fill region. Execute runs DoCommand directly and hands back
 * that reverse command.
 */
namespace ApertureCommands
{
    using System;

    using Priteza.Datamodel.Regions;
    using Priteza.Framework.Command;
    using Priteza.Framework.ModuleCommunications;

    /// <summary>
    /// Команда для заміни регіону.
    /// </summary>
    public sealed class ReplaceRegionCommand : RegionCommandBase3
    {
        /// <summary>
        /// Конструктор.
        /// </summary>
        /// <param name="description">
        /// Опис.
        /// </param>
        /// <param name="regionToReplace">
        /// Регіон, що замінюеться.
        /// </param>
        /// <param name="newRegion">
        /// Новий регіон.
        /// </param>
        public ReplaceRegionCommand(string description, Region regionToReplace, Region newRegion)
            : base(description)
        {
            this.RegionToReplace = regionToReplace;
            this.NewRegion = newRegion;
        }

        /// <summary>
        /// Регіон, що замінюється.
        /// </summary>
        private Region RegionToReplace
        {
            get;
            set;
        }

        /// <summary>
        /// Новий регіон.
        /// </summary>
        private Region NewRegion
        {
            get;
            set;
        }

        /// <summary>
        /// Головна логіка команди.
        /// </summary>
        /// <returns>
        /// Команда.
        /// </returns>
        protected override Command DoCommand()
        {
            ContainerRegion parent = this.RegionToReplace.ParentRegion;

            // Removing and then inserting at the same index keeps the order of the other regions,
            // so replacing b in [a, b, c] gives [a, new, c].
            int ind = this.RegionToReplace.ParentRegion.CosmeticRegions.IndexOf(this.RegionToReplace);
            if (ind >= 0)
            {
                parent.CosmeticRegions.RemoveAt(ind);
                parent.CosmeticRegions.Insert(ind, this.NewRegion);
            }
            else
            {
                // A region missing from the cosmetic list is treated as the fill region of a
                // filled parent. Any other kind of parent is left unchanged.
                FilledRegion filledRegion = parent as FilledRegion;
                if (filledRegion != null)
                {
                    filledRegion.FillRegion = this.NewRegion;     
                }
                else
                {
                    return DoNothing;
                }
            }

            if (this.NewRegion.Surface != null)
            {
                ChangeManager.Invalidate(this.NewRegion.Surface, ChangeAspect.Everything);
            }
            
            // Swapping the two arguments makes the undo put the old region back, either in the
            // same slot or as the fill region again.
            return new ReplaceRegionCommand(this.Description, this.NewRegion, this.RegionToReplace);
        }

        /// <summary>
        /// Виконує команду.
        /// </summary>
        /// <returns>
        /// Команда.
        /// </returns>
        public Command Execute()
        {
            return this.DoCommand();
        }
    }
}
