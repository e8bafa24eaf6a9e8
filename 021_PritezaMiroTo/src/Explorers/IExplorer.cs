using System;
using WPFControls.Explorers;

namespace Priteza.MiroTo.Explorers
{
    /// <summary>
    /// Common contract for explorers, identified by their ExplorerType.
    /// </summary>
    interface IExplorer
    {
        ExplorerType Type { get; }

        /// <summary>
        /// Show explorer in explorer group
        /// So explorer and his panel is visible
        /// </summary>
        void ShowExplorer();

        /// <summary>
        /// Hide explorer in explorer group
        /// So explorer and his panel is hidden
        /// </summary>
        void HideExplorer();

        /// <summary>
        /// Defines if explorer is shown within the form and is an child control
        /// Or if is shown in an external form or window
        /// </summary>
        void SetExplorerInForm(bool value);
    }
}
