/*
 * Saves the current visible label as a reusable XML label file and writes a preview image for it.
 * OnInitialize asks for a name in the shared title form, makes sure the user labels folder exists,
 * builds the path through GetFilePath and asks before overwriting. It then measures the label text
 * with GDI+ to get a stored size, saves the label properties with TextLabelXmlSerializer, and
 * turns that size into a preview rectangle with ConvertToImagePreview. Every early return leaves
 * no file written.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using DralaVan;
using Priteza.Datamodel.DraftElements;
using Priteza.Framework;
using Priteza.Framework.DraftElements;
using Priteza.Framework.Forms;
using Priteza.Framework.UI;
using Priteza.Framework.UI.Tools;
using Priteza.Framework.Util;
using Priteza.Framework.XmlSerializers;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Font = System.Drawing.Font;
using Label = Priteza.Datamodel.DraftElements.Labels.Label;

namespace ApertureCommands
{
    /// <summary>
    /// Команда "Сохранить выноску как свой объект". Поддерживает только редактор чертежа.
    /// </summary>
    public class LabelExportCommand : DraftElementCommandBase
    {
        #region Properties

        /// <summary>
        /// Этот флаг сообщает, что команду можно выполнять.
        /// </summary>
        public override bool IsAvailable
        {
            get
            {
                // The current element must exist, be visible and be a Label.
                DraftElement draftElement = DraftElementCommander.GetCurrentDraftElement();
                if (draftElement == null)
                {
                    return false;
                }
                if (!DraftElementManager.IsVisibleDraftElement(draftElement))
                {
                    return false;
                }
                return (DraftElementCommander.GetCurrentDraftElement() is Label);
            }
        }

        #endregion Properties

        #region Protected methods

        protected override void OnInitialize()
        {
            // The label is looked up again, so a current element that changed since availability
            // was checked just ends the command.
            Label label = DraftElementCommander.GetCurrentDraftElement() as Label;
            if (label == null)
            {
                return;
            }
            string folderPath = Get.PritezaSettings.CurrentUserSettings.OutputLabelsFolderPath;

            // The suggested title is cut to 30 characters plus "..."; a 45-character text gives
            // its first 30 characters and then "...".
            string text = label.Text.Length > 30 ? label.Text.Substring(0, 30) + "..." : label.Text;

            CommonForms.SetTitleForm.Text = FrameworkStrings.NAME;
            CommonForms.SetTitleForm.LabelText = Priteza.Framework.FrameworkStrings.NAME + @":";
            CommonForms.SetTitleForm.FillTitles(new List<string> { text }, true);

            // Any result other than OK cancels before the folder is created or a file is written.
            if (CommonForms.SetTitleForm.ShowDialog() != DialogResult.OK)
            {
                return;
            }
            if (!Directory.Exists(folderPath))
            {
                Directory.CreateDirectory(folderPath);
            }
            // An empty path means GetFilePath already showed an error.
            string filePath = GetFilePath(folderPath);
            if (string.IsNullOrEmpty(filePath))
            {
                return;
            }
            // Answering No cancels; any other answer overwrites the existing file.
            if (File.Exists(filePath) && PritezaMessageBox.Show(CommandsStrings.FILE_ALREADY_EXIST + CommandsStrings.OVERWRITE + @"?", PritezaMessageBoxTypes.Question) == DialogResult.No)
            {
                return;
            }

            // The font size is turned from points to millimetres so the font below can be built in
            // GraphicsUnit.Millimeter.
            var fontSize = label.FontData.Size*UnitConverter.POINT_TO_MILLIMETR_COEF;
            
            // The default size is the label bounds times the tool scale; an empty text keeps this
            // size and dpiCoef 1.
            SizeF textSize = new SizeF((float)(label.TextBounds.Width * BaseDraftElementTool.Scale), (float)(label.TextBounds.Height * BaseDraftElementTool.Scale));
            double dpiCoef = 1.0;

            if (!string.IsNullOrEmpty(label.Text))
            {
                using (var font = new Font(label.FontData.Name, (float)fontSize, label.FontData.Style, GraphicsUnit.Millimeter))
                {
                    var view = View;
                    // Without a cursor position the output editor's inner view, when there is one,
                    // is measured instead of the command's own view.
                    if (Point2D.IsNaN(CursorPosition))
                    {
                        var innerView =
                            Get.OperationManager.Execute("PritezaView Output::GetInnerOutputView()", null) as PritezaView;
                        if (innerView != null)
                        {
                            view = innerView;
                        }
                    }

                    Graphics graphic = view.GetGraphics()?.Graphics;
                    // A fresh Graphics is created when the view has none or a custom page is
                    // current.
                    if (graphic == null || Get.CurrentCustomPage != null)
                    {
                        graphic = view.CreateGraphics();
                    }

                    // dpiCoef is the horizontal DPI over 96; 144 DPI gives 1.5.
                    dpiCoef = graphic.DpiX / 96;
                    // The scaled label width, times the constant and dpiCoef, is the wrap width
                    // that MeasureString lays the text out in.
                    textSize = graphic.MeasureString(label.Text, font, (int)(textSize.Width * 3.779527559 * dpiCoef));
                    // Custom pages use the reciprocal of the unit scale; other views use their
                    // current scale.
                    double _viewScale = Get.CurrentCustomPage != null ? 1 / view.UnitScale : view.GetScale();
                    textSize = new SizeF((float)(textSize.Width * dpiCoef), (float)(textSize.Height * dpiCoef));
                    textSize = new SizeF((float)(Math.Min(textSize.Width * _viewScale / dpiCoef, label.TextBounds.Width  * BaseDraftElementTool.Scale)), (float)(textSize.Height * _viewScale / dpiCoef));
                }
            }
            TextLabelXmlSerializer.SaveLabel(filePath,
                new TextLabelXmlSerializer.LabelProperties(label.Text, textSize, label.FontData, label.Hatch,
                    label.HatchProperties, label.FrameColor));

            // The stored size is divided back by the tool scale and dpiCoef before it becomes a
            // preview rectangle.
            RectangleF rect = ConvertToImagePreview(new Rectangle2D(0, 0, textSize.Width / BaseDraftElementTool.Scale / dpiCoef, textSize.Height / BaseDraftElementTool.Scale / dpiCoef));
            OutputSymbolConstructor.CreateLabelPreview(label, rect, filePath);
        }

        private string GetFilePath(string folderPath)
        {
            // The title gets a .xml extension; line breaks become spaces and the ends are trimmed.
            string name = string.Concat(CommonForms.SetTitleForm.Title, ".", "xml");
            name = name.Replace('\n', ' ').Replace('\r', ' ').Trim();
            try
            {
                // Path.Combine throws ArgumentException for invalid path characters; it is
                // reported, and the empty result stops the caller.
                name = Path.Combine(folderPath, name);
            }
            catch (ArgumentException)
            {
                PritezaMessageBox.Show(FrameworkStrings.FOLDER_NAME_IS_NOT_CORRECT);
                return string.Empty;
            }
            catch (Exception)
            {
                PritezaMessageBox.Show(FrameworkStrings.CAN_NOT_SAVE);
                return string.Empty;
            }
            return name;
        }

        /// <summary>
        /// The preview rectangle comes from the view transform, unless the tool has a non-identity
        /// transformation. In that case the two corners are run through it and the size is divided
        /// by the main output view's scale over its unit scale.
        /// </summary>
        private RectangleF ConvertToImagePreview(Rectangle2D size)
        {
            RectangleF imagePreviewSize = View.Transform(size);
            if (BaseDraftElementTool.Transformation != null && !BaseDraftElementTool.Transformation.IsIdentity)
            {
                var rectSize = size.Clone();
                if (View.IsInvertedCoordSystem)
                {
                    // In an inverted coordinate system the rectangle is shifted down by its height
                    // before its corners are transformed.
                    rectSize.Translate(0, size.Height);
                }
                var p1 = new PointF((float)rectSize.X, (float)rectSize.Y);
                var p2 = new PointF((float)(rectSize.X + rectSize.Width), (float)(rectSize.Y + size.Height));
                PointF[] points = { p1, p2 };
                BaseDraftElementTool.Transformation.TransformPoints(points);
                var view = Get.ViewPanelManager.GetMainPritezaView("OUTPUT_PLAN");
                var viewScale = view.GetScale() / view.UnitScale;
                imagePreviewSize = (RectangleF)new Rectangle2D(points[0].X, points[0].Y, Math.Abs(points[1].X - points[0].X) / viewScale, Math.Abs(points[1].Y - points[0].Y) / viewScale);
            }
            else
            {
                // Without a tool transformation only the size is kept and the origin moves to 0,0.
                imagePreviewSize = new RectangleF(0, 0, imagePreviewSize.Width, imagePreviewSize.Height);
            }
            return imagePreviewSize;
        }

        #endregion Protected methods
    }
}
