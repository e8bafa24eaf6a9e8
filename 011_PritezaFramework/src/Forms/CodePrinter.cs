/*
 * Prints a one-page activation request. Print shows the standard print dialog and, on OK, prints a
 * document whose page handler OnPrint draws a heading, four label/value pairs and the list of
 * version IDs. Labels come from the form and values from the ActivationInfo captured at
 * construction. Failures are reported through ErrorManager rather than thrown to the caller.
 */
using System;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;
using Priteza.Framework.Diagnostics;

namespace Priteza.Framework.Forms
{
    public class CodePrinter
    {
        private readonly BaseActivationCodeForm mform;
        private readonly ActivationInfo minfo;


        public CodePrinter(ActivationInfo info, BaseActivationCodeForm form)
        {
            minfo = info;
            mform = form;
        }


        private ActivationInfo info
        {
            get { return minfo; }
        }

        public void Print()
        {
            try
            {
                using (var pd = new PrintDocument())
                using (var dialog = new PrintDialog())
                {
                    // Subscribed before the dialog runs so that pd.Print raises OnPrint for the
                    // page.
                    pd.PrintPage += OnPrint;
                    dialog.Document = pd;

                    if (dialog.ShowDialog() == DialogResult.OK)
                    {
                        pd.Print();
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors from the dialog, the printer or the page drawing all end here instead of
                // reaching the caller.
                ErrorManager.Report("CodePrinter::Print()", "Error print activation code request", ex, "", true);
            }
        }


        void OnPrint(object sender, PrintPageEventArgs e)
        {
            // Drawing starts at the top-left of the printable margin area, and top moves down
            // after each line.
            float left = e.MarginBounds.Left;
            float top = e.MarginBounds.Top;

            using (var head = new Font(Get.SkinManager.BoldFontFamily, 22, FontStyle.Bold))
            using (var regular = new Font(Get.SkinManager.RegularFontFamily, 12))
            using (var bold = new Font(Get.SkinManager.BoldFontFamily, 16, FontStyle.Bold))
            {
                var regHeight = regular.GetHeight(e.Graphics);
                var boldHeight = bold.GetHeight(e.Graphics);
                var headHeight = head.GetHeight(e.Graphics);

                e.Graphics.DrawString(FrameworkStrings.PRITEZA_ACTIVATION, head, Brushes.Black, left, top);
                top += headHeight;

                e.Graphics.DrawString(mform.CustomerID, regular, Brushes.Black, left, top);
                top += regHeight;
                e.Graphics.DrawString(info.CustomerID, bold, Brushes.Black, left, top);
                // Two bold line heights after each value leave a blank gap before the next label.
                // For example, heights of 20 and 26 move top by 20 + 52 = 72 for each pair.
                top += 2*boldHeight;

                e.Graphics.DrawString(mform.Company, regular, Brushes.Black, left, top);
                top += regHeight;
                e.Graphics.DrawString(info.CompanyName, bold, Brushes.Black, left, top);
                top += 2*boldHeight;

                e.Graphics.DrawString(mform.CustomerName, regular, Brushes.Black, left, top);
                top += regHeight;
                e.Graphics.DrawString(info.CustomerName, bold, Brushes.Black, left, top);
                top += 2*boldHeight;

                e.Graphics.DrawString(mform.HID, regular, Brushes.Black, left, top);
                top += regHeight;
                e.Graphics.DrawString(info.HardwareID, bold, Brushes.Black, left, top);
                top += 2*boldHeight;

                e.Graphics.DrawString(FrameworkStrings.REQUEST_ACTIVATION_FOR + ":", regular, Brushes.Black, left, top);
                foreach (var id in info.VersionID)
                {
                    // top advances before each ID is drawn, so the first ID lands on the line
                    // below the label.
                    top += regHeight;
                    e.Graphics.DrawString(id, bold, Brushes.Black, left, top);
                }

                // Everything is drawn on a single page, and content below the margin is not
                // continued.
                e.HasMorePages = false;
            }
        }
    }
}
