/*
 * Copies the current label or output symbol to the framework clipboard. IsAvailable and
 * GetCopyForClipboard both read the current draft element, and the type test in
 * CanCopySelectedElement decides which element types ever reach copying. Each supported type gets
 * its own overload that adjusts the copy before wrapping it in ClipboardData.
 */
using System;
using Priteza.Datamodel.DraftElements;
using Priteza.Datamodel.DraftElements.Labels;
using Priteza.Datamodel.DraftElements.OutputSymbols;
using Priteza.Framework.Clipboard;
using Priteza.Framework.UI.Tools;

namespace ApertureCommands
{
    /// <summary>
    /// Команда "Сделать копию". Поддерживает только редактор чертежа.
    /// </summary>
    public class ClipboardCopyCommand : DraftElementCommandBase
    {
        #region Properties

        /// <summary>
        /// Этот флаг сообщает, что команду можно выполнять.
        /// </summary>
        public override bool IsAvailable
        {
            get
            {
                return CanCopySelectedElement();
            }
        }

        #endregion Properties

        #region Public methods

        private static bool CanCopySelectedElement()
        {
            // Only Label and OutputSymbol are copyable; null or any other type makes the command
            // unavailable.
            DraftElement draftElement = DraftElementCommander.GetCurrentDraftElement();
            if (draftElement == null)
            {
                return false;
            }
            if (draftElement is Label) return true;
            if (draftElement is OutputSymbol) return true;
            return false;
        }

        #endregion Public methods

        #region Protected methods

        protected override void OnInitialize()
        {
            Priteza.Framework.Clipboard.Clipboard.SetData(GetCopyForClipboard());
        }

        private IClipboardData GetCopyForClipboard()
        {
            DraftElement selectedElement = DraftElementCommander.GetCurrentDraftElement();
            // OutputSymbol is tested before Label. Types outside these two throw, which
            // IsAvailable is meant to prevent.
            if (selectedElement is OutputSymbol)
            {
                return GetDataForClipboard((OutputSymbol)selectedElement);
            }
            if (selectedElement is Label)
            {
                return GetDataForClipboard((Label)selectedElement);
            }
            throw new NotImplementedException();
        }

        private IClipboardData GetDataForClipboard(Label label)
        {
            // The copy is changed and the original label stays as it is.
            Label labelCopy = (Label)label.Copy(null);
            // Text bounds are multiplied by the tool scale; for example, width 40 with Scale 2
            // becomes 80.
            labelCopy.TextBounds.Width *= BaseDraftElementTool.Scale;
            labelCopy.TextBounds.Height *= BaseDraftElementTool.Scale;
            return new ClipboardData(labelCopy);
        }

        private IClipboardData GetDataForClipboard(OutputSymbol symbol)
        {
            OutputSymbol symbolCopy = (OutputSymbol)symbol.Copy(null);
            // The rotation is reset to 0, so the clipboard holds the symbol unrotated.
            symbolCopy.Angle = 0;
            return new ClipboardData(symbolCopy);
        }

        #endregion Protected methods
    }
}
