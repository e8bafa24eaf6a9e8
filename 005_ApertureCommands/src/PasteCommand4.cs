/*
 * Pastes the clipboard's draft element into the drawing by choosing a tool or running an output
 * operation. IsAvailable needs a view, a clipboard object of type DraftElement or a subclass of
 * it, and a current room. OnInitialize branches on the pasted object: labels switch to the
 * OutputPaste tool. Picture symbols are added straight to a current custom page, or otherwise fall
 * back to GenericDraw like other output symbols.
 */
using System;
using Priteza.Datamodel.DraftElements;
using Priteza.Datamodel.DraftElements.Labels;
using Priteza.Datamodel.DraftElements.OutputSymbols;
using Priteza.Framework;
using Priteza.Framework.Clipboard;
using Priteza.Framework.UI.Tools;

namespace ApertureCommands
{
    /// <summary>
    /// Команда "Вставить объект". Поддерживает только редактор чертежа.
    /// </summary>
    public class PasteCommand4 : DraftElementCommandBase
    {
        #region Properties

        /// <summary>
        /// Этот флаг сообщает, что команду можно выполнять.
        /// </summary>
        public override bool IsAvailable
        {
            get
            {
                if (View == null)
                {
                    return false;
                }
                // A null type means the clipboard is empty, which makes the command unavailable.
                Type clipboardType = Clipboard.GetObjectType();

                if (clipboardType == null)
                {
                    return false;
                }

                if (Get.CurRoom == null)
                {
                    return false;
                }

                Type draftElementType = typeof(DraftElement);

                // Both an exact DraftElement and any subclass are accepted.
                return clipboardType == draftElementType || clipboardType.IsSubclassOf(draftElementType);
            }
        }

        #endregion Properties

        #region Protected methods

        protected override void OnInitialize()
        {
            IClipboardData copiedData = Clipboard.GetDataReference();
            if (copiedData == null)
            {
                // Availability was checked against the clipboard type; this guards against the
                // data being gone by the time the command runs.
                throw new InvalidOperationException(@"data == null");
            }
            if (copiedData.Object is Label)
            {
                Get.UIManager.SetCurrentToolType(ToolTypes.OutputPaste);
            }
            else if (copiedData.Object is PictureOutputSymbol)
            {
                if (Get.CurrentCustomPage != null)
                {
                    PictureOutputSymbol symbol = (PictureOutputSymbol)copiedData.Object;
                    // On a custom page the picture is added by its file path instead of through a
                    // drawing tool.
                    Get.OperationManager.Execute("void Output::AddPictureElementToPage(string)", symbol.Filepath);
                }
                else
                {
                    Get.UIManager.SetCurrentToolType(ToolTypes.GenericDraw);
                }
            }
            else if (copiedData.Object is OutputSymbol)
            {
                // Clipboard objects of any other DraftElement type match no branch, and nothing
                // happens for them.
                Get.UIManager.SetCurrentToolType(ToolTypes.GenericDraw);
            }
        }

        #endregion Protected methods
    }
}
