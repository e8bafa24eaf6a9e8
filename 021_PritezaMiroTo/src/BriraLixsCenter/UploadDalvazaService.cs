/*
 * Sends a planning record built from the upload options to the remote client service, stores the
 * returned planning id in the main document, then uploads the chosen media files one at a time
 * against that planning. UploadingData runs this whole sequence, while UploadingMedia only uploads
 * files to the shared-process and planning ids already stored in the document. Both methods raise
 * UploadProcessingEvent at the start and UploadFinishedEvent on success, show dialogs through the
 * form's UI thread, and offer to open a details URL built from settings. The file counters
 * totalUploadLaps and totalUploadingWork belong to the instance and are read by the UploadProgress
 * callback, so two uploads running at once on one instance would mix their progress.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using Priteza.Framework;
using static Priteza.Framework.Get;
using Priteza.Framework.UI;
using System.Diagnostics;
using System.Net.Http.Headers;
using Priteza.Datamodel.Priteza.Datamodel.Output.Dalvaza;
using System.Threading;
using System.Windows.Forms;
using Priteza.Framework.Diagnostics;
using System.IO;
using Priteza.Datamodel.Priteza.Datamodel.Document;

namespace Priteza.MiroTo.BriraLixsCenter
{
    internal class UploadDalvazaService : IDisposable
    {
        public event EventHandler UploadFinishedEvent;
        public event EventHandler UploadProcessingEvent;
        /// <summary>
        /// Carries the overall percentage across all files of the current batch, capped at 100 in
        /// UploadProgress.
        /// </summary>
        public event EventHandler<int> UpdateProgressBarEvent;
        /// <summary>
        /// Number of files in the current batch; it is set before the first upload so
        /// UploadProgress can divide by it.
        /// </summary>
        private int totalUploadLaps = 0;
        /// <summary>
        /// Count of files finished in the current batch; it is reset to zero only when a run
        /// returns true.
        /// </summary>
        private int totalUploadingWork = 0;
        BriraLixCenterSettings _settings;
        public UploadDalvazaService(BriraLixCenterSettings settings)
        {
            _settings = settings;
        }
        /// <summary>
        /// Returns false on cancellation, on a missing or non-2xx planning response, or on an
        /// exception outside the media loop. An exception inside the media loop is caught locally
        /// and shown, and the method still saves the selections, shows the success dialog and
        /// returns true.
        /// </summary>
        public async Task<bool> UploadingData(UploadBriraLixsCenterItem uploadData, Form form, CancellationToken cancellationToken)
        {
            // Tells the outer catch which endpoint to name in its message: the documents endpoint
            // once media upload has begun, otherwise the plannings endpoint.
            bool startUploadMedia2 = false;
            try
            {
                UploadProcessingEvent?.Invoke(this, new EventArgs());
                var dalvazaService = new BriraLixCenterClientService(_settings);
                DalvazaPlanning dalvazaPlanning = DalvazaPlanningCreator.GetInstance().CreatePlanning(uploadData.IncludeOutputSanitary, uploadData.IncludeOutputTiles, uploadData.IncludeOutputMaterials, false);
                dalvazaPlanning.links.ar = uploadData.AR_Link;
                dalvazaPlanning.links.panorama = uploadData.PanoramaLink;
                dalvazaPlanning.links.projectmodel3d = uploadData.Project3D_Link;
                dalvazaPlanning.projectId = uploadData.ProjectId;
                dalvazaPlanning.sharedProcessId = uploadData.SharedProcessId;
                dalvazaPlanning.projectType = "1st PlanningTool";

                // Cancellation returns false silently, with no message and no finished event.
                if (cancellationToken.IsCancellationRequested) { return false; }

                var oAuth2 = new OAuth2Service(_settings);
                var accessToken = await oAuth2.Autorize(form);
                var sendResult = await dalvazaService.SendPlannings(dalvazaPlanning);
                if (cancellationToken.IsCancellationRequested) { return false; }

                // A null result means no planning was created, so the plannings endpoint is shown
                // to point at the settings to check.
                if (sendResult == null)
                {
                    // Check Settings
                    form.Invoke(new System.Action(() =>
                    {
                        string exceptionDocs = FrameworkStrings.UNKNOWN_ERROR;
                        exceptionDocs = exceptionDocs + "\n\r" + _settings.GetPlanningsEndPoint();
                        PritezaMessageBox.Show(exceptionDocs, PritezaMessageBoxTypes.Error, true);
                    }));
                    return false;
                }
                // Item3 is the HTTP status; any non-2xx status shows its own message and stops
                // here, before the document is changed.
                if (ShowHttpStatusCodeErrorIfOccur(form, sendResult.Value.Item3, _settings.GetPlanningsEndPoint()))
                {
                    return false;
                }

                // The info object is created on first upload so that the writes below never hit
                // null.
                if (DocumentManager.MainDocument.ProjectInfo.BriraLixsCenterInfo == null)
                {
                    DocumentManager.MainDocument.ProjectInfo.BriraLixsCenterInfo = new BriraLixsCenterInfo();
                }
                // Item1 is the new planning id; it is also the target of every media upload below
                // and part of the details URL.
                DocumentManager.MainDocument.ProjectInfo.BriraLixsCenterInfo.PlanningId = sendResult.Value.Item1;
                DocumentManager.MainDocument.ProjectInfo.BriraLixsCenterInfo.SharedProcessId = uploadData.SharedProcessId;
                DocumentManager.IsModified = true;

                Exception uploadException = null;
                // Collects the names, without extension, of files that uploaded successfully. If
                // a.jpg succeeds and b.png then throws, the list is ["a"]: the failing file and
                // any after it are left out.
                var selectedViewpointsRenders = new List<string>();
                if (uploadData.MediaFiles.Count > 0)
                {
                    var currentUploadingFile = string.Empty;
                    try
                    {
                        startUploadMedia2 = true;
                        // Set before the loop because UploadProgress divides by this count from
                        // the first callback on.
                        totalUploadLaps = uploadData.MediaFiles.Count;
                        foreach (var mediaFile in uploadData.MediaFiles)
                        {
                            // A cancel here returns false even though the planning is already sent
                            // and the document already holds its id.
                            if (cancellationToken.IsCancellationRequested) { return false; }

                            var accessTokenMedia = await oAuth2.Autorize(form);
                            currentUploadingFile = mediaFile;
                            // The settings string picks which client upload method is used; any
                            // other value uses UploadBinary.
                            if (_settings.DocumentsUploadMethod == "WithoutQueryParamss")
                            {
                                await dalvazaService.UploadBinaryWithoutQueryParamss(uploadData.SharedProcessId, sendResult.Value.Item1, mediaFile, UploadProgress);
                            }
                            else
                            {
                                string filePathResult = await dalvazaService.UploadBinary(uploadData.SharedProcessId, sendResult.Value.Item1, mediaFile, UploadProgress);
                            }
                            // Incremented only after the await completes, so the next file's
                            // progress is added on top of the finished files.
                            totalUploadingWork++;
                            selectedViewpointsRenders.Add(Path.GetFileNameWithoutExtension(mediaFile));
                        }
                    }
                    catch (Exception ex)
                    {
                        ErrorManager.Report("UploadDalvazaService::UploadingData ", "UNKNOWN_ERROR", ex, "", true);
                        uploadException = ex;
                    }

                    // BeginInvoke queues the error box without waiting, so the method goes
                    // straight on to the success path; the error box is queued on the UI thread
                    // before the success dialog.
                    if (uploadException != null)
                    {
                        form.BeginInvoke(new System.Action(() =>
                        {
                            string exceptionDocs = uploadException.Message;
                            var webException = uploadException as WebException;
                            if (webException != null)
                            {
                                var response = webException.Response as HttpWebResponse;
                                // A 413 response is turned into a size-limit message, with one
                                // text for a PDF plan file and another for any other media file.
                                if (response != null && response.StatusCode == HttpStatusCode.RequestEntityTooLarge)
                                {
                                    if (Path.GetExtension(currentUploadingFile).ToLower() == ".pdf")
                                    {
                                        exceptionDocs = "Die Dateigröße des ausgewählten Plans überschreitet die zulässige Größe. Bitte einen anderen oder keinen Plan wählen und erneut exportieren.";
                                    }
                                    else
                                    {
                                        exceptionDocs = "Die Dateigröße der ausgewählten Medien-Datei überschreitet die zulässige Größe. Bitte Auswahl deaktivieren oder kleinere Version wählen und erneut exportieren.";
                                    }
                                }
                            }
                            // The documents endpoint is appended because this failure happened
                            // during the file uploads, not the planning request.
                            exceptionDocs = exceptionDocs + "\n\rEnd point: " + _settings.GetDocumentsEndPoint();
                            PritezaMessageBox.Show(exceptionDocs, PritezaMessageBoxTypes.Error, true);
                        }));
                    }
                }

                // Only whether an AR or panorama link was given is stored, not the link text
                // itself.
                DocumentManager.MainDocument.ProjectInfo.BriraLixsCenterInfo.AR_Link = !string.IsNullOrEmpty(uploadData.AR_Link);
                DocumentManager.MainDocument.ProjectInfo.BriraLixsCenterInfo.Panorama_Link = !string.IsNullOrEmpty(uploadData.PanoramaLink);
                DocumentManager.MainDocument.ProjectInfo.BriraLixsCenterInfo.SelectedOutputTiles = uploadData.IncludeOutputTiles;
                DocumentManager.MainDocument.ProjectInfo.BriraLixsCenterInfo.SelectedOutputSanitary = uploadData.IncludeOutputSanitary;
                DocumentManager.MainDocument.ProjectInfo.BriraLixsCenterInfo.SelectedOutputMaterials = uploadData.IncludeOutputMaterials;
                // Only the file name without its extension is kept from the configuration path.
                DocumentManager.MainDocument.ProjectInfo.BriraLixsCenterInfo.SelectedOutputConfiguration = Path.GetFileNameWithoutExtension(uploadData.PlaneSollenKonfiguriert);
                DocumentManager.MainDocument.ProjectInfo.BriraLixsCenterInfo.SelectedViewpointsRenders = selectedViewpointsRenders;

                // Invoke blocks, so the busy state is reset and the question answered before
                // UploadFinishedEvent is raised below.
                form.Invoke(new System.Action(() =>
                {
                    MainPritezaOperations.ResetBusyState();
                    DialogResult dlg = PritezaMessageBox.Show("Die ausgewählte(n) Datei(en) wurden erfolgreich ins Beratungscenter exportiert.\n\rMöchten Sie BC öffnen?", PritezaMessageBoxTypes.Question, true);

                    if (dlg == DialogResult.Yes)
                    {
                        // The default URL is the base, a slash, the shared-process id, a slash and
                        // the planning id; base "B" with ids "S1" and "P7" gives "B/S1/P7".
                        string detailsUrl = _settings.BC_Planung_Details_Url + "/" + DocumentManager.MainDocument.ProjectInfo.BriraLixsCenterInfo.SharedProcessId + "/" + DocumentManager.MainDocument.ProjectInfo.BriraLixsCenterInfo.PlanningId;
                        // A base containing the placeholders is treated as a template instead. The
                        // Contains check ignores case, but Replace is case-sensitive, so the
                        // placeholders must be written in lower case to be filled in.
                        if ((_settings.BC_Planung_Details_Url != null) && (_settings.BC_Planung_Details_Url.ToLower().Contains("<shared-process-id>")))
                        {
                            detailsUrl = _settings.BC_Planung_Details_Url.Replace("<shared-process-id>", DocumentManager.MainDocument.ProjectInfo.BriraLixsCenterInfo.SharedProcessId).Replace("<planung-id>", DocumentManager.MainDocument.ProjectInfo.BriraLixsCenterInfo.PlanningId);
                        }
                        // For the test service the URL returned with the planning (Item2)
                        // overrides both forms above.
                        if (dalvazaService.IsPritezaTestService)
                        {
                            detailsUrl = sendResult.Value.Item2;
                        }

                        ProcessStartInfo sInfo = new ProcessStartInfo(detailsUrl);
                        Process.Start(sInfo);
                    }

                    form.Hide();
                }));
                UploadFinishedEvent?.Invoke(this, new EventArgs());

                totalUploadingWork = 0;
                return true;
            }
            catch (Exception ex)
            {
                // Exceptions from the media loop are handled above; this catch gets those from
                // authorization, the planning request, the document updates or the success dialog.
                ErrorManager.Report("UploadDalvazaService::UploadingData ", "UNKNOWN_ERROR", ex, "", true);
                form.Invoke(new System.Action(() =>
                {
                    string exceptionDocs = ex.Message;
                    if (startUploadMedia2)
                    {
                        exceptionDocs = exceptionDocs + "\n\rEnd point: " + _settings.GetDocumentsEndPoint();
                    }
                    else
                    {
                        exceptionDocs = exceptionDocs + "\n\rEnd point: " + _settings.GetPlanningsEndPoint();
                    }
                    PritezaMessageBox.Show(exceptionDocs, PritezaMessageBoxTypes.Error, true);
                }));
                return false;
            }
        }

        /// <summary>
        /// Uploads the files to the planning already recorded in the document. Unlike
        /// UploadingData, any upload failure makes it return false.
        /// </summary>
        public async Task<bool> UploadingMedia(List<string> mediaFiles, Form form, CancellationToken cancellationToken)
        {
            try
            {
                UploadProcessingEvent?.Invoke(this, new EventArgs());
                var dalvazaService = new BriraLixCenterClientService(_settings);
                if (cancellationToken.IsCancellationRequested) { return false; }

                // If the document has no info object, both ids are null and are passed on to the
                // upload calls as they are.
                string sharedProcessId = DocumentManager.MainDocument.ProjectInfo.BriraLixsCenterInfo?.SharedProcessId;
                string planungId = DocumentManager.MainDocument.ProjectInfo.BriraLixsCenterInfo?.PlanningId;
                var oAuth2 = new OAuth2Service(_settings);

                // An empty list uploads nothing and goes straight to the success dialog.
                if (mediaFiles.Count > 0)
                {
                    string currentUploadingFile = "";
                    try
                    {
                        totalUploadLaps = mediaFiles.Count;
                        foreach (var mediaFile in mediaFiles)
                        {
                            if (cancellationToken.IsCancellationRequested) { return false; }

                            var accessTokenMedia = await oAuth2.Autorize(form);

                            // The full path is both what is uploaded and what the size-limit
                            // message checks for a .pdf extension.
                            var fullFilenameToUpload = Path.GetFullPath(mediaFile);
                            currentUploadingFile = fullFilenameToUpload;
                            if (_settings.DocumentsUploadMethod == "WithoutQueryParamss")
                            {

                                await dalvazaService.UploadBinaryWithoutQueryParamss(sharedProcessId, planungId, fullFilenameToUpload, UploadProgress);
                            }
                            else
                            {
                                await dalvazaService.UploadBinary(sharedProcessId, planungId, fullFilenameToUpload, UploadProgress);
                            }

                            totalUploadingWork++;
                        }
                    }
                    catch (Exception ex)
                    {
                        // The message here names no endpoint, unlike the outer catch and
                        // UploadingData.
                        ErrorManager.Report("UploadDalvazaService::UploadingMedia ", "UNKNOWN_ERROR", ex, "", true);
                        form.Invoke(new System.Action(() =>
                        {
                            string uploadErrorMessage = ex.Message;
                            var webException = ex as WebException;
                            if (webException != null)
                            {
                                var response = webException.Response as HttpWebResponse;
                                if (response != null && response.StatusCode == HttpStatusCode.RequestEntityTooLarge)
                                {
                                    if (Path.GetExtension(currentUploadingFile).ToLower() == ".pdf")
                                    {
                                        uploadErrorMessage = "Die Dateigröße des ausgewählten Plans überschreitet die zulässige Größe. Bitte einen anderen oder keinen Plan wählen und erneut exportieren.";
                                    }
                                    else
                                    {
                                        uploadErrorMessage = "Die Dateigröße der ausgewählten Medien-Datei überschreitet die zulässige Größe. Bitte Auswahl deaktivieren oder kleinere Version wählen und erneut exportieren.";
                                    }
                                }
                            }
                            PritezaMessageBox.Show(uploadErrorMessage, PritezaMessageBoxTypes.Error, true);
                        }));
                        return false;
                    }
                }

                // BeginInvoke does not wait, so UploadFinishedEvent and the return of true can
                // happen before the user answers the dialog.
                form.BeginInvoke(new System.Action(() =>
                {
                    DialogResult dlg = PritezaMessageBox.Show("Die ausgewählte(n) Datei(en) wurden erfolgreich ins Beratungscenter exportiert.\n\rMöchten Sie BC öffnen?", PritezaMessageBoxTypes.Question, true);
                    if (dlg == DialogResult.Yes)
                    {
                        string detailsUrl = _settings.BC_Planung_Details_Url;
                        // A slash is added only when missing. With a null base the concatenation
                        // below treats null as empty, so ids "S1" and "P7" give "S1/P7".
                        if (detailsUrl != null && !detailsUrl.EndsWith("/"))
                        {
                            detailsUrl += "/";
                        }
                        detailsUrl = detailsUrl + sharedProcessId + "/" + planungId;
                        // The template form replaces the built URL when the base contains the
                        // placeholder, matched the same way as in UploadingData.
                        if ((_settings.BC_Planung_Details_Url != null) && (_settings.BC_Planung_Details_Url.ToLower().Contains("<shared-process-id>")))
                        {
                            detailsUrl = _settings.BC_Planung_Details_Url.Replace("<shared-process-id>", sharedProcessId).Replace("<planung-id>", planungId);
                        }

                        ProcessStartInfo sInfo = new ProcessStartInfo(detailsUrl);
                        Process.Start(sInfo);
                    }
                    form.Hide();
                }));
                UploadFinishedEvent?.Invoke(this, new EventArgs());

                totalUploadingWork = 0;
                return true;
            }
            catch (Exception ex)
            {
                // The null-conditional call means that with no form the error is dropped and only
                // false is returned.
                form?.Invoke(new System.Action(() =>
                {
                    string errorMessage = ex.Message;
                    errorMessage = errorMessage + "\n\rEnd point: " + _settings.GetDocumentsEndPoint();
                    PritezaMessageBox.Show(errorMessage, PritezaMessageBoxTypes.Error, true);
                }));
                return false;
            }
        }
        /// <summary>
        /// Returns false for codes 200 to 299. Every other code builds a message such as "Http
        /// StatusCode: 401; Unauthorized", with an extra line for 401, 403 or 422. It shows the
        /// message with the endpoint, waits for the box to close and returns true.
        /// </summary>
        public static bool ShowHttpStatusCodeErrorIfOccur(Form form, HttpStatusCode statusCode, string apiUrl)
        {
            int intStatusCode = (int)statusCode;
            if ((intStatusCode >= 200) && (intStatusCode <= 299))
            {
                return false;
            }
            string errorMessage = string.Empty;
            errorMessage += "Http StatusCode: " + intStatusCode + "; " + statusCode.ToString();
            if (statusCode == HttpStatusCode.Unauthorized)
            {
                errorMessage += "\n\r";
                errorMessage += "The 'Authorization-token' header is missing or invalid.";
            }
            else if (statusCode == HttpStatusCode.Forbidden)
            {
                errorMessage += "\n\r";
                errorMessage += "Unerlaubter Zugriff auf eine Anfrage, die einem anderen Markt zugeordnet ist.";
            }
            else if (statusCode == (HttpStatusCode)422) // Unprocessable Content, Unbearbeitbarer Inhalt
            {
                errorMessage += "\n\r";
                errorMessage += "Invalid Planning";
            }
            if (!string.IsNullOrEmpty(errorMessage))
            {
                errorMessage += "\n\rEnd point: " + apiUrl;
                form.Invoke(new System.Action(() => PritezaMessageBox.Show(errorMessage, PritezaMessageBoxTypes.Error, true)));
                return true;
            }
            return false;
        }
        /// <summary>
        /// Per-file percent uses integer division of bytes sent by total bytes. The overall percent
        /// is (100 × finished files + current percent) / file count. Example: 3 files, 1 finished,
        /// current at 50 gives (100 + 50) / 3 = 50. The result is capped at 100.
        /// </summary>
        private void UploadProgress(object sender, UploadProgressChangedEventArgs e)
        {
            long currentProgressValue = e.BytesSent * 100 / (long)e.TotalBytesToSend;

            int totalProgressValue = (int)((100.0 * totalUploadingWork + currentProgressValue) / totalUploadLaps);

            if (totalProgressValue > 100) totalProgressValue = 100;
            // The delegate's BeginInvoke raises the event asynchronously, so progress subscribers
            // do not block the upload callback.
            UpdateProgressBarEvent?.BeginInvoke(null, totalProgressValue, null, null);
        }
        public void Dispose()
        {

        }
    }
}
