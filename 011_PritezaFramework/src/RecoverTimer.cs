/*
 * Periodically writes an auto-recovery copy of the open document. A WinForms timer fires every 10
 * seconds, and each tick runs SaveFilesIfNeeded. That method counts elapsed seconds while a room
 * is open, recovery is needed and the Select tool is active; once the user's RecoverTime in
 * minutes has passed, it starts DoRecover on a background task. DoRecover rotates up to 20 files
 * named recN in the user recover folder, first archiving the oldest into a LastProjects subfolder
 * that is pruned by age or by count. InitTimer must run first so the tick handler is attached.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Priteza.Datamodel.Document;
using Priteza.Framework.Diagnostics;
using Priteza.Framework.UI;
using Priteza.Framework.UI.Tools;
using Priteza.Framework.Document;

namespace Priteza.Framework
{
    public class RecoverTimer
    {
        /// <summary>
        /// When true, the background task skips DoRecover but still restarts the countdown.
        /// </summary>
        public static bool BlockRecover { get; set; }

        private static RecoverTimer instance = new RecoverTimer();

        /// <summary>
        /// Counts seconds: each 10-second tick adds 10, and the total is compared with RecoverTime
        /// minutes times 60.
        /// </summary>
        private int msTimer;
        /// <summary>
        /// Set before the save task starts and cleared when it ends, so ticks during a save return
        /// at once; volatile because the task clears it on another thread.
        /// </summary>
        private volatile bool isSaving;
        private Timer timer = new Timer();
        /// <summary>
        /// Once the recover folder holds this many files, the oldest is archived and overwritten
        /// instead of a new name being used.
        /// </summary>
        private static int RecoverFilesLimit = 20;

        /// <summary>Таймер для автоматичного збереження файлів відновлення</summary>
        public RecoverTimer()
        {
            this.timer.Interval = 10000;
        }

        public static RecoverTimer Instance { get => instance; set => instance = value; }

        /// <summary>Запуск таймера</summary>
        public void InitTimer()
        {
            // The handler is attached even when recovery is off, so a later RestartTimer that
            // enables the timer still produces ticks.
            if (Get.PritezaSettings.CurrentUserSettings.RecoverInfo)
            {
                this.timer.Start();
            }
            this.timer.Tick += new EventHandler(this.TickTimer);
        }

        /// <summary>Перегружаємо таймер після виконання роботи </summary>
        public void RestartTimer()
        {
            // Resetting the count means a full RecoverTime interval must pass again before the
            // next save.
            this.msTimer = 0;
            if (Get.PritezaSettings.CurrentUserSettings.RecoverInfo)
            {
                this.timer.Enabled = true;
            }
        }

        /// <summary>Стоп таймера</summary>
        public void StopTimer()
        {
            this.timer.Enabled = false;
        }

        /// <summary>Викликається кожен інтервал</summary>
        private void TickTimer(object a, EventArgs b)
        {
            this.SaveFilesIfNeeded();
        }

        private static void DoRecover()
        {
            //Перевіряємо, чи зараз відбувається копіювання RecoverItems при виході
            if (DocumentRecoverItemsManager.Instance.RecoverIsCopying)
                return;

            GC.Collect(GC.MaxGeneration);

            string path = DocumentRecoverItemsManager.Instance.GetUserRecoverPath();
            if (!Directory.Exists(path))
            {
                Directory.CreateDirectory(path);
            }
            string[] files = Directory.GetFiles(path, "*.?");
            string recoverPath = "rec";

            if (files.Length >= RecoverFilesLimit)
            {
                recoverPath = files[0];

                // Finds the file with the earliest last-write time: rec0 at 10:00, rec1 at 09:50
                // and rec2 at 10:05 select rec1, which will be overwritten.
                int index = 0;

                // визначаємо чи останній файл старіший за поточний
                for (int i = 1; i < files.Length; i++)
                {
                    DateTime timeNew = File.GetLastWriteTime(files[i]);
                    DateTime timeOld = File.GetLastWriteTime(files[index]);

                    long tnew = timeNew.Ticks;
                    long told = timeOld.Ticks;

                    if (tnew - told < 0)
                    {
                        recoverPath = files[i];
                        index = i;
                    }
                }

                try
                {
                    //видаляєм поточний файл якщо воно є
                    if (File.Exists(recoverPath))
                    {
                        // File.Delete fails on read-only files, so the flag is cleared first; the
                        // file is then archived by CopyRecoverFiles before it is deleted.
                        File.SetAttributes(recoverPath, File.GetAttributes(recoverPath) & ~FileAttributes.ReadOnly);
                        CopyRecoverFiles(recoverPath);

                        if (File.Exists(recoverPath))
                        {
                            File.Delete(recoverPath);
                            DocumentRecoverItemsManager.Instance.RemoveRecoverItem(recoverPath);
                        }
                    }
                }
                catch (Exception ex)
                {
                    // A failed delete is reported, but the save below still goes to the chosen
                    // path.
                    ErrorManager.Report("RecoverTimer:SaveFiles()", "Error deleting the record", ex, "", true);
                }
            }
            // якщо кількість файлів дорівнює 0 то запускаємо формування першого файлу
            else if (files.Length == 0)
            {
                // The name is joined by plain concatenation, so the file lands inside the folder
                // only when path ends with a separator.
                recoverPath = path + "rec0";
            }
            else
            {
                // визначаємо чи це поточний файл
                for (int i = 0; i < files.Length + 1; i++)
                {
                    // Picks the first recN not among the existing files: with rec0, rec1 and rec3
                    // present the result is rec2. With n files at most n of the n+1 candidates can
                    // be taken, so one is free.
                    recoverPath = path + "rec" + i.ToString();
                    bool isCurrentFile = false;
                    foreach (string file in files)
                    {
                        if (recoverPath == file)
                        {
                            //перевіряємо була часу створення для того щоб знати чи можемо ми перезаписати файл чи ні
                            if (File.GetCreationTime(file).Ticks <= File.GetCreationTime(recoverPath).Ticks)
                            {
                                isCurrentFile = true;
                                break;
                            }
                        }
                    }
                    if (!isCurrentFile)
                    {
                        break;
                    }
                }
            }
            // The document is written before its item is recorded, and the item list is saved last
            // so it includes the new file with the main document's folder as origin.
            Get.DocumentManager.SaveToFile(recoverPath, false);
            //записуємо інфо про файл і добавляємо його в список
            DocumentRecoverItemsManager.Instance.AddRecoverItem(recoverPath, Get.DocumentManager.MainDocument.FolderPath, false);

            DocumentRecoverItemsManager.Instance.SaveRecoverItems();
        }

        /// <summary>
        /// Відбувається спроба зберегти файл і копію файла
        /// </summary>
        /// <param name="path">шлях до файла</param>
        private static void CopyRecoverFiles(string path)
        {
            // Only files known to the items manager are archived; for an unknown file nothing is
            // copied.
            var recoverFile = DocumentRecoverItemsManager.Instance.GetRecoverItem(path);
            if (recoverFile == null)
                return;

            string mainPath = Path.Combine(DocumentRecoverItemsManager.Instance.GetUserRecoverPath(), "LastProjects");
            if (!Directory.Exists(mainPath))
                Directory.CreateDirectory(mainPath);

            // якщо це звичайний файл то перезаписуємо його
            if (DocumentRecoverItemsManager.Instance.HasILA(recoverFile.PathToOriginalFile))
            {
                string pathTo = DocumentRecoverItemsManager.Instance.GetILA(recoverFile.PathToOriginalFile);
                // The old copy is deleted and its item removed first because File.Copy without
                // overwrite throws when the target exists; if deletion fails, nothing is copied.
                if (DeleteRecoverFile(pathTo))
                {
                    DocumentRecoverItemsManager.Instance.RemoveRecoverItem(pathTo);
                    File.Copy(path, pathTo);
                    DocumentRecoverItemsManager.Instance.AddRecoverItem(pathTo, recoverFile.PathToOriginalFile, true);
                }
            }
            else // інакше відбувається копіювання файла і видалення старих файлів
            {
                // якщо обрано часовий період то видалення відбувається за часом 
                if (Get.PritezaSettings.CurrentUserSettings.UseTimePeriodForAutoRecovery)
                    DeleteRecoverFilesByTime(mainPath, DateTime.Now.AddDays(-Get.PritezaSettings.CurrentUserSettings.CountDaysRecoverProjects));

                // інакше за кількістю 
                else
                    DeleteRecoverFilesByCount(mainPath, Get.PritezaSettings.CurrentUserSettings.CountLastRecoverProjects);

                // Pruning happens before this copy, so count-based pruning leaves
                // CountLastRecoverProjects older files plus this new one.
                string newPath = GetNewRecoverFileName(mainPath);
                File.Copy(path, newPath);
                DocumentRecoverItemsManager.Instance.AddRecoverItem(newPath, recoverFile.PathToOriginalFile, true);
            }
        }

        /// <summary>
        /// Отримати відновлюючий файл з незайнятим ім'ям 
        /// </summary>
        /// <param name="path">шлях у якому формуватиметься файл</param>
        private static string GetNewRecoverFileName(string path)
        {
            // прохідка файлів з порядковим номером, перевіряємо чи не зайняте ім'я
            for (int i = 0; true; i++)
            {
                // Tries rec0, rec1 and so on, returning the first name with no file; the loop has
                // no upper bound.
                string newFileName = Path.Combine(path, string.Format("rec{0}", i));
                if (!File.Exists(newFileName))
                    return newFileName;
            }
        }

        /// <summary>
        /// Видалення файлів по часу
        /// </summary>
        private static void DeleteRecoverFilesByTime(string folderName, DateTime timeLimit)
        {
            foreach (var item in new DirectoryInfo(folderName).GetFiles("*.*"))
            {
                // With CountDaysRecoverProjects 7, files last written over seven days ago go; the
                // item is removed only if deletion succeeded or the file was already gone.
                if (item.LastWriteTime < timeLimit)
                {
                    if (DeleteRecoverFile(item.FullName))
                        DocumentRecoverItemsManager.Instance.RemoveRecoverItem(item.FullName);
                }
            }
        }

        /// <summary>
        /// Видалення файлів по кількості
        /// </summary>
        private static void DeleteRecoverFilesByCount(string folderName, int count)
        {
            // Sorted newest first, so indexes from count on are the oldest: count 5 with 8 files
            // deletes the three oldest, and 5 or fewer files are left alone.
            var fileList = new DirectoryInfo(folderName).GetFiles("*.*").OrderByDescending(x => x.LastWriteTime).ToList();
            if (fileList.Count <= count)
                return;

            for (var i = count; i < fileList.Count; i++)
            {
                if (DeleteRecoverFile(fileList[i].FullName))
                    DocumentRecoverItemsManager.Instance.RemoveRecoverItem(fileList[i].FullName);
            }
        }

        private static bool DeleteRecoverFile(string file)
        {
            try
            {
                if (File.Exists(file))
                {
                    // Clearing ReadOnly lets File.Delete succeed on files marked read-only; a
                    // missing file also counts as success.
                    File.SetAttributes(file, File.GetAttributes(file) & ~FileAttributes.ReadOnly);
                    File.Delete(file);
                }
                return true;
            }
            catch (Exception ex)
            {
                // Errors are reported and returned as false, so callers keep the item when the
                // file could not be removed.
                ErrorManager.Report("RecoverTimer:DeleteRecoverFile()", "Error deleting the record", ex, "", true);
                return false;
            }
        }

        private void SaveFilesIfNeeded()
        {
            try
            {
                // Each early return skips the count increment, so the countdown pauses while no
                // room is open, no recovery is needed or a tool other than Select is active.
                if (Get.Document?.CurrentRoom == null)
                {
                    return;
                }

                if (Get.Document != null && !Get.DocumentManager.NeedToBeRecovered)
                {
                    return;
                }

                if (Get.UIManager.CurrentToolType != ToolTypes.Select)
                {
                    return;
                }

                var sec = 60; //Кількість секунд в одній хвилині

                // A save still in progress also pauses counting.
                if (this.isSaving)
                {
                    return;
                }

                if (Get.PritezaSettings.CurrentUserSettings.RecoverInfo)
                {
                    // With RecoverTime 5 the threshold is 300; the count is 300 after 30 ticks and
                    // 310 after the 31st, so the 32nd tick, about 320 seconds in, starts the save.
                    if (this.msTimer > (sec * Get.PritezaSettings.CurrentUserSettings.RecoverTime))
                    {
                        // Set on the timer's thread before the task starts, so the next tick
                        // cannot start a second save.
                        this.isSaving = true;
                        System.Threading.Tasks.Task.Run(() => {
                            // Without permission from the locker the save is skipped and the
                            // countdown starts over.
                            if (!SaveAutoRecoveryLocker.Permission)
                            {
                                this.RestartTimer();
                                this.isSaving = false;
                                return;
                            }
                            try
                            {
                                if (!BlockRecover)
                                {
                                    DoRecover();
                                }
                            }
                            catch (Exception ex)
                            {
                                ErrorManager.Report("RecoverTimer::SaveFilesIfNeeded()", "Cannot create recovery file", ex, "", true);
                            }
                            finally
                            {
                                // Runs on every outcome, so the flag cannot stay set after a
                                // failure and block all later saves.
                                this.RestartTimer();
                                this.isSaving = false;
                            }
                        });
                    }
                    else
                    {
                        this.msTimer += 10;
                    }   
                }
            }
            catch (Exception ex)
            {
                // This catch covers only the synchronous checks; failures inside the task are
                // reported by its own handler.
                ErrorManager.Report("RecoverTimer:SaveFiles()", "Error saving recovery files", ex, "", true);
            }
        }
    }
}
