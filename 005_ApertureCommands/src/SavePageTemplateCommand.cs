/*
 * Saves the current custom output page as a page template file in the user's templates folder. It
 * proposes a name generated from the template### pattern and asks for a name until the user enters
 * a valid file name or cancels. It confirms before overwriting an existing file. It then copies
 * the page's plan, picture and draft elements into a TemplateOutputPage, together with the page's
 * default element scale and the print settings of the page's node, and passes that to the document
 * serializer. Picture files that must travel with the template are copied into a folder named
 * after the template.
 */
using System;
using System.Collections.Generic;
using System.IO;
using DralaVan;
using Priteza.Datamodel.Architect.Murals;
using Priteza.Datamodel.DraftElements;
using Priteza.Datamodel.Output;
using Priteza.Datamodel.Output.CustomPageElements;
using Priteza.Framework;
using Priteza.Framework.Forms;
using Priteza.Framework.UI;
using Priteza.Framework.Util;
using Priteza.Framework.Util.FileUtils;
using Priteza.Geom2D;


namespace ApertureCommands
{

    /// <summary>
    /// Команда сохранения шаблона страницы.
    /// </summary>
    public class SavePageTemplateCommand : MenuCommand
    {
        private string fileExtension;
        public override bool IsAvailable { get { return (Priteza.Framework.Get.CurrentCustomPage != null); } }

        public override bool IsEnabled { get { return (Priteza.Framework.Get.CurrentCustomPage != null); } }

        protected override void OnInitialize()
        {
            string templatesFolder = Priteza.Framework.Get.PritezaSettings.CurrentUserSettings.OutputPageTemplatesPath;

            // The folder is created up front so that name generation and the later writes have a
            // target.
            if (!Directory.Exists(templatesFolder)) Directory.CreateDirectory(templatesFolder);
            // The '#' characters in the pattern are placeholders filled in by FileNameGenerator.
            string path = FileNameGenerator.GenerateNextFileName(Path.Combine(templatesFolder, "template###." + fileExtension), '#');
            string fileName = Path.GetFileNameWithoutExtension(path);
            CommonForms.SetTitleForm.Text = FrameworkStrings.NAME;
            CommonForms.SetTitleForm.LabelText = FrameworkStrings.NAME + ":";
            CommonForms.SetTitleForm.FillTitles(new List<string> { fileName }, true);

            // Each pass sets valid to true first, so a cancelled dialog ends the loop. Only an
            // invalid name sets it back to false and shows the dialog again, refilled with the
            // proposed name.
            bool valid = false;
            while (!valid)
            {
                valid = true;
                if (CommonForms.SetTitleForm.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    if (!IOUtils.IsValidFileName(CommonForms.SetTitleForm.Title))
                    {
                        PritezaMessageBox.Show(FrameworkStrings.INPT_STRING_IS_NOT_IN_CORRECT_FORMAT);
                        CommonForms.SetTitleForm.FillTitles(new List<string> { fileName }, true);
                        valid = false;
                    }
                    else
                    {
                        // The entered title replaces the proposed path, for example Kitchen gives
                        // Kitchen plus the extension inside the templates folder.
                        path = Path.Combine(templatesFolder, CommonForms.SetTitleForm.Title + "." + fileExtension);
                        if (File.Exists(path))
                        {
                            // Answering No ends the command without saving. Any other answer goes
                            // on to overwrite.
                            if (PritezaMessageBox.Show(CommandsStrings.FILE_ALREADY_EXIST + CommandsStrings.OVERWRITE + "?", PritezaMessageBoxTypes.Question) == System.Windows.Forms.DialogResult.No)
                            {
                                return;
                            }
                            string templateFolder = Path.Combine(templatesFolder, CommonForms.SetTitleForm.Title);
                            // The folder named after the template, for example Kitchen next to the
                            // Kitchen file, is deleted recursively so that old copied pictures do
                            // not remain.
                            if (Directory.Exists(templateFolder)) Directory.Delete(templateFolder, true);
                        }
                        CustomOutputPage source = Priteza.Framework.Get.CurrentCustomPage;
                        // Print settings are read from the document's node settings under a key
                        // built for this page in page work mode.
                        var settings = Priteza.Framework.Get.Document.PlanPageNodeSettings[new AssociatedMode(source, (int)WorkModes.page, 4096)].PaperPrintSettings;
                        // The template name is passed down so that copied pictures land in the
                        // folder that matches the saved file.
                        Priteza.Framework.Document.Serializer.SavePageTemplate(new TemplateOutputPage(CopyElements(source.Elements, CommonForms.SetTitleForm.Title), source.DefaultElementsScale, settings), path);
                    }
                }
            }
        }

        /// <summary>
        /// Copies elements one by one, choosing the copy by runtime type. An element of any other
        /// type throws NotSupportedException, which ends the command before anything is serialized.
        /// </summary>
        private OutputablePageElementCollection CopyElements(OutputablePageElementCollection elements, string templateName)
        {
            var result = new OutputablePageElementCollection();
            foreach (OutputablePageElement element in elements)
            {
                if (element is PlanPageElement)
                {
                    CopyElement((PlanPageElement)element, result);
                    continue;
                }
                if (element is PicturePageElement)
                {
                    CopyElement((PicturePageElement)element, result, templateName);
                    continue;
                }
                if (element is DraftPageElement)
                {
                    CopyElement((DraftPageElement)element, result);
                    continue;
                }
                throw new NotSupportedException();
            }
            return result;
        }

        private void CopyElement(PlanPageElement item, OutputablePageElementCollection result)
        {
            // The template plan element is built from the source item, then location and angle are
            // set on it explicitly.
            var copy = new TemplatePlanPageElement(item) { Location = item.Location, Angle = item.Angle };
            result.Add(copy);
        }

        /// <summary>
        /// Chooses how the copied picture refers to its image. A path starting with Pictures is
        /// kept as it is. A path whose second character is a colon is referenced as Pictures plus
        /// the file name, without copying. Any other path is treated as relative to the document
        /// folder: the file is copied, overwriting any old copy, into the template's folder and
        /// referenced by its bare name. For example, img\a.png in template Kitchen is copied to
        /// Kitchen\a.png and stored as a.png.
        /// </summary>
        private void CopyElement(PicturePageElement item, OutputablePageElementCollection result, string templateDesc)
        {
            string img = Path.GetFileName(item.ImagePath);
            string path;

            if (item.ImagePath.StartsWith(@"Pictures"))
            {
                path = item.ImagePath;
            }
            else if (item.ImagePath[1] == ':')
            {
                path = Path.Combine(@"Pictures", img);
            }
            else
            {
                string curTemplatePath = Path.Combine(Priteza.Framework.Get.PritezaSettings.CurrentUserSettings.OutputPageTemplatesPath, templateDesc);
                Directory.CreateDirectory(curTemplatePath);
                string curFilePath = Path.Combine(curTemplatePath, img);

                File.Copy(Path.Combine(item.Page.Document.FolderPath, item.ImagePath), curFilePath, true);
                path = img;
            }
            
            // The copy has no page. Its second scale, location and angle are set after
            // construction from the source.
            result.Add(new PicturePageElement(null, path, item.Location, item.OriginalBounds, item.ScaleX) { ScaleY = item.ScaleY, Location = item.Location, Angle = item.Angle });
        }

        private void CopyElement(DraftPageElement item, OutputablePageElementCollection result)
        {
            // The draft element is copied with a new default AssociatedMode, and placement,
            // bounds, scale and angle come from the source item.
            var copy = new DraftPageElement(item.DraftElement.Copy(new AssociatedMode()), item.Location, item.OriginalBounds, item.ScaleX) { Location = item.Location, Angle = item.Angle };
            result.Add(copy);
        }
    }
    
}
