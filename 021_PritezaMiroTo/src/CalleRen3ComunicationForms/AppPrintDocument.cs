// The page overlays of the building, wall, slope and ceiling plans are drawn by a 2D plan layout
// that is not in the commit: OverlayData is a plain stand-in that gives none of them. The print
// document itself is real: it prints one page per overlay, each drawing its picture.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;

namespace Priteza.MiroTo.CalleRen3ComunicationForms
{
    /// <summary>Flags the renderers read while a document is made.</summary>
    public static class ApplicationSemanticsInfo
    {
        public static bool IsForPrint { get; set; } = true;

        /// <summary>The printer that writes files (e.g. a PDF printer); none prints on the default.</summary>
        public static string PrinterName { get; set; }
    }

    /// <summary>One page of a printed document.</summary>
    public abstract class PageOverlayPrepareData
    {
        public abstract void Draw(Graphics graphics, Rectangle bounds);
    }

    public class PageOverlayPrepareDataList : List<PageOverlayPrepareData>
    {
    }

    /// <summary>A page showing a picture, scaled to fit the page and centred.</summary>
    public class ThumbnailOverlayPrepareData : PageOverlayPrepareData
    {
        private readonly Image m_image;

        public ThumbnailOverlayPrepareData(Image image)
        {
            m_image = image;
        }

        public override void Draw(Graphics graphics, Rectangle bounds)
        {
            if (m_image == null)
                return;
            float scale = Math.Min((float)bounds.Width / m_image.Width, (float)bounds.Height / m_image.Height);
            float width = m_image.Width * scale, height = m_image.Height * scale;
            graphics.DrawImage(m_image, bounds.X + (bounds.Width - width) / 2, bounds.Y + (bounds.Height - height) / 2, width, height);
        }
    }

    public static class OverlayData
    {
        public static PageOverlayPrepareDataList GetBuildingOverlays() { return new PageOverlayPrepareDataList(); }

        public static PageOverlayPrepareDataList GetWallOverlays() { return new PageOverlayPrepareDataList(); }

        public static PageOverlayPrepareDataList GetSlopeOverlays() { return new PageOverlayPrepareDataList(); }

        public static PageOverlayPrepareDataList GetCeilingOverlays() { return new PageOverlayPrepareDataList(); }
    }

    public class AppPrintPreviewControl : PrintPreviewControl
    {
    }

    /// <summary>Printer settings that tell the orientation of their default page.</summary>
    public class AppPrinterSettings : PrinterSettings
    {
        public bool Landscape { get { return DefaultPageSettings.Landscape; } }
    }

    /// <summary>The program's print document: one page per overlay.</summary>
    public class AppPrintDocument : PrintDocument
    {
        private PageOverlayPrepareDataList m_overlays = new PageOverlayPrepareDataList();
        private int m_page;

        public static AppPrintDocument Instance { get; } = new AppPrintDocument();

        public AppPrintDocument()
        {
            PrinterSettings = new AppPrinterSettings();
        }

        public AppPrinterSettings GetCurrentDefaultPrinterSettings()
        {
            return PrinterSettings as AppPrinterSettings ?? new AppPrinterSettings();
        }

        public void SetPageOverlayList(PageOverlayPrepareDataList overlays)
        {
            m_overlays = overlays;
        }

        /// <summary>Makes the given settings the document's printer when they differ.</summary>
        public void SetDefaultPrinterIfNeeded(PrinterSettings settings)
        {
            if (settings != PrinterSettings)
                PrinterSettings = settings;
        }

        protected override void OnBeginPrint(PrintEventArgs e)
        {
            m_page = 0;
            base.OnBeginPrint(e);
        }

        protected override void OnPrintPage(PrintPageEventArgs e)
        {
            if (m_page < m_overlays.Count)
                m_overlays[m_page].Draw(e.Graphics, e.MarginBounds);
            e.HasMorePages = ++m_page < m_overlays.Count;
            base.OnPrintPage(e);
        }
    }
}
