/*
 * Builds the HTML page for one sanitary product: a header block with a preview picture and the
 * main product data, then optional mounting and size picture blocks, then a block of colour
 * swatches for each variation group. Pictures are found by FindImagePath in per-brand folders and
 * linked by local file path, while the thumbnail and swatches are written under the temp path.
 * BuildHtml also refills VariationItemsById, whose keys match the id suffix and value attribute of
 * each swatch element, so a caller can map an element in the page back to its item. One shared
 * instance is reached through Instance.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Priteza.Framework;
using static Priteza.Framework.Get;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Framework.Util;
using Priteza.Framework.Sanitary.Variation;
using Priteza.ElneNo;

namespace SanitaryBrowser
{
    public partial class SanitaryInfoHtmlBuilder
    {
        /// <summary>
        /// Created on the first read of Instance and then reused by every caller, so the
        /// dictionaries below are shared by all of them.
        /// </summary>
        private static SanitaryInfoHtmlBuilder instance = null;
        public static SanitaryInfoHtmlBuilder Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new SanitaryInfoHtmlBuilder();
                }
                return instance;
            }
        }

        /// <summary>
        /// Returns the same dictionary object as ExtendedInfos, so an entry added through either
        /// name is seen through the other.
        /// </summary>
        public Dictionary<string, SanitaryDatabaseExtendedInfo> ExtendedInfoMap => ExtendedInfos;

        public Dictionary<string, SanitaryDatabaseExtendedInfo> ExtendedInfos = new Dictionary<string, SanitaryDatabaseExtendedInfo>();

        /// <summary>
        /// Keys run 0, 1, 2, … in the order the swatches are written. The map is cleared at the
        /// start of each BuildHtml call, so it only describes the page built last.
        /// </summary>
        public Dictionary<int, ISanitaryVariationItem> VariationItemsById = new Dictionary<int, ISanitaryVariationItem>();
       

        /// <summary>
        /// Returns the whole document as one string. As side effects it deletes and recreates the
        /// swatch images and overwrites the preview.png thumbnail in the temp folder.
        /// </summary>
        public string BuildHtml(ISanitary sanitaryObject)
        {
            // One counter runs across all groups, so ids never restart. Groups of 3 and 2 items
            // give ids 0–2 and 3–4.
            int variationItemId = 0;
            this.VariationItemsById.Clear();


            // delete images folder
            try
            {
                // Old swatches are removed before new ones are written. Only IOException is
                // swallowed; when deletion fails, the remaining files are overwritten by name as
                // the new swatches are saved.
                String variationImagesFolder = Path.Combine(PritezaSettings.TempPath, "SaniExtendedInfo\\VarImages");
                if (Directory.Exists(variationImagesFolder))
                {
                    Directory.Delete(variationImagesFolder, true);
                }
            }
            catch (IOException)
            {
            }

            String html = "<html>";

            String thumbnailPath = Path.Combine(PritezaSettings.TempPath, "SaniExtendedInfo");
            // The folder must exist before the decoded thumbnail can be saved into it.
            if (!Directory.Exists(thumbnailPath))
            {
                Directory.CreateDirectory(thumbnailPath);
            }

            thumbnailPath += "\\preview.png";
            // When the thumbnail cannot be decoded nothing is saved, and previewImagePath may then
            // point at a stale or missing preview.png.
            Image image = ImageUtil.DecodeVsJpeg(sanitaryObject.ThumbnailFileName, true);
            if(image != null)
            {
                image.Save(thumbnailPath, System.Drawing.Imaging.ImageFormat.Png);
                image.Dispose();
            }
            
            // A preview picture found in the brand's ExtendedInfo\preview folder takes precedence
            // over the decoded thumbnail.
            String previewImagePath = thumbnailPath;
            string brandPreviewPath = GetPreviewPath(sanitaryObject);
            if (!string.IsNullOrEmpty(brandPreviewPath))
            {
                previewImagePath = brandPreviewPath;
            }

            // Plain concatenation adds no separator, so PritezaDataPath has to end with one for
            // the stylesheet path to resolve.
            String cssPath = PritezaSettings.PritezaDataPath + "Sani\\CSS";

            cssPath = cssPath + "\\exInfo.css";


            html += "<head>";
            html += " <title>Extendet Info</title>  ";
            html += "<meta charset=\"UTF-8\">       ";
            html += "<meta name=\"viewport\" content=\"width=device-width, initial-scale=1.0\" /> ";
            html += "<meta http-equiv=\"X-UA-Compatible\" content=\"IE=edge,chrome=1\" /> ";
            html = html + "<link href=\"" + cssPath + "\" rel=\"stylesheet\" type=\"text/css\" /> ";
         
            html += "</head>";

            html += "<body style=\"font-family: Arial;  background: #f3f3f3; font-size: 14px\" >";

            html += "  <div style=\"position: relative\"> ";
            html += "   <ul class=\"profile-border\" style=\"margin-bottom: 10px; margin-left: 0px\"> ";
            html = html + "   <li class=\"selectionTitle\" >  <b> " + sanitaryObject.Description + "  </b> </li> ";
            html += "   <li class=\"formItem-li\"> ";

            html += "<div  style=\"margin-left: 0px;  float: left; width: 100%\"> ";

            html += "   <div style=\"margin-left: 0px; background: #f9f9f9; float: left;\"> ";
            html = html + "       <img  draggable=\"false\"  border=\"1\"  src=\"" + previewImagePath + "\"   style=\"max-width: 300px; padding:8px \" />";
            html += "   </div> ";

            html += "<div style=\"float: left; margin-left: 18px; margin-top: 10px\"> ";
            html = html + "<span style=\"color:black\">" + FrameworkStrings.Manufacturer + "</span>: <b>" + sanitaryObject.BrandName + " <BR> <BR></b>  ";
            html = html + "<span style=\"color:black\">" + DrametroResourceStrings.SERIES + "</span>: <b>" + sanitaryObject.SeriesName +" <BR> <BR></b>  ";
            html = html + "<span style=\"color:black\">" + FrameworkStrings.ORDER_NUMBER + "</span>: <b>" + sanitaryObject.OrderNumber + " <BR> <BR></b>  ";
            html = html + "<span style=\"color:black\">" + DrametroResourceStrings.TYPE + "</span>: <b>" + sanitaryObject.GetObjectType().Description + " <BR> <BR></b>  ";

            // Each dimension is divided by 10 and rounded to one decimal, in the order width ;
            // thickness ; height. Width 605, Thickness 420 and Height 850 give "60.5 ; 42 ; 85".
            // The decimal separator follows the current culture.
            string size = Math.Round(sanitaryObject.Width / 10.0, 1) + " ; " + Math.Round(sanitaryObject.Thickness / 10.0, 1) + " ; " + Math.Round(sanitaryObject.Height / 10.0, 1);
            html = html + "<span style=\"color:black\">" + FrameworkStrings.SIZE + "</span>: <b>" + size + " <BR> <BR></b>  ";

            html += "<span style=\"color:black\">" + FrameworkStrings.PRICE + ": <b>" + sanitaryObject.Price + " <BR><BR><BR> <BR></b>  ";

            html += "   </div> ";

            html += "</div> ";

            html += "    </li> ";
            html += "</ul>  ";
            html += "</div> ";

            // Mounting PIC 
            string mountingImagePath = GetMountingPath(sanitaryObject);
            // The mounting block is written only when FindImagePath found a jpg, gif or png for
            // this object.
            if (!string.IsNullOrEmpty(mountingImagePath))
            {
                html += "  <div style=\"position: relative\"> ";
                html += "   <ul class=\"profile-border\" style=\"margin-bottom: 10px; margin-left: 0px\"> ";
                html = html + "   <li class=\"selectionTitle\" >  <b> " + DrametroResourceStrings.MOUNTING_INFO + "  </b> </li> ";

                html += "   <li class=\"formItem-li\"> ";

                html += "<div  style=\"margin-left: 0px; float: left; width: 100%\"> ";

                html += "   <div style=\"margin-left: 0px; float: left;\"> ";
                html = html + "       <img   border=\"1\"  src=\"" + mountingImagePath + "\"   style=\"max-height: 800px\" />";
                html += "   </div> ";


                html += "    </li> ";
                html += "</ul>  ";
                html += "</div> ";
            }

            // Size PIC 
            string sizeImagePath = GetSizePath(sanitaryObject);
            // The size block is added on the same condition, using the ExtendedInfo\size folder.
            if (!string.IsNullOrEmpty(sizeImagePath))
            {
                html += "  <div style=\"position: relative\"> ";
                html += "   <ul class=\"profile-border\" style=\"margin-bottom: 20px; margin-left: 0px\"> ";
                html = html + "   <li class=\"selectionTitle\" >  <b> " + DrametroResourceStrings.SIZE_INFO + "  </b> </li> ";

                html += "   <li class=\"formItem-li\"> ";

                html += "<div  style=\"margin-left: 0px; float: left; width: 100%\"> ";

                html += "   <div style=\"margin-left: 0px; float: left;\"> ";
                html = html + "       <img   border=\"1\"  src=\"" + sizeImagePath + "\"   style=\"max-height: 800px\" />";
                html += "   </div> ";


                html += "    </li> ";
                html += "</ul>  ";
                html += "</div> ";
            }
            
            // evtl Variations 
            SanitaryVariationManager isanitaryVariationManager = new SanitaryVariationManager(sanitaryObject);
            // The variations block is skipped when the product has no variation groups or when the
            // application's product name contains "PriteZa Server", compared without regard to
            // case.
            if (isanitaryVariationManager.VariationGroups.Count>0  && !Application.ProductName.ToLower().Contains("PriteZa Server".ToLower()) )
            {
                html += "  <div style=\"position: relative\"> ";
                html += "   <ul class=\"profile-border\" style=\"margin-bottom: 20px; margin-left: 0px\"> ";
                html = html + "   <li class=\"selectionTitle\" >  <b> " + DrametroResourceStrings.VARIATION + "  </b> </li> ";

                html += "   <li class=\"formItem-li\"> ";

                // Each group becomes its own table: a heading row with the group description, then
                // a row of floating swatch tiles.
                foreach (ISanitaryVariationGroup variationGroup in isanitaryVariationManager.VariationGroups)
                {
                    
                    html += " <table>";
                    html += " <tr> <td >";
                    html = html + "<h3> " + variationGroup.Description + "</h3>";
                    html += "</td> </tr>";

                    // column with the row
                    html += " <tr> <td >";

                    html += " <div style=\"position: relative\">";

                    foreach (ISanitaryVariationItem variationItem in variationGroup.VariationItems)
                    {
                        // The id suffix and the value attribute both carry variationItemId, the same
                        // key that is used in VariationItemsById.
                        html = html + "<div id=\"VARIATION_ITEM" + variationItemId + "\" style=\"float:left; position: relative; cursor: pointer; margin-right:12px; margin-bottom:15px; max-width:110px; height:130px; max-height:130px;\" value=" + variationItemId + " > ";        
                        // Must run before the Add below. The swatch file name comes from
                        // VariationItemsById.Count, and at this point that count equals
                        // variationItemId, so swatch 4 is saved as 4.png.
                        html += BuildVariationItemHtml(variationItem, sanitaryObject);
                        html = html + "<div style=\"position: relative; max-height:20px; max-width:100px; \" > <small>" + variationItem.Description + " </small> </div>";
                        html += "</div> ";

                        // Add throws on a duplicate key. The map was cleared at the start of the
                        // call and the counter only increases, so the keys stay unique.
                        VariationItemsById.Add(variationItemId, variationItem);
                        variationItemId++;
                    }

                    html += " </div>";


                    html += "</td> </tr>";



                    html += "</td> </tr>";

                    html += " </table>";

                }
                html += "    </li> ";
                html += "</ul>  ";
                html += "</div> ";
            }

            html += "</body>";
            html += "</html>";
            // Always a complete document, even when no picture or variation block was added.
            return html;
        }

        /// <summary>
        /// A swatch of the item's colour, saved in the VarImages folder that BuildHtml clears, as an image tag.
        /// </summary>
        private string BuildVariationItemHtml(ISanitaryVariationItem item, ISanitary sanitary)
        {
            string folder = Path.Combine(PritezaSettings.TempPath, "SaniExtendedInfo\\VarImages");
            // Does nothing when the folder already exists, which covers the second and later
            // swatches of one build.
            Directory.CreateDirectory(folder);
            string file = Path.Combine(folder, VariationItemsById.Count + ".png");
            // The swatch is a 100×100 square filled solid with the item's DiffuseColor. The
            // Graphics object is disposed before the bitmap is saved, and the bitmap is disposed
            // after saving.
            using (Bitmap bitmap = new Bitmap(100, 100))
            {
                using (Graphics graphics = Graphics.FromImage(bitmap))
                    graphics.Clear(item.DiffuseColor);
                bitmap.Save(file, System.Drawing.Imaging.ImageFormat.Png);
            }
            // The img tag points at the saved file by its local path.
            return "<img border=\"1\" src=\"" + file + "\" style=\"max-width:100px; max-height:100px\" />";
        }

        /// <summary>
        /// The file name is the ObjectID. For itWin objects only the part before the first '+' is
        /// kept, so "A12+3" looks for "A12". The extensions jpg, gif and png are tried in that
        /// order and the first file that exists is returned. Returns null when none exists.
        /// </summary>
        public string FindImagePath(ISanitary sanitaryObject, string folder)
        {
            string fileName = sanitaryObject.ObjectID;
            if (sanitaryObject.DatabaseType == SanitaryDatabaseTypes.itWin)
            {
                fileName = sanitaryObject.ObjectID;
                if (fileName.Contains("+"))
                {
                    fileName = fileName.Split('+')[0];
                }
            }
            string imagePath = folder + "\\" + fileName + ".jpg";
            if (File.Exists(imagePath))
            {
                return imagePath;
            }
            imagePath = folder + "\\" + fileName + ".gif";
            if (File.Exists(imagePath))
            {
                return imagePath;
            }
            imagePath = folder + "\\" + fileName + ".png";
            if (File.Exists(imagePath))
            {
                return imagePath;
            }
            return null;
        }

        /// <summary>
        /// Returns null for a null object. Otherwise it searches
        /// &lt;DrametroDatabasePath&gt;\&lt;BrandID&gt;\ExtendedInfo\preview.
        /// </summary>
        public string GetPreviewPath(ISanitary sanitaryObject)
        {
            if(sanitaryObject == null)
                return null;

            string folder = Path.Combine(PritezaSettings.DrametroDatabasePath, sanitaryObject.BrandID, "ExtendedInfo", "preview");
            return FindImagePath(sanitaryObject, folder);
        }

        /// <summary>
        /// Same lookup as GetPreviewPath, in the brand's ExtendedInfo\mounting folder.
        /// </summary>
        public string GetMountingPath(ISanitary sanitaryObject)
        {
            if (sanitaryObject == null)
                return null;

            string folder = Path.Combine(PritezaSettings.DrametroDatabasePath, sanitaryObject.BrandID, "ExtendedInfo", "mounting");
            return FindImagePath(sanitaryObject, folder);
        }

        /// <summary>
        /// Same lookup as GetPreviewPath, in the brand's ExtendedInfo\size folder.
        /// </summary>
        public string GetSizePath(ISanitary sanitaryObject)
        {
            if (sanitaryObject == null)
                return null;

            string folder = Path.Combine(PritezaSettings.DrametroDatabasePath, sanitaryObject.BrandID, "ExtendedInfo", "size");
            return FindImagePath(sanitaryObject, folder);
        }

        /// <summary>
        /// XmlSerializer Event Handler
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void OnUnknownNode(object sender, System.Xml.Serialization.XmlNodeEventArgs e)
        {
            // Only logs the element name and text to the console; deserialization is not stopped.
            Console.WriteLine("Unknown Node:" + e.Name + "\t" + e.Text);
        }

        /// <summary>
        /// XmlSerializer Event Handler
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void OnUnknownAttribute(object sender, System.Xml.Serialization.XmlAttributeEventArgs e)
        {
            System.Xml.XmlAttribute xmlAttr = e.Attr;
            // Only logs the attribute name and value to the console.
            Console.WriteLine("Unknown attribute " + xmlAttr.Name + "='" + xmlAttr.Value + "'");
        }
    }
}
