/*
 * Shows a window whose whole client area is a web browser displaying a generated HTML page of tile
 * and sanitary data updates, with status tabs, type circles, a search box and an install button.
 * GetHtmlCode builds the page from three static filter fields. After each load,
 * webBrowser_DocumentCompleted finds the page's elements by id and wires them to handlers; each
 * handler changes a filter and assigns a freshly built page, whose load triggers the wiring again.
 * Each row's status comes from IsBrandInstalledAnCurrentVersion, which compares an item against
 * installed-version lists cached statically for the process. The install button hands tile item
 * names to an external updater started by CheckInternetUpdates.
 */
namespace Priteza.MiroTo.OnlineServices.Updates
{
	#region Using directives

	using System;
	using System.IO;
	using System.Drawing;
	using System.Windows.Forms;
	using System.Collections;
	using System.Collections.Generic;
	using static Priteza.Framework.Get;
	using Priteza.Framework.Diagnostics;
	using Priteza.CommonInternet.TransferData;
	using Priteza.Web.Services.Model;
	using Priteza.Datamodel.Tiles;
	using Priteza.Framework.Util.FileUtils;
	using Linq = System.Linq;

	#endregion Using directives

	/// <summary>
	/// Form hosting one docked WebBrowser. All page building and filter state is static, so a
	/// filter choice carries over to later instances of the dialog within the same process.
	/// </summary>
	public class UpdateItemsDialog : Form
	{
       

		/// <summary>
		/// Labels returned by GetDataAgoString. The list builders compare its result against TODAY
		/// and YESTERDAY by value, so changing one of these strings changes the shown text and that
		/// check together.
		/// </summary>
		public static string TODAY = "Today";
		public static string YESTERDAY = "Yesterday";
		public static string LAST_WEEK = "Last week";
		public static string LAST_MONTH = "Last month";
		public static string EARLIER_THIS_MONTH = "Earlier this Month";
		public static string OLDER = "Older";
		public static string COUNTRY = "Country";
		public static string LASTED_DATA_UPDATES = "Latest data updates";
		public static string NEW_DATA_UPDATES_AVAILABLE = "New data updates available!";
		public static string DOWNLOAD_AND_INSTALL_UPDATES = "Download and install updates";
		public static string DOWNLOAD_AND_INSTALL_UPDATE = "Download and install update";
		public static string DOWNLOAD_AND_INSTALL_PATCH = "Download and install patch";
		/// <summary>
		/// NOT_INSTALLED is written into the status heading of rows whose item has no installed
		/// match.
		/// </summary>
		public static string INSTALLED = "Installed";
		public static string NOT_INSTALLED = "Not installed";


		/// <summary>
		/// TypeFilter accepts "All Items", "Tiles" or "Sani". StatusFilter is matched against the
		/// strings tested in GetUpdateItemInfosWithSearchFilter. SeachItemFilter is the search
		/// text, where empty means no name filter. By default the page shows items of every type
		/// that have an available new version.
		/// </summary>
		private static string TypeFilter = "All Items";
		private static string StatusFilter = "Available New Version";
		private static string SeachItemFilter = "";


		/// <summary>
		/// Initializes a new instance of the <see cref="UpdateItemsDialog"/> class.
		/// </summary>
		public UpdateItemsDialog()
		{
			// Creates the docked browser and hooks its DocumentCompleted event, which is what
			// later connects the page's elements to the handlers below.
			this.InitializeComponent();
		}

		#region WinForm events...

		/// <summary>
		/// Called when [shown].
		/// </summary>
		/// <param name="e">The e.</param>
		protected override void OnShown(EventArgs e)
		{
			base.OnShown(e);

          
				// The page is assigned only after the form is shown. Loading it fires
				// DocumentCompleted, which attaches the element handlers.
				m_webBrowser.DocumentText = GetHtmlCode();
		}

       

        /// <summary>
        /// Gets the HTML code.
        /// </summary>
        /// <returns></returns>
        static string GetHtmlCode()
        {
            // The circle counts below are taken from this full list before the type and search
            // filters run, so narrowing a filter does not change them.
            List<UpdateItemInfo> updateItemInfos = GetLatestUpdateItemInfos();


            string htmlCode = "";
            htmlCode += "<!DOCTYPE html>\n";
            htmlCode += "<!--[if IE 6]><html id=\"ie6\" class=\"no-js lt-ie9 lt-ie8 lt-ie7\" lang=\"de-DE\"><![endif]-->\n";
            htmlCode += "<!--[if IE 7]><html id=\"ie7\" class=\"no-js lt-ie9 lt-ie8\" lang=\"de-DE\">\n<![endif]-->\n";
            htmlCode += "<!--[if IE 8]><html id=\"ie8\"  class=\"no-js lt-ie9\" lang=\"de-DE\"><![endif]-->\n";
            htmlCode += "<!--[if gt IE 8]><!-->\n<html class=\"no-js\"><!--<![endif]-->\n";
            htmlCode += "<head>\n<meta http-equiv=\"X-UA-Compatible\" content=\"IE=edge,chrome=1\"><meta charset=\"UTF-8\" />\n";
            htmlCode += "<meta name=\"viewport\" content=\"width=device-width\" />\n";
            htmlCode += "<title>PriteZa Data Update</title>\n";

            // The stylesheet and header image are linked as local file URLs built by plain
            // concatenation, so PritezaDataPath must end with a path separator for them to
            // resolve.
            string cssPath = PritezaSettings.PritezaDataPath + "Images\\MessageCenter\\styleUpdatePage.css";
            htmlCode += "<link rel=\"stylesheet\" type=\"text/css\" media=\"all\" href=\"file:///" + cssPath + "\" />\n";

            htmlCode += "<meta http-equiv=\"Content-Language\" content=\"de-DE\" /></head>\n";
            htmlCode += "<body class=\"home blog logged-in admin-bar no-customize-support custom-background single-author one-column content\">\n";
            htmlCode += "<!--[if lt IE 7]><p class=\"chromeframe\">You are using an outdated browser. <a href=\"http://browsehappy.com/\">Upgrade your browser today</a> or <a href=\"http://www.google.com/chromeframe/?redirect=true\">install Google Chrome Frame</a> to better experience this site.</p><![endif]-->" +
                        "<!--<a href=\"http://3dplan.vendor.example/files/customerdownload/priteza_teamviewerqs_en.exe\" title=\"Teamviewer-Fernwartung\" alt=\"Teamviewer-Fernwartung\"><div id=\"fernwartung\">Teamviewer Fernwartung</div></a>" +
                        "<a href=\"http://www.facebook.com/vendorpage\" title=\"Like us on Facebook\" alt=\"Like us on Facebook\" target=\"_blank\"><div id=\"facebook\">Like us on Facebook</div></a>" +
                        "<a href=\"https://plus.google.com/100000000000000000000\" rel=\"publisher\" title=\"PriteZa auf Google+\" target=\"_blank\"><div id=\"googleplus\">PriteZa auf Google+</div></a>-->";
            htmlCode += "<div id=\"page\" >\n";
            htmlCode += "<header id=\"branding\" role=\"banner\">\n";

            htmlCode += "<img src=\"file:///" + PritezaSettings.PritezaDataPath + "Images\\MessageCenter\\PriteZa_Data_Updates_Header.png\" width=\"1200\" height=\"188\"  alt=\"\" />\n";



            htmlCode += "<div id=\"headline\" >\n";
            htmlCode += "</div>";



            htmlCode += "<div class=\"clear\"></div></header><!-- #branding -->\n";
            htmlCode += "<div id=\"main\"><div id=\"primary\"><div id=\"content\" role=\"main\"\n>";

            #region Filter Tabs

            // The tab matching the current StatusFilter gets class "green" and the others "white".
            // The ids UpdatesStatus, InstalledStatus and NotInstalledStatus must match the lookups
            // in webBrowser_DocumentCompleted, or clicks on them do nothing.
            htmlCode += " <BR> <div>  ";
            if (StatusFilter == "Available New Version")
                htmlCode += "<div id=\"UpdatesStatus\" class=\"button green\">New Updates </div>  ";
            else
                htmlCode += "<div id=\"UpdatesStatus\" class=\"button white\">New Updates </div>  ";
            if (StatusFilter == "Installed")
                htmlCode += "<div id=\"InstalledStatus\" class=\"button green\">Installed </div>  ";
            else
                htmlCode += "<div id=\"InstalledStatus\" class=\"button white\">Installed </div>  ";
            if (StatusFilter == "Not installed")
                htmlCode += "<div id=\"NotInstalledStatus\" class=\"button green\">Not installed </div>  ";
            else
                htmlCode += "<div id=\"NotInstalledStatus\" class=\"button white\">Not installed </div>  ";

            // The box is rendered empty. The onload script at the end of the page refills it from
            // SeachItemFilter and focuses it, so typing can continue after each reload.
            htmlCode += "<input id=\"searchTextBox\" type=\"text\" class=\"filters-input\"  style=\"float:right; margin-top:5px\" placeholder=\"\" value=\"\" >";


            htmlCode += " </div> ";

            htmlCode += " <BR> ";
            htmlCode += "     <div style=\"display:inline-block; margin-left:240px\"> ";

            // The ids Tiles_UP, Sani_UP and All_UP are looked up in webBrowser_DocumentCompleted
            // and set TypeFilter when clicked.
            htmlCode += "           <div id=\"Tiles_UP\" class=\"circle advanced\" style=\" background: rgb(255, 142, 73);\" >  ";
            htmlCode += "               <div style=\"position: relative; top: 22px;  font-size: 20px; text-align: center;\"> " + Linq.Enumerable.Count(updateItemInfos, fi => fi.Type == (VersionType.Tile)) + " </div>  ";
            htmlCode += "               <div style=\"position: relative;  top: 40px; text-align: center; \"> Tiles </div>  ";
            htmlCode += "           </div> ";
            htmlCode += "           <div id=\"Sani_UP\" class=\"circle \"  style=\"background:rgb(146, 221, 102);\" >  ";
            htmlCode += "                <div style=\"position: relative; top: 22px; font-size: 20px; text-align: center;\"> " + Linq.Enumerable.Count(updateItemInfos, fi => fi.Type == (VersionType.Sanitary)) + " </div>  ";
            htmlCode += "               <div style=\"position: relative;  top: 40px; text-align: center; \"> Sanitary </div>  ";
            htmlCode += "           </div> ";
            htmlCode += "           <div id=\"All_UP\" class=\"circle \"  style=\"background:rgb(142, 208, 255);\">  ";
            // The all-items count includes only Tile and Sanitary entries, so an item of any other
            // type appears in none of the three circles.
            htmlCode += "               <div style=\"position: relative;  top: 22px; font-size: 20px; text-align: center;\"> " + Linq.Enumerable.Count(updateItemInfos, fi => fi.Type == (VersionType.Sanitary) || fi.Type == (VersionType.Tile)) + " </div>  ";
            htmlCode += "               <div style=\"position: relative;  top: 40px; text-align: center;\"> All items</div> ";
            htmlCode += "           </div> ";
            htmlCode += "     </div> ";
            htmlCode += " <BR> ";


            #endregion

            htmlCode += "<BR>";



            // Both filters test each item on its own, so the list that remains is the intersection
            // of the type, status and search conditions.
            updateItemInfos = GetUpdateItemInfosWithTypeFilter(updateItemInfos);
            updateItemInfos = GetUpdateItemInfosWithSearchFilter(updateItemInfos, TileDBManager.GetBrands(false));

            // A section is drawn only when at least one remaining item has its type. The section
            // builders still receive the mixed list and skip items of the other type themselves.
            if (Linq.Enumerable.Count(updateItemInfos, fi => fi.Type == (VersionType.Tile)) > 0)
            {
                htmlCode += "<h4 style=\"margin-top:10px; font-size: 18px;font-weight: bold;\">Tile database</h4>";
                htmlCode += "<hr class=\"updmlist-divider\"/>\n";

                BrandCollection brands = TileDBManager.GetBrands(false);

                // The builders take the page text built so far and return it extended, so their
                // result must be assigned back to htmlCode.
                htmlCode = GetTileUpdateListHtmlCode(htmlCode, updateItemInfos, brands);

                htmlCode += "<BR>";

            }

            if (Linq.Enumerable.Count(updateItemInfos, fi => fi.Type == (VersionType.Sanitary)) > 0)
            {
                htmlCode += "<h4 style=\"margin-top:10px; font-size: 18px;font-weight: bold;\">Sani database</h4>";
                htmlCode += "<hr class=\"updmlist-divider\"/>\n";

                htmlCode = GetSanitaryUpdateListHtmlCode(htmlCode, updateItemInfos);

            }

            // The id InstallTileSaniUpdate is wired to
            // InstallTileSaniUpdateButtonHtmlElement_Click. That handler builds its argument from
            // UpdateItemManager instead of from the rows on the page.
            htmlCode += "<div id=\"form_btn\" style=\"cursor: pointer;\" > \n";
            htmlCode += "<button id=\"InstallTileSaniUpdate\" name=\"install\" value=\"install_updates\">\n";
            htmlCode += "<h3  >Download and Install Selected Items</h3></button>";
            htmlCode += "</div>\n";

            htmlCode += "</div></div>\n";
            htmlCode += "<!-- #content --></div><!-- #primary --></div><!-- #main --><footer id=\"colophon\" role=\"contentinfo\"><div id=\"site-generator\"><a href=\"http://www.vendor.example/de/impressum\" title=\"PriteZa GmbH\">PriteZa GmbH &middot; Impressum</a></div></footer><!-- #colophon --></div>\n";
            htmlCode += "<!-- #page --></body></html>";


			// The script runs when the page loads: it focuses the search box and restores its
			// text. JavaScriptStringEncode escapes quotes and backslashes, so the search text
			// stays inside the script's string literal.
			htmlCode += " <script> " +
" window.onload = function() { " +
" document.getElementById(\"searchTextBox\").focus(); " +
"  document.getElementById(\"searchTextBox\").value = \"" + System.Web.HttpUtility.JavaScriptStringEncode(SeachItemFilter) + "\";"+
    " }; " +
					" </script>";
            return htmlCode;
        }

        private static List<UpdateItemInfo> GetLatestUpdateItemInfos()
        {
            return new List<UpdateItemInfo>();
        }

        /// <summary>
        /// Applies the status filter and then the search text. The status comes from
        /// IsBrandInstalledAnCurrentVersion: null means not installed, false means an older version
        /// is installed, and true means it is up to date.
        /// </summary>
        private static List<UpdateItemInfo> GetUpdateItemInfosWithSearchFilter(List<UpdateItemInfo> updateItemInfos, BrandCollection localBrands)
	{
		List<UpdateItemInfo> filteredList = new List<UpdateItemInfo>();

		if (updateItemInfos == null)
		{
			updateItemInfos = new List<UpdateItemInfo>();
			foreach (DictionaryEntry brandEntry in localBrands)
			{
				Brand brand = brandEntry.Value as Brand;
				UpdateItemInfo brandItemInfo = new UpdateItemInfo { Type = VersionType.Tile, Name = brand.Name, Date = brand.LastUpdate };
			}
		}

		foreach (UpdateItemInfo updateItemInfo in updateItemInfos)
		{
			// The item type is passed, so tile items are checked against installed tile brands and
			// sanitary items against installed sanitary databases.
			bool? isUpToDate = IsBrandInstalledAnCurrentVersion(updateItemInfo.Name,updateItemInfo.Version, updateItemInfo.Type);
				// "All Statuses" skips the status test and applies only the name test.
				if (StatusFilter == "All Statuses")
				{
					if (!string.IsNullOrEmpty(SeachItemFilter) && !updateItemInfo.Name.ToLower().Contains(SeachItemFilter.ToLower())) continue;

					filteredList.Add(updateItemInfo);
					continue;
				}


				// "Installed" keeps any installed item, current or not. "Available New Version"
				// keeps only false. "Not installed" keeps only null. "Up to date" keeps only true.
				// Any other StatusFilter value applies no status test and lets every item through
				// to the name test.
				if (StatusFilter == "Installed")
			{
				if (isUpToDate == null) continue;
			}
				else if (StatusFilter == "Available New Version")
			{
				if (isUpToDate == null) continue;
				if (isUpToDate == true) continue;
			}
				else if(StatusFilter == "Not installed")
			{
				if (isUpToDate != null) continue;
			}
				else if(StatusFilter == "Up to date")
			{
				if (isUpToDate == null || isUpToDate == false) continue;
			}

			// The name test is a case-insensitive substring match. For example, the search "line"
			// keeps "Stone Line", and an empty search keeps every item.
			if (string.IsNullOrEmpty(SeachItemFilter) || updateItemInfo.Name.ToLower().Contains(SeachItemFilter.ToLower()))
			{
				filteredList.Add(updateItemInfo);
			}
		}
		
		return filteredList;
	}

	/// <summary>
	/// Keeps every item when TypeFilter is "All Items" or any unrecognised value. "Tiles" drops
	/// only Sanitary items and "Sani" drops only Tile items, so items of any other type pass both.
	/// </summary>
	static List<UpdateItemInfo> GetUpdateItemInfosWithTypeFilter(List<UpdateItemInfo> updateItemInfos)
	{

		List<UpdateItemInfo> filteredList = new List<UpdateItemInfo>();

		foreach (UpdateItemInfo updateItemInfo in updateItemInfos)
		{
			// Trace with TypeFilter "Tiles": a Sanitary item gives (false || false), so it is
			// dropped. A Tile item gives (false || true) && (true || …), so it is kept.
			if(TypeFilter == "All Items" || ((TypeFilter != "Tiles" || updateItemInfo.Type != VersionType.Sanitary) && (TypeFilter != "Sani" || updateItemInfo.Type != VersionType.Tile)))
				filteredList.Add(updateItemInfo);
		}

		return filteredList;
	}


		/// <summary>
		/// Gets the tile update list HTML code.
		/// </summary>
		/// <param name="htmlCode">The HTML code.</param>
		/// <param name="updateItemInfos">The update item infos.</param>
		/// <returns></returns>
		private static string GetTileUpdateListHtmlCode(string htmlCode, List<UpdateItemInfo> updateItemInfos, BrandCollection localBrands)
		{

			// Appends one row per Tile item, each with a checkbox, a logo, the name and size, the
			// age of the update, and its install status.
			htmlCode +=		"<div id=\"update_details\">" +
							"<div id=\"dataheader\"><h1 style=\"font-size: 28px;>\"></h1></div>\n";

			foreach (UpdateItemInfo updateItemInfo in updateItemInfos)
			{
				if (updateItemInfo.Type == VersionType.Tile)
				{

		
					// No type is passed, so the default Tile compares the item against installed
					// tile brands.
					bool? isUpToDate = IsBrandInstalledAnCurrentVersion(updateItemInfo.Name, updateItemInfo.Version);

						// The brand is matched by ShortName and is null when no local brand
						// matches. It is used only for the local logo path and the country check.
						Brand brand = FindBrand(updateItemInfo.Name, localBrands);
				


					string tileImageFullPath = GetTileImageFullPath(brand);

					   string url;
						// A local logo is used when its file exists. Otherwise the remote name is
						// derived from the item name: "Stone Line" becomes "Stone_Line_wide.jpg"
						// before IOUtils treats prohibited characters. A null brand gives an empty
						// path, which File.Exists reports as absent.
						if (File.Exists(tileImageFullPath))
							url = "file:///" + tileImageFullPath;
						else
						{
							string tileImageName = updateItemInfo.Name.Replace(" ", "_") + "_wide.jpg";
							tileImageName = IOUtils.RemoveProhibitedCharsToSpecialSymbol(tileImageName);
							url = @"https://update.vendor.example/logos/tiles/" + tileImageName;
						}


					   htmlCode += "<div class=\"updmlist-row\">";

						// An older installed version is pre-checked, an up-to-date one is
						// disabled, and a not-installed item is unchecked but selectable.
						if (isUpToDate != null && isUpToDate == false)
						{
							htmlCode += "<div class=\"updmlist-item-checkBox\" > " +
										"<input type=\"checkbox\" checked=\"checked\"/> " +
									"</div>\n";
						}
						else if (isUpToDate != null && isUpToDate == true)
						{
							htmlCode += "<div class=\"updmlist-item-checkBox\" > " +
										"<input type=\"checkbox\" disabled=\"disabled\" />" +
										"</div>\n";
					}
						else
						{
							htmlCode += "<div class=\"updmlist-item-checkBox\" > " +
										"<input type=\"checkbox\" /> " +
										"</div>\n";
						}

					htmlCode += "<div class=\"updmlist-item-image\"><img src=\"" + url + "\" alt=\"" + updateItemInfo.Name + "\"/>" +
									"</div>\n";

						// Both branches render the name and size. Only the heading's bottom margin
						// differs when the brand has a country.
						if (brand != null && !string.IsNullOrEmpty(brand.Country))
						{
							htmlCode += "<div class=\"updmlist-item-name\">" +
														"<h2 style=\"margin-bottom:5px\">" + updateItemInfo.Name + "</h2>";
							// Size in bytes is divided by 1048576 as a decimal and rounded with
							// Math.Round's default to-even mode. So 2,621,440 bytes (2.5) shows "2
							// Mb", and 3,670,016 bytes (3.5) shows "4 Mb".
							htmlCode += "<div class=\"updmlist-data_details\" style=\"Font-size:14px\"> Size: " + Math.Round(updateItemInfo.Size/1048576M) + " Mb </div>";
							htmlCode += "</div>\n";
						}
						else
						{
							htmlCode +=	"<div class=\"updmlist-item-name\"><h2>" + updateItemInfo.Name + "</h2>" +
										"<div class=\"updmlist-data_details\" style=\"Font-size:14px\"> Size: " + Math.Round(updateItemInfo.Size/1048576M) + " Mb </div>" +
									"</div>\n";
						}

						
						string itemDataAgoString = GetDataAgoString(updateItemInfo.Date);

						// Rows dated today or yesterday get a non-breaking-space paragraph in
						// place of the short date, so every date cell still has two lines.
						if(itemDataAgoString != TODAY && itemDataAgoString != YESTERDAY)
						{
							htmlCode +=		"<div class=\"updmlist-item-date\"><div class=\"updmlist-data_details\">" + GetDataAgoString(updateItemInfo.Date) +
											"<p>" + updateItemInfo.Date.ToShortDateString() + "</p>" +
											"</div></div>\n";
						}
						else
						{
							htmlCode += "<div class=\"updmlist-item-date\"><div class=\"updmlist-data_details\">" + GetDataAgoString(updateItemInfo.Date) +
										"<p>&nbsp;</p>" +
										"</div></div>\n";
						}

						// The status column mirrors the checkbox. False shows "Available New
						// Version" with install and remove links, true shows "Up to date" with a
						// remove link, and null shows NOT_INSTALLED with an install link.
						if (isUpToDate != null)
						{
							if (isUpToDate==false)
							{
								htmlCode +=		"<div class=\"updmlist-item-status\"><h3 class=\"data_inst_status_new_version\">Available New Version</h3>" +
												"<div class=\"data_inst_status_true\" style=\"Font-size:14px; margin-top:3px\">" +
												" <a style=\"margin-right:10px\" href=\"#\">Install now </a> <a href=\"#\">Remove</a> " +
												" </div></div>\n";
							}
							else
							{
								htmlCode +=		"<div class=\"updmlist-item-status\"><h3 class=\"data_inst_status_true\">Up to date</h3>" +
												"<div class=\"data_inst_status_true\" style=\"Font-size:14px; margin-top:3px\">" +
												" <a href=\"#\">Remove</a> "+
												" </div></div>\n";
							}
						}
						else
						{
							htmlCode += "<div class=\"updmlist-item-status\"><h3 class=\"data_inst_status_false\">" + NOT_INSTALLED + "</h3>" +
										"<div class=\"data_inst_status_true\" style=\"Font-size:14px; margin-top:3px\">" +
										" <a style=\"margin-right:10px\" href=\"#\">Install now </a>  " +
										" </div></div>\n";
						}

						htmlCode += "</div>";

						// A divider follows every row, the last one included.
						htmlCode += "<hr class=\"updmlist-divider\"/>\n";
				}


				
			}

			return htmlCode;
		}

		/// <summary>
		/// Gets the sanitary update list HTML code.
		/// </summary>
		/// <param name="htmlCode">The HTML code.</param>
		/// <param name="updateItemInfos">The update item infos.</param>
		/// <returns></returns>
		private static string GetSanitaryUpdateListHtmlCode(string htmlCode, List<UpdateItemInfo> updateItemInfos)
		{

			// Appends one row per Sanitary item, using the same row layout as the tile list.
			htmlCode +=		"<div id=\"update_details\">" +
							"<div id=\"dataheader\"><h1 style=\"font-size: 28px;>\"></h1></div>\n";

			foreach (UpdateItemInfo updateItemInfo in updateItemInfos)
			{
				if (updateItemInfo.Type == VersionType.Sanitary)
				{

	
					// The Sanitary type is passed, so the item is compared against installed
					// sanitary databases.
					bool? isUpToDate = IsBrandInstalledAnCurrentVersion(updateItemInfo.Name, updateItemInfo.Version, updateItemInfo.Type);

						// Brand stays null and the path stays empty. File.Exists("") is false, so
						// each logo comes from the remote sani folder with spaces kept ("Bath One"
						// gives "Bath One.jpg"), and the country and homepage branch below is not
						// taken.
						Brand brand = null;
						
						string tileImageFullPath = "";

						string url;
						if (File.Exists(tileImageFullPath))
							url = "file:///" + tileImageFullPath;
						else
						{
							string tileImageName = updateItemInfo.Name.Replace(" ", " ") + ".jpg";
							tileImageName = IOUtils.RemoveProhibitedCharsToSpecialSymbol(tileImageName);
							url = @"http://update.vendor.example/logos/sani/" + tileImageName;
						}

					htmlCode += "<div class=\"updmlist-row\">";

						if (isUpToDate != null && isUpToDate == false)
						{
							htmlCode += "<div class=\"updmlist-item-checkBox\" > " +
										"<input type=\"checkbox\" checked=\"checked\"/> " +
									"</div>\n";
						}
						else if (isUpToDate != null && isUpToDate == true)
						{
							htmlCode += "<div class=\"updmlist-item-checkBox\" > " +
									"<input type=\"checkbox\" disabled=\"disabled\" />" +
									"</div>\n";
						}
						else
						{
							htmlCode += "<div class=\"updmlist-item-checkBox\" > " +
										"<input type=\"checkbox\" /> " +
										"</div>\n";
						}


						htmlCode += "<div class=\"updmlist-item-image\"><img src=\"" + url + "\" alt=\"" + updateItemInfo.Name + "\"/>" +
									"</div>\n";

				
						// With brand null, the else branch runs and shows the name and size in the
						// same way as the tile list.
						if (brand != null && !string.IsNullOrEmpty(brand.Country))
						{
							htmlCode += "<div class=\"updmlist-item-name\">" +
													 "<h2 style=\"margin-bottom:5px\">" + updateItemInfo.Name + "</h2>";

													htmlCode +=	"<div class=\"updmlist-data_details\"><img style=\"margin-right:4px; height: 12px; opacity: 0.8\" " +
													"src=\"" + GetCountryIconPath(brand.Country) + "\"  title=\"Spain\">" + brand.Country + " </div>";

														if (!string.IsNullOrEmpty(brand.HomePage))
														{
															htmlCode += "<div class=\"updmlist-data_details\"><a href=\""+brand.HomePage+"\">" + brand.HomePage.Replace("http://", "") + "</a></div>";
														}

							htmlCode += "</div>\n";
						}
						else
						{
							htmlCode += "<div class=\"updmlist-item-name\"><h2>" + updateItemInfo.Name + "</h2>" +
										"<div class=\"updmlist-data_details\" style=\"Font-size:14px\"> Size: " + Math.Round(updateItemInfo.Size / 1048576M) + " Mb </div>" +
									"</div>\n";
						}

						// The date cell follows the same rule as the tile list: a short date, or a
						// blank line for today and yesterday.
						string itemDataAgoString = GetDataAgoString(updateItemInfo.Date);
						if (itemDataAgoString != TODAY && itemDataAgoString != YESTERDAY)
						{
							htmlCode += "<div class=\"updmlist-item-date\"><div class=\"updmlist-data_details\">" + GetDataAgoString(updateItemInfo.Date) +
											"<p>" + updateItemInfo.Date.ToShortDateString() + "</p>" +
											"</div></div>\n";
						}
						else
						{
							htmlCode += "<div class=\"updmlist-item-date\"><div class=\"updmlist-data_details\">" + GetDataAgoString(updateItemInfo.Date) +
										"<p>&nbsp;</p>" +
										"</div></div>\n";
						}

						if (isUpToDate != null)
						{
							if (isUpToDate == false)
							{
								htmlCode += "<div class=\"updmlist-item-status\"><h3 class=\"data_inst_status_new_version\">Available New Version</h3>" +
										"<div class=\"data_inst_status_true\" style=\"Font-size:14px; margin-top:3px\">" +
										" <a style=\"margin-right:10px\" href=\"#\">Install now </a> <a href=\"#\">Remove</a> " +
										" </div></div>\n";
							}
							else
							{
								htmlCode += "<div class=\"updmlist-item-status\"><h3 class=\"data_inst_status_true\">Up to date</h3>" +
										"<div class=\"data_inst_status_true\" style=\"Font-size:14px; margin-top:3px\">" +
										" <a href=\"#\">Remove</a> " +
										" </div></div>\n";
							}
						}
						else
						{
							htmlCode += "<div class=\"updmlist-item-status\"><h3 class=\"data_inst_status_false\">" + NOT_INSTALLED + "</h3>" +
										"<div class=\"data_inst_status_true\" style=\"Font-size:14px; margin-top:3px\">" +
										" <a style=\"margin-right:10px\" href=\"#\">Install now </a>  " +
										" </div></div>\n";
						}


						htmlCode += "</div>";

						htmlCode += "<hr class=\"updmlist-divider\"/>\n";
				}



			}

			return htmlCode;
		}

		/// <summary>
		/// Maps five country names, trimmed and case-sensitive, to two-letter codes in a flag URL.
		/// " Spain " gives ".../es.gif". Any other name leaves the code empty and gives ".../.gif".
		/// Callers pass only non-empty countries, so Trim never runs on null.
		/// </summary>
		private static string GetCountryIconPath(string country)
		{
			string abb = "";
			switch (country.Trim())
			{
				case "Italy":
					abb = "it";
					break;
				case "Spain":
					abb = "es";
					break;
				case "Germany":
					abb = "de";
					break;
				case "France":
					abb = "fr";
					break;
				case "Austria":
					abb = "at";
					break;
			}

			return "http://www.geonames.org/flags/x/" + abb + ".gif";
		}

        /// <summary>
        /// Gets the data ago string.
        /// </summary>
        /// <param name="updateDate">The date.</param>
        /// <returns></returns>
        private static string GetDataAgoString(DateTime updateDate)
        {
            // Compares against local now. A date in a different year always gives OLDER, so an
            // update from 31 December viewed on 1 January is OLDER, not YESTERDAY. Within the same
            // year, today and yesterday compare only month and day.
            DateTime date = DateTime.Now;
            if (updateDate.Year == date.Year)
            {
                if (updateDate.Month == date.Month && updateDate.Day == date.Day)
                    return TODAY;

                DateTime date1 = date.AddDays(-1);
                if (updateDate.Month == date1.Month && updateDate.Day == date1.Day)
                    return YESTERDAY;

                // The remaining checks compare full date-times. With now at 20 April 10:00: 15
                // April is LAST_WEEK, 2 April is EARLIER_THIS_MONTH, 25 March is LAST_MONTH (the
                // cutoff is 21 March 10:00), and 10 March is OLDER. A later date in the same year
                // that is not today also gives LAST_WEEK.
                DateTime date2 = date.AddDays(-7);
                if (updateDate >= date2)
                    return LAST_WEEK;

                DateTime date3 = date.AddDays(-30);
                if (updateDate >= date3)
                {
                    if (date.Month == updateDate.Month)
                        return EARLIER_THIS_MONTH;
                    else
                        return LAST_MONTH;
                }
                else
                    return OLDER;
            }
            else
                return OLDER;
        }

		/// <summary>
		/// Determines whether [is brand installed an current version] [the specified item name].
		/// </summary>
		/// <param name="itemName">Name of the item.</param>
		/// <param name="itemVersion">The item version.</param>
		/// <returns></returns>
		private static bool? IsBrandInstalledAnCurrentVersion(string itemName, Priteza.CommonInternet.TransferData.Version itemVersion, VersionType itemType = VersionType.Tile)
        {
            // The installed-version lists are loaded once and cached statically for the process.
            // Brands installed after this first load are not seen until the list is cleared.
            if (TileVersionInfos == null)
            {
                // The tile list is loaded on the first call of any type, including a sanitary
                // query.
                TileVersionInfos = Priteza.InternetUpdate.VersionManager.GetVersionInfoOfTileBrands(true);
            }
            // The sanitary list is loaded only when a sanitary item is first checked.
            if (SaniVersionInfos == null && itemType == VersionType.Sanitary)
            {
                SaniVersionInfos = Priteza.InternetUpdate.VersionManager.GetVersionInfoOfSanitaryDatabases();
            }

            bool isInstalled = false;
            bool upToDate = false;
            // Scans every entry and compares names ignoring case. Versions are compared with the
            // Version type's >= operator. With an installed version 3 and an item version 4 the
            // result is false; with 4 installed it is true. If names repeat, one current entry is
            // enough.
            foreach (VersionInfo versionInfo in itemType == VersionType.Sanitary ? SaniVersionInfos : TileVersionInfos)
            {
                if (versionInfo.Name.ToLowerInvariant() == itemName.ToLowerInvariant())
                {
                    isInstalled = true;

                    if (versionInfo.Version >= itemVersion)
                        upToDate = true;

                }
            }

            // The three results drive every caller: null means not installed, false means an older
            // version is installed, and true means up to date.
            if (!isInstalled) return null;

            return upToDate;
        }

        /// <summary>
        /// Gets the tile version infos.
        /// </summary>
        /// <value>The tile version infos.</value>
        private static List<VersionInfo> TileVersionInfos { get; set; }

        /// <summary>
        /// Cached list of installed sanitary databases, filled lazily by
        /// IsBrandInstalledAnCurrentVersion.
        /// </summary>
        private static List<VersionInfo> SaniVersionInfos { get; set; }


		/// <summary>
		/// Finds the brand.
		/// </summary>
		/// <param name="itemName">Name of the item.</param>
		/// <param name="localBrands">The local brands.</param>
		/// <returns></returns>
		private static Brand FindBrand(string itemName, BrandCollection localBrands)
        {
                  // Returns the first brand whose ShortName equals the item name ignoring case, or
                  // null when none matches. Collection values are cast with as.
                  foreach (DictionaryEntry brandEntry in localBrands)
                  {
                      Brand brand = brandEntry.Value as Brand;

                      if (brand.ShortName.ToLowerInvariant() == itemName.ToLowerInvariant())
                      {
                          return brand;
                      }
                  }
            
            return null;
        }

        /// <summary>
        /// Gets the tile image full path.
        /// </summary>
        /// <param name="brand">The brand.</param>
        /// <returns></returns>
        private static String GetTileImageFullPath(Brand brand)
        {
            // A null brand gives an empty path, which File.Exists treats as missing. A FolderName
            // of "StoneLine" gives TileImagesPath\StoneLine\StoneLine_wide.jpg.
            string imagePath = "";
            if (brand == null) return imagePath;

            string fileName = Path.Combine(PritezaSettings.TileImagesPath, brand.FolderName) + "\\" + brand.FolderName + "_wide.jpg";
            imagePath = fileName;

            return imagePath;
        }

        #endregion

        #region Local Dom manager


		/// <summary>
		/// Each property holds the element from the last loaded document, so its handler can be
		/// detached before the next document's element is wired.
		/// </summary>
		private HtmlElement SearchTextBoxHtmlElement { get; set; }
		private HtmlElement NewUpdateButtonHtmlElement { get; set; }
		private HtmlElement InstalledButtonHtmlElement { get; set; }
		private HtmlElement NotInstalledButtonHtmlElement { get; set; }
		private HtmlElement InstallTileSaniUpdateButtonHtmlElement { get; set; }
		private HtmlElement TileButtonHtmlElement { get; set; }
		private HtmlElement SaniButtonHtmlElement { get; set; }
		private HtmlElement AllItemButtonHtmlElement { get; set; }


		/// <summary>
		/// Handles the DocumentCompleted event of the webBrowser control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="System.Windows.Forms.WebBrowserDocumentCompletedEventArgs"/> instance containing the event data.</param>
		private void webBrowser_DocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e)
		{
            
            // Every DocumentText assignment loads a new document. Each block detaches the handler
            // from the old element, looks up the new one by id and attaches the handler again.
            // Removing with a new delegate instance works because delegates with the same target
            // and method compare equal. A missing id leaves the property null with no handler.
            if (this.m_webBrowser.Document != null)
            {
                //Cleanup Events
                if(NewUpdateButtonHtmlElement!=null)
                      NewUpdateButtonHtmlElement.Click -= new HtmlElementEventHandler(newUpdateButton_Click);
                NewUpdateButtonHtmlElement = this.m_webBrowser.Document.GetElementById("UpdatesStatus");
                if (NewUpdateButtonHtmlElement != null)
                    NewUpdateButtonHtmlElement.Click += new HtmlElementEventHandler(newUpdateButton_Click);

                //Cleanup Events
                if (InstalledButtonHtmlElement != null)
                    InstalledButtonHtmlElement.Click -= new HtmlElementEventHandler(installedButton_Click);
                InstalledButtonHtmlElement = this.m_webBrowser.Document.GetElementById("InstalledStatus");
                if (InstalledButtonHtmlElement != null)
                    InstalledButtonHtmlElement.Click += new HtmlElementEventHandler(installedButton_Click);

                //Cleanup Events
                if (NotInstalledButtonHtmlElement != null)
					NotInstalledButtonHtmlElement.Click -= new HtmlElementEventHandler(NotInstalledButtonHtmlElement_Click);
				NotInstalledButtonHtmlElement = this.m_webBrowser.Document.GetElementById("NotInstalledStatus");
				if (NotInstalledButtonHtmlElement != null)
					NotInstalledButtonHtmlElement.Click += new HtmlElementEventHandler(NotInstalledButtonHtmlElement_Click);

                //Cleanup Events
                if (TileButtonHtmlElement != null)
                    TileButtonHtmlElement.Click -= new HtmlElementEventHandler(TileButtonHtmlElement_Click);
                TileButtonHtmlElement = this.m_webBrowser.Document.GetElementById("Tiles_UP");
                if (TileButtonHtmlElement != null)
                    TileButtonHtmlElement.Click += new HtmlElementEventHandler(TileButtonHtmlElement_Click);

                //Cleanup Events
                if (SaniButtonHtmlElement != null)
                    SaniButtonHtmlElement.Click -= new HtmlElementEventHandler(SaniButtonHtmlElement_Click);
                SaniButtonHtmlElement = this.m_webBrowser.Document.GetElementById("Sani_UP");
                if (SaniButtonHtmlElement != null)
                    SaniButtonHtmlElement.Click += new HtmlElementEventHandler(SaniButtonHtmlElement_Click);

                //Cleanup Events
                if (AllItemButtonHtmlElement != null)
                    AllItemButtonHtmlElement.Click -= new HtmlElementEventHandler(AllItemButtonHtmlElement_Click);
                AllItemButtonHtmlElement = this.m_webBrowser.Document.GetElementById("All_UP");
                if (AllItemButtonHtmlElement != null)
                    AllItemButtonHtmlElement.Click += new HtmlElementEventHandler(AllItemButtonHtmlElement_Click);

                //Cleanup Events
                if (InstallTileSaniUpdateButtonHtmlElement != null)
                    InstallTileSaniUpdateButtonHtmlElement.Click -= new HtmlElementEventHandler(InstallTileSaniUpdateButtonHtmlElement_Click);
                InstallTileSaniUpdateButtonHtmlElement = this.m_webBrowser.Document.GetElementById("InstallTileSaniUpdate");
                if (InstallTileSaniUpdateButtonHtmlElement != null)
                    InstallTileSaniUpdateButtonHtmlElement.Click += new HtmlElementEventHandler(InstallTileSaniUpdateButtonHtmlElement_Click);

				//Cleanup Events
				if (SearchTextBoxHtmlElement != null)
					SearchTextBoxHtmlElement.KeyUp -= new HtmlElementEventHandler(SearchTextBoxHtmlElement_KeyUp);
				SearchTextBoxHtmlElement = this.m_webBrowser.Document.GetElementById("searchTextBox");
				if (SearchTextBoxHtmlElement != null)
					SearchTextBoxHtmlElement.KeyUp += new HtmlElementEventHandler(SearchTextBoxHtmlElement_KeyUp);

            }

		}


		/// <summary>
		/// Reads the box on each key release and rebuilds the page only when the text changed, so
		/// keys such as arrows or Shift cause no reload. After a rebuild, the onload script puts
		/// the text back.
		/// </summary>
		void SearchTextBoxHtmlElement_KeyUp(object sender, HtmlElementEventArgs e)
		{
			string value = SearchTextBoxHtmlElement.GetAttribute("value");
			if (value != SeachItemFilter)
			{
				SeachItemFilter = value;
				this.m_webBrowser.DocumentText = GetHtmlCode();
			}
		}

		/// <summary>
		/// The type circles change only TypeFilter; the selected status tab stays.
		/// </summary>
		private void TileButtonHtmlElement_Click(object sender, HtmlElementEventArgs e)
		{
            TypeFilter = "Tiles";
            this.m_webBrowser.DocumentText = GetHtmlCode();
        }

        private void SaniButtonHtmlElement_Click(object sender, HtmlElementEventArgs e)
        {
            TypeFilter = "Sani";
            this.m_webBrowser.DocumentText = GetHtmlCode();
        }

        private void AllItemButtonHtmlElement_Click(object sender, HtmlElementEventArgs e)
        {
            TypeFilter = "All Items";
            this.m_webBrowser.DocumentText = GetHtmlCode();
        }

        private void InstallTileSaniUpdateButtonHtmlElement_Click(object sender, HtmlElementEventArgs e)
        {
            // Uses the server's full list regardless of the page filters or checkboxes, and
            // includes only Tile items. "Stone Line" and "Alpha" give
            // "Tile:Stone[SPACE]Line;Alpha;", and no tile items gives "Tile:all". Spaces are
            // replaced so the whole list stays one command-line argument.
            List<UpdateItemInfo> updateItemInfos = UpdateItemManager.LatestAvailableUpdatesFromServer;

            String str = "";
            foreach (UpdateItemInfo updateItemInfo in updateItemInfos)
            {
                if (updateItemInfo.Type == VersionType.Tile)
                          str += updateItemInfo.Name.Replace(" ","[SPACE]") + ";";
            }

            string type = "Tile:all";
            if (!string.IsNullOrEmpty(str))
                type = "Tile:" + str;

            CheckInternetUpdates(type);
        }

        public static void CheckInternetUpdates(string arguments)
        {
          // When called off the main form's thread, the method runs itself there through a
          // synchronous Invoke and returns, so the rest always runs on that UI thread.
          Form form = Priteza.Framework.Get.Framework.EditionManager.CurrentEdtion.MainForm;
          if (form.InvokeRequired)
          {
              CheckInternetUpdatesDelegate checkInternetUpdates = CheckInternetUpdates;
              form.Invoke(checkInternetUpdates, new object[] { arguments });
              return;
          }

          String filePath = "";
          try
          {

              filePath = Path.Combine(PritezaSettings.PritezaPath, "InternetUpdate.exe");

              // Changes the current directory of this whole process, not only of the started
              // updater, and it stays changed afterwards.
              System.Environment.CurrentDirectory = PritezaSettings.PritezaPath;

              System.Diagnostics.Process.Start(filePath, arguments);

          }

          catch
          {
              // Any exception from building the path, changing the directory or starting the
              // process is reported with the path. The path is still empty if the failure came
              // before Path.Combine completed.
              ErrorManager.Report("MessageOperations::CheckInternetUpdates", "Cannot start: " + filePath, true, true, "");
          }
        }

        /// <summary>
        /// Matches CheckInternetUpdates' signature so Invoke can call the method on the UI thread.
        /// </summary>
        private delegate void CheckInternetUpdatesDelegate(string type);

		/// <summary>
		/// The status tabs set StatusFilter and also reset TypeFilter to "All Items" before
		/// rebuilding.
		/// </summary>
		private void NotInstalledButtonHtmlElement_Click(object sender, HtmlElementEventArgs e)
		{
			StatusFilter = "Not installed";
			TypeFilter = "All Items";
			this.m_webBrowser.DocumentText = GetHtmlCode();
		}


		private void installedButton_Click(object sender, HtmlElementEventArgs e)
		{
			StatusFilter = "Installed";
            TypeFilter = "All Items";
            this.m_webBrowser.DocumentText = GetHtmlCode();
        }

        void newUpdateButton_Click(object sender, HtmlElementEventArgs e)
        {
            StatusFilter = "Available New Version";
            TypeFilter = "All Items";
            this.m_webBrowser.DocumentText = GetHtmlCode();
        }


		#endregion

		#region Windows Form Designer generated code

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
                // InitializeComponent never assigns components, so it can be null here and the
                // check prevents a null dereference.
                if (components != null)
                {
                    components.Dispose();
                }
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Required method for Designer support.
		/// Do not modify the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.m_webBrowser = new System.Windows.Forms.WebBrowser();
			this.SuspendLayout();
			//
			// m_webBrowser
			//
			this.m_webBrowser.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_webBrowser.Location = new System.Drawing.Point(0, 0);
			this.m_webBrowser.MinimumSize = new System.Drawing.Size(20, 20);
			this.m_webBrowser.Name = "m_webBrowser";
			this.m_webBrowser.Size = new System.Drawing.Size(1143, 888);
			this.m_webBrowser.TabIndex = 0;
			this.m_webBrowser.DocumentCompleted += new System.Windows.Forms.WebBrowserDocumentCompletedEventHandler(this.webBrowser_DocumentCompleted);
			//
			// UpdateItemsDialog
			//
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(1143, 888);
			this.Controls.Add(this.m_webBrowser);
			this.Name = "UpdateItemsDialog";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Update Items";
			this.ResumeLayout(false);

		}

		#endregion
        /// <summary>
        /// Designer container; it stays null because InitializeComponent does not create it.
        /// </summary>
        private System.ComponentModel.IContainer components;
		/// <summary>
		/// The only control on the form, docked to fill it; every page is shown through its
		/// DocumentText.
		/// </summary>
		private WebBrowser m_webBrowser;


	}
}
