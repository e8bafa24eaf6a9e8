/*
 * Connects the embedded browser to the model warehouse site. URL prefixes tell viewer pages from
 * download links and yield a model id from either, and two script strings are handed out for
 * injection into pages. Downloaded files go through ImportModelByPath, which unpacks zip archives
 * and imports the first Collada (.dae) file inside, imports other files directly, and turns away
 * .skp downloads with a warning. An imported Object3D can then be stored in the database as a room
 * object, or wrapped in placeholder catalogue data and handed to the room-arrange tool.
 */
using CefSharp;
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Connectors;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Datamodel.Sani;
using static Priteza.Framework.Get;
using Priteza.Framework.UI;
using Priteza.Framework.UI.Tools;
using Priteza.Framework.Util.Web;
using Priteza.Geom3D.Objects3d;

namespace Priteza.MiroTo.OnlineServices.Sketchup
{
    public static class SketchupHelper
    {
        public static string BASE_HOME_PAGE = "https://3dwarehouse.sketchup.com/search/products?q=";
        public static string BASE_DOWNLOAD_LINK = "https://3dwarehouse.sketchup.com/warehouse/v1.0/entities/";
        public static string BASE_DOWNLOAD_LINK2 = "https://3dwarehouse.sketchup.com/warehouse/v1.0/publiccontent/";
        public static string BASE_VIEWER_LINK = "https://3dwarehouse.sketchup.com/model/";
        public static string BASE_SITE = "https://3dwarehouse.sketchup.com";
        public static string BASE_AUTH_SITE = "https://id.trimble.com/";

        public static string GetDefaultJavaScript() => DEFAULT_JAVASCRIPT;

        /// <summary>
        /// The returned script clicks the .button-download element at once, then on every DOM
        /// change tries to click the button in the first .download-select .download-option;
        /// isOkClicked is cleared after that click, so the option is clicked at most once per
        /// injection.
        /// </summary>
        public static string GetClickOnFirstModelJavaScript() => CLICK_ON_FIRST_MODEL_JAVASCRIPT;
        
        /// <summary>
        /// Watches the page body for child-list changes anywhere in the tree;
        /// removeGoogleAppleLogin deletes the element with id social_federation_group when it
        /// exists.
        /// </summary>
        private static string DEFAULT_JAVASCRIPT = @"
                
                subscribeOnMainContentObserver();

                function subscribeOnMainContentObserver() {
                    let observer = new MutationObserver(function () {
                       // removeGoogleAppleLogin();
                    });

                    observer.observe(document.body, { attributes: false, childList: true, subtree: true, characterData: false });
                }


                function removeGoogleAppleLogin(){
                    var container = document.getElementById('social_federation_group');

                    if(container != null && container != undefined){
                        container.remove();
                    }
                } 
                ",
              CLICK_ON_FIRST_MODEL_JAVASCRIPT = @"
                (function(){

                    let isOkClicked = false;
                    clickOnBtnDownload();
                    subscribeOnMainContentObserver();

                    function clickOnBtnDownload(){

                        document.querySelector('.button-download').click();
                        isOkClicked = true;
                    } 
    
                    function clickOnFirstModelItem(){

                        if(isOkClicked == false) return;

                        if(document.querySelectorAll('.download-select .download-option').length == 0) return;

                        let options = document.querySelectorAll('.download-select .download-option');

                        if(options == null || options == undefined) return;
                    
                        let btn = options[0].querySelector('button');

                        if(btn == null || btn == undefined) return;

                        isOkClicked = false;
                        btn.click();
                    } 

                    function subscribeOnMainContentObserver() {
                        let observer = new MutationObserver(function () {
                            clickOnFirstModelItem();
                        });

                        observer.observe(document.body, { attributes: false, childList: true, subtree: true, characterData: false });
                    }
                })();
               
                ";

        public static Object3D DownloadModel(string uri, DownloadItem downloadItem = null)
        {
            // new Uri throws on a malformed string before any download starts; downloadItem is
            // passed on so its MIME type can steer the import.
            var path = WebDownloader.DownloadFile(new Uri(uri), true);
            return ImportModelByPath(path, downloadItem);
        }

        /// <summary>
        /// Returns null when the path is empty or missing, when a zip holds no .dae file, or for an
        /// .skp download; otherwise it returns the import operation's result cast to Object3D.
        /// </summary>
        public static Object3D ImportModelByPath(string path, DownloadItem downloadItem = null)
        {
            Object3D object3d = null;

            using (var wait = new Priteza.Framework.Util.WaitCursor())
            {
                //download completed
                if (!String.IsNullOrEmpty(path) && File.Exists(path))
                {
                    // A zip is recognised either by the item's MIME type or by a .zip extension in
                    // any letter case.
                    if ((downloadItem != null && downloadItem.MimeType == "application/zip") || Path.GetExtension(path).Equals(".zip", System.StringComparison.OrdinalIgnoreCase))
                    {
                        // Unpacks beside the archive into a folder named after it, e.g.
                        // Downloads\abc.zip into Downloads\abc.
                        var extractPath = Path.Combine(Path.GetDirectoryName(path), Path.GetFileNameWithoutExtension(path));

                        ZipFile.ExtractToDirectory(path, extractPath);
                        // Subfolders are searched too, and only the first .dae path found is
                        // passed to the import.
                        var daeFile = Directory.GetFiles(extractPath, "*.dae", SearchOption.AllDirectories).FirstOrDefault();

                        if (!String.IsNullOrEmpty(daeFile))
                        {
                            object3d = (Object3D)OperationManager.Execute("void Irrlicht3DView::ImportObject3D(string)", daeFile);
                        }
                        else
                        {
                            return null;
                        }
                    }
                    else if (downloadItem != null && downloadItem.MimeType == "application/vnd.sketchup.skp")
                    {
                        // An .skp download gets a warning message and null; nothing is imported.
                        var formatNotSupported = ControlsStrings.SKETCHUP_FORMAT_NOT_SUPPORTED_USE_INSTED_COLLADA;
                        PritezaMessageBox.Show(formatNotSupported, PritezaMessageBoxTypes.Warning);
                        return null;
                    }
                    else
                    {
                        // Any other existing file, whatever its extension, goes to the import
                        // operation unchanged.
                        object3d = (Object3D)OperationManager.Execute("void Irrlicht3DView::ImportObject3D(string)", path);
                    }
                }
            }

            return object3d;
        }

        public static ISanitary AddModelToDatabase(Object3D object3d)
        {
            return AddModelToDatabase(object3d, string.Empty);
        }

        /// <summary>
        /// A null object returns null with no message. Otherwise the result message appears after
        /// the wait cursor is gone, and null comes back when the operation returns anything that is
        /// not an ISanitary.
        /// </summary>
        public static ISanitary AddModelToDatabase(Object3D object3d, string modelName)
        {
            if (object3d == null)
            {
                return null;
            }

            ISanitary sanitary = null;

            using (var wait = new Priteza.Framework.Util.WaitCursor())
            {
                // The name falls back to "Sketchup" when null or empty, that value also becomes
                // OrderNumber, and the operation gets the label "SketchUp".
                RoomObject roomObject = new RoomObject(object3d, null) { Name = string.IsNullOrEmpty(modelName) ? "Sketchup" : modelName };
                roomObject.OrderNumber = roomObject.Name;
                sanitary = OperationManager.Execute("void ElneNo::AddRoomObjectToDatabase(RoomObject)", roomObject, "SketchUp") as ISanitary;
            }

            PritezaMessageBox.Show(sanitary != null ? ControlsStrings.ITEM_WAS_SUCCESSFULLY_ADDED : ControlsStrings.ITEM_WAS_NOT_SUCCESSFULLY_ADDED,
                sanitary != null ? PritezaMessageBoxTypes.Information : PritezaMessageBoxTypes.Error);

            return sanitary;
        }

        /// <summary>
        /// Does nothing for a null object. Otherwise it makes the new room object SaniSelector's
        /// current one, switches to Arrange mode only when another mode is active, and then selects
        /// the room-arrange tool.
        /// </summary>
        public static void PlaceModelToRoom(Object3D object3d, string modelName)
        {
            if (object3d == null)
            {
                return;
            }

            // Without a model name, the object's InternalID text fills both name fields of the
            // SaniObject.
            string seriesName = string.IsNullOrEmpty(modelName) ? object3d.InternalID.ToString() : modelName;
            // The database info, series and object are placeholders built in memory on each call,
            // with a fresh GUID string for the object.
            SaniDBInfo saniInfo = new SaniDBInfo("Sketchup-dummy-db", "Sketchup import", "Sketchup import", true, new Version(1, 0), DateTime.Now, DateTime.Now, "", "", "");
            SaniObject saniObject = new SaniObject(0, Guid.NewGuid().ToString(), new SaniSeries(0, "Sketchup-dummy", saniInfo), seriesName, seriesName, "", 0);
            SaniObjectData objectData = new SaniObjectData(saniObject);

            RoomObject roomObject = new RoomObject(object3d, objectData)
            {
                Connector = new DefaultConnector()
            };
            SaniSelector.CurrentRoomObject = roomObject;

            WorkModes arrange = WorkModes.Arrange;
            if (arrange != Priteza.Framework.Get.UIManager.WorkMode)
            {
                Priteza.Framework.Get.UIManager.SendMessageUrgent(new Priteza.Framework.UI.Messages.ChangeUIModeMessage(null, arrange));
            }
            Priteza.Framework.Get.UIManager.SetCurrentToolType(ToolTypes.RoomArraengeObject);
        }

        public static string BuildDownloadLink(string id)
        {
            // Appends the id and a fixed suffix to BASE_DOWNLOAD_LINK;
            // TryGetModelIDFromDownloadLink gets the id back from the result.
            string downloadLink = BASE_DOWNLOAD_LINK + id + "/binaries/s22?download=true";
            return downloadLink;
        }

        public static string BuildDownloadLink2(string id)
        {
            string downloadLink = BASE_DOWNLOAD_LINK2 + id;
            return downloadLink;
        }

        /// <summary>
        /// Matches the prefix anywhere in the text, not only at the start; the Uri overload tests
        /// its ToString form.
        /// </summary>
        public static bool IsViewerLink(Uri url)
        {
            return url.ToString().Contains(BASE_VIEWER_LINK);
        }

        public static bool IsViewerLink(string url)
        {
            return url.Contains(BASE_VIEWER_LINK);
        }

        /// <summary>
        /// True for either download base; IsDownloadLink2 accepts only the second, so links of that
        /// kind pass both checks.
        /// </summary>
        public static bool IsDownloadLink(Uri url)
        {
            return url.ToString().Contains(BASE_DOWNLOAD_LINK) || url.ToString().Contains(BASE_DOWNLOAD_LINK2);
        }

        public static bool IsDownloadLink2(Uri url)
        {
            return url.ToString().Contains(BASE_DOWNLOAD_LINK2);
        }

        public static bool IsDownloadLink(string url)
        {
            return url.Contains(BASE_DOWNLOAD_LINK) || url.Contains(BASE_DOWNLOAD_LINK2);
        }

        public static bool IsDownloadLink2(string url)
        {
            return url.Contains(BASE_DOWNLOAD_LINK2);
        }

        /// <summary>
        /// Strips the viewer base and keeps the text before the first '/', e.g. base +
        /// "abc123/chair" gives "abc123". A string without the base returns its own first segment,
        /// such as "https:", and a null string throws NullReferenceException.
        /// </summary>
        public static string TryGetModelIDFromViwerLink(string uri)
        {
            var id = uri.Replace(BASE_VIEWER_LINK, "");
            var splits = id.Split(new[] { '/' });

            return splits[0];
        }
        
        /// <summary>
        /// Removes both download bases and keeps the first segment, so a BuildDownloadLink("abc")
        /// link yields "abc"; a BuildDownloadLink2 link yields its whole id when that holds no '/'.
        /// </summary>
        public static string TryGetModelIDFromDownloadLink(string uri)
        {
            var value = uri.Replace(BASE_DOWNLOAD_LINK, "").Replace(BASE_DOWNLOAD_LINK2, "");
            var splits = value.Split(new[] { '/' });

            return splits[0];
        }
    }
}
