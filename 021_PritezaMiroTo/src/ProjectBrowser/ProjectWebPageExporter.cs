/*
 * Exports every project folder in a source folder as a small static web site. Export asks for a
 * target with a save dialog, and ConvertToWebPage builds a folder holding a logo, a css folder, an
 * Objects folder and index.html. The page is made of three string pieces joined in order:
 * GetHeader, getProjectsHtml and getLostHtmlData. getProjectsHtml lays the projects out in a table
 * grid, calling GetPojectHtml for each cell, which exports the project to a .vprz file in Objects,
 * copies its preview image and returns the cell markup. That markup is cached per source folder in
 * dicaTplcache, which Export clears when it finishes.
 */
namespace Priteza.MiroTo.ProjectBrowser

{
    #region NameSpaces


    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Windows.Forms;
    using static Priteza.Framework.Get;
    using Priteza.Framework.Util.FileUtils;

    #endregion

    /// <summary>
    /// Represents model for generation web pages (html files with projects and detail information)
    /// </summary>
    internal class ProjectWebPageExporter
    {
        #region Public Methods

        /// <summary>
        /// Genarate and export of a PritezaUtils project
        /// </summary>
        /// <param name="sourceFolder"></param>
        public static void Export(string sourceFolder)
        {
            // The dialog's file name starts as the source folder's own name.
            SaveFileDialog saveFileDialog = new SaveFileDialog();
            saveFileDialog.InitialDirectory = ".";
            saveFileDialog.Filter = "Web Pages (*.html)|*.html";
            saveFileDialog.FileName = Path.GetFileName(sourceFolder);

            if (saveFileDialog.ShowDialog() != DialogResult.OK)
            {
                return;
            }

            string destFolder = Path.GetDirectoryName(saveFileDialog.FileName) + "\\" + Path.GetFileName(saveFileDialog.FileName);

            try
            {
                // Any failure while building the site is shown only as its message text.
                ConvertToWebPage(destFolder, sourceFolder);
            } 
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
            finally
            {
                // The cache is cleared even after a failure, so the next export builds every
                // project again.
                dicaTplcache.Clear();
            }
        }
        #endregion

        #region PrivateMethods 

        /// <summary>
        /// Builds the site folder and writes index.html; existing folders are reused.
        /// </summary>
        private static void ConvertToWebPage(string aFolder, string sourceFolder)
        {

            if (!Directory.Exists(aFolder))
                Directory.CreateDirectory(aFolder);

            // Objects receives the exported project files and preview images that the page links
            // to.
            if (!Directory.Exists(aFolder + "\\" + "Objects"))
                Directory.CreateDirectory(aFolder + "\\" + "Objects");

            try
            {
                string imagePath = PritezaSettings.PritezaDataPath + "Images\\MessageCenter\\logo.png";
                // File.Copy does not overwrite, so on a repeated export the existing logo is kept
                // and the IOException is ignored.
                File.Copy(imagePath, aFolder + "\\logo.png");
            } 
            catch (IOException)
            {
                //Logo.png allready exists
            }

            try
            {
                string cssPath = PritezaSettings.PritezaDataPath + "Sani\\CSS";
                string destCssPath = Path.Combine(aFolder, "css");

                if (!Directory.Exists(destCssPath))
                    Directory.CreateDirectory(destCssPath);

                var operation = new CopyDirectoryOperation(cssPath, destCssPath);
                operation.Run();
            } 
            catch (IOException)
            {
            }

            string strHtml = string.Empty;
            StreamWriter sw = null;

            //Appending header ( begin)
            string contentApproj = GetHeader("Projects");
            
            // Only the immediate subfolders are taken, and each one is treated as a project.
            var projectsFolders = Directory.GetDirectories(sourceFolder);

            // The pieces are joined in this order because the header ends after head, the body
            // opens in the project part, and the footer closes body and html.
            contentApproj += getProjectsHtml(aFolder + "\\Objects", projectsFolders);
            //Appending footer
            contentApproj += getLostHtmlData("");
            strHtml = aFolder + "\\index.html";

            //Appending start file
            sw = new StreamWriter(strHtml);
            sw.Write(contentApproj);
            sw.Close();
        }
       
        #region GenerationObjects

        /// <summary>
        /// Returns the doctype, html and head markup with the css links; the page body starts in
        /// getProjectsHtml.
        /// </summary>
        private static string GetHeader(string title)
        {
            string retStr = "<!DOCTYPE html> ";
            retStr += "<html > ";
            retStr += "<head> ";
            retStr += "<meta http-equiv=\"Content-Type\" content=\"text/html; charset=UTF-8\">";
            retStr += "  <title></title>";
            retStr += "  <meta charset=\"utf-8\">";
            retStr += "  <link rel=\"stylesheet\" href=\"css/base.css\">";
            retStr += "  <link rel=\"stylesheet\" href=\"css/media.css\">";
            retStr += "  <link rel=\"stylesheet\" href=\"css/grid.css\">";
            retStr += "  <link rel=\"stylesheet\" href=\"css/core.css\">";
            retStr += " </head>  ";
            return retStr;
        }

        /// <summary>
        /// Returns the footer and the closing body and html tags, so it must come last.
        /// </summary>
        private static string getLostHtmlData(string aTemplate)
        {
            string retStr = "";
            retStr = " <footer>";
            retStr += " <div class=\"container\">";
            retStr += " <div class=\"row\">";
            retStr += " <div class=\"sub-footer-sep span12\">&nbsp;</div> ";
            retStr += "  <div id=\"sub-footer\">";
            retStr += "    <div class=\"span4\">© 2013 PriteZa GmBH</div> ";
            retStr += "    <div class=\"span8\">";
            retStr += "      </div>";
            retStr += "    </div>";
            retStr += "  </div>";
            retStr += " </div>";
            retStr += " </footer>";
            retStr += "<BR>";
            retStr += "<BR>";
            retStr += "</body> ";
            retStr += "</html> ";

            return retStr;
        }

        /// <summary>
        /// Returns the opening body, the page header with the logo, and a table of project cells,
        /// leaving the wrapper divs closed.
        /// </summary>
        private static string getProjectsHtml(string aDestPath, string[] aProjectsFolders)
        {
            string retStr = "";
            retStr = " <body> ";
            retStr += "     <div >";
            retStr += "          <div  >";
            retStr += "      <header class=\"cont-full\">";
            retStr += "       <div class=\"container\">";
            retStr += "        <div class=\"row\">";
            retStr += "       <div class=\"logo span4\">";
            retStr += "         <img src=\"logo.png\" alt=\"\">";
            retStr += "       </div>   ";
            retStr += "       <nav class=\"span8 menu-header\">";
            retStr += "         </nav> ";
            retStr += "         </div><!-- class:row -->  ";
            retStr += "     </div></header><!-- /header -->";

            retStr += " <div id=\"gallery\" class=\"container\">";
            retStr += "    <div class=\"row\">";
            retStr += "<BR>";
            retStr += "<table align=\"center\" cellpadding = \"2\" width=\"1024\"  style=\"font-family: Arial; font-size: 14px\"  > ";
            retStr += " <tr> ";
            retStr += "  ";
            retStr += "<td >";
            retStr += "</td>";
            retStr += "<td  align=\"Center\" > ";
            retStr += " <a href=\"index.html\" > Projects </a>   &nbsp;  &nbsp;";
            retStr += "</td>";
            retStr += " </tr> ";
            retStr += " <tr> ";
            retStr += "<td   align=\"left\">";
            retStr += "    ";
            retStr += "</td>";
            retStr += "  <td>";
            retStr += "<table align=\"center\" cellpadding = \"2\"  CELLSPACING = \"10\" width=\"1024\"  style=\"font-family: Arial; font-size: 9px\"  > ";
            // indi counts cells in the current row: a row opens when it is 0 and closes after the
            // cell seen while it is 3, giving rows of four cells.
            int indi = 0;
            foreach (var folderElement in aProjectsFolders)
            {

                if (indi == 0)
                {
                    retStr += "<tr>" ;
                }
                retStr = retStr + "<td width =\"200\" align=\"center\"> " + GetPojectHtml(folderElement, aDestPath) + "</td>";

                if (indi >= 3)
                {
                    retStr += "</tr>";
                    indi = 0;
                }
                else
                {
                    indi++;
                }

            }
            //Adding closing tr for the project display
            if (indi > 0 && indi < 3)
            {
                // For example, six folders give one full row of four, then two cells leave indi at
                // 2, so one empty cell is added before the row is closed.
                for (int iCounter = 0; iCounter < 3 - indi; iCounter++)
                {
                    retStr += "<td width =\"200\" align=\"center\"> </td>";
                }
                retStr += "</tr>";
            }

            // Closes the inner table and the outer cell, row and table it sits in.
            retStr += "</td> </tr>";
            retStr += " </table>";
            retStr += "</td> </tr>";
            retStr += " </table>";
            retStr += "   </div>    ";
            retStr += " </div>";
            retStr += "</div><!-- id:main -->";
            retStr += "</div><!-- id:wrap -->";
            return retStr;
        }

        /// <summary>
        /// Returns the link-and-image markup for one project, exporting its .vprz file into
        /// destPath the first time a folder is seen.
        /// </summary>
        private static string GetPojectHtml(string sourcePath, string destPath)
        {

            // A source path seen before during this export returns its cached markup and is not
            // exported again.
            if (dicaTplcache.ContainsKey(sourcePath))
            {
                return dicaTplcache[sourcePath];
            }
            string projectName = Path.GetFileName(sourcePath) ;
            string projFileName;

            projFileName = projectName;
            // Path.GetFileName gives an empty string for a path ending in a separator; in that
            // case a 32-digit GUID is used as the file name.
            if (string.IsNullOrEmpty(projFileName))
                projFileName = Guid.NewGuid().ToString("N");
            projFileName = IOUtils.RemoveProhibitedChars(projFileName);
            // For a folder named Demo this gives Objects\Demo_project.vprz, and the preview
            // becomes Objects\Demo_project.jpg.
            projFileName =  destPath + "\\" + projFileName + "_project.vprz";

            MainPritezaOperations.ExportToVpr(projFileName, sourcePath, false);
            // A project folder without preview.jpg gets no preview copy, and an existing
            // destination preview is overwritten.
            if (File.Exists(sourcePath + "\\preview.jpg"))
                File.Copy( sourcePath+ "\\preview.jpg" , projFileName.Replace(".vprz", ".jpg"), true);
            // The link uses only the file name under Objects, so the page works relative to
            // index.html.
            projFileName = Path.GetFileName(projFileName);
            string retstr = "<a href=\"Objects/" + projFileName + "\"> ";

            retstr = retstr + "<img  width =\"200\" src=\"Objects/" + Path.GetFileNameWithoutExtension(projFileName) + ".jpg\" />";
            retstr += "</a>";
            // The caption shows the folder name as it is, not the cleaned file name.
            retstr = retstr + "<BR><FONT face = \"Arial\" font-size: 7px > " + projectName + " </FONT> ";

            // Add runs only after the ContainsKey check above, so a key is never added twice.
            dicaTplcache.Add(sourcePath, retstr);

            return retstr;
        }

        #endregion GenerationObjects
        #endregion PrivateMethods
        /// <summary>
        /// Static cache of cell markup keyed by source folder path, shared by all calls and emptied
        /// by Export.
        /// </summary>
        static Dictionary<string, string> dicaTplcache = new Dictionary<string, string>();
    }
}
