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
        /// Lazily created shared instance with no locking, so two threads reading Instance at the
        /// same time for the first time could each build their own.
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
        /// Alias of ExtendedInfos, so both names return the same dictionary object.
        /// </summary>
        public Dictionary<string, SanitaryDatabaseExtendedInfo> ExtendedInfoMap => ExtendedInfos;

        public Dictionary<string, SanitaryDatabaseExtendedInfo> ExtendedInfos = new Dictionary<string, SanitaryDatabaseExtendedInfo>();

        /// <summary>
        /// Maps the numeric suffix of each VARIATION_ITEM element id in the last built page to its
        /// variation item, so a click on the page can be resolved back to the item.
        /// </summary>
        public Dictionary<int, ISanitaryVariationItem> VariationItemsById = new Dictionary<int, ISanitaryVariationItem>();
       

        /// <summary>
        /// Builds the whole page as one string and returns it. Every call rebuilds
        /// VariationItemsById and deletes the shared variation image folder, so only the page from
        /// the latest call still matches them.
        /// </summary>
        public string BuildHtml(ISanitary a)
        {
            // Running id for variation items, counted across all groups so ids stay unique on the
            // page; it starts at 0 for every page.
            int b = 0;
            // Cleared before the ids restart at 0; otherwise Add below would throw on a key
            // already present from the previous page.
            this.VariationItemsById.Clear();


            // delete images folder
            try
            {
                // IO errors are swallowed, so a folder that is locked or in use is left in place
                // and the page is still built.
                String text5 = Path.Combine(PritezaSettings.TempPath, "SaniExtendedInfo\\VarImages");
                if (Directory.Exists(text5))
                {
                    Directory.Delete(text5, true);
                }
            }
            catch (IOException)
            {
            }

            String text = "<html>";

            String text2 = Path.Combine(PritezaSettings.TempPath, "SaniExtendedInfo");
            if (!Directory.Exists(text2))
            {
                Directory.CreateDirectory(text2);
            }

            // The decoded thumbnail is always written to this one fixed file, so each call
            // overwrites the previous product's preview.
            text2 += "\\preview.png";
            // When the thumbnail cannot be decoded nothing is saved, and text3 may then point at a
            // stale or missing preview.png.
            Image image = ImageUtil.DecodeVsJpeg(a.ThumbnailFileName, true);
            if(image != null)
            {
                image.Save(text2, System.Drawing.Imaging.ImageFormat.Png);
                image.Dispose();
            }
            
            String text3 = text2;
            // A brand-supplied preview image takes precedence over the decoded thumbnail.
            string b2 = GetPreviewPath(a);
            if (!string.IsNullOrEmpty(b2))
            {
                text3 = b2;
            }

            String text4 = PritezaSettings.PritezaDataPath + "Sani\\CSS";

            text4 = text4 + "\\exInfo.css";


            text += "<head>";
            text += " <title>Extendet Info</title>  ";
            text += "<meta charset=\"UTF-8\">       ";
            text += "<meta name=\"viewport\" content=\"width=device-width, initial-scale=1.0\" /> ";
            text += "<meta http-equiv=\"X-UA-Compatible\" content=\"IE=edge,chrome=1\" /> ";
            text = text + "<link href=\"" + text4 + "\" rel=\"stylesheet\" type=\"text/css\" /> ";
         
            text += "</head>";

            text += "<body style=\"font-family: Arial;  background: #f3f3f3; font-size: 14px\" >";

            text += "  <div style=\"position: relative\"> ";
            text += "   <ul class=\"profile-border\" style=\"margin-bottom: 10px; margin-left: 0px\"> ";
            text = text + "   <li class=\"selectionTitle\" >  <b> " + a.Description + "  </b> </li> ";
            text += "   <li class=\"formItem-li\"> ";

            text += "<div  style=\"margin-left: 0px;  float: left; width: 100%\"> ";

            text += "   <div style=\"margin-left: 0px; background: #f9f9f9; float: left;\"> ";
            text = text + "       <img  draggable=\"false\"  border=\"1\"  src=\"" + text3 + "\"   style=\"max-width: 300px; padding:8px \" />";
            text += "   </div> ";

            text += "<div style=\"float: left; margin-left: 18px; margin-top: 10px\"> ";
            text = text + "<span style=\"color:black\">" + FrameworkStrings.Manufacturer + "</span>: <b>" + a.BrandName + " <BR> <BR></b>  ";
            text = text + "<span style=\"color:black\">" + DrametroResourceStrings.SERIES + "</span>: <b>" + a.SeriesName +" <BR> <BR></b>  ";
            text = text + "<span style=\"color:black\">" + FrameworkStrings.ORDER_NUMBER + "</span>: <b>" + a.OrderNumber + " <BR> <BR></b>  ";
            text = text + "<span style=\"color:black\">" + DrametroResourceStrings.TYPE + "</span>: <b>" + a.GetObjectType().Description + " <BR> <BR></b>  ";

            // Dimensions are divided by 10 and rounded to one decimal, for example Width 1234
            // gives 123.4; the order shown is width ; thickness ; height.
            string c = Math.Round(a.Width / 10.0, 1) + " ; " + Math.Round(a.Thickness / 10.0, 1) + " ; " + Math.Round(a.Height / 10.0, 1);
            text = text + "<span style=\"color:black\">" + FrameworkStrings.SIZE + "</span>: <b>" + c + " <BR> <BR></b>  ";

            // This span is opened but never closed before the price.
            text += "<span style=\"color:black\">" + FrameworkStrings.PRICE + ": <b>" + a.Price + " <BR><BR><BR> <BR></b>  ";

            text += "   </div> ";

            text += "</div> ";

            text += "    </li> ";
            text += "</ul>  ";
            text += "</div> ";

            // Mounting PIC 
            string b3 = GetMountingPath(a);
            // The mounting and size sections are emitted only when a matching image file exists,
            // so products without one simply have no section.
            if (!string.IsNullOrEmpty(b3))
            {
                text += "  <div style=\"position: relative\"> ";
                text += "   <ul class=\"profile-border\" style=\"margin-bottom: 10px; margin-left: 0px\"> ";
                text = text + "   <li class=\"selectionTitle\" >  <b> " + DrametroResourceStrings.MOUNTING_INFO + "  </b> </li> ";

                text += "   <li class=\"formItem-li\"> ";

                text += "<div  style=\"margin-left: 0px; float: left; width: 100%\"> ";

                text += "   <div style=\"margin-left: 0px; float: left;\"> ";
                text = text + "       <img   border=\"1\"  src=\"" + b3 + "\"   style=\"max-height: 800px\" />";
                text += "   </div> ";


                text += "    </li> ";
                text += "</ul>  ";
                text += "</div> ";
            }

            // Size PIC 
            string b4 = GetSizePath(a);
            if (!string.IsNullOrEmpty(b4))
            {
                text += "  <div style=\"position: relative\"> ";
                text += "   <ul class=\"profile-border\" style=\"margin-bottom: 20px; margin-left: 0px\"> ";
                text = text + "   <li class=\"selectionTitle\" >  <b> " + DrametroResourceStrings.SIZE_INFO + "  </b> </li> ";

                text += "   <li class=\"formItem-li\"> ";

                text += "<div  style=\"margin-left: 0px; float: left; width: 100%\"> ";

                text += "   <div style=\"margin-left: 0px; float: left;\"> ";
                text = text + "       <img   border=\"1\"  src=\"" + b4 + "\"   style=\"max-height: 800px\" />";
                text += "   </div> ";


                text += "    </li> ";
                text += "</ul>  ";
                text += "</div> ";
            }
            
            // evtl Variations 
            SanitaryVariationManager isanitaryVariationManager = new SanitaryVariationManager(a);
            // The variations block is skipped when the product has no variation groups or when the
            // application's product name contains "PriteZa Server", compared without regard to
            // case.
            if (isanitaryVariationManager.VariationGroups.Count>0  && !Application.ProductName.ToLower().Contains("PriteZa Server".ToLower()) )
            {
                text += "  <div style=\"position: relative\"> ";
                text += "   <ul class=\"profile-border\" style=\"margin-bottom: 20px; margin-left: 0px\"> ";
                text = text + "   <li class=\"selectionTitle\" >  <b> " + DrametroResourceStrings.VARIATION + "  </b> </li> ";

                text += "   <li class=\"formItem-li\"> ";

                foreach (ISanitaryVariationGroup item in isanitaryVariationManager.VariationGroups)
                {
                    
                    text += " <table>";
                    text += " <tr> <td >";
                    text = text + "<h3> " + item.Description + "</h3>";
                    text += "</td> </tr>";

                    // column with the row
                    text += " <tr> <td >";

                    text += " <div style=\"position: relative\">";

                    foreach (ISanitaryVariationItem item2 in item.VariationItems)
                    {
                        // The id suffix and the value attribute both carry b, the same key that is
                        // used in VariationItemsById.
                        text = text + "<div id=\"VARIATION_ITEM" + b + "\" style=\"float:left; position: relative; cursor: pointer; margin-right:12px; margin-bottom:15px; max-width:110px; height:130px; max-height:130px;\" value=" + b + " > ";        
                        text += BuildVariationItemHtml(item2, a);
                        text = text + "<div style=\"position: relative; max-height:20px; max-width:100px; \" > <small>" + item2.Description + " </small> </div>";
                        text += "</div> ";

                        // Registered after the markup is built, so this key always matches the id
                        // just written.
                        VariationItemsById.Add(b, item2);
                        b++;
                    }

                    text += " </div>";


                    // This row close tag is written twice.
                    text += "</td> </tr>";



                    text += "</td> </tr>";

                    text += " </table>";

                }
                text += "    </li> ";
                text += "</ul>  ";
                text += "</div> ";
            }

            text += "</body>";
            text += "</html>";
            return text;
        }

        /// <summary>
        /// A swatch of the item's colour, saved in the VarImages folder that BuildHtml clears, as an image tag.
        /// </summary>
        private string BuildVariationItemHtml(ISanitaryVariationItem item, ISanitary sanitary)
        {
            string folder = Path.Combine(PritezaSettings.TempPath, "SaniExtendedInfo\\VarImages");
            Directory.CreateDirectory(folder);
            string file = Path.Combine(folder, VariationItemsById.Count + ".png");
            using (Bitmap bitmap = new Bitmap(100, 100))
            {
                using (Graphics graphics = Graphics.FromImage(bitmap))
                    graphics.Clear(item.DiffuseColor);
                bitmap.Save(file, System.Drawing.Imaging.ImageFormat.Png);
            }
            return "<img border=\"1\" src=\"" + file + "\" style=\"max-width:100px; max-height:100px\" />";
        }

        /// <summary>
        /// Looks in the folder for an image named after the object id, trying .jpg, then .gif, then
        /// .png; it returns the first existing path or null.
        /// </summary>
        public string FindImagePath(ISanitary sanitaryObject, string folder)
        {
            string fileName = sanitaryObject.ObjectID;
            if (sanitaryObject.DatabaseType == SanitaryDatabaseTypes.itWin)
            {
                fileName = sanitaryObject.ObjectID;
                // For itWin objects, only the part before the first '+' is used as the file name;
                // "A+B" looks for A.jpg.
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

        public string GetPreviewPath(ISanitary sanitaryObject)
        {
            if(sanitaryObject == null)
                return null;

            // Images are stored per brand in an ExtendedInfo folder with one subfolder per kind:
            // preview, mounting and size.
            string folder = Path.Combine(PritezaSettings.DrametroDatabasePath, sanitaryObject.BrandID, "ExtendedInfo", "preview");
            return FindImagePath(sanitaryObject, folder);
        }

        public string GetMountingPath(ISanitary sanitaryObject)
        {
            if (sanitaryObject == null)
                return null;

            string folder = Path.Combine(PritezaSettings.DrametroDatabasePath, sanitaryObject.BrandID, "ExtendedInfo", "mounting");
            return FindImagePath(sanitaryObject, folder);
        }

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
            Console.WriteLine("Unknown attribute " + xmlAttr.Name + "='" + xmlAttr.Value + "'");
        }
    }
}
