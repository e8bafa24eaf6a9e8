/*
 * Builds the HTML pages that show the details of an available update, plus an empty placeholder
 * page. Each page opens with the same head: an html element whose class follows the user's current
 * skin, and a stylesheet loaded from the local data folder by file URL. Media for an update
 * arrives as a semicolon-separated ID string. GetListFromSharedelementIDs turns that string into
 * (ID, type) pairs, and GetPrefixPath renders each pair as a picture link or an embedded player on
 * the publishing host. Data updates and program updates get different layouts, and both read the
 * current skin, language and host from the global settings each time a page is built.
 */
using System.Collections.Generic;
using System.Linq;
using System;
using Priteza.Web.Services.Model;
using static Priteza.Framework.Get;
using System.Globalization;
using System.Net;
using Priteza.Framework;


namespace Priteza.MiroTo.OnlineServices.Updates
{
    public class UpdateItemPageBuilder
    {
        #region Constants
        /// <summary>
        /// Skin keys compared against the current skin's URL to pick the theme-light, theme-dark or
        /// theme-grey class for the html element.
        /// </summary>
        public static readonly string DEFAULT_THEME_KEY = "Default";
        public static readonly string DARK_THEME_KEY = "Dark";
        public static readonly string GRAY_THEME_KEY = "Gray";

        #endregion

        /// <summary>
        /// Produces the themed page shell with an empty body, styled by index.css.
        /// </summary>
        public static string BuildEmptyPage()
        {
            string html = string.Empty;
            html += "<!DOCTYPE html>\n";
            if (PritezaSettings.CurrentUserSettings.CurrentSkin.URL == DEFAULT_THEME_KEY)
            {
                html += "<html lang=\"en\" class=\"theme-light\" > \n";
            }
            else if (PritezaSettings.CurrentUserSettings.CurrentSkin.URL == DARK_THEME_KEY)
            {
                html += "<html lang=\"en\"  class=\"theme-dark\" > \n";
            }
            else if (PritezaSettings.CurrentUserSettings.CurrentSkin.URL == GRAY_THEME_KEY)
            {
                html += "<html lang=\"en\"   class=\"theme-grey\" > \n";
            }
            html += "<head>\n";
            html += "<meta charset=\"UTF-8\">\n";
            html += "<meta name=\"viewport\" content=\"width = device-width, initial-scale=1.0\">\n";
            html += "<title>PriteZa</title>\n";
            string path = PritezaSettings.PritezaDataPath + "Images\\UpdatesManager\\index.css";
            html += "<link rel=\"stylesheet\" type=\"text/css\" media=\"all\" href=\"file:///" + path + "\" />\n";

            html += "</head>\n";

            html += "<body>\n";

            html += "</body>\n";
            html += "</html>\n";

            return html;
        }

        /// <summary>
        /// Returns a preview URL for the first piece of the list that parses as a whole number.
        /// Suffixed pieces such as "12__p" fail that parse and are skipped, so "12__p;34;56" yields
        /// the preview for 34. A null or empty list, or one with no numeric piece, gives an empty
        /// string.
        /// </summary>
        public static string GetFirstPicturePathFromSharedElementIDs(string sharedElmentIDs)
        {
            if (string.IsNullOrEmpty(sharedElmentIDs))
            {
                return string.Empty;
            }

            string[] splitIds = sharedElmentIDs?.Split(';');

            string elementID = string.Empty;
            foreach (var item in splitIds)
            {
                if (!string.IsNullOrEmpty(item) && long.TryParse(item, out _))
                {
                    elementID = item;
                    break;
                }
            }

            if (string.IsNullOrEmpty(elementID))
            {
                return string.Empty;
            }

            // The preview is requested over http from the publishing host named in the settings.
            return "http://" + PritezaSettings.PritezaPublishingHost + "/Picture/GetPreviewHQ?Id=" + elementID;

        }

        /// <summary>
        /// Splits the list on ';' and tags each non-empty piece by its suffix, keeping the input
        /// order. For example, "12__p;34__v;56" becomes (12, panorama), (34, video), (56, ""), and
        /// an empty type is later rendered as a plain picture. Suffixes are matched on the
        /// lower-cased piece. A piece that is left empty once its suffix is removed, such as "__v"
        /// on its own, is dropped.
        /// </summary>
        private static List<KeyValuePair<string, string>> GetListFromSharedelementIDs(string sharedElmentIDs)
        {
            List<KeyValuePair<string, string>> result = new List<KeyValuePair<string, string>>();
            if (string.IsNullOrEmpty(sharedElmentIDs))
            {
                return result;
            }

            string[] splitIds = sharedElmentIDs?.Split(';');
            foreach (var item in splitIds)
            {
                if (!string.IsNullOrEmpty(item))
                {
                    // The order of the suffix tests matters only where one suffix ends another;
                    // "__pm" does not end in "__p", so this first test does not catch it.
                    if (item.ToLower().EndsWith("__p"))
                    {
                        string pItem = item.Replace("__p", "");
                        if (!string.IsNullOrEmpty(pItem))
                        {
                            result.Add(new KeyValuePair<string, string>(pItem, "panorama"));
                        }
                    }
                    else if (item.ToLower().EndsWith("__o"))
                    {
                        string oItem = item.Replace("__o", "");
                        if (!string.IsNullOrEmpty(oItem))
                        {
                            result.Add(new KeyValuePair<string, string>(oItem, "3d_object"));
                        }
                    }
                    else if (item.ToLower().EndsWith("__pm"))
                    {
                        string pmItem = item.Replace("__pm", "");
                        if (!string.IsNullOrEmpty(pmItem))
                        {
                            result.Add(new KeyValuePair<string, string>(pmItem, "project_model"));
                        }
                    }
                    else if (item.ToLower().EndsWith("im"))
                    {
                        string imItem = item.Replace("__im", "");
                        if (!string.IsNullOrEmpty(imItem))
                        {
                            result.Add(new KeyValuePair<string, string>(imItem, "picture"));
                        }
                    }
                    else if (item.ToLower().EndsWith("__v"))
                    {
                        string vItem = item.Replace("__v", "");
                        if (!string.IsNullOrEmpty(vItem))
                        {
                            result.Add(new KeyValuePair<string, string>(vItem, "video"));
                        }
                    }
                    else
                    {
                        string noTypeItem = item;
                        if (!string.IsNullOrEmpty(noTypeItem))
                        {
                            result.Add(new KeyValuePair<string, string>(noTypeItem, ""));
                        }
                    }
                }
            }
            return result;
        }


        private static string L(string txt)
        {
            return new string(txt.Where(c => char.IsDigit(c)).ToArray());
        }

        private static string EncodeLink(string url)
        {
            if (Uri.TryCreate(url, UriKind.Absolute, out Uri uri)
                && uri.Scheme != Uri.UriSchemeHttp && uri.Scheme != Uri.UriSchemeHttps)
            {
                return string.Empty;
            }
            return WebUtility.HtmlEncode(url);
        }

        /// <summary>
        /// Lays out a data-update page in this order: the brand logo linked to the home page, the
        /// first media item as a top cover, and a block with the website link, release date and
        /// size. Optional changed-collection and description blocks follow, and the remaining media
        /// items go into a bottom cover.
        /// </summary>
        public static string BuildPageForDataUpdate(UpdateItemInfo updateItem)
        {
            List<KeyValuePair<string, string>> mediaItems = GetListFromSharedelementIDs(updateItem.SharedElmentIDs);

            string html = string.Empty;
            html += "<!DOCTYPE html>\n";
            if (PritezaSettings.CurrentUserSettings.CurrentSkin.URL == DEFAULT_THEME_KEY)
            {
                html += "<html lang=\"en\" class=\"theme-light\" > \n";
            }
            else if (PritezaSettings.CurrentUserSettings.CurrentSkin.URL == DARK_THEME_KEY)
            {
                html += "<html lang=\"en\"  class=\"theme-dark\" > \n";
            }
            else if (PritezaSettings.CurrentUserSettings.CurrentSkin.URL == GRAY_THEME_KEY)
            {
                html += "<html lang=\"en\"   class=\"theme-grey\" > \n";
            }
            html += "<head>\n";
            html += "<meta charset=\"UTF-8\">\n";
            html += "<meta name=\"viewport\" content=\"width = device-width, initial-scale=1.0\">\n";
            html += "<title>PriteZa</title>\n";
            string path = PritezaSettings.PritezaDataPath + "Images\\UpdatesManager\\index.css";
            html += "<link rel=\"stylesheet\" type=\"text/css\" media=\"all\" href=\"file:///" + path + "\" />\n";

            html += "</head>\n";
            html += "<body>\n";


            html += "<div class=\"main-container\">\n";
            #region Image
            
            html += "<div class=\"brand-logo\">\n";
            // The logo path is HTML-encoded before it goes into the src attribute, and the
            // home-page link goes through EncodeLink, so a non-web scheme leaves an empty href.
            string digitalID = WebUtility.HtmlEncode(UpdateInfoListItemHelper.GetDatabaseUrlLogoFilePath(updateItem));
            string urlPath = EncodeLink(UpdateCommonFunctionality.GetHomePagePath(updateItem));
            html += "<a class=\"txt-md\" target=\"_blank\" href=\"" + urlPath + "\">"; 
            html += "<img src = \"" + digitalID + "\" >";
            html += "</a>\n";
            html += "</div>";
            // mediaItems[0] is shown here on its own, which is why the bottom cover further down
            // starts at index 1.
            if(mediaItems!=null && mediaItems.Count>0)
            {
                html += "<div class=\"top-cover\">\n";
                html += GetPrefixPath(mediaItems[0]);
                html += "</a></div>\n";
            }
            
            #endregion

            html += "<div class=\"info-container\">\n";

            #region Header
            string websiteTitle = updateItem.Name + " " + ControlsStrings.WEBSITE;
            html += "<a class=\"txt-md\" target=\"_blank\" href=\"" + urlPath + "\">" + WebUtility.HtmlEncode(websiteTitle) + "</a>\n";
            html += "<div class=\"txt-block\">\n";
            string releaseDate = string.Empty;
            // The release date comes from the first source that gives one: UpdateDate, then the
            // version read as a date, then Date.
            if (updateItem.UpdateDate != null)
            {
                releaseDate = FormatDate(updateItem.UpdateDate.Value);
            }
            // These range checks keep the DateTime constructor below from throwing. Major is read
            // as the year, Minor as the month and Build as the day, checked against that month's
            // length, so Minor 4 with Build 31 is rejected and the code falls through to Date.
            if (string.IsNullOrEmpty(releaseDate) && updateItem.Version != null && updateItem.Version.Build > 0
                && updateItem.Version.Major >= 1 && updateItem.Version.Major <= 9999
                && updateItem.Version.Minor >= 1 && updateItem.Version.Minor <= 12
                && updateItem.Version.Build <= DateTime.DaysInMonth(updateItem.Version.Major, updateItem.Version.Minor))
            {
                // A Build value of 0 skips this step. A missing version, or one whose Major, Minor
                // and Build do not make a valid year, month and day, also skips it.
                releaseDate = FormatDate(new DateTime(updateItem.Version.Major, updateItem.Version.Minor, updateItem.Version.Build));
            }
            if (string.IsNullOrEmpty(releaseDate))
            {
                releaseDate = FormatDate(updateItem.Date);
            }

            html += "<p class=\"txt-xlg\">" + releaseDate + "</h1>\n";


            // The size line is written only when Size is positive.
            if (updateItem.Size > 0)
            {
                string sizeStr = FormatUpdateItemSize(updateItem);
                html += "<p class=\"txt--grey txt-md txt-weight--500\">" + sizeStr + "</p>\n";
            }

            html += "</div>\n";
            #endregion

            #region Changed collections

            // Each optional block is skipped when its text is null or empty. Its body text is
            // HTML-encoded, while its heading comes from a resource string and is inserted as it
            // is.
            if (!string.IsNullOrEmpty(updateItem.ChangedCollections))
            {
                html += "<div class=\"txt-block\">\n";
                html += "<div class=\"heading \">";
                string changesTitle = FrameworkStrings.UPDATED_COLLECTION;
                html += "<p class=\"txt-uppercase txt-md txt-weight--500\">" + changesTitle + "</h1>\n";
                html += "</div>";
                string changesCount = WebUtility.HtmlEncode(updateItem.ChangedCollections);
                html += "<p class=\"txt-lg\">" + changesCount + "</p>\n";
                html += "</div>\n";
            }

            #endregion

            #region Category Description
            if (!string.IsNullOrEmpty(updateItem.CategoryDescription))
            {
                html += "<div class=\"txt-block\">\n";
                html += "<div class=\"heading \">";
                string changesTitle = FrameworkStrings.DESCRIPTION;
                html += "<p class=\"txt-uppercase txt-md txt-weight--500\">" + changesTitle + "</h1>\n";
                html += "</div>";
                string changesCount = WebUtility.HtmlEncode(updateItem.CategoryDescription);
                html += "<p class=\"txt-lg\">" + changesCount + "</p>\n";
                html += "</div>\n";
            }
            #endregion

            html += "</div>\n";

            // Needs at least two media items, since the first one already went into the top cover.
            if(mediaItems!=null && mediaItems.Count>1)
            {
                html += "<div class=\"bottom-cover\">\n";
                for (int index = 1; index < mediaItems.Count; index++)
                {
                    html += GetPrefixPath(mediaItems[index]);
                }
                html += "</div>\n";
            }

            html += "</div>\n";
            html += "</body>\n";
            html += "</html>\n";

            return html;
        }

        /// <summary>
        /// Renders one (ID, type) pair, HTML-encoding the ID before it goes into the URLs. An empty
        /// type gives an image from the publishing host, wrapped in a link to the item's page. The
        /// types panorama, video, 3d_object and project_model give a 400-pixel-high iframe pointing
        /// at the matching embed path. A type with no branch here gives an empty string.
        /// </summary>
        private static string GetPrefixPath(KeyValuePair<string, string> mediaItem)
        {
           string prefix = string.Empty;
            string key = WebUtility.HtmlEncode(mediaItem.Key);
            if (string.IsNullOrEmpty(mediaItem.Value))
            {
                string photoPath = "http://" + PritezaSettings.PritezaPublishingHost + "/Picture/GetPictureSource?userId=0&pictureId=" + key;
                string photoHrefPath = "https://" + PritezaSettings.PritezaPublishingHost + "/item/" + key;
                prefix += "<a href=\"" + photoHrefPath + "\" target=\"_blank\">";
                prefix += "<img src=\"" + photoPath + "\"/>\n";
                prefix += "</a>";
            }
            else if (mediaItem.Value == "panorama")
            {
                prefix += "<iframe src='https://" + PritezaSettings.PritezaPublishingHost + "/en/Panorama/Embed/" + key + "' width='100%' height='400px' frameborder='0' webkitAllowFullScreenmozallowfullscreen allowFullScreen> </iframe>";

            }
            else if (mediaItem.Value == "video")
            {
                prefix += "<iframe src='https://" + PritezaSettings.PritezaPublishingHost + "/en/Video/Embed/" + key + "' width='100%' height='400px' frameborder='0' webkitAllowFullScreenmozallowfullscreen allowFullScreen> </iframe>";
            }
            else if (mediaItem.Value == "3d_object")
            {
                prefix += "<iframe src='https://" + PritezaSettings.PritezaPublishingHost + "/en/Object3D/Embed/" + key + "' width='100%' height='400px' frameborder='0' webkitAllowFullScreenmozallowfullscreen allowFullScreen> </iframe>";

            }
            else if (mediaItem.Value == "project_model")
            {
                prefix += "<iframe src='https://" + PritezaSettings.PritezaPublishingHost + "/en/ProjectModel3D/Embed/" + key + "' width='100%' height='400px' frameborder='0' webkitAllowFullScreenmozallowfullscreen allowFullScreen> </iframe>";
            }

            return prefix;
        }

        /// <summary>
        /// Formats a date with the long date pattern of the user's current language; a culture name
        /// the runtime does not know makes the CultureInfo constructor throw.
        /// </summary>
        private static string FormatDate(DateTime releaseDate)
        {
            CultureInfo currentCulture = new CultureInfo(UpdateCommonFunctionality.GetCultureName(PritezaSettings.CurrentUserSettings.CurrentLanguage));

            string format = currentCulture.DateTimeFormat.LongDatePattern;
            // Remove the day of the week.  It messes up our translations.
            if (format.Contains("dddd, "))
            {
                format = format.Replace("dddd, ", string.Empty);
            }

            return releaseDate.ToString(format, currentCulture);
        }

        /// <summary>
        /// Reports the size in whole megabytes and falls back to kilobytes when the megabyte figure
        /// rounds to 0. For example, 2097152 bytes gives "2 MB" and 512000 bytes gives "500 KB". A
        /// null item gives an empty string.
        /// </summary>
        private static string FormatUpdateItemSize(UpdateItemInfo updateInfo)
        {
            string sizeStr = string.Empty;
            if (updateInfo != null)
            {
                decimal sizeMBytes = Math.Round(updateInfo.Size / 1048576);
                sizeStr = string.Format("{0} MB", sizeMBytes);
                if (sizeMBytes == 0)
                {
                    sizeMBytes = sizeMBytes = Math.Round(updateInfo.Size / 1024);
                    sizeStr = string.Format("{0} KB", sizeMBytes);

                }
            }
            return sizeStr;
        }

        /// <summary>
        /// Lays out a program-update page in this order: a title with the logo, product name,
        /// version and a month-level date label, then a fixed intro sentence and the change lists.
        /// An optional "show more" link comes next, and every media item goes into a bottom cover.
        /// </summary>
        public static string BuildPageForProgramUpdate(UpdateItemInfo updateItem)
        {
            List<KeyValuePair<string, string>> mediaItems = GetListFromSharedelementIDs(updateItem.SharedElmentIDs);

            string logoPath = PritezaSettings.PritezaDataPath + "Images\\UpdatesManager\\assets\\logo_v-symbol-orange.svg";
            // The secondary text style switches to txt--white-grey on the dark skin; the logo path
            // stays the same for every skin.
            string graystyle = "txt--grey";
            string html = string.Empty;
            html += "<!DOCTYPE html>\n";
            if (PritezaSettings.CurrentUserSettings.CurrentSkin.URL == DEFAULT_THEME_KEY)
            {
                html += "<html lang=\"en\" class=\"theme-light\" > \n";
            }
            else if (PritezaSettings.CurrentUserSettings.CurrentSkin.URL == DARK_THEME_KEY)
            {
                html += "<html lang=\"en\"  class=\"theme-dark\" > \n";
                logoPath = PritezaSettings.PritezaDataPath + "Images\\UpdatesManager\\assets\\logo_v-symbol-orange.svg";
                graystyle = "txt--white-grey";
            }
            else if (PritezaSettings.CurrentUserSettings.CurrentSkin.URL == GRAY_THEME_KEY)
            {
                html += "<html lang=\"en\"   class=\"theme-grey\" > \n";
            }
            html += "<head>\n";
            html += "<meta charset=\"UTF-8\">\n";
            html += "<meta name=\"viewport\" content=\"width = device-width, initial-scale=1.0\">\n";
            html += "<title>PriteZa</title>\n";
            string path = PritezaSettings.PritezaDataPath + "Images\\UpdatesManager\\styles.css";
            html += "<link rel=\"stylesheet\"   href=\"file:///" + path + "\" />\n";

            html += "</head>\n";
            html += "<body>\n";

            html += "<div class=\"main-container\">\n";
            html += "<div class=\"text-container\">\n";
            html += "<div class=\"title\">";
            html += "   <div class=\"v-logo\">";
            html += "       <img src = \"" + logoPath + "\" >";
            html += "   </div>";
            html += "   <div>";
            // "(x64)" is stripped from the brand name. With no Version, the three version parts
            // print as empty text and only the two dots remain.
            html += "       <p class=\"txt-xlg txt-weight--500- \"> " + WebUtility.HtmlEncode(updateItem.BrandID?.Replace("(x64)", "")) + " " + updateItem.Version?.Major + "." + updateItem.Version?.Minor + "." + updateItem.Version?.Build + " </p>";
            var dt = updateItem.Date;
            // UpdateDate takes precedence over Date, and only its month appears, through
            // GetFormattedDate_InUpdatesManager.
            if (updateItem.UpdateDate.HasValue)
            {
                dt = updateItem.UpdateDate.Value;
            }
            string dateString = GetFormattedDate_InUpdatesManager(dt);
            html += "       <p class=\"txt-md txt-weight--500- " + graystyle + " \">" + dateString + "</p>";
            html += "   </div>";
            html += "</div>";
            html += "<p class=\"txt-md\"> " + ControlsStrings.THE_SOFTWARE_UPDATE_INCLUDES_NEW_FEATURES_AS_WELL_AS_SECURITY_STABILITY_AND_RELIABILITY_FIXES + " </p>";
            // ReleaseNotes is shown only when both NewFeatures and Fixes are empty. Otherwise the
            // two lists are shown, features first, and ReleaseNotes is not used.
            if (string.IsNullOrEmpty(updateItem.NewFeatures) && string.IsNullOrEmpty(updateItem.Fixes) && !string.IsNullOrEmpty(updateItem.ReleaseNotes))
            {
                html += "<div>";
                html += "   <div class=\"heading phrase-section\">";
                html += "       <p class=\"txt -md txt-weight--500 " + graystyle + " txt-uppercase\">  " + ControlsStrings.REALESE_NOTES + " </p>";
                html += "</div>";
                html += "</div>";
                // The text is encoded before it is split; HtmlEncode leaves '\n' untouched, so
                // each line of the original text becomes one list item.
                var fixesSplit = WebUtility.HtmlEncode(updateItem.ReleaseNotes).Split('\n');
                html += "<div class=\"phrase-section\">";
                html += "   <ul class=\"txt-md\">";
                foreach (var fix in fixesSplit)
                {
                    html += "       <li>";
                    html += "           <span>" + fix + "</span> ";
                    html += "       </li>";
                }
                html += "   </ul>";
                html += "</div>";

            }
            else
            {
                if (!string.IsNullOrEmpty(updateItem.NewFeatures))
                {
                    html += "<div>";
                    html += "   <div class=\"heading phrase-section\">";
                    html += "       <p class=\"txt -md txt-weight--500- " + graystyle + " txt-uppercase\">  " + ControlsStrings.NEW_FEATURES + " </p>";
                    html += "</div>";
                    html += "</div>";
                    var fixesSplit = WebUtility.HtmlEncode(updateItem.NewFeatures).Split('\n');
                    html += "<div class=\"phrase-section\">";
                    html += "   <ul class=\"txt-md\">";
                    foreach (var fix in fixesSplit)
                    {
                        html += "       <li>";
                        html += "           <span>" + fix + "</span> ";
                        html += "       </li>";
                    }
                    html += "   </ul>";
                    html += "</div>";

                }

                if (!string.IsNullOrEmpty(updateItem.Fixes))
                {
                    html += "<div>";
                    html += "   <div class=\"heading phrase-section\">";
                    html += "       <p class=\"txt -md txt-weight--500- " + graystyle + " txt-uppercase\">  " + ControlsStrings.FIXES + " </p>";
                    html += "</div>";
                    html += "</div>";
                    var fixesSplit = WebUtility.HtmlEncode(updateItem.Fixes).Split('\n');
                    html += "<div class=\"phrase-section\">";
                    html += "   <ul class=\"txt-md\">";
                    foreach (var fix in fixesSplit)
                    {
                        html += "       <li>";
                        html += "           <span>" + fix + "</span> ";
                        html += "       </li>";
                    }
                    html += "   </ul>";
                    html += "</div>";

                }
            }



            // The link text is a fixed resource string, and the home page goes through EncodeLink
            // before it is placed in the href.
            if (!string.IsNullOrEmpty(updateItem.HomePage))
            {
                html += "<div class=\"more-info\">\n";
                string websiteTitle = updateItem.Name + " " + ControlsStrings.WEBSITE;
                html += "<a class=\"txt-md\" target=\"_blank\" href=\"" + EncodeLink(updateItem.HomePage) + "\">" + ControlsStrings.SHOW_MORE + "</a>\n";
                html += "</div>\n";
            }
            html += "</div>\n";

            if (mediaItems != null && mediaItems.Count > 0)
            {
                html += "<div class=\"bottom-cover\">\n";
                // This page has no top cover, so this loop starts at index 0 and shows every media
                // item.
                for (int index = 0; index < mediaItems.Count; index++)
                {
                    html += GetPrefixPath(mediaItems[index]);
                }
                html += "</div>\n";
            }

            html += "</div>\n";
            html += "</body>\n";
            html += "</html>\n";


            return html;
        }

        /// <summary>
        /// Maps the month to a localized "application update" label, so the day and year are not
        /// shown. DateTime.Month is always 1 to 12, so every call returns from inside the switch.
        /// </summary>
        private static string GetFormattedDate_InUpdatesManager(DateTime dateTime)
        {
            switch (dateTime.Month)
            {
                case 1:
                    return ControlsStrings.JANUARY_APPLICATION_UPDATE;
                case 2:
                    return ControlsStrings.FEBRUARY_APPLICATION_UPDATE;
                case 3:
                    return ControlsStrings.MARCH_APPLICATION_UPDATE;
                case 4:
                    return ControlsStrings.APRIL_APPLICATION_UPDATE;
                case 5:
                    return ControlsStrings.MAY_APPLICATION_UPDATE;
                case 6:
                    return ControlsStrings.JUNE_APPLICATION_UPDATE;
                case 7:
                    return ControlsStrings.JULY_APPLICATION_UPDATE;
                case 8:
                    return ControlsStrings.AUGUST_APPLICATION_UPDATE;
                case 9:
                    return ControlsStrings.SEPTEMBER_APPLICATION_UPDATE;
                case 10:
                    return ControlsStrings.OCTOBER_APPLICATION_UPDATE;
                case 11:
                    return ControlsStrings.NOVEMBER_APPLICATION_UPDATE;
                case 12:
                    return ControlsStrings.DECEMBER_APPLICATION_UPDATE;
            }
            return ControlsStrings.NOVEMBER_APPLICATION_UPDATE;
        }
    }
}
