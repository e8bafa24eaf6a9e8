/*
 * Base for menu providers that build a primary and a secondary entry group on first request and
 * reuse them afterwards. BuildMenu combines whichever of the two exist and returns null when
 * neither does.
 */
using Priteza.Framework;
using Priteza.Framework.UI;

namespace ApertureCommands
{
    public abstract class MenuProviderBase
    {
        private EntryGroup _secondaryGroups;
        private EntryGroup _primaryGroups;
        protected virtual EntryGroup BuildPrimaryMenu(ViewModes mode)
        {
            return null;
        }
        protected virtual EntryGroup BuildSecondaryMenu(ViewModes mode)
        {
            return null;
        }
        public EntryGroup BuildMenu()
        {
            EntryGroup primaryGroups = GetPrimaryGroups();
            EntryGroup secondaryGroups = GetSecondaryGroups();
            EntryGroup returnFinalResult = new EntryGroup();
            if (primaryGroups != null)
            {
                returnFinalResult.Add(primaryGroups);
            }
            if (secondaryGroups != null)
            {
                returnFinalResult.Add(secondaryGroups);
            }
            if (returnFinalResult.Count > 0)
            {
                return returnFinalResult;
            }
            return null;
        }
        public EntryGroup GetPrimaryGroups()
        {
            // A null result is not cached, so a builder that returns null runs again on every
            // request. A non-null group is kept even if the view mode changes later.
            if (PrimaryGroups == null)
            {
                _primaryGroups = BuildPrimaryMenu(Get.UIManager.ViewMode);
            }
            return PrimaryGroups;
        }
        public EntryGroup GetSecondaryGroups()
        {
            // Same caching as the primary group: built on first request with the view mode at that
            // moment, and rebuilt only while the result is null.
            return _secondaryGroups ?? (_secondaryGroups = BuildSecondaryMenu(Get.UIManager.ViewMode));
        }
        private EntryGroup PrimaryGroups
        {
            get { return _primaryGroups; }
        }
    }
}
