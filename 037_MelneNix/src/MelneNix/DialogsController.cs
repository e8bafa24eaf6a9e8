using MelneNix.Controls;

namespace MelneNix
{
    /// <summary>
    /// The viewer's own dialogs, made once and shared, as MiroTo's SystemDialogController keeps
    /// its dialogs.
    /// </summary>
    internal class DialogsController
    {
        public static DialogsController Instance { get; } = new DialogsController();

        public SettingsDialog SettingsDialog { get; } = new SettingsDialog();

        public LoadingProgressForm LoadingProgressForm { get; } = new LoadingProgressForm();
    }
}
